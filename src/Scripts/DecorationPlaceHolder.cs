/*
 * On start, moves the linked decoration onto this marker's position and then deactivates the
 * marker.
 */
using UnityEngine;

public class DecorationPlaceHolder : MonoBehaviour
{
    public GameObject myOriginalDecoration;

    void Start()
    {
        myOriginalDecoration.transform.position = transform.position;
        gameObject.SetActive(false);
    }
}
