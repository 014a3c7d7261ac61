/*
 * Moves the camera rig each LateUpdate, either smoothing toward the player or pinning the rig to a
 * stored fixed position. In follow mode the rig tracks the player's z, and its x only when
 * enabled, while the child camera's field of view eases back to a default. Start records the
 * camera's initial field of view as that default, and switches to fixed mode when
 * GameManager.isUsingFixedCam is set. The remaining methods read or set the camera's local offset,
 * the rig's rotation, the default field of view and the two mode flags.
 */
using UnityEngine;

// The camera rig (GameManager's camDummy): follows the player, or holds still on the maze's fixed cam position
public class CamMover : MonoBehaviour
{
    public Camera cam;
    public GameObject player;

    public float followSmoothTime;
    public float fovEaseSpeed;
    public float manualMoveStep;

    float defaultFov;
    bool followPlayerOnX;
    bool fixedCam;
    Vector3 fixedPos;
    Vector3 followVelocity;

    void Start()
    {
        // A default set through SetDefaultFov before Start runs is kept. The camera's current
        // value is taken only while the default is still zero.
        if (defaultFov == 0)
        {
            defaultFov = cam.fieldOfView;
        }

        if (GameManager.isUsingFixedCam)
        {
            SetFixedCam(true);
        }
    }

    void LateUpdate()
    {
        // In fixed mode the method returns early, so the field-of-view easing below does not run.
        if (fixedCam)
        {
            transform.position = fixedPos;
            return;
        }

        Vector3 playerPos = player.transform.position;
        float targetX = followPlayerOnX ? playerPos.x : transform.position.x;
        Vector3 targetPos = new Vector3(targetX, transform.position.y, playerPos.z);
        // Height is always kept. With followPlayerOnX false, x is also kept and only z chases the
        // player.
        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref followVelocity, followSmoothTime);

        // For example, at 10 degrees per second, a field of view of 80 returns to a default of 60
        // in 2 seconds.
        cam.fieldOfView = Mathf.MoveTowards(cam.fieldOfView, defaultFov, fovEaseSpeed * Time.deltaTime);
    }

    public void SetCamPos(Vector3 pos)
    {
        cam.transform.localPosition = pos;
    }

    public Vector3 GetCamPos()
    {
        return cam.transform.localPosition;
    }

    public void SetCamParentRot(Quaternion rot)
    {
        transform.rotation = rot;
    }

    public Quaternion GetCamParentRot()
    {
        return transform.rotation;
    }

    public void SetDefaultFov(float fov)
    {
        defaultFov = fov;
    }

    public float GetDefaultFov()
    {
        return defaultFov;
    }

    public void Cheat_ChangeDefaultFov(float value)
    {
        defaultFov += value;
        Debug.Log("CAM MOVER >> Default Fov = " + defaultFov);
    }

    public void Cheat_ChangeCurrentFov(float value)
    {
        cam.fieldOfView += value;
        Debug.Log("CAM MOVER >> Current Fov = " + cam.fieldOfView);
    }

    public bool GetFollowPlayerOnX()
    {
        return followPlayerOnX;
    }

    public void SetFollowPlayerOnX(bool status)
    {
        followPlayerOnX = status;
        Debug.Log("CAM MOVER >> Follow player on X = " + status);
    }

    public bool GetFixedCam()
    {
        return fixedCam;
    }

    public void SetFixedCam(bool status)
    {
        fixedCam = status;
        if (fixedCam)
        {
            // The reference position is copied when this is called, and later changes to it are
            // not picked up.
            fixedPos = MazeBuilder.camRefPos;
        }
        Debug.Log("CAM MOVER >> Fixed cam = " + status);
    }

    public void MoveCamManually(Vector3 direction)
    {
        fixedPos += direction * manualMoveStep;
        // Both positions move together, so the offset holds in fixed mode. In follow mode,
        // SmoothDamp pulls z back toward the player.
        transform.position += direction * manualMoveStep;
    }

    public float GetCamAngle()
    {
        return transform.eulerAngles.y;
    }
}
