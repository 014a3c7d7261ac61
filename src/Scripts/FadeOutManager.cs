/*
 * Raises a SleekRender colorize alpha from 0 to 255 over fadeDuration seconds after each enable,
 * and clears it on disable.
 */
using UnityEngine;

public class FadeOutManager : MonoBehaviour
{
    public SleekRender.SleekRenderSettings sleekSettingsObj;

    public float fadeDuration;
    float fadeProgress;

    void OnEnable()
    {
        // A zero duration would divide by zero in Update, so it falls back to half a second.
        if (fadeDuration == 0)
            fadeDuration = 0.5f;

        fadeProgress = 0;
    }

    void OnDisable()
    {
        sleekSettingsObj.colorize.a = 0;
    }

    void Update()
    {
        fadeProgress += Time.deltaTime / fadeDuration;
        fadeProgress = Mathf.Clamp(fadeProgress, 0.0f, 1.0f);
        byte fadeAlpha = (byte)(fadeProgress * 255.0f);
        sleekSettingsObj.colorize.a = fadeAlpha;
    }
}
