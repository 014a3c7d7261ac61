/*
 * Places this mesh under the pointer every frame, 300 units past the main camera's near clip
 * plane. It is shown from a primary mouse button press until its release.
 */
using UnityEngine;

public class FingerTracker : MonoBehaviour
{
    Camera cam;

    MeshRenderer mesh;

    void Start()
    {
        cam = Camera.main;
        mesh = GetComponent<MeshRenderer>();
        mesh.enabled = false;
    }

    void LateUpdate()
    {
        Vector2 pos = Input.mousePosition;
        Vector3 newPos = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, cam.nearClipPlane + 300.0f));
        transform.position = newPos;

        if (Input.GetMouseButtonDown(0))
        {
            mesh.enabled = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            mesh.enabled = false;
        }
    }
}
