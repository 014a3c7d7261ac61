/*
 * Runs one play session of the snake maze game from scene load to the next scene load. Awake
 * resets the static session state and loads the saved profile. It also picks up the score and
 * sublevel left by the previous scene, reapplies any cheat settings and sets the A/B test flags.
 * Start and DelayedStart place the starter and HUD and then enable input. During play, other
 * components call UpdateScore, DecrementTotalPellets, PassNearTail and GameOver. When the pellet
 * count runs out, LevelComplete saves progress, records the next sublevel on a tagged ScoreKeeper
 * object and plays the end sequence. A death goes through GameOver, an optional rewarded-video
 * revive and FadeToBlack, and both endings finish by reloading build scene 1, where Awake starts
 * the cycle again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SleekRender;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour {
    //REFERENCES
    public Playerball playerBall;
    public PlayerController playerController;
    public GameObject swipeInputReceiver;
    public SleekRenderSettings sleekSettingsObj;
    public MazeBuilder mazeBuilder;
    public GameObject gameStarter;

    //SETTINGS
    public float playerMoveSpeedDefault;
    public float swipeSpeedBoost;
    public float fovIncreaseWhenSpeedUp;
    public float comboNeededForShield;
    public float shieldDuration;
    public float shieldFadeDur;
    public float enemyRespawnDuration;
    public Text levelCompletedText;
    public GameObject congratulationText_Parent;
    public Text congratulationText;
    public Text coinsUI;
    public Text shopCoinsUI;
    public Text scoreUI;
    public Text highScoreUI;
    /// <summary>
    /// Zero-based level index; the UI always shows it plus one, so a value of 0 displays "LEVEL 1".
    /// </summary>
    public static int currentLevel;
    public static int coins;
    public static bool hapticsDisabled;
    public Text levelUI_SimpleText;
    public GameObject levelUI_progressDots;
    public Text levelUI_CurLv_Text;
    public Text levelUI_NxtLv_Text;
    public Image[] subLevel_Icons;
    public GameObject quickRestartButton;
    public GameObject endLevelRestartButton;
    public GameObject swipeAnimParent;
    public GameObject revive_NoThanks_Parent;
    public GameObject respawnCD;
    public Text respawnCDText;
    public GameObject ouchFeedback;
    /// <summary>
    /// Revives still allowed this session; Awake sets it to 1 and Revive subtracts one, so GameOver
    /// offers the rewarded-video revive at most once per scene load.
    /// </summary>
    private int continuesLeft;
    public static bool shieldOn;
    /// <summary>
    /// Seconds the revive buttons stay up before RealGameOver shows the tap-to-continue prompt;
    /// Awake sets it to 6.
    /// </summary>
    public static float reviveCD_Duration;
    public static bool gameOver;
    public static int score;
    public static int highScore;
    public static int activeColorIndex;

    //CAM SETTINGS
    public ColorManager colorManager;
    public Camera cam;
    public GameObject camDummy;
    public RectTransform[] ui_to_MoveUp_OnIpad;

    //CHEATS
    public GameObject cheatsToDisplay;
    public GameObject cheatBGPlate;
    public GameObject cheatFingerTracker;
    public GameObject cheatShadowProj;
    public GameObject cheatHiddenPlayerRefPoint;
    public GameObject cheatFixedCam_MoveControls;

    //HAPTIC SYSTEM
    private bool hapticsSupported;

    //END CINEMATIC
    public GameObject endGameMessagePage1;
    public GameObject endCinematic;
    public ParticleSystem confettiRain;
    public ParticleSystem confettiExplosion;
    public ParticleSystem confettiExplo_Big;
    public ParticleSystem confettiFail_L;
    public ParticleSystem confettiFail_R;

    //AUDIO
    private int currentCheckpointIndex;
    public GameObject ballRespawnParticle;
    public FadeOutManager fadeManager;
    private bool isShowingCP;

    //SKINS SYSTEM
    public static string[] skinStates;
    public static int currentSkinIndex;
    private int skinMaxNumber;

    public GameObject[] ui_To_Disable_At_Start;

    /// <summary>
    /// Set in Awake to "continue" when a ScoreKeeper object carried over from the previous scene,
    /// otherwise to "normal".
    /// </summary>
    public static string currentGameMode;

    //ADS
    private Canvas noAdsCanvas;

    //FOV
    public static float camDefaultFov;

    //COMBO GAUGE
    public GameObject comboGaugeParent;
    public Image comboGaugeFilling;
    /// <summary>
    /// Pellets eaten toward the shield; AnimateComboGauge divides it by comboNeededForShield to
    /// fill the gauge, and SpeedUp resets it to 0.
    /// </summary>
    public static int pelletCombo;
    public static int enemyCombo;
    private float shieldRemainTime;
    public CamMover camMover;
    private bool shieldIsTurningOff;

    //WOW FEEDBACK
    public GameObject wowFeedback;
    private Animator wowFeedbackAnimator;
    private GameObject scoreKeeper;

    //AUDIO
    public AudioSource audiosource1; //used for music, SFX1 and voice pellet
    public AudioSource audiosource2; //used for SFX2 (whoosy sound when passing near player's tail)
    public AudioSource audiosource3; // used for SFX3, like shield, enemy turning on etc

    public AudioClip sound_BallExpl;
    public AudioClip sound_Click;
    public AudioClip sound_PassNearTail;
    public AudioClip sound_EndMap;
    public AudioClip sound_ShieldOn;
    public AudioClip sound_ShieldOff;
    private Color vignetteDefaultColor;

    //END MAP
    private int totalPellets;
    public GameObject exitPole;
    public GameObject exitPoleRefPos;
    public GameObject playerTrail_ForIntroAnim;
    public GameObject particleDust;
    public GameObject particleDust_Burst;
    /// <summary>
    /// One-based index of the sublevel within the current level, running from 1 to
    /// subLevelsPerLevel and restored from the ScoreKeeper in Awake.
    /// </summary>
    public static int currentSubLevel;
    public static bool subLevelSystem;
    public static int subLevelsPerLevel;


    //AB TEST VARIABLES
    public static bool isUsingBGArt; //this is a special level that displays a picture in the background so players can draw along the way
    public static bool usingStrongHaptics; //use stronger haptics for all the haptic effects (AB test is currently controlling the level of haptics)
    public static bool noAdsBeforeLv5; // enable/disable the rule of no Ads before level 5
    public static bool changeColorEveryLevel; //should we change color every level? or every time a maptype is refreshed?
    public static bool moreLevelPatterns;//select a bigger list of mapTypesPatterns in randome pick instead per level
    public static bool isUsingFixedCam; //use fixed camera for parts of the level
    public static bool usingSpecialLevels;

    public GameObject tapToContinueUI;
    public Image settingButtonImage;
    private string levelID;
    public GameObject bonusStageUI;


    /// <summary>
    /// Time.timeScale is global and outlives scene loads, so it is reset here in case a slow-motion
    /// effect or pause was active when the scene reloaded.
    /// </summary>
    private void Awake() {
        Time.timeScale = 1;
        // The statics are reset to defaults before Load, so a missing or refused save file still
        // leaves a clean level 0 profile with no coins.
        highScore = 0;
        gameOver = false;
        currentLevel = 0;
        coins = 0;
        skinMaxNumber = 100;
        currentSkinIndex = 0;
        hapticsSupported = true;
        Load();
        Debug.Log("LOADED FILE - Level is: " + currentLevel);
        Debug.Log("HAPTIC DISABLED = " + hapticsDisabled);
        pelletCombo = 0;
        enemyCombo = 0;
        swipeInputReceiver.SetActive(false);
        subLevelsPerLevel = 3; // it's possible to have 2 or 3 subLevels
        // Builds the default skin table only when neither an earlier scene nor Load has supplied
        // one: index 0 is "available" and indices 1 to 99 are "locked".
        if (skinStates == null) {
            skinStates = new string[skinMaxNumber];
            skinStates[0] = "available";
            for (int i = 1; i < skinMaxNumber; i++) {
                skinStates[i] = "locked";
            }
        }

        // A ScoreKeeper object tagged here comes from CreateScoreKeeper after a completed level;
        // its score and sublevel resume the run, and StartGame destroys it afterwards.
        scoreKeeper = GameObject.FindGameObjectWithTag("ScoreKeeper");
        if (scoreKeeper != null) {
            currentGameMode = "continue";
            currentSubLevel = scoreKeeper.GetComponent<ScoreKeeper>().GetSublevel();
            score = scoreKeeper.GetComponent<ScoreKeeper>().GetScore();
            Debug.Log("TALDALIN - Current SubLevel = " + currentSubLevel);
        }
        else {
            currentGameMode = "normal";
            currentSubLevel = 1;
            Debug.Log("TALDALIN - No Score Keeper object found - Current SubLevel = " + currentSubLevel);
            score = 0;
        }

        // A CheatSettings object made by CreateCheatSettings carries camera position, rotation,
        // field of view, snake type and top UI visibility across the reload.
        GameObject cheatSettings = GameObject.FindGameObjectWithTag("CheatSettings");
        if (cheatSettings != null) {
            CheatSettings settings = cheatSettings.GetComponent<CheatSettings>();
            camMover.SetCamPos(settings.GetCamPos());
            camMover.SetCamParentRot(settings.GetCamAxisRot());
            camMover.SetDefaultFov(settings.GetDefaultFov());
            playerController.SetSnakeColorType(settings.GetSnakeType());
            bool topUIStatus = settings.GetMustHideTopUI();
            Cheat_HideTopUI(topUIStatus);
        }

        if (hapticsDisabled == false && hapticsSupported == false) {
            hapticsDisabled = true;
            Debug.Log("TALDALIN >> Haptics not supported >> setting to DISABLED = " + hapticsDisabled);
        }
        activeColorIndex = 0;
        reviveCD_Duration = 6f;
        currentCheckpointIndex = 0;
        levelCompletedText.text = "";
        endLevelRestartButton.SetActive(false);
        coinsUI.text = coins + "";


        // Each A/B flag is reset to its default below before the cohort switch sets at most one of
        // them, so flags never carry over from a previous scene.
        continuesLeft = 1;
        wowFeedbackAnimator = wowFeedback.GetComponent<Animator>();
        shieldOn = false;
        playerBall.SetTailBonusEnabled(true);
        noAdsBeforeLv5 = true; //used to decide whether we show ads before Lv 5 or not
        changeColorEveryLevel = true;
        usingSpecialLevels = false;
        isUsingFixedCam = false;
        usingStrongHaptics = false;
        moreLevelPatterns = false;
        subLevelSystem = false;
        isUsingBGArt = false;
        colorManager.SetWaypointsColorMultiplier(0.75f);
        // RefreshLevelUI indexes subLevel_Icons from 0 to subLevelsPerLevel - 1, so an array
        // shorter than subLevelsPerLevel would throw there.
        if (subLevel_Icons.Length != subLevelsPerLevel) {
            Debug.LogError("ATTENTION - the number of sprites for sub levels doesnt match the number of sub levels");
        }


        switch (VoodooSauce.GetPlayerCohort()) {
            case "IncludeSpecialLevels":
                Debug.Log("A/B test >> player is in group IncludeSpecialLevels ");
                usingSpecialLevels = true;
                break;
            case "FixedCam":
                Debug.Log("A/B test >> player is in group FixedCam ");
                isUsingFixedCam = true;
                break;
            case "StrongerHaptics":
                usingStrongHaptics = true;
                Debug.Log("A/B test >> player is in group  StrongerHaptics");
                break;
            case "MoreLevelPatterns":
                moreLevelPatterns = true;
                Debug.Log("A/B test >> player is in group  MoreLevelPatterns");
                break;
            // Adds 15 to the inspector speed for this cohort; the change only takes effect because
            // SetMoveSpeed is called after the switch.
            case "IncreaseSnakeSpeed":
                playerMoveSpeedDefault += 15;
                Debug.Log("A/B test >> player is in group  IncreaseSnakeSpeed");
                break;
            default:
                Debug.Log("A/B test >> player is not in a group or is in the control groups");
                break;

        }




        playerController.SetMoveSpeed(playerMoveSpeedDefault);
        playerController.SetSwipeSpeedBoost(swipeSpeedBoost);
    }



    private void Start() {

        // Pads the level number to three digits for the analytics progression ID: 7 gives
        // "Level_007", 42 gives "Level_042" and 123 gives "Level_123".
        if (currentLevel < 10) {
            levelID = "Level_00" + currentLevel;
        }
        else if (currentLevel < 100) {
            levelID = "Level_0" + currentLevel;
        }
        else {
            levelID = "Level_" + currentLevel;
        }



        if (MazeBuilder.isBonusStage) {
            bonusStageUI.SetActive(true);
        }

        // The current field of view is recorded as the default, which BoostMode compares against
        // and restores.
        camDefaultFov = cam.fieldOfView;
        if (highScore > 100) {
            highScoreUI.gameObject.SetActive(true);
            highScoreUI.text = highScore + "";
        }
        else {
            highScoreUI.gameObject.SetActive(false);
        }
        //set Player Spawn Position
        Vector3 spawnPos = mazeBuilder.GetPlayerSpawnPosition();
        gameStarter.transform.position = spawnPos;
        gameStarter.SetActive(true);

        scoreUI.text = score + "";

        congratulationText_Parent.SetActive(false);
        congratulationText.text = "";

        //Refresh UI With correct LV count
        RefreshLevelUI();

        //ADS
        VoodooSauce.ShowCrossPromo();
        VoodooSauce.ShowGDPRBanner();
        isShowingCP = true;


        // When no canvas tagged "NoAdsCanvas" exists, an empty Canvas is created so that StartGame
        // can disable noAdsCanvas without a null check.
        GameObject canvasGO = GameObject.FindWithTag("NoAdsCanvas");
        if (canvasGO == null) {
            canvasGO = new GameObject();
            canvasGO.AddComponent<Canvas>();
        }
        noAdsCanvas = canvasGO.GetComponent<Canvas>();
        sleekSettingsObj.vignetteBeginRadius = 1;
        sleekSettingsObj.vignetteEnabled = false;
        vignetteDefaultColor = sleekSettingsObj.vignetteColor;
        vignetteDefaultColor.a = 1f;
        playerBall.gameObject.SetActive(true);
        // Player input and the collider are switched on 0.3 seconds later by DelayedStart, after
        // the intro trail has started.
        StartCoroutine(DelayedStart(0.3f));



    }

    private void Update() {

        // Debug keys follow: P toggles pause and S toggles slow motion.
        AnimateComboGauge();

        if (Input.GetKeyDown(KeyCode.P)) {
            PauseGame();
        }

        if (Input.GetKeyDown(KeyCode.S)) {
            SlomoGame();
            Debug.Log("SLOMO!");
        }
        if (Input.GetKeyDown(KeyCode.C)) {
            CheckSlomo();
        }



    }

    /// <summary>
    /// Waits 0.05 seconds, shows the intro trail, then waits the rest of delay before enabling
    /// swipe input, the player collider and the dust effects; a delay below 0.05 makes the second
    /// wait non-positive.
    /// </summary>
    public IEnumerator DelayedStart(float delay) {
        yield return new WaitForSeconds(0.05f);
        playerTrail_ForIntroAnim.SetActive(true);
        yield return new WaitForSeconds(delay - 0.05f);
        swipeInputReceiver.SetActive(true);
        swipeAnimParent.SetActive(true);
        playerBall.GetComponent<SphereCollider>().enabled = true;
        particleDust.SetActive(true);
        particleDust_Burst.SetActive(true);
        if (hapticsDisabled == false) {
            MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
        }
    }
    public void SetTotalPellets(int number) {
        totalPellets = number;
    }

    public int GetTotalPellets() {
        return totalPellets;
    }

    /// <summary>
    /// Each call that leaves the count at or below zero calls LevelComplete, so SetTotalPellets
    /// must run before the first pellet is eaten.
    /// </summary>
    public void DecrementTotalPellets() {
        totalPellets--;
        if (totalPellets <= 0) {
            //all pellets where consumed
            //End level!
            LevelComplete();
        }
    }

    public void UpdateScore(int extraPoints) {
        score += extraPoints;
        scoreUI.text = score + "";
        StartCoroutine(BumpScore());
        // The high score is raised in memory here and reaches the save file the next time Save
        // runs, from GameOver, LevelComplete or a cheat.
        if (score > highScore) {
            highScore = score;
        }
    }

    public void AnimateComboGauge() {
        // With pelletCombo 3 and comboNeededForShield 6 the gauge is half full; the cast to float
        // keeps the integer division from rounding 3/6 down to 0.
        float fillAmount = ((float)pelletCombo / comboNeededForShield);
        comboGaugeFilling.fillAmount = fillAmount;
    }

    public void StartGame() {
        foreach (GameObject ui in ui_To_Disable_At_Start) {
            ui.SetActive(false);
        }
        noAdsCanvas.enabled = false;
        // Adding zero points refreshes the score label and plays the bump animation with the
        // carried-over score.
        UpdateScore(0);
        playerBall.EnableTrail();
        Debug.Log("GAME MANAGER >> Start Game!");
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, levelID);
        HideCP();
        VoodooSauce.OnGameStarted();
        // The carried-over values were already read in Awake, so the ScoreKeeper is destroyed here
        // once play begins.
        if (scoreKeeper != null)
            Destroy(scoreKeeper);
    }

    public void HideCP() {
        if (isShowingCP) {
            VoodooSauce.HideCrossPromo();
        }

    }

    public void RefreshLevelUI() {
        if (subLevelSystem == true) {
            levelUI_SimpleText.gameObject.SetActive(false);
            levelUI_progressDots.SetActive(true);

            levelUI_CurLv_Text.text = "" + (currentLevel + 1);
            levelUI_NxtLv_Text.text = "" + (currentLevel + 2);
            // Icons for sublevels up to and including the current one are white and later ones
            // grey; with 3 sublevels and currentSubLevel 2, icons 0 and 1 turn white and icon 2
            // turns grey.
            for (int i = 1; i <= subLevelsPerLevel; i++) {
                if (i <= currentSubLevel) {
                    subLevel_Icons[i - 1].color = Color.white;
                }
                else {
                    subLevel_Icons[i - 1].color = Color.grey;
                }
            }
        }
        else {
            levelUI_SimpleText.gameObject.SetActive(true);
            levelUI_SimpleText.text = "LEVEL " + (currentLevel + 1);
            levelUI_progressDots.SetActive(false);
        }

    }


    /// <summary>
    /// Toggles between the default field of view and one and a half times it, for example 60 to 90
    /// and back; any other current value, such as one left by a zoom effect, snaps back to the
    /// default.
    /// </summary>
    public void BoostMode() {
        float camFov = cam.fieldOfView;
        if (camFov == camDefaultFov) {
            camFov *= 1.5f;
        }
        else {
            camFov = camDefaultFov;
        }
        cam.fieldOfView = camFov;
    }

    public void PauseGame() {
        if (Time.timeScale > 0) {
            Time.timeScale = 0;
        }
        else {
            Time.timeScale = 1;
        }
    }

    public void SlomoGame() {
        // The 0.95 threshold means a time scale still recovering from SlomoEffect, such as 0.5,
        // goes to normal speed rather than to 0.1.
        if (Time.timeScale > 0.95f) {
            Time.timeScale = 0.1f;
        }
        else {
            Time.timeScale = 1f;
        }
    }

    public void CheckSlomo() {

    }

    public float ConvertTimerForSave(float valueInSeconds) {
        // Clamps to the range 0 to 180 and drops the fraction: 42.9 gives 42, 200.7 gives 180 and
        // -3 gives 0.
        return Mathf.FloorToInt(Mathf.Clamp(valueInSeconds, 0, 180));
    }



    public void UnlockBG(int bgToUnlock) {

    }


    public void Click_QuitRevisitButton() {
        GameObject revisitObj = GameObject.FindGameObjectWithTag("Revisit");
        if (revisitObj != null) {
            Destroy(revisitObj);
        }
        Restart();
    }

    public void SpeedUp() {
        Debug.Log("DOING SPEED UP - " + Time.time);
        pelletCombo = 0;
        playerController.SetMoveSpeed(playerMoveSpeedDefault);
    }

    public void PassNearTail() {
        Debug.Log("PASS NEAR TAIL - " + Time.time);
        // Drops time to 0.2 for 0.7 real seconds, then raises it by a factor of 1.1 each frame
        // until normal speed returns.
        StartCoroutine(SlomoEffect(0.7f, 1.1f));
        PlaySoundFromSource2(sound_PassNearTail, 1);
    }

    /// <summary>
    /// Shrinks the score label from 1.35 toward 1 in steps of 0.15 progress, which takes seven
    /// frames: progress 0, 0.15 and so on up to 0.9, where the scale is about 1.035.
    /// </summary>
    IEnumerator BumpScore() {
        RectTransform rt = scoreUI.GetComponent<RectTransform>();
        float startScale = 1.35f;
        float scale = startScale;
        float progress = 0;
        float step = 0.15f;
        while (progress < 1) {
            scale = Mathf.Lerp(startScale, 1, progress);
            rt.localScale = scale * Vector3.one;
            progress += step;

            yield return new WaitForEndOfFrame();
        }
    }

    public void IncreaseCoins(int amount) {
        coins += amount;
        shopCoinsUI.text = coins + "";
        coinsUI.text = coins + "";
        PlaySoundFromSource3(sound_PassNearTail, 1);
    }

    public void PassCheckpoint() {
        currentCheckpointIndex++;
    }

    /// <summary>
    /// Each source plays one clip at a time, so a new call on the same source cuts off the clip
    /// that source was playing.
    /// </summary>
    public void PlaySoundFromSource1(AudioClip clip, float pitch) {
        audiosource1.clip = clip;
        audiosource1.pitch = pitch;
        audiosource1.Play();
    }

    public void PlaySoundFromSource2(AudioClip clip, float pitch) {
        audiosource2.clip = clip;
        audiosource2.pitch = pitch;
        audiosource2.Play();
    }

    public void PlaySoundFromSource3(AudioClip clip, float pitch) {
        audiosource3.clip = clip;
        audiosource3.pitch = pitch;
        audiosource3.Play();
    }

    public void GameOver() {
        quickRestartButton.SetActive(false);
        PlaySoundFromSource3(sound_BallExpl, 1);
        playerController.OpenMouth();
        playerController.SetIsMoving(false);
        playerController.ToggleCollision(false);
        swipeInputReceiver.SetActive(false);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, levelID);
        VoodooSauce.OnGameFinished(false, score);

        // RealGameOver is started by name so that ClickNoThanks and ClickReviveButton can stop it
        // with StopCoroutine before its wait ends and the tap-to-continue prompt appears.
        if (continuesLeft > 0 && VoodooSauce.IsRewardedVideoAvailable() == true) {
            revive_NoThanks_Parent.SetActive(true); // show buttons to ask if player wants to watch rewarded video
            StartCoroutine("RealGameOver", reviveCD_Duration);
        }
        else {
            //player already revived once or there's no ad available, just execute realGameOver right away
            Debug.Log(Time.time + " - TALDALIN >>  ADS >> Not Showing Revive Button (no rwd ad is available, or player already used revive once");
            // Without a revive offer the delay is zero, so the tap-to-continue prompt comes right
            // after the fail text and confetti.
            StartCoroutine("RealGameOver", 0f);
        }
        // Saving here stores the high score reached during the failed run.
        Save();
    }

    public void ClickNoThanks() {
        Debug.Log(Time.time + " - TALDALIN >>  ADS >> Clicked No Thanks Button");
        StopCoroutine("RealGameOver");
        revive_NoThanks_Parent.SetActive(false);
        ouchFeedback.SetActive(false);
        StartCoroutine(FadeToBlack());
    }
    public IEnumerator RealGameOver(float delay) {
        // The fail text and confetti run as soon as the coroutine starts, before the wait;
        // stopping the coroutine during the wait only prevents the prompt.
        string ouchText = GenerateRandomOuchText();
        ouchFeedback.GetComponent<Text>().text = ouchText;
        ouchFeedback.SetActive(true);
        confettiFail_L.Play();
        confettiFail_R.Play();
        yield return new WaitForSeconds(delay);
        tapToContinueUI.SetActive(true);
    }

    public void TapToContinue() {
        StartCoroutine(FadeToBlack());

    }

    public void ClickReviveButton() {
        Debug.Log(Time.time + " - TALDALIN >>  ADS >> Clicked Revive Button - Trying to show rewarded video");
        revive_NoThanks_Parent.SetActive(false);
        StopCoroutine("RealGameOver");
        ouchFeedback.SetActive(false);
        // Show a rewarded video - and revive the player when it's done (video completed callback)
        VoodooSauce.ShowRewardedVideo(DecideToReviveOrNot);
    }

    /// <summary>
    /// A completed video revives the player; otherwise the scene fades out and restarts just as it
    /// does after "No Thanks".
    /// </summary>
    public void DecideToReviveOrNot(bool completed) {
        Debug.Log("TALDALIN >> ADS >>Rewarded video callback >> Rewarded Video was completed = " + completed);
        Debug.Log("TALDALIN >> Temporary hack - enforcing Revive no matter what");
        if (completed == true) {
            Debug.Log("CALLBACK >> Rewarded Video was indeed completed => " + completed);
            Revive();
        }
        else {
            Debug.Log("CALLBACK >> Rewarded Video was NOT completed => " + completed);
            StartCoroutine(FadeToBlack());
        }
    }



    /// <summary>
    /// Undoes the game-over state: normal time, collision and input back on, the fail confetti
    /// hidden and the snake restored to its earlier state, and one revive is used up.
    /// </summary>
    public void Revive() {
        Time.timeScale = 1;
        Debug.Log(Time.time + " TALDALIN >> Reviving Player");
        confettiFail_L.gameObject.SetActive(false);
        confettiFail_R.gameObject.SetActive(false);
        fadeManager.enabled = false;
        camDummy.GetComponent<CamMover>().enabled = true;
        playerBall.gameObject.SetActive(true);
        playerController.ToggleCollision(true);
        playerController.RestoreSnakeAtPreviousState();
        playerController.CloseMouth();
        swipeInputReceiver.SetActive(true);
        quickRestartButton.SetActive(true);
        continuesLeft -= 1;
    }

    /// <summary>
    /// Shows "REWINDED!" for delay seconds and then "GO!" for another delay seconds before hiding
    /// the panel, so the whole countdown lasts twice delay.
    /// </summary>
    public IEnumerator RespawnCountdown(float delay) {

        respawnCD.SetActive(true);
        respawnCDText.text = "REWINDED!";
        yield return new WaitForSeconds(delay);
        respawnCDText.text = "GO!";
        ballRespawnParticle.SetActive(false);
        yield return new WaitForSeconds(delay);
        respawnCDText.text = "";

        respawnCD.SetActive(false);


    }

    /// <summary>
    /// Enables the fade and waits half a second of scaled time before restarting the scene, with no
    /// interstitial before level 5 when noAdsBeforeLv5 is set.
    /// </summary>
    public IEnumerator FadeToBlack() {

        if (fadeManager.enabled == false) {
            fadeManager.enabled = true;
        }
        yield return new WaitForSeconds(0.5f);
        if (noAdsBeforeLv5 && currentLevel < 5) {
            Restart();
        }
        else {
            // Restart is passed as the completion callback, so the scene reloads once the
            // interstitial call finishes.
            VoodooSauce.ShowInterstitial(Restart,false);
        }
    }


    public void Restart() {
        Debug.Log("TALDALIN >> Restart");
        // Every restart path reloads build index 1, which runs Awake again with whatever the
        // statics and the save file now hold.
        SceneManager.LoadScene(1);
    }

    public void LevelComplete() {
        Debug.Log(Time.time + " - TALDALIN >> GAME MANAGER >> LEVEL COMPLETE");
        playerController.SetIsMoving(false);
        swipeInputReceiver.SetActive(false);
        playerController.CloseMouth();
        levelUI_SimpleText.gameObject.SetActive(false);
        quickRestartButton.SetActive(false);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, levelID);
        if (hapticsDisabled == false) {
            MMVibrationManager.Haptic(HapticTypes.Success);
        }
        string congratsText = "";
        bool bigConfettiExplo = false;
        // With sublevels on, only finishing the last sublevel advances currentLevel; for example,
        // with 3 per level, clearing sublevel 3 moves the level on while sublevels 1 and 2 show
        // "CLEARED!".
        if (subLevelSystem == true) {
            if (currentSubLevel == subLevelsPerLevel) {
                currentLevel++;
                congratsText = "STAGE " + currentLevel + " COMPLETED!";
                bigConfettiExplo = true;
            }
            else {
                congratsText = "CLEARED!";
                bigConfettiExplo = false;
            }


        }
        else {
            currentLevel++;
            congratsText = "STAGE " + currentLevel + " COMPLETED!";
            if (currentLevel > 9) {
                bigConfettiExplo = false;
            }
        }



        // The order matters here: Save stores the already advanced level, and CreateScoreKeeper
        // advances currentSubLevel only after the branch above has read the old value.
        Save();
        CreateScoreKeeper();
        StartCoroutine(SimpleEndSequence(congratsText, bigConfettiExplo));
        Debug.Log("LEVEL COMPLETE - Current Level = " + currentLevel);

        VoodooSauce.OnGameFinished(true, score);
    }

    public IEnumerator SimpleEndSequence(string message, bool bigConfetti) {
        float poleDescentSpeed = 1.5f;
        float secondDelay = 1f;

        // The confetti burst spawns 5 units below the ball, and the big or normal prefab is chosen
        // by bigConfetti.
        Vector3 explosionPos = playerBall.transform.position + new Vector3(0, -5, 0);
        Quaternion explosionRot = confettiExplosion.transform.rotation;
        ParticleSystem confettiExploObj;
        if (bigConfetti == true) {
            confettiExploObj = Instantiate(confettiExplo_Big, explosionPos, explosionRot);
        }
        else {
            confettiExploObj = Instantiate(confettiExplosion, explosionPos, explosionRot);
        }
        confettiExploObj.Play();
        PlaySoundFromSource3(sound_EndMap, 1);

        //Move Pole Down
        exitPole.transform.position = exitPoleRefPos.transform.position + new Vector3(0, 100, 0);
        while (exitPole.transform.position != exitPoleRefPos.transform.position) {
            exitPole.transform.position = Vector3.MoveTowards(exitPole.transform.position, exitPoleRefPos.transform.position, poleDescentSpeed);
            yield return new WaitForEndOfFrame();
        }


        // The confetti rain spawns 150 units above the ball, and its ConfettiMoveUp component is
        // switched on after spawning.
        Vector3 rainPos = playerBall.transform.position + new Vector3(0, 150, 0);
        Quaternion rainRot = confettiRain.transform.rotation;
        ParticleSystem confettiRainObj = Instantiate(confettiRain, rainPos, rainRot);
        confettiRainObj.Play();
        confettiRainObj.gameObject.GetComponent<ConfettiMoveUp>().enabled = true;


        levelCompletedText.text = message;
        endCinematic.SetActive(true);

        // The end animation runs as a coroutine on the player controller, so its lifetime is tied
        // to that component rather than to this one.
        playerController.StartCoroutine(playerController.PlayEndMapAnimation());
        // The tap-to-continue prompt appears one second after the end cinematic starts, and
        // tapping it runs FadeToBlack.
        yield return new WaitForSeconds(secondDelay);
        tapToContinueUI.SetActive(true);

    }



    private string GenerateRandomOuchText() {
        //the more the player advances, the more ouch text variety will apear
        //that will make it more fun for the player to see more new messages after a while
        string ouchText = "";
        // Unlocks one more message every ten levels: level 0 gives a range of 1, so the message is
        // always "OUCH!", and level 25 gives ceil(2.5) + 1 = 4, so cases 0 to 3 can be picked; the
        // clamp at 11 keeps the pick within cases 0 to 10.
        int rndRange = Mathf.CeilToInt(currentLevel * .1f) + 1;
        rndRange = Mathf.Clamp(rndRange, 0, 11);

        switch (UnityEngine.Random.Range(0, rndRange)) {
            case 0:
                ouchText = "OUCH!";
                break;
            case 1:
                ouchText = "OOPS!";
                break;
            case 2:
                ouchText = "TRY AGAIN!";
                break;
            case 3:
                ouchText = "MUNCH.";
                break;
            case 4:
                ouchText = "EAT THIS!";
                break;
            case 5:
                ouchText = "TASTY.";
                break;
            case 6:
                ouchText = "YUMMY.";
                break;
            case 7:
                ouchText = "THAT'S TWISTED.";
                break;
            case 8:
                ouchText = "NICE AND CHEWY.";
                break;
            case 9:
                ouchText = "IS THAT GUMMY?";
                break;
            case 10:
                ouchText = "GOBBLE GOBBLE.";
                break;
            default:
                ouchText = "NOOO!";
                break;

        }
        return ouchText;
    }

    /// <summary>
    /// Replaces any existing ScoreKeeper with a new one holding the score and the next sublevel,
    /// which wraps to 1 after the last one: with 3 per level, 1 becomes 2 and 3 becomes 1.
    /// </summary>
    public void CreateScoreKeeper() {
        GameObject scoreKeeper = GameObject.FindGameObjectWithTag("ScoreKeeper");
        if (scoreKeeper != null) {
            Destroy(scoreKeeper);
        }
        GameObject obj = new GameObject();
        // Type.GetType with the bare name "ScoreKeeper" finds the class only while it stays in the
        // global namespace of this assembly; otherwise AddComponent gets a null type.
        obj.AddComponent(Type.GetType("ScoreKeeper"));
        obj.tag = "ScoreKeeper";
        obj.GetComponent<ScoreKeeper>().SetScore(score);
        if (currentSubLevel < subLevelsPerLevel) {
            currentSubLevel++;

        }
        else {
            currentSubLevel = 1;
        }

        obj.GetComponent<ScoreKeeper>().SetSublevel(currentSubLevel);

        Debug.Log("SCORE KEEPER object created - Score = " + score + " -- SubLevel = " + currentSubLevel);

    }


    /// <summary>
    /// Takes a snapshot of the current camera and snake settings into a tagged object that Awake
    /// applies after the next scene load.
    /// </summary>
    public void CreateCheatSettings() {
        GameObject obj = GameObject.FindGameObjectWithTag("CheatSettings");
        if (obj != null) {
            Destroy(obj);
        }
        obj = new GameObject();
        obj.AddComponent(Type.GetType("CheatSettings"));
        obj.tag = "CheatSettings";
        obj.GetComponent<CheatSettings>().SetCamPos(camMover.GetCamPos());
        obj.GetComponent<CheatSettings>().SetCamAxisRot(camMover.GetCamParentRot());
        obj.GetComponent<CheatSettings>().SetDefaultFov(camMover.GetDefaultFov());
        obj.GetComponent<CheatSettings>().SetSnakeType(playerController.GetSnakeColorType());
        obj.GetComponent<CheatSettings>().SetMustHideTopUI(scoreUI.isActiveAndEnabled);
        Debug.Log("CHEAT SETTING object created - SNAKE TYPE = " + playerController.GetSnakeColorType());
    }

    public void QuickRestart() {
        // Reports the run as failed with the current score before fading out and reloading.
        VoodooSauce.OnGameFinished(false, score);


        StartCoroutine(FadeToBlack());
    }
    /// <summary>
    /// File.Create overwrites playerInfo.dat in the persistent data folder with the six profile
    /// fields.
    /// </summary>
    public void Save() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat");

        PlayerData data = new PlayerData();
        data.savedCurrentLevel = currentLevel;
        data.savedCoins = coins;
        data.savedSkinStates = skinStates;
        data.savedCurrentSkinIndex = currentSkinIndex;
        data.savedHapticsDisabled = hapticsDisabled;
        data.savedHighScore = highScore;
        bf.Serialize(file, data);
        file.Close();
        Debug.Log("Player Data Saved");

    }

    public void Load() {
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder accepts only PlayerData, string[] and string, so any other type named in
            // the file throws a SerializationException during Deserialize.
            bf.Binder = new PlayerDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
            PlayerData data;
            try {
                data = (PlayerData)bf.Deserialize(file);
            }
            catch (Exception e) when (e is SerializationException || e is InvalidCastException) {
                Debug.Log("Save file refused: " + e.Message);
                return;
            }
            finally {
                file.Close();
            }

            // The statics are overwritten only after a successful read, so a partial read never
            // leaves a mix of saved and default values.
            currentLevel = data.savedCurrentLevel;
            coins = data.savedCoins;
            skinStates = data.savedSkinStates;
            currentSkinIndex = data.savedCurrentSkinIndex;
            hapticsDisabled = data.savedHapticsDisabled;
            highScore = data.savedHighScore;

        }
    }

    /// <summary>
    /// Deletes the save and reloads the scene, so Awake starts from the defaults; nothing happens
    /// when no save file exists.
    /// </summary>
    public void Cheat_EraseProfile() {
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {
            File.Delete(Application.persistentDataPath + "/playerInfo.dat");
            Debug.Log("SAVE FILE WAS DELETED");
            SceneManager.LoadScene(1);
        }
    }


    public IEnumerator AutoTestAllMaps(float delay) {
        yield return new WaitForSeconds(delay);
        Debug.Log("TESTING ALL MAPS >> Map: " + currentLevel);
        LevelComplete();
    }

    #region cheats
    public void ClickCheatButton() {
    }
    public void ClickCloseCheatMenu() {
        cheatsToDisplay.SetActive(false);
    }


    public void ClickCheat_ABTestDebug() {
        VoodooSauce.ShowCohortDebugMenu();
    }



    /// <summary>
    /// Clamps the level to the range 0 to 1000 and refreshes the labels; the change is written to
    /// disk only when CheatConfirmLevel calls Save.
    /// </summary>
    public void CheatUnlockLevel(int lvIncrement) {
        currentLevel += lvIncrement;
        currentLevel = Mathf.Clamp(currentLevel, 0, 1000);
        levelUI_SimpleText.text = "LEVEL " + (currentLevel + 1);
        levelUI_CurLv_Text.text = "" + (currentLevel + 1);
        levelUI_NxtLv_Text.text = "" + (currentLevel + 2);
    }

    public void CheatClearCurrentLevel() {
        cheatsToDisplay.SetActive(false);
        LevelComplete();
    }
    public void Cheat_SetSnakeColorType(string type) {
        playerController.SetSnakeColorType(type);
    }

    public void CheatConfirmLevel() {
        Save();
        SceneManager.LoadScene(1);
    }

    public void ClickCheat_ToggleBG() {
        bool active = cheatBGPlate.activeSelf;
        active = !active;
        cheatBGPlate.SetActive(active);
    }
    public void ClickCheat_ToggleFingerTracker() {
        bool active = cheatFingerTracker.activeSelf;
        active = !active;
        cheatFingerTracker.SetActive(active);
    }
    /// <summary>
    /// Uses the enabled state of the mesh renderer as the toggle: the renderer, trail and shadow
    /// follow it, the reference point shows when the player is hidden, and the ball gets 2 when
    /// visible and 1000 when hidden.
    /// </summary>
    public void ClickCheat_HidePlayerCharacter() {
        MeshRenderer playerMr = playerBall.gameObject.GetComponentInChildren<MeshRenderer>();
        TrailRenderer playerTR = playerBall.gameObject.GetComponentInChildren<TrailRenderer>();
        bool status = playerMr.enabled;
        status = !status;
        playerMr.enabled = status;
        playerTR.enabled = status;
        cheatShadowProj.SetActive(status);
        cheatHiddenPlayerRefPoint.SetActive(!status);
        if (playerMr.enabled == true) {
            playerBall.HideTrailForCheatHidePlayer(2);
        }
        else {
            playerBall.HideTrailForCheatHidePlayer(1000);
        }

    }
    /// <summary>
    /// Following the player on X and the fixed camera are kept apart: turning either one on here
    /// switches the other off.
    /// </summary>
    public void Cheat_CamFollowPlayer() {
        bool status = camMover.GetFollowPlayerOnX();
        status = !status;
        camMover.SetFollowPlayerOnX(status);
        if (camMover.GetFixedCam() == true) {
            camMover.SetFixedCam(false);
        }
    }

    public void Cheat_CamFixed() {
        bool status = camMover.GetFixedCam();
        status = !status;
        camMover.SetFixedCam(status);
        cheatFixedCam_MoveControls.SetActive(status);
        if (camMover.GetFollowPlayerOnX() == true) {
            camMover.SetFollowPlayerOnX(false);
        }

    }

    public void Cheat_MoveCamL() {
        camMover.MoveCamManually(Vector3.left);
    }
    public void Cheat_MoveCamR() {
        camMover.MoveCamManually(Vector3.right);
    }
    public void Cheat_MoveCamU() {
        camMover.MoveCamManually(Vector3.forward);
    }
    public void Cheat_MoveCamD() {
        camMover.MoveCamManually(Vector3.back);
    }

    public void Cheat_ChangeZoomForFIxedCam(float value) {
        camMover.Cheat_ChangeCurrentFov(value);

    }

    public void CheatChangeZoom(float value) {
        // Changes the default field of view only for a perspective camera, because an orthographic
        // camera ignores field of view.
        if (cam.orthographic == false) //no zoom for orthographic
        {
            camMover.Cheat_ChangeDefaultFov(value);
        }
    }




    /// <summary>
    /// The level, score and coin labels follow status, while the high score label and the settings
    /// button image are hidden whatever status is.
    /// </summary>
    public void Cheat_HideTopUI(bool status) {
        levelUI_SimpleText.gameObject.SetActive(status);
        levelUI_progressDots.SetActive(status);
        scoreUI.gameObject.SetActive(status);
        highScoreUI.gameObject.SetActive(false);
        settingButtonImage.enabled = false;
        coinsUI.gameObject.SetActive(status);
        status = !status;
    }

    public void Cheat_UnlockAllSkins() {
        //save unlock status with 'available'
        for (int i = 1; i < skinMaxNumber; i++) {
            skinStates[i] = "available";
        }
        Save();
        SceneManager.LoadScene(1);
    }


    public void Cheat_SlowMotion(float value) {
        // The change is applied only when the new scale stays non-negative: 0.05 plus -0.1 is
        // skipped, and 0.3 plus -0.1 gives 0.2.
        if (Time.timeScale + value >= 0) {
            Time.timeScale += value;
        }
    }

    public void Cheat_SlowMotion_Reset() {
        Time.timeScale = 1;
    }

    public void Cheat_RelockAllSkins() {
        //save unlock status with 'locked'
        for (int i = 1; i < skinMaxNumber; i++) {
            skinStates[i] = "locked";
        }
        Save();
        SceneManager.LoadScene(1);
    }


    #endregion
    #region Playfeel
    /// <summary>
    /// The hold uses real time, so it lasts duration seconds even at a 0.2 time scale; with
    /// returnToNormalSpeed 1.1, 0.2 times 1.1 to the power n reaches 1 after 17 frames, and the
    /// final assignment removes the overshoot.
    /// </summary>
    public IEnumerator SlomoEffect(float duration, float returnToNormalSpeed) {
        Time.timeScale = 0.2f;
        yield return new WaitForSecondsRealtime(duration);
        Debug.Log("CALLING SLOMO EFFECT - " + Time.time);
        while (Time.timeScale < 1f) {
            Time.timeScale *= returnToNormalSpeed;
            yield return new WaitForEndOfFrame();
        }
        Time.timeScale = 1;
    }


    public IEnumerator ZoomInEffect(float zoomAddedValue) {
        float zoomDur = 0.5f;
        float endZoomValue = cam.fieldOfView + zoomAddedValue;
        // The step size assumes the current frame time holds for the whole half second: at 60
        // frames per second that is 30 steps, so a zoomAddedValue of 10 adds about 0.33 per frame.
        float loopCount = zoomDur / Time.deltaTime;
        float zoomAtEachStep = zoomAddedValue / loopCount;
        int loopsDone = 0;


        while (cam.fieldOfView < endZoomValue) {
            cam.fieldOfView += zoomAtEachStep;
            yield return new WaitForEndOfFrame();
            loopsDone++;
            // Stops after 500 frames in any case, and the assignment after the loop sets the exact
            // target field of view.
            if (loopsDone > 500) {
                break;
            }
        }


        cam.fieldOfView = endZoomValue;
    }

    /// <summary>
    /// Uses the same step scheme as ZoomInEffect, adding zoomAddedValue over about half a second
    /// and then setting the exact end value.
    /// </summary>
    public IEnumerator ZoomOutEffect(float zoomAddedValue) {
        float zoomDur = 0.5f;
        float endZoomValue = cam.fieldOfView + zoomAddedValue;
        float loopCount = zoomDur / Time.deltaTime;
        float zoomAtEachStep = zoomAddedValue / loopCount;
        int loopsDone = 0;


        while (cam.fieldOfView < endZoomValue) {
            cam.fieldOfView += zoomAtEachStep;
            yield return new WaitForEndOfFrame();
            loopsDone++;
            if (loopsDone > 500) {
                break;
            }
        }

        cam.fieldOfView = endZoomValue;
    }

    #endregion

    /// <summary>
    /// Fields are stored by name in the binary file, so renaming or removing one stops existing
    /// save files from loading, and Load then falls back to the defaults.
    /// </summary>
    [Serializable]
    private class PlayerData {
        public int savedCurrentLevel;
        public int savedHighScore;
        public int savedCoins;
        public string[] savedSkinStates;
        public int savedCurrentSkinIndex;
        public bool savedHapticsDisabled;

    }

    /// <summary>
    /// Resolves types by full name alone and ignores the assembly name, rejecting everything except
    /// the three types the profile needs.
    /// </summary>
    private sealed class PlayerDataBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            if (typeName == typeof(PlayerData).FullName) {
                return typeof(PlayerData);
            }
            if (typeName == typeof(string[]).FullName) {
                return typeof(string[]);
            }
            if (typeName == typeof(string).FullName) {
                return typeof(string);
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

}
