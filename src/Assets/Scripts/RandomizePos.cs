/*
 * Offsets this object once at Start: either a random signed shift along each axis, or a snap of
 * its local position to one entry picked evenly from fixedPositionsList.
 */
using UnityEngine;

public class RandomizePos : MonoBehaviour
{
	public float xOffset;
	public float yOffset;
	float offsetToApply;
	public bool fixedPositions;
	public Vector2[] fixedPositionsList;

	void Start ()
	{


		switch(fixedPositions)
		{
			case false:
			RandomizePositionsWithinRange ();
				break;
			case true:
			RandomizeFixedPositions();
				break;
		}
		
	}


	public void RandomizePositionsWithinRange()
	{

		if (xOffset != 0) {
			// The magnitude is drawn from 0.1 to xOffset and negated about half the time.
			// Translate moves in the object's local space.
			offsetToApply = Random.Range (.1f, xOffset);
			if (Random.value > .5f) {
				offsetToApply *= -1;
			}
			transform.Translate (new Vector2 (offsetToApply, 0f));
		}

		if (yOffset != 0) {
			offsetToApply = Random.Range (0f, yOffset);
			if (Random.value > .5f) {
				offsetToApply *= -1;
			}
			transform.Translate (new Vector2 (0f, offsetToApply));


		}



	}

	public void RandomizeFixedPositions() 
	{

		float listSize = fixedPositionsList.Length;
		float probaForEach = 1f / listSize;
		float random = Random.value;

		float probaCheck = probaForEach;

		// Each index owns an equal slice of 0 to 1. With 4 entries and random 0.6, the thresholds
		// 0.25, 0.5 and 0.75 pick index 2. The last index is taken when no threshold matched.
		for (int i = 0; i < listSize; i++) {
			if (random < probaCheck || i == listSize - 1) {
				transform.localPosition = fixedPositionsList [i];
				return;
			}
			probaCheck += probaForEach;

		}

	}

}
