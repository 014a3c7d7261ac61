using UnityEngine;

public class HideAtStart : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		GetComponent<MeshRenderer> ().enabled = false;
	}
}
