using UnityEngine;

// A block's marker for background art, empty: no code of it came with the game, and its callers
// (MazeBuilder, MazeBlock) only switch it on when BG art is used
public class BgSpawner : MonoBehaviour {
}
