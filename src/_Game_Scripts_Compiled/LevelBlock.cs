/*
 * Sets up a level block once at Start, using the global current level read at that moment. If
 * obstacle set A is assigned, it randomly keeps either set A or set B active. If either difficulty
 * variant is assigned, it shows the easy or normal variant by comparing the level against a
 * threshold.
 */
using UnityEngine;

public class LevelBlock : MonoBehaviour {


	public GameObject exitPoint;
	public GameObject structureToFlip_Parent;
	public GameObject platformsParent;
	public GameObject combineParent;

	public int useEasyVersionUntilLv;
	public GameObject showOnlyInEasyMode;
	public GameObject showOnlyInNormalMode;

	public GameObject obstaclesA;
	public GameObject obstaclesB;

	private int currentLv;

	// Use this for initialization
	void Start () {

		// Store the current level
		currentLv = GameManager.currentLevel;

		if (obstaclesA != null) {
			ApplyVariation ();
		}

		if (showOnlyInEasyMode != null || showOnlyInNormalMode != null) {
			HideOrShowBasedOnDifficulty ();
		}
	}

	public void ApplyVariation () {

		// This is a coin flip, so about half of blocks keep set A; obstaclesB must be assigned
		// whenever obstaclesA is.
		if (Random.value < 0.5f) {
			obstaclesA.SetActive (true);
			obstaclesB.SetActive (false);
		} else {
			obstaclesA.SetActive (false);
			obstaclesB.SetActive (true);
		}
	}

	public void HideOrShowBasedOnDifficulty () {

		if (showOnlyInEasyMode != null) {

			// With a threshold of 5, levels below 5 show the easy variant and levels 5 and up show
			// the normal one.
			if (currentLv >= useEasyVersionUntilLv) {
				showOnlyInEasyMode.SetActive (false);
			} else {
				showOnlyInEasyMode.SetActive (true);
			}
		}

		if (showOnlyInNormalMode != null) {

			if (currentLv >= useEasyVersionUntilLv) {
				showOnlyInNormalMode.SetActive (true);
			} else {
				showOnlyInNormalMode.SetActive (false);
			}
		}
	}
}
