/*
 * Static helpers turn a second count into minute:second text, with or without hundredths, or cut a
 * value down to two decimals.
 */
using UnityEngine;

public class TimeFormatter : MonoBehaviour {

    // This methods convert the input value into a string for display in the right format


    public static string ConvertTimeToStringLight(float timeInSec)
    {
        int minInt = Mathf.FloorToInt(timeInSec / 60);
        int secInt = Mathf.FloorToInt(timeInSec - minInt * 60);
        int centInt = Mathf.FloorToInt(((timeInSec % 1f) * 100));

        // E.g. 83.456 s gives "1:23"; the fraction is dropped, never rounded.
        return string.Format("{0:0}:{1:00}", minInt, secInt);
    }


    public static string ConvertTimeToStringFull (float valueInSeconds)
    {
        int minInt = Mathf.FloorToInt(valueInSeconds / 60);
        int secInt = Mathf.FloorToInt(valueInSeconds - minInt * 60);
        int centInt = Mathf.FloorToInt(((valueInSeconds % 1f) * 100));

        // The same 83.456 s gives "1:23.45", with hundredths floored rather than rounded.
        return string.Format("{0:0}:{1:00}.{2:00}", minInt, secInt, centInt);
    }


    public static float RemoveUselessDecimals (float valueInSeconds)
    {
        int secInt = Mathf.FloorToInt(valueInSeconds);
        int centInt = Mathf.FloorToInt(((valueInSeconds % 1f) * 100));

        // Truncates past the hundredths: 83.456 becomes 83 + 45 × 0.01 = 83.45.
        return secInt + centInt * .01f;
    }


}
