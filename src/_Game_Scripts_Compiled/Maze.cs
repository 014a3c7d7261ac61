/*
 * Inspector data: a fixed camera position object and a bonus-stage flag.
 */
using UnityEngine;

public class Maze : MonoBehaviour {

	public GameObject fixedCamPos;
	public bool bonusStage;

}
