/*
 * Tracks play time across scene loads to pace ads: StartPlaying stamps the start, Update keeps the
 * running duration, StopPlaying adds it to the time since the last ad and counts the game, and
 * ResetTimer clears that total after an ad.
 */
using UnityEngine;

public class TimerForAds : MonoBehaviour {

    // This script has to be in a scene that never loop and can be reloaded without
    // being reloaded (DontDestroyOnLoad)

    public static float timeSinceLastAd;

    public static float currentGameDuration;
    public static float minTimeBetweenAds;
    public static bool isPlayingTheGame;
    private static float startPlayingTimestamp;

    public static int gamesPlayedInThisSession;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Counters begin at zero when this object starts; being static, they keep their values
        // across later scene loads.
        minTimeBetweenAds = 0;

        currentGameDuration = 0;
        timeSinceLastAd = 0;
        gamesPlayedInThisSession = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayingTheGame)
        {
            currentGameDuration = Time.time - startPlayingTimestamp;
        }
    }

    public static void StartPlaying ()
    {
        startPlayingTimestamp = Time.time;
        currentGameDuration = 0;
        isPlayingTheGame = true;

        Debug.Log("TALDALIN >> TIMER FOR ADS >> Starting To Play at : " + startPlayingTimestamp);
    }

    public static void StopPlaying ()
    {
        isPlayingTheGame = false;
        // Uses the duration from the last Update; e.g. starting at 10 s and stopping at 70 s adds
        // about 60 s.
        timeSinceLastAd += currentGameDuration;
        gamesPlayedInThisSession += 1;
        Debug.Log("TALDALIN >> TIMER FOR ADS >> Just finished a game - Duration was " + currentGameDuration
            + " ---- timeSinceLastAd is " + timeSinceLastAd);
    }

    public static void ResetTimer ()
    {
        timeSinceLastAd = 0;

        Debug.Log("TALDALIN >> TIMER FOR ADS >> Ad Timer was reset");
    }

   
}
