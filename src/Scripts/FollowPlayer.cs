/*
 * Snaps this object to playerball's world position every frame and leaves rotation alone.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject playerball;


    void Update()
    {
        transform.position = playerball.transform.position;
    }
}
