/*
 * Destroys any object tagged MapBlock whose collider enters this trigger, logging the time and
 * name; other colliders pass untouched.
 */
using UnityEngine;

public class TrackDestroyer : MonoBehaviour {

    // Use this for initialization
    public void Start () {
        Debug.Log("TRACK DESTROYER >> Started");
    }

    public void OnTriggerEnter2D (Collider2D other)
    {

        if (other.gameObject.tag == "MapBlock")
        {
            Debug.Log(Time.time + " TRACK DESTROYER >> Destrying this block: " + other.gameObject.name);
            Destroy(other.gameObject);
        }
    }



}
