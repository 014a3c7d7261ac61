/*
 * Starts the game when a Player-tagged collider exits the trigger, then deactivates.
 */
using UnityEngine;

public class GameStarter : MonoBehaviour
{

	public GameManager gameManager;

	void OnTriggerExit ( Collider other   ) {

		if (other.gameObject.tag == "Player") {
			gameManager.StartGame ();	
			this.gameObject.SetActive (false);

		}
	}
}
