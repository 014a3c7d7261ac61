/*
 * Keeps camera position, camera rotation, default field of view, a snake type string and a
 * hide-top-UI flag in a component that survives scene loads, so values set in one scene can be
 * read in the next. Each getter returns whatever was last set, or the type's default if nothing
 * was.
 */
using UnityEngine;

public class CheatSettings : MonoBehaviour
{

    Vector3 camPos;
    Quaternion camAxisRot;
    string snakeType;
    float defaultFov;
    private bool mustHideTopUI;

    void OnEnable()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetCamAxisRot(Quaternion rot)
    {
        camAxisRot = rot;
    }

    public Quaternion GetCamAxisRot()
    {
        return camAxisRot;
    }

    public void SetCamPos(Vector3 pos)
    {
        camPos = pos;
    }
    public Vector3 GetCamPos()
    {
        return camPos;
    }

    public float GetDefaultFov()
    {
        return defaultFov;
    }

    public void SetDefaultFov(float fov)
    {
        defaultFov = fov;
    }

    public void SetSnakeType(string type)
    {
        Debug.Log("CHEAT SETTING - Setting Snake type: " + type);
        snakeType = type;
    }

    public string GetSnakeType()
    {
        // Logs on every read as well as every write.
        Debug.Log("CHEAT SETTING - returning: " + snakeType);
        return snakeType;
    }

    public bool GetMustHideTopUI()
    {
        return mustHideTopUI;
    }

    public void SetMustHideTopUI(bool state)
    {
        mustHideTopUI = state;
    }
}
