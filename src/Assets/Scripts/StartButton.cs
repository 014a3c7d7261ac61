/*
 * Calls StartGame on the assigned object's GameManager when the pointer presses down, not on
 * release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartButton : MonoBehaviour, IPointerDownHandler  {

	public GameObject gameManager;


	public void OnPointerDown(PointerEventData eventData)
	{
		gameManager.GetComponent<GameManager>().StartGame ();

	}
	

}
