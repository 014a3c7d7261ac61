using UnityEngine;

public class ParticleMoveForward : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.forward * 30f * Time.deltaTime, Space.Self);
	}
}
