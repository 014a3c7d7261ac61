/*
 * Scans a grid over the level from above to put pellets on the ground and turn waypoint
 * placeholders into real waypoints, then reports the pellet count to the game manager. Each grid
 * point casts one downward ray: a "Ground" hit gets a pellet, and a "Waypoint_Placeholder" hit is
 * swapped for a Waypoint, which Raycast4DirectionsAroundWaypoint then probes to decide its type.
 * Every pellet, including those added at corner waypoints, goes through PlacePellet, so
 * totalPellets is complete before SetTotalPellets is called at the end of Start.
 */
using UnityEngine;

public class PelletPlacer : MonoBehaviour {

	public GameObject pellet;
	public Waypoint waypoint;

	public GameManager gameManager;

	
	public Vector2 gridBottomLeftPoint;


	public int pelletRows;
	public int pelletColumns;
	public float pelletSpacing;
	public float pelletOffsetFromGround;

	float bridgeThresholdHeight;

	int totalPellets;

	public float groundHeight;

	public Transform pelletParent;

	void Start () {

		totalPellets = 0;
		Transform waypointParent = new GameObject("Waypoints").transform;
		waypointParent.position = new Vector3 (0, 0, 0);

		bridgeThresholdHeight = 4.0f;


		// place cubes and pellets
		float currentX = gridBottomLeftPoint.x;
		float currentZ = gridBottomLeftPoint.y;

		Vector3 gridBottomLeft = new Vector3 (currentX, 0, currentZ);
		Vector3 raycastOffset = new Vector3 ( 0 , 10 , 0 );

		// Both loops use <=, so the grid has (pelletRows+1) by (pelletColumns+1) points.
		for (int i = 0; i <= pelletRows; i++) {

			for (int j = 0; j <= pelletColumns; j++) {
				RaycastHit hit;
				// The ray starts 10 units up and reaches 12, covering y from 10 down to -2. Only
				// the first collider is examined, and a hit with any other tag places nothing.
				if (Physics.Raycast (gridBottomLeft + raycastOffset, Vector3.down, out hit, 12)) {
					if (hit.collider.gameObject.tag == "Ground") {
						Vector3 currentPosition = hit.point;
						PlacePellet ( currentPosition );
					}

					if (hit.collider.gameObject.tag == "Waypoint_Placeholder") {

						Vector3 currentPosition = hit.collider.transform.position;
						Waypoint newWaypoint = Instantiate ( waypoint, currentPosition, Quaternion.identity, waypointParent );
						Destroy (hit.collider.gameObject);
						Raycast4DirectionsAroundWaypoint (newWaypoint);
					}
				}

				currentX += pelletSpacing;
				// Rounding to two decimals after each step keeps spacing like 0.1 from drifting
				// through repeated float addition.
				currentX = Mathf.RoundToInt (currentX * 100) / 100.0f;
				gridBottomLeft = new Vector3 (currentX, 0, currentZ);
			}

			currentX = gridBottomLeftPoint.x;
			currentZ += pelletSpacing;
			currentZ = Mathf.RoundToInt (currentZ * 100) / 100.0f;
			gridBottomLeft = new Vector3 (currentX, 0, currentZ);

		}

		Debug.Log ("PELLET PLACER >> Finished Placing pellets - Total pellets = " + totalPellets);
		gameManager.SetTotalPellets (totalPellets);
	}

	public void PlacePellet ( Vector3 pos ) {
		// Pellets float pelletOffsetFromGround above the given point and are parented under
		// pelletParent.
		pos = pos + new Vector3 ( 0, pelletOffsetFromGround , 0 );
		Instantiate ( pellet, pos, Quaternion.identity, pelletParent);
		totalPellets++;
		return;
	}

	public void Raycast4DirectionsAroundWaypoint (Waypoint wp) {

		// sends 4 raycasts at 4 directions around the waypoint. If it hits something, turn on the direction
		RaycastHit _hitHolder;
		Vector3 spacingVector;
		spacingVector = new Vector3 ();

		float spacingDistance = 3.5f;
		int raycastCounter = 0;

		for (int i = 0; i < 4; i++) {
	
			switch (i) {
			case 0:
				spacingVector = Vector3.forward * spacingDistance;
				break;
			case 1:
				spacingVector = Vector3.right * spacingDistance;
				break;
			case 2:
				spacingVector = Vector3.back * spacingDistance;
				break;
			case 3:
				spacingVector = Vector3.left * spacingDistance;
				break;
			}

			// Each probe starts 3.5 units out from the waypoint and 3 units up, and casts 10 units
			// down against the Ground layer only.
			Vector3 fromPosition = wp.transform.position + spacingVector + new Vector3 (0, 3, 0);

			int layerMask = LayerMask.GetMask ("Ground");

			if (Physics.Raycast (new Ray (fromPosition, Vector3.down), out _hitHolder, 10, layerMask)) {

				switch (i) {
				case 0:
					wp.up = true;
					break;
				case 1:
					wp.right = true;
					break;
				case 2:
					wp.down = true;
					break;
				case 3:
					wp.left = true;
					break;
				}

				raycastCounter += 1;
			}
		}

		// Three or four open directions make a Selector with its model shown. Exactly two make a
		// Corner with its model hidden and a pellet on it. Zero or one is logged as an error.
		if (raycastCounter > 2) {
			wp.wpType = "Selector";
			wp.model.SetActive (true);
		} else if (raycastCounter == 2) {
			wp.wpType = "Corner";
			wp.model.SetActive (false);

			// The corner pellet is raised by groundHeight here and then by pelletOffsetFromGround
			// inside PlacePellet.
			PlacePellet (wp.transform.position + new Vector3 (0, groundHeight, 0));

		} else {
			wp.wpType = "None";
			Debug.LogError ("PELLET PLACER >> WAYPOINT Could not determine the type of Waypoint Raycast4Directions for: " +wp.gameObject.name );
		}
	}
}
