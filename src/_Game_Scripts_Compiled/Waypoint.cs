using UnityEngine;

public class Waypoint : MonoBehaviour {

	// open directions around this waypoint, set by PelletPlacer
	public bool up;
	public bool right;
	public bool down;
	public bool left;

	// "Selector" (a junction), "Corner" or "None"
	public string wpType;

	public GameObject model;
}
