/*
 * Holds one shop slot's index, model slot and indicator objects; the selected tick starts hidden,
 * and the index can be set later.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {

	public int thisButtonIndex;
	public Transform slotForModel;

	public GameObject textNew;
	public GameObject redDot;
	public GameObject tickSelected;

	public GameManager gameManager;

    // Use this for initialization

	void Awake ()
    {
		tickSelected.SetActive(false);
	}
	

	public void SetButtonIndex (int i)
	{
		thisButtonIndex = i;
	}



}
