using UnityEngine;

public class RotateToFaceCamera : MonoBehaviour {

    public CamMover cammover;

	void Start ()
    {
        // get the current angle of the camera parent
        float angle = cammover.GetCamAngle();
        // rotate self aligned with world to counter act angle of the camera parent

        transform.Rotate(new Vector3(0, angle, 0), Space.World);

    }

}
