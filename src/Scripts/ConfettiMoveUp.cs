/*
 * Moves the object straight up every frame at verticalMoveSpeed world units per second.
 */
using UnityEngine;

public class ConfettiMoveUp : MonoBehaviour
{
    public float verticalMoveSpeed;

    void Update()
    {
        transform.position += verticalMoveSpeed * Time.deltaTime * Vector3.up;
    }
}
