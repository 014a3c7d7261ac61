using UnityEngine;

public class Revisitor : MonoBehaviour {

    // This object is an empty object with only a name and script Revisitor attached to it
    // it is used to store data about the last played leve
    public int levelNumber;
    public string gameMode;


    // Makes sure we don't destroy that object across scenes


    private void OnEnable()
    {
        Debug.Log("REVISITOR >> Revisitor object was added to the scene!");
        DontDestroyOnLoad(gameObject);
    }




}
