/*
 * Restarts a named animation state from its beginning each time the object is enabled.
 */
using UnityEngine;

public class ReActivate_Animator : MonoBehaviour
{
    private Animator animator;

    public string nameOfAnimToPlay;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        animator.Play(nameOfAnimToPlay, -1, 0);
    }







}
