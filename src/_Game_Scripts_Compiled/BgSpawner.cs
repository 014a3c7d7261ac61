using UnityEngine;

// Spawns the background decorations of a block; MazeBuilder and MazeBlock switch it on when BG art is used
public class BgSpawner : MonoBehaviour {
}
