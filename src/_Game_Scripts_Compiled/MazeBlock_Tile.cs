/*
 * Per-tile inspector data: a type number, a wide flag and lowest/highest flags.
 */
using UnityEngine;

public class MazeBlock_Tile : MonoBehaviour {
	public int blockType;
	public bool isWideBlock = false;
	public bool isLowestBlock;
	public bool isHighestBlock;
}
