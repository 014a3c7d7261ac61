/*
 * Takes over the camera for an ending shot. Start disables CamMover, picks a spin direction and a
 * target position. Update then spins the camera dummy around world up, widens the field of view
 * toward maxCamFov and moves the dummy to the target.
 */
using UnityEngine;

public class EndCinematic : MonoBehaviour
{

    public Camera cam;

    public CamMover camMover;

    public GameObject camDummy;

    float rotDir;
    public float maxCamFov;
    public float maxCamHeight;

    public float camZoomSpeed;
    public float camRotSpeed;
    public float camMoveSpeed;

    public GameObject player;
    Vector3 playerPos;
    public bool alignOnPlayerXGradually;

    Vector3 targetPos;

    void Start()
    {

        // Even levels spin one way and odd levels the other, by flipping camRotSpeed's sign once.
        if (GameManager.currentLevel % 2 == 0)
        {
            rotDir = -1;
        }
        else
        {
            rotDir = 1;
        }

        camRotSpeed *= rotDir;

        camMover.enabled = false;

        playerPos = player.transform.position;


        if (alignOnPlayerXGradually)
        {
            targetPos = new Vector3(playerPos.x, maxCamHeight, camDummy.transform.position.z);
        }
        else
        {

            targetPos = new Vector3(camDummy.transform.position.x, maxCamHeight, camDummy.transform.position.z);
        }

    }

    void Update()
    {

        float rotationStep = camRotSpeed * Time.deltaTime; //Rotation amount

        camDummy.transform.Rotate(Vector3.up * rotationStep, Space.World);

        if (cam.fieldOfView < maxCamFov)
        {
            float zoomStep = camZoomSpeed * Time.deltaTime;

            cam.fieldOfView += zoomStep;
        }

        // MoveTowards never passes the target, so the position ends up equal to it and the moves
        // stop.
        if (camDummy.transform.position != targetPos)
        {
            Vector3 pos = camDummy.transform.position;
            camDummy.transform.position = Vector3.MoveTowards(pos, targetPos, camMoveSpeed * Time.deltaTime);
        }
    }
}
