/*
 * Places pre-made pillars one per call, in array order, each with the same fixed rotation.
 */
using UnityEngine;

public class PillarPlacer : MonoBehaviour {


	public GameObject[] pillarstoPlace;
	int pillarIndex;

	// Use this for initialization
	void Start () {
		pillarIndex = 0;
	}
	
	public void AddPillarAtPos ( Vector3 pillarPos  ) {
        pillarstoPlace[pillarIndex].transform.position = pillarPos;
		pillarstoPlace [pillarIndex].transform.localEulerAngles = new Vector3 (-90, 0, 180);
		// The index stops at the last pillar, so extra calls keep moving that same pillar.
		if (pillarIndex < pillarstoPlace.Length - 1) {
			pillarIndex = pillarIndex +1;
		}
	}
}
