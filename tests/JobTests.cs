/*
 * Plays each job end to end through GameTest's helpers. Every test begins with Start, which may
 * first move up some levels by cheat. It then drives the game only through the scripted lines
 * given to Do (press, swipe, wait, key, tap) and checks Screen text, scene objects and GameManager
 * statics. GameTest's constructor runs Fresh, so each test starts with an empty save folder,
 * random seed 7, no cohort and a rewarded video available. Each wait advances the game clock, so
 * the positions and texts asserted hold only for the exact order and length of swipes and waits
 * given.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One test a job of ../shared/JOBS.md, played from the start's scene.
public class JobTests : GameTest {
    [Fact]
    public void StartALevel() {
        Start();
        Assert.Contains("LevelText: LEVEL 1", Screen);
        Assert.Contains("ScoreText: 0", Screen);
        // Level 1 has 38 pellets and only Corner waypoints, so its maze has no junction where a
        // swipe could choose the way.
        Assert.Equal(38, Game.GetTotalPellets());
        Assert.All(Object.FindObjectsOfType<Waypoint>(), wp => Assert.Equal("Corner", wp.wpType));
        Assert.Equal(new Color(0.1f, 0.1f, 0.3f), Game.cam.backgroundColor);
        // Before any swipe the game starter sits on the snake's head, and the swipe receiver is
        // already active so the first swipe can start the run.
        Assert.Equal(Head, Game.gameStarter.transform.position);
        Assert.True(Game.swipeInputReceiver.activeSelf);
        // A pointer-down on the start button, with no swipe at all, is enough to clear the SWIPE
        // TO START prompt.
        Do("press StartButton OnPointerDown");
        Assert.DoesNotContain("SWIPE TO START", Screen);
    }

    [Fact]
    public void SteerTheSnake() {
        Start();
        Do("wait 1");
        // After a second with no input the head is still at the maze centre, so the snake waits
        // for a first swipe.
        Assert.Equal(new Vector3(0, 0.5f, 0), Head);
        Do("swipe right", "wait 1");
        Assert.DoesNotContain("SWIPE TO START", Screen);
        Assert.True(Head.x > 8 && Head.z == 0);
        Do("wait 1");
        // With no further swipe, the head reaches the corner at x = 14 and goes on past z = 2, so
        // a corner turns the snake without input.
        Assert.True(Head.x == 14 && Head.z > 2, "turned at the corner by itself");
        Do("wait 0.5");
        // Half a second later the camera dummy's z is within 2 units of the head's z.
        Assert.True(Mathf.Abs(Game.camDummy.transform.position.z - Head.z) < 2, "the camera follows");
    }

    [Fact]
    public void EatPellets() {
        Start();
        PlayerController snake = Find<PlayerController>();
        Do("swipe right", "wait 2");
        Assert.Contains("ScoreText: 1", Screen);
        // Two seconds of eating along the loop build a combo above 9.
        Assert.True(GameManager.pelletCombo > 9);
        // Body length is 8 plus one part per 3 points, by integer division: a score of 12 gives 8
        // + 4 = 12 parts, and 13 or 14 still give 12.
        Assert.Equal(8 + GameManager.score / 3, snake.GetBodyPartsNumber());
    }

    [Fact]
    public void ClearALevel() {
        Start();
        // ClearLoop's one right swipe and eleven-second wait eat every pellet of the level 1 loop.
        ClearLoop();
        Assert.Contains("LevelCompletedText: STAGE 1 COMPLETED!", Screen);
        Assert.Contains("TapToContinueText", Screen);
        Assert.True(Obj("EndCinematic").activeSelf);
        Assert.Null(Obj("Checkpoint"));
        // Clearing removes the checkpoint and every PlayerTail-tagged object. GameObject.Find and
        // FindWithTag see only active objects, so null here can also mean inactive.
        Assert.Null(GameObject.FindWithTag("PlayerTail"));
        // The save file lands in dataDir because GameTest points Application.persistentDataPath
        // there.
        Assert.True(File.Exists(Path.Combine(dataDir, "playerInfo.dat")));
        Do("press GameManager TapToContinue", "wait 1");
        Assert.Contains("LevelText: LEVEL 2", Screen);
        // The score text still reads 38 on level 2, and level 2's maze holds 28 pellets.
        Assert.Contains("ScoreText: 38", Screen);
        Assert.Equal(28, Game.GetTotalPellets());
    }

    [Fact]
    public void CrashAndRevive() {
        // Start(1) moves up one level to LEVEL 2, whose junctions RunIntoBody needs to steer the
        // head into the body.
        Start(1);
        RunIntoBody();
        Assert.Contains("OuchText", Screen);
        // A fill below 1 shows that the revive countdown is already running down.
        Assert.True(Obj("ReviveCountdown").GetComponent<UnityEngine.UI.Image>().fillAmount < 1);
        Vector3 crashedAt = Head;
        // Fresh leaves a rewarded video available, so the revive goes ahead: it rewinds the snake
        // and puts the head more than 5 units from where it crashed.
        Do("press GameManager ClickReviveButton", "wait 0.5");
        Assert.Contains("RespawnCDText: REWINDED!", Screen);
        Assert.True(Vector3.Distance(Head, crashedAt) > 5, "put back as it was a moment before");
        // The rewound snake waits until the next swipe, which shows GO!
        Do("swipe up", "wait 0.5");
        Assert.Contains("RespawnCDText: GO!", Screen);
        Do("wait 0.4");
        // Running back over pellets it ate before the rewind plays the MouthOoh animation and
        // resets the combo to 0.
        Assert.True(Find<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MouthOoh"), "ran over eaten pellets");
        Assert.Equal(0, GameManager.pelletCombo);
        Do("wait 3");
        // Three seconds later the same path crashes again. This time no revive panel is found, a
        // revive press leaves the Ouch screen in place, and the run offers only Tap to continue.
        Assert.Contains("OuchText", Screen);
        Assert.Null(Obj("RevivePanel"));
        Do("press GameManager ClickReviveButton");
        Assert.Contains("OuchText", Screen);
        Assert.Contains("TapToContinueText", Screen);
    }

    [Fact]
    public void Bonuses() {
        Start(1);
        // This is RunIntoBody's opening with a final wait of 1.2 s instead of 1.6 s. It stops
        // before the crash, at a moment that shows a + 100 bonus text and slows time below 1.
        Do("swipe up", "swipe left", "wait 0.8", "swipe right", "wait 1.2");
        Assert.Contains("+ 100", Find<SuperTextMesh>().text);
        Assert.True(Time.timeScale < 1);
        int score = GameManager.score;
        Find<Playerball>().KillEnemy(Obj("Pillar1"));
        Find<Playerball>().KillEnemy(Obj("Pillar1"));
        // Two kills of the same pillar add 25 and then 50, so the score must rise by 75 in all.
        Assert.Equal(score + 25 + 50, GameManager.score);
        Assert.NotNull(Obj("ScoreFeedback(Clone)"));
        Do("wait 1.1");
        // The ScoreFeedback clone made by a kill is gone within 1.1 seconds.
        Assert.Null(Obj("ScoreFeedback(Clone)"));
    }

    [Fact]
    public void CoinsAndDiamonds() {
        Start();
        // References are taken before the run. After the pickups destroy themselves, Unity's
        // overloaded == reports the destroyed components as null, which the last assert checks.
        Coin coin = Find<Coin>();
        Diamond diamond = Find<Diamond>();
        Do("swipe right", "wait 5");
        Assert.Contains("CoinsText: 1", Screen);
        // The coin count shows in both CoinsText and the shop's ShopCoinsText.
        Assert.Equal("1", TextOf("ShopCoinsText"));
        Assert.True(coin.animator.GetCurrentAnimatorStateInfo(0).IsName("PickUp"));
        Assert.True(diamond.animator.GetCurrentAnimatorStateInfo(0).IsName("PickUp"));
        Do("wait 2");
        Assert.True(coin == null && diamond == null);
    }
}

/// <summary>
/// Menu jobs from level 1: skin shop, settings, cheats, camera cheats, saved progress and keyboard
/// keys.
/// </summary>
public class MenuJobTests : GameTest {
    [Fact]
    public void SkinShop() {
        Start();
        Do("press SkinShop Click_OpenSkinShop");
        // Opening the shop swaps the main camera for the shop camera, hides the main canvas from
        // GameObject.Find and disables the snake's controller.
        Assert.True(Obj("SkinShopCamera").GetComponent<Camera>().enabled && !Game.cam.enabled);
        Assert.Null(Obj("MainCanvas"));
        Assert.False(Find<PlayerController>().enabled);
        Assert.Contains("SkinCounterText: SKINS 1/4", Screen);
        Do("press SkinShop ClickSkinButton 1");
        Assert.Contains("PopupPriceText: 5", Screen);
        // Skin button 1 costs 5 coins. With none, the buy button is not interactable and an unlock
        // press leaves the count at 1/4.
        Assert.False(Obj("BuySkinButton").GetComponent<UnityEngine.UI.Button>().interactable);
        Do("press SkinShop ClickUnlockSkin");
        Assert.Contains("SKINS 1/4", Screen);
        // Seven coins make skin 1 affordable. Buying it leaves 7 - 5 = 2 coins, saves, and shows
        // up under 1-based names: button index 1 is SkinButton2 and its model is Skin2, now under
        // Playerball.
        Do("press SkinShop ClickClosePopupButton", "press GameManager IncreaseCoins 7", "press SkinShop ClickSkinButton 1");
        Assert.True(Obj("BuySkinButton").GetComponent<UnityEngine.UI.Button>().interactable);
        Do("press SkinShop ClickUnlockSkin");
        Assert.Contains("ShopCoinsText: 2", Screen);
        Assert.Contains("SkinButton2Text: NEW!", Screen);
        Assert.Contains("SKINS 2/4", Screen);
        Assert.Equal("Playerball", Obj("Skin2").transform.parent.name);
        Assert.True(File.Exists(Path.Combine(dataDir, "playerInfo.dat")));
        Do("press SkinShop ClickSkinButton 3");
        // Skin 3 is not for sale: its popup names a goal to reach on level 2 instead of a price.
        Assert.Contains("PopupGoalText: Get Crown for Lv.2 speedrun", Screen);
        Do("press SkinShop ClickClosePopupButton", "press SkinShop ClickSkinButton 0");
        // Button 0 puts the default skin back on, as currentSkinIndex 0.
        Assert.Equal(0, GameManager.currentSkinIndex);
        Do("press SkinShop Click_CloseSkinShop");
        Assert.True(Game.cam.enabled && Find<PlayerController>().enabled);
        // With 98 more coins, 100 in hand, a restart shows the shop's red dot.
        Do("press GameManager IncreaseCoins 98", "press SkinShop Click_CloseSkinShop", "press GameManager Restart", "wait 0.1");
        Assert.NotNull(Obj("SkinShopRedDot"));
    }

    [Fact]
    public void Settings() {
        Start();
        Do("press SettingsMenu ClickOpenSettings");
        Assert.True(Obj("SettingsCamera").GetComponent<Camera>().enabled && !Game.cam.enabled);
        Assert.False(Find<PlayerController>().enabled);
        // Inside the open panel the haptics button turns haptics off and switches its sprite to
        // HapticsOff, and closing the panel writes the save file.
        Do("press SettingsMenu Click_HapticsButton");
        Assert.True(GameManager.hapticsDisabled);
        Assert.Equal("HapticsOff", Obj("HapticsButton").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Do("press SettingsMenu ClickCloseSettings");
        Assert.True(File.Exists(Path.Combine(dataDir, "playerInfo.dat")));
        Assert.True(Game.cam.enabled && Find<PlayerController>().enabled);
        // Nine presses of the cheat button do not open the cheat menu; the tenth press does.
        for (int i = 0; i < 9; i++) Do("press SettingsMenu ClickCheatButton");
        Assert.Null(Obj("CheatMenu"));
        Do("press SettingsMenu ClickCheatButton");
        Assert.NotNull(Obj("CheatMenu"));
    }

    [Fact]
    public void Cheats() {
        Start();
        Do("press GameManager CheatUnlockLevel 5");
        // CheatUnlockLevel moves by its argument and clamps: +5 from LEVEL 1 gives LEVEL 6, +2000
        // stops at LEVEL 1001, and -2000 stops at LEVEL 1.
        Assert.Contains("LevelText: LEVEL 6", Screen);
        Do("press GameManager CheatUnlockLevel 2000");
        Assert.Contains("LevelText: LEVEL 1001", Screen);
        Do("press GameManager CheatUnlockLevel -2000");
        Assert.Contains("LevelText: LEVEL 1", Screen);
        Do("press GameManager ClickCheat_HidePlayerCharacter");
        Assert.False(GameObject.FindWithTag("Player").GetComponent<MeshRenderer>().enabled);
        // Hiding the snake disables its renderer, and a hidden reference point stays on the head's
        // position.
        Assert.Equal(Head, Obj("HiddenPlayerRefPoint").transform.position);
        Do("press GameManager Cheat_HideTopUI false");
        Assert.DoesNotContain("ScoreText", Screen);
        Do("press GameManager Cheat_SlowMotion -0.5");
        // From a time scale of 1, a slow-motion step of -0.5 leaves it at 0.5.
        Assert.Equal(0.5f, Time.timeScale);
        Do("press GameManager Cheat_SlowMotion_Reset", "press GameManager Cheat_UnlockAllSkins", "press SkinShop Click_OpenSkinShop");
        // All four skins count as unlocked, and with the shop open no SettingsText is on screen.
        Assert.Contains("SKINS 4/4", Screen);
        Assert.DoesNotContain("SettingsText", Screen);
        Do("press GameManager Cheat_RelockAllSkins", "wait 0.1");
        // The relocked count shows only after a short wait, so it is read from the shop text after
        // wait 0.1.
        Assert.Equal("SKINS 1/4", TextOf("SkinCounterText"));
        Do("press GameManager Cheat_EraseProfile", "wait 0.1");
        // Erasing the profile deletes the save file from dataDir.
        Assert.False(File.Exists(Path.Combine(dataDir, "playerInfo.dat")));
        Do("wait 0.5", "press GameManager CheatClearCurrentLevel");
        Assert.Equal(1, GameManager.currentLevel);
    }

    [Fact]
    public void CameraCheatsAndSnakeTypeComeBackAfterAReload() {
        Start();
        CamMover camMover = Find<CamMover>();
        Do("press GameManager Cheat_CamFixed", "press GameManager Cheat_MoveCamL");
        Assert.True(camMover.GetFixedCam());
        // Fixed camera plus one step left puts the camera 2 units left of MazeBuilder.camRefPos.
        Assert.Equal(MazeBuilder.camRefPos + Vector3.left * 2, camMover.transform.position);
        Do("press GameManager Cheat_ChangeZoomForFIxedCam 5");
        // A fixed-camera zoom of 5 gives a field of view of 65. CheatChangeZoom 10 below gives a
        // default of 70 once reloaded.
        Assert.Equal(65, Game.cam.fieldOfView);
        Do("press GameManager Cheat_CamFollowPlayer");
        Assert.True(camMover.GetFollowPlayerOnX() && !camMover.GetFixedCam());
        Do("press GameManager CheatChangeZoom 10", "press GameManager Cheat_SetSnakeColorType Striped");
        camMover.SetCamParentRot(Quaternion.Euler(0, 30, 0));
        // CreateCheatSettings records the snake colour type, zoom and camera parent rotation, and
        // CheatConfirmLevel reloads. Each of them returns; the 30° rotation shows on the Sign's
        // yaw, and the score text comes back too.
        Do("press GameManager CreateCheatSettings", "press GameManager CheatConfirmLevel", "wait 0.1");
        Assert.Equal("Striped", Find<PlayerController>().GetSnakeColorType());
        Assert.Equal(70, Find<CamMover>().GetDefaultFov());
        Assert.Equal(30, Obj("Sign").transform.eulerAngles.y, 3);
        Assert.Contains("ScoreText", Screen);
    }

    [Fact]
    public void ProgressIsKept() {
        Start();
        // Pressed outside the settings panel, the haptics button changes nothing; pressed inside
        // it, the change holds and is saved on close.
        Do("press GameManager IncreaseCoins 12", "press GameManager UpdateScore 150", "press SettingsMenu Click_HapticsButton");
        Assert.False(GameManager.hapticsDisabled);
        Do("press SettingsMenu ClickOpenSettings", "press SettingsMenu Click_HapticsButton", "press SettingsMenu ClickCloseSettings");
        // Skin state and index are set directly. After the reload, index 2 is worn as Skin3 under
        // Playerball.
        GameManager.skinStates[2] = "new";
        GameManager.currentSkinIndex = 2;
        Do("press GameManager CheatConfirmLevel", "wait 0.1");
        Assert.Contains("CoinsText: 12", Screen);
        Assert.Contains("HighScoreText: 150", Screen);
        Assert.True(GameManager.hapticsDisabled);
        Assert.Equal("new", GameManager.skinStates[2]);
        Assert.Equal("Playerball", Obj("Skin3").transform.parent.name);
        // Each pass writes a save file holding an object of the wrong type: first an ArrayList,
        // then a string. Loading it gives a fresh profile with 0 coins, and the save made on
        // closing settings replaces the bad file, so 3 coins survive the next restart.
        foreach (object unexpected in new object[] { new System.Collections.ArrayList { 1 }, "text" }) {
            using (FileStream f = File.Create(Path.Combine(dataDir, "playerInfo.dat")))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, unexpected);
            Do("press GameManager Restart", "wait 0.1");
            Assert.Contains("CoinsText: 0", Screen);
            Do("press GameManager IncreaseCoins 3", "press SettingsMenu ClickOpenSettings", "press SettingsMenu ClickCloseSettings");
            Do("press GameManager Restart", "wait 0.1");
            Assert.Contains("CoinsText: 3", Screen);
        }
    }

    [Fact]
    public void Keys() {
        Start();
        // P pauses at time scale 0 and a second P unpauses; S sets a 0.1 slow motion and a second
        // S returns to 1.
        Do("key P");
        Assert.Equal(0, Time.timeScale);
        Do("key P", "key S");
        Assert.Equal(0.1f, Time.timeScale);
        Do("key S");
        Assert.Equal(1, Time.timeScale);
    }
}

public class WorldJobTests : GameTest {
    [Fact]
    public void ABCohorts() {
        // Fresh runs before each cohort, so only one cohort flag is set at a time, and null stands
        // for no cohort. Every flag must be on for its own cohort only, and IncreaseSnakeSpeed
        // raises the default speed from 10 to 25.
        foreach (string cohort in new[] { "IncreaseSnakeSpeed", "FixedCam", "StrongerHaptics", "MoreLevelPatterns", "IncludeSpecialLevels", null }) {
            Fresh();
            VoodooSauce.playerCohort = cohort;
            Start(1);
            Assert.Equal(cohort == "IncreaseSnakeSpeed" ? 25 : 10, Game.playerMoveSpeedDefault);
            Assert.Equal(cohort == "FixedCam", Find<CamMover>().GetFixedCam());
            Assert.Equal(cohort == "StrongerHaptics", GameManager.usingStrongHaptics);
            Assert.Equal(cohort == "MoreLevelPatterns", GameManager.moreLevelPatterns);
            // The BONUS STAGE text appears on level 2 only for the IncludeSpecialLevels cohort.
            Assert.Equal(cohort == "IncludeSpecialLevels", Screen.Contains("BONUS STAGE"));
        }
    }

    [Fact]
    public void CameraAndEffects() {
        Start();
        CamMover camMover = Find<CamMover>();
        float sparklesZ = Obj("Sparkles").transform.position.z;
        Assert.True(Obj("WowFeedback").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Wow"));
        Do("press GameManager ClickCheat_ToggleFingerTracker", "tap", "swipe right", "wait 2.5");
        // With the finger tracker on, a tap moves it away from the origin.
        Assert.NotEqual(Vector3.zero, Obj("FingerTracker").transform.position);
        Assert.Equal(70, camMover.GetDefaultFov());
        // During the run the default field of view stays 70 while the camera's current field of
        // view is above 60.
        Assert.True(Game.cam.fieldOfView > 60);
        Assert.Equal(Head, Obj("IntroTrail").transform.position);
        Assert.Equal(Head, Obj("ShadowProjector").transform.position);
        // The intro trail and shadow projector sit on the head, and the sparkles have moved more
        // than 50 units forward in z.
        Assert.True(Obj("Sparkles").transform.position.z > sparklesZ + 50);
        Do("wait 8");
        Assert.False(camMover.enabled);
        // Once the level is cleared the camera mover is disabled, the view widens past 70 and the
        // camera dummy turns.
        Assert.True(Game.cam.fieldOfView > 70 && Game.camDummy.transform.eulerAngles.y != 0);
        float rainY = Obj("ConfettiRain(Clone)").transform.position.y;
        Do("press GameManager TapToContinue", "wait 0.3");
        // After TapToContinue the confetti rain rises, and the sleek settings colorize alpha is
        // above 0.
        Assert.True(Obj("ConfettiRain(Clone)").transform.position.y > rainY);
        Assert.True(Game.sleekSettingsObj.colorize.a > 0);
    }

    [Fact]
    public void LevelPieces() {
        Start();
        // Exactly one of the two obstacle sets is in the scene, hence the XOR.
        Assert.True(Obj("ObstaclesA") == null ^ Obj("ObstaclesB") == null);
        Assert.NotNull(Obj("EasyPiece"));
        Assert.Null(Obj("NormalPiece"));
        float treeX = Obj("Tree").transform.position.x;
        // With seed 7 the tree lands between 0.1 and 2 units from x = -20, never exactly on it.
        Assert.True(treeX >= -22 && treeX <= -18 && Mathf.Abs(treeX + 20) >= 0.1f);
        Assert.Contains(Obj("Rock").transform.localPosition.x, new[] { 20f, 22f });
        // The bush takes its placeholder's spot at (-20, 0, -4), and the placeholder is removed.
        Assert.Equal(new Vector3(-20, 0, -4), Obj("Bush").transform.position);
        Assert.Null(Obj("BushPlaceHolder"));
        Fresh();
        Start(4);
        // Level 5 (Start(4)) uses the normal piece instead of the easy one.
        Assert.NotNull(Obj("NormalPiece"));
        Assert.Null(Obj("EasyPiece"));
        GameObject ground = new GameObject("Ground");
        GameObject water = new GameObject("Water");
        water.transform.SetParent(ground.transform);
        water.layer = LayerMask.NameToLayer("Water");
        MeshRenderer waterRend = water.AddComponent<MeshRenderer>();
        ground.AddComponent<MeshRenderer>();
        Find<Assets.Scripts.Water.WaterPropertyBlockSetter>().SetWaterRenderers(ground);
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        waterRend.GetPropertyBlock(block);
        // A child on the Water layer gets _WaterIndex 1 in its property block, and the static
        // count of added water renderers then reads 2.
        Assert.Equal(1, block.GetFloat("_WaterIndex"));
        Assert.Equal(2, Assets.Scripts.Water.WaterPropertyBlockSetter.indexOfWaterRenderersAdded);
    }

    [Fact]
    public void KeptObjectsAndHelpers() {
        Start();
        GameObject timer = Find<TimerForAds>().gameObject, kept = Find<DontDestroyThis>().gameObject;
        Do("press GameManager Restart", "wait 0.1");
        // A restart keeps the same TimerForAds and DontDestroyThis objects, and a Revisitor is
        // present.
        Assert.Same(timer, Find<TimerForAds>().gameObject);
        Assert.Same(kept, Find<DontDestroyThis>().gameObject);
        Assert.NotNull(Find<Revisitor>());
        TimerForAds.StartPlaying();
        Do("wait 2");
        TimerForAds.StopPlaying();
        // Two seconds waited between StartPlaying and StopPlaying count as 2 ± 0.05 seconds, and
        // one game played.
        Assert.InRange(TimerForAds.timeSinceLastAd, 1.95f, 2.05f);
        Assert.Equal(1, TimerForAds.gamesPlayedInThisSession);
        Do("press GameManager Click_QuitRevisitButton", "wait 0.1");
        Assert.Null(Find<Revisitor>());
        Assert.IsType<MyPurchaseDelegate>(VoodooSauce.purchaseDelegate);
        // 75.25 seconds reads 1:15.25 in full form and 1:15 in light form.
        Assert.Equal("1:15.25", TimeFormatter.ConvertTimeToStringFull(75.25f));
        Assert.Equal("1:15", TimeFormatter.ConvertTimeToStringLight(75.25f));
        Find<DecorationsPlacer>().PlaceDecoration("Island", new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), Obj("Island").transform.position);
        PillarPlacer pillars = Find<PillarPlacer>();
        foreach (float x in new[] { 1f, 2, 3 }) pillars.AddPillarAtPos(new Vector3(x, 0, 0));
        Assert.Equal(1, Obj("Pillar1").transform.position.x);
        // Adding pillars at x = 1, 2 and 3 yields Pillar1 at x = 1 and Pillar2 at x = 3.
        Assert.Equal(3, Obj("Pillar2").transform.position.x);
    }
}
