/*
 * Holds an inspector-assigned array of block objects and has no behavior.
 */
using UnityEngine;

public class Maze_BlockContainer : MonoBehaviour {

	public GameObject[] blocksContained;
}
