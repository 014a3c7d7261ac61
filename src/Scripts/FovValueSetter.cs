/*
 * When an object tagged Player enters this trigger, passes extraFov to CamMover as its default
 * field of view.
 */
using UnityEngine;

public class FovValueSetter : MonoBehaviour
{
    public float extraFov;

    public CamMover camMover;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            camMover.SetDefaultFov(extraFov);
        }
    }
}
