/*
 * Drains a cooldown image over GameManager's revive duration, then hides its own object;
 * re-enabling restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveButtonCD : MonoBehaviour {


    float cd_duration;
    public Image reviveCdImage;

    float cdEndtimeStamp;
    float progress;


    void OnEnable()
    {
        cd_duration = GameManager.reviveCD_Duration;
        cdEndtimeStamp = Time.time + cd_duration;
    }


    void Update () {

        // Falls from 1 at enable down to 0; e.g. 2 s left of a 4 s duration gives 0.5.
        progress = (cdEndtimeStamp - Time.time) / cd_duration;
        reviveCdImage.fillAmount = progress;

        if (progress <= 0)
        {
            gameObject.SetActive(false);
        }
	}
}
