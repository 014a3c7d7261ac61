/*
 * A collectible that eases toward a dummy object every frame. When a 3D trigger tagged Player
 * enters it, it plays its pickup animation, swaps shine particles for collected ones, vibrates
 * unless haptics are disabled, and destroys itself two seconds later. It adds no count itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.NiceVibrations;

public class Diamond : MonoBehaviour
{
    public Animator animator;

    public GameObject particleShine;
    public GameObject particleCollected;
    public GameObject particle10Coins;

    bool isPickedUp;

    Vector3 yVelocity;
    public GameObject diamondDummyToFollow;
    Vector3 curPos;
    Vector3 targetPos;

    void Start()
    {

    }

    public void PickedUp()
    {
        animator.Play("PickUp", -1, 0.0f);
        particleShine.SetActive(false);
        particleCollected.SetActive(true);

        StartCoroutine("SelfDestroy", 2.0f);
        if (!GameManager.hapticsDisabled)
            MMVibrationManager.Haptic(HapticTypes.Success);
    }

    void Update()
    {
        curPos = transform.position;
        targetPos = diamondDummyToFollow.transform.position;
        // SmoothDamp with a 0.08 second smooth time carries yVelocity between frames, so it must
        // stay a field. It holds all three axes.
        transform.position = Vector3.SmoothDamp(curPos, targetPos, ref yVelocity, 0.08f);

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !isPickedUp)
        {
            isPickedUp = true;
            PickedUp();
        }
    }

    public IEnumerator SelfDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }

}
