/*
 * Keeps its game object alive across scene loads from its first Start on.
 */
using UnityEngine;

public class DontDestroyThis : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
