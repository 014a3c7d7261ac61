/*
 * A collectible coin. When a 2D trigger tagged Player enters it, the coin plays its pickup
 * animation and swaps the shine particles for the collected ones. It then adds one coin through
 * the GameManager found by the GameController tag, vibrates unless haptics are disabled, and
 * destroys itself two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.NiceVibrations;

public class Coin : MonoBehaviour
{
    public Animator animator;

    public GameObject particleShine;
    public GameObject particleCollected;

    /// <summary>
    /// Stops a second trigger during the two-second wait from counting the coin again.
    /// </summary>
    bool isPickedUp;
    bool dontDisable;

    GameObject gameManager;

    void Awake()
    {
        gameManager = GameObject.FindWithTag("GameController");
    }

    void Start()
    {
    }

    public void SetDontDisable(bool enable)
    {
        dontDisable = enable;
    }

    public void PickedUp()
    {
        animator.Play("PickUp", -1, 0.0f);
        particleShine.SetActive(false);
        particleCollected.SetActive(true);

        StartCoroutine("SelfDestroy", 2.0f);
        gameManager.GetComponent<GameManager>().IncreaseCoins(1);
        if (!GameManager.hapticsDisabled)
            MMVibrationManager.Haptic(HapticTypes.Selection);
    }

    void OnTriggerEnter2D(Collider2D other)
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
