/*
 * Copies the player's position in LateUpdate, after all Update calls that frame.
 */
using UnityEngine;

public class HiddenPlayerRefPoint : MonoBehaviour
{

	public GameObject player;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	void LateUpdate ()
    {
        transform.position = player.transform.position;
	}
}
