using UnityEngine;

public class TrailFollow : MonoBehaviour {

	public GameObject playerBall;
	public float yOffset;
	Vector3 offsetFromBall;


	// Use this for initialization
	void Start () {

		offsetFromBall = new Vector3 (0, yOffset, 0);
		
	}
	
	// Update is called once per frame
	void LateUpdate () {

		transform.position = playerBall.transform.position + offsetFromBall;
		
	}
}
