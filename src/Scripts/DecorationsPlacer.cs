/*
 * Moves one of six assigned decoration objects to a given world position, choosing the object by
 * its exact name string.
 */
using UnityEngine;

public class DecorationsPlacer : MonoBehaviour
{
    public GameObject Tree1;
    public GameObject Tree2;
    public GameObject Tree3;
    public GameObject Tree4;
    public GameObject Island;
    public GameObject Volcano;

    public void PlaceDecoration(string name, Vector3 pos){

        // Matching is exact and case-sensitive, so an unknown name matches no case and nothing
        // moves. Only position changes; rotation and scale stay as they were.
        switch (name)
        {
            case "Tree1":
                Tree1.transform.position = pos;
                break;
            case "Tree2":
                Tree2.transform.position = pos;
                break;
            case "Tree3":
                Tree3.transform.position = pos;
                break;
            case "Tree4":
                Tree4.transform.position = pos;
                break;
            case "Island":
                Island.transform.position = pos;
                break;
            case "Volcano":
                Volcano.transform.position = pos;
                break;
        }

    }

}
