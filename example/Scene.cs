// The start's scene: what Unity's scene files would hold, built in code (art is blank).
// Scene 0 holds the objects kept over every load; scene 1 is the game.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SleekRender;
using Assets.Scripts.Water;

public static class Scene {
    static GameObject prefabs; // inactive root: the templates Instantiate copies, as prefabs would be
    // the presses that a button of the game carries ("Component Method"): a finger presses them only through it
    public static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    /// <summary>
    /// Program.Main calls this once, before it reads any command. Both builders are registered
    /// first, because LoadScene looks them up by index. Scene 0 is loaded and one frame is run
    /// before scene 1 is loaded, so the kept objects have already had a frame when the game is
    /// built.
    /// </summary>
    public static void Start() {
        Host.RegisterScene(0, BuildKeptObjects);
        Host.RegisterScene(1, BuildGame);
        Host.LoadScene(0);
        Host.Frame();
        Host.LoadScene(1);
    }

    /// <summary>
    /// The parent is set with worldPositionStays false, so the object starts at the parent's origin
    /// and At's later localPosition is relative to that parent. SetActive runs after parenting, so
    /// active true still leaves an object inactive in the hierarchy when its parent is inactive.
    /// For example, everything under prefabs has activeSelf true but activeInHierarchy false.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true) {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// This returns the same object so calls can chain, as in At(Obj(...), 0, 25,
    /// -12).AddComponent&lt;Camera&gt;(). The coordinates are local to the parent that Obj gave.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z) { go.transform.localPosition = new Vector3(x, y, z); return go; }

    /// <summary>
    /// The size argument only reaches a BoxCollider. For a SphereCollider it is ignored, which is
    /// why the body part and pellet pass Vector3.one and then set radius on the returned collider
    /// (0.4 and 0.3).
    /// </summary>
    static T Box<T>(GameObject go, Vector3 size, bool trigger) where T : Collider, new() {
        T col = go.AddComponent<T>();
        col.isTrigger = trigger;
        if (col is BoxCollider) (col as BoxCollider).size = size;
        return col;
    }

    /// <summary>
    /// The default text is empty, and Program.Screen skips empty texts. So a label made without
    /// text stays out of the screen dump until something assigns it.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "") {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every press listed maps to this one button, and a press already in the dictionary is
    /// overwritten by the later button. Program.Press refuses a registered press while this object
    /// is inactive in the hierarchy, the button is not interactable, or any parent Canvas is
    /// disabled. A press never registered here is not checked against any button.
    /// </summary>
    static Button Carries(GameObject go, params string[] presses) {
        Button button = go.AddComponent<Button>();
        foreach (string press in presses) buttons[press] = button;
        return button;
    }

    static Image Picture(string name, GameObject parent) { return Obj(name, parent).AddComponent<Image>(); }
    static ParticleSystem Particles(string name, GameObject parent = null) { return Obj(name, parent).AddComponent<ParticleSystem>(); }
    /// <summary>
    /// The caller's Material object is assigned as is, so renderers given the same material here
    /// share one object. For example, every ground strip and the path colour reference share
    /// pathMat.
    /// </summary>
    static MeshRenderer Mesh(GameObject go, Material mat) { MeshRenderer r = go.AddComponent<MeshRenderer>(); r.sharedMaterial = mat; return r; }

    /// <summary>
    /// This is the scene 0 builder, loaded once from Start before the game. All three objects sit
    /// at the root, and the Revisitor is found by nothing here except its tag "Revisit".
    /// </summary>
    static void BuildKeptObjects() {
        Obj("TimerForAds").AddComponent<TimerForAds>();
        Obj("KeptObject").AddComponent<DontDestroyThis>();
        Revisitor revisitor = Obj("Revisitor", null, "Revisit").AddComponent<Revisitor>();
        revisitor.gameMode = "normal";
    }

    /// <summary>
    /// This is the scene 1 builder. Clearing buttons first means that, each time this runs, the
    /// dictionary holds only the buttons of this build and none from an earlier one.
    /// </summary>
    static void BuildGame() {
        buttons.Clear();
        // This is a fresh inactive root on each build. Every template parented to it is inactive
        // in the hierarchy, so its components don't run while it only serves as a template.
        prefabs = Obj("Prefabs", null, null, false);
        // Each material is one object handed to several renderers. pelletMat goes to the pellet,
        // bodyMat to the body part, pathMat to every ground strip and PathColorRef, and
        // waypointMat to the placeholders and the waypoint model. So ColorManager's reference
        // renderers hold the same Material objects as the maze pieces.
        Material pelletMat = new Material { name = "Pellets" }, bodyMat = new Material { name = "BodyParts" };
        Material pathMat = new Material { name = "Path" }, waypointMat = new Material { name = "Waypoints" };

        // GameManager first, as the script execution order had it: the others read the statics its Awake sets
        GameObject gmObj = Obj("GameManager", null, "GameController");
        // The GameObject is tagged GameController, and the same object later also receives the
        // three AudioSources. StartButton is given this GameObject rather than the component.
        GameManager gm = gmObj.AddComponent<GameManager>();
        // This one settings object is shared by the ball, the game manager and the fade manager.
        SleekRenderSettings sleek = new SleekRenderSettings();

        // cameras
        GameObject rig = At(Obj("CamDummy"), 0, 0, 0);
        // The camera sits 25 up and 12 back in the rig's local space, pitched 60 degrees down.
        // CamMover moves the rig, not the camera, and its SetCamPos/GetCamPos work on this local
        // offset.
        Camera cam = At(Obj("Main Camera", rig, "MainCamera"), 0, 25, -12).AddComponent<Camera>();
        cam.transform.localEulerAngles = new Vector3(60, 0, 0);
        CamMover camMover = rig.AddComponent<CamMover>();
        camMover.cam = cam;
        // These are CamMover values: SmoothDamp takes 0.2 s to follow, the field of view eases at
        // 10 degrees per second, and each MoveCamManually call moves 2 units.
        camMover.followSmoothTime = 0.2f;
        camMover.fovEaseSpeed = 10;
        camMover.manualMoveStep = 2;
        Camera settingsCam = Obj("SettingsCamera").AddComponent<Camera>();
        Camera shopCam = Obj("SkinShopCamera").AddComponent<Camera>();

        // the player
        GameObject head = At(Obj("Playerball", null, "Player"), 0, 0.5f, 0);
        // The head is tagged Player, which is how Program.Screen finds it to print its position.
        // Its y of 0.5 matches the blocks' spawn position height.
        Mesh(head, new Material { name = "SnakeHead" });
        Playerball ball = head.AddComponent<Playerball>();
        SphereCollider headCol = head.AddComponent<SphereCollider>();
        headCol.enabled = false;
        head.AddComponent<CircleCollider2D>();
        Animator mouth = head.AddComponent<Animator>();
        ball.gameManager = gm;
        ball.camMover = camMover;
        ball.sleekSettingsObj = sleek;
        ball.trailRend = Obj("Trail", head).AddComponent<TrailRenderer>();
        ball.reactionParticle1 = Particles("ReactionParticle");
        ball.particleBallSmashed = Obj("BallSmashed", null, null, false);
        // The kill particle is a template under prefabs, while BallSmashed is a separate inactive
        // object at the root.
        ball.particleKillEnemy = Obj("KillEnemyParticle", prefabs);
        ball.shieldEffect = Particles("ShieldEffect", head).gameObject;
        ball.shieldEffect.SetActive(false);
        ball.shieldEffect_Smoke = Obj("ShieldSmoke", head, null, false);
        ball.particleSweat = Obj("Sweat", head, null, false);
        ball.pelletsNeededToGainBodypart = 3;
        GameObject feedback = Obj("ScoreFeedback");
        GameObject feedbackText = Obj("ScoreFeedbackText", feedback);
        feedbackText.AddComponent<SuperTextMesh>();
        TextAnim textAnim = feedbackText.AddComponent<TextAnim>();
        textAnim.speed = 10;
        textAnim.enabled = false;
        ball.scoreFeedback3dText = feedback;
        ball.sound_ScorePoints = new AudioClip { name = "ScorePoints" };
        ball.sound_DestroyObst = new AudioClip { name = "DestroyObstacle" };
        camMover.player = head;

        // The body part is a template, so it lives under the inactive prefabs root and is handed
        // to the player controller as bodyPartTemplate. Its trigger sphere has radius 0.4.
        GameObject bodyPart = Obj("BodyPart", prefabs, "PlayerBody");
        Mesh(bodyPart, bodyMat);
        Box<SphereCollider>(bodyPart, Vector3.one, true).radius = 0.4f;

        PlayerController pc = Obj("PlayerController").AddComponent<PlayerController>();
        pc.gameManager = gm;
        pc.head = head;
        pc.mouthAnimator = mouth;
        pc.bodyPartTemplate = bodyPart;
        pc.startBodyParts = 8;
        pc.bodyPartSpacing = 2;
        pc.tailRadius = 1.5f;
        // Program.Swipe's touches go from Center to Center plus three steps of 60, a travel of
        // 180, which is above this value of 50.
        pc.minSwipeDistance = 50;
        pc.rewindSeconds = 1;
        ball.playerController = pc;

        // the maze
        MazeBuilder mazeBuilder = Obj("MazeBuilder").AddComponent<MazeBuilder>();
        pc.mazeBuilder = mazeBuilder;
        mazeBuilder.camMover = camMover;
        // The two containers sit in blockIds in the order loop then grid. The blockType values
        // given to MazeOf match these positions: 0 for Maze_Loop, and 1 for Maze_Grid and
        // Maze_Bonus.
        Maze_BlocksMapping mapping = mazeBuilder.gameObject.AddComponent<Maze_BlocksMapping>();
        GameObject loopBlock = Block("LoopBlock", pathMat, waypointMat, camMover, true);
        GameObject gridBlock = Block("GridBlock", pathMat, waypointMat, camMover, false);
        mapping.blockIds = new GameObject[] { Container("Blocks_Loop", loopBlock), Container("Blocks_Grid", gridBlock) };
        // The same three Maze objects are reused across all five lists below. Only the bonus maze
        // has bonusStage set, and it appears only in the two lists that include special levels.
        Maze loop = MazeOf("Maze_Loop", 0, false), grid = MazeOf("Maze_Grid", 1, false), bonus = MazeOf("Maze_Bonus", 1, true);
        mazeBuilder.mazesTutorial = new Maze[] { loop };
        mazeBuilder.mazesEarly = new Maze[] { grid, loop };
        mazeBuilder.mazesEarly_IncludeSpecialLevels = new Maze[] { bonus, loop };
        mazeBuilder.mazesAdvanced = new Maze[] { loop, grid };
        mazeBuilder.mazesAdvanced_IncludeSpecialLevels = new Maze[] { loop, bonus };
        mazeBuilder.BG_Ground_Wide = new GameObject[] { Obj("BG_Wide", prefabs) };
        mazeBuilder.BG_Ground_Narrow = new GameObject[] { Obj("BG_Narrow", prefabs) };
        mazeBuilder.BG_Ground_End = new GameObject[] { Obj("BG_End", prefabs) };
        mazeBuilder.waterPropertySetter = mazeBuilder.gameObject.AddComponent<WaterPropertyBlockSetter>();
        mazeBuilder.WaterSurface = Obj("WaterSurface");

        PelletPlacer placer = Obj("PelletPlacer").AddComponent<PelletPlacer>();
        GameObject pellet = Obj("Pellet", prefabs, "Pellet");
        Box<SphereCollider>(pellet, Vector3.one, true).radius = 0.3f;
        Mesh(pellet, pelletMat);
        GameObject wpObj = Obj("Waypoint", prefabs);
        // The Waypoint component sits on a template under prefabs. Its model child carries the
        // mesh that ColorManager later uses as the waypoint colour reference.
        placer.waypoint = wpObj.AddComponent<Waypoint>();
        placer.waypoint.model = Obj("WaypointModel", wpObj);
        Mesh(placer.waypoint.model, waypointMat);
        placer.pellet = pellet;
        placer.gameManager = gm;
        placer.gridBottomLeftPoint = new Vector2(-14, -6);
        placer.pelletRows = 9;
        placer.pelletColumns = 14;
        placer.pelletSpacing = 2;
        placer.pelletOffsetFromGround = 0.5f;
        placer.groundHeight = 0;
        placer.pelletParent = Obj("Pellets").transform;

        // The starter is created inactive, with a 1 by 0.5 by 1 trigger box, and the game manager
        // holds its GameObject.
        GameStarter starter = Obj("GameStarter", null, null, false).AddComponent<GameStarter>();
        Box<BoxCollider>(starter.gameObject, new Vector3(1, 0.5f, 1), true);
        starter.gameManager = gm;

        // colours
        ColorManager colors = Obj("ColorManager").AddComponent<ColorManager>();
        colors.refColorObj_indx00_Pellets = pellet.GetComponent<MeshRenderer>();
        colors.refColorObj_indx00_BodyParts = bodyPart.GetComponent<MeshRenderer>();
        colors.refColorObj_indx01_Path = Mesh(Obj("PathColorRef", prefabs), pathMat);
        colors.refColorObj_indx01_Waypoints = placer.waypoint.model.GetComponent<MeshRenderer>();
        colors.refColorObj_indx02_GradientUpper = Mesh(Obj("GradientUpper"), new Material());
        colors.refColorObj_indx02_GradientLower = Mesh(Obj("GradientLower"), new Material());
        colors.cameras = new Camera[] { cam, settingsCam, shopCam };
        colors.colorsPlayerAndPellets = new Color[] { new Color(1, 0.8f, 0.2f), new Color(0.3f, 0.9f, 0.5f) };
        colors.colorsGround = new Color[] { new Color(0.2f, 0.3f, 0.6f), new Color(0.5f, 0.3f, 0.2f) };
        colors.colorsBG = new Color[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.3f, 0.1f, 0.1f) };
        // These assign the same array objects, not copies. Writing an element through
        // colorsPlayerAndPellets is therefore seen through colorsBGSets_PlayerAndPellets, and
        // likewise for the other two pairs.
        colors.colorsBGSets_PlayerAndPellets = colors.colorsPlayerAndPellets;
        colors.colorsBGSets_Ground = colors.colorsGround;
        colors.colorsBGSets_BG = colors.colorsBG;
        colors.playerSnakeHead = head;
        colors.directionalLight = Obj("DirectionalLight");
        colors.dirLightPlatforms = Obj("DirLightPlatforms");
        colors.lightAngles = new Vector3[] { new Vector3(50, -30, 0) };
        colors.refColorObj_indx00_Skins = new MeshRenderer[0];

        // UI
        GameObject canvas = Obj("MainCanvas");
        // Program.Drawn walks up the parents looking for a disabled Canvas. Disabling this one
        // component hides every label under it from Screen and makes Press refuse every registered
        // button under it.
        canvas.AddComponent<Canvas>();
        gm.levelCompletedText = Label("LevelCompletedText", canvas);
        gm.congratulationText_Parent = Obj("Congratulation", canvas);
        gm.congratulationText = Label("CongratulationText", gm.congratulationText_Parent);
        gm.coinsUI = Label("CoinsText", canvas);
        gm.scoreUI = Label("ScoreText", canvas);
        gm.highScoreUI = Label("HighScoreText", canvas);
        gm.levelUI_SimpleText = Label("LevelText", canvas);
        gm.levelUI_progressDots = Obj("ProgressDots", canvas);
        gm.levelUI_CurLv_Text = Label("CurrentLevelText", gm.levelUI_progressDots);
        gm.levelUI_NxtLv_Text = Label("NextLevelText", gm.levelUI_progressDots);
        gm.subLevel_Icons = new Image[] { Picture("SubLevel1", gm.levelUI_progressDots), Picture("SubLevel2", gm.levelUI_progressDots), Picture("SubLevel3", gm.levelUI_progressDots) };
        gm.quickRestartButton = Obj("QuickRestartButton", canvas);
        Carries(gm.quickRestartButton, "GameManager QuickRestart");
        gm.endLevelRestartButton = Obj("EndLevelRestartButton", canvas);
        gm.swipeAnimParent = Obj("SwipeAnim", canvas, null, false);
        gm.revive_NoThanks_Parent = Obj("RevivePanel", canvas, null, false);
        // The revive panel is created inactive and carries two presses. Both are refused by
        // Program.Press until that panel is activated.
        Carries(gm.revive_NoThanks_Parent, "GameManager ClickReviveButton", "GameManager ClickNoThanks");
        Image reviveCd = Picture("ReviveCountdown", gm.revive_NoThanks_Parent);
        // The countdown component is handed the Image on its own object.
        reviveCd.gameObject.AddComponent<ReviveButtonCD>().reviveCdImage = reviveCd;
        Label("ReviveText", gm.revive_NoThanks_Parent, "REVIVE?");
        gm.respawnCD = Obj("RespawnCD", canvas, null, false);
        gm.respawnCDText = Label("RespawnCDText", gm.respawnCD);
        gm.ouchFeedback = Label("OuchText", canvas).gameObject;
        gm.ouchFeedback.SetActive(false);
        gm.tapToContinueUI = Obj("TapToContinue", canvas, null, false);
        // Tap to continue starts inactive, so its press is refused until the object is shown.
        Carries(gm.tapToContinueUI, "GameManager TapToContinue");
        Label("TapToContinueText", gm.tapToContinueUI, "TAP TO CONTINUE");
        gm.settingButtonImage = Picture("SettingsButton", canvas);
        gm.bonusStageUI = Obj("BonusStage", canvas, null, false);
        Label("BonusStageText", gm.bonusStageUI, "BONUS STAGE");
        gm.comboGaugeParent = Obj("ComboGauge", canvas);
        gm.comboGaugeFilling = Picture("ComboGaugeFilling", gm.comboGaugeParent);
        gm.ui_to_MoveUp_OnIpad = new RectTransform[0];
        GameObject startUI = Obj("StartUI", canvas);
        Label("TitleText", startUI, "SWIPE TO START");
        // The start UI is the only entry in this array. The start and skin shop buttons sit inside
        // it.
        gm.ui_To_Disable_At_Start = new GameObject[] { startUI };
        StartButton startButton = Obj("StartButton", startUI).AddComponent<StartButton>();
        startButton.gameManager = gmObj;
        GameObject skinShopButton = Obj("SkinShopButton", startUI);
        gm.endGameMessagePage1 = Obj("EndGameMessage", canvas, null, false);

        // game manager's settings and references
        gm.playerBall = ball;
        gm.playerController = pc;
        gm.swipeInputReceiver = Obj("SwipeInputReceiver");
        gm.sleekSettingsObj = sleek;
        gm.mazeBuilder = mazeBuilder;
        gm.gameStarter = starter.gameObject;
        gm.playerMoveSpeedDefault = 10;
        gm.swipeSpeedBoost = 5;
        gm.comboNeededForShield = 20;
        gm.colorManager = colors;
        gm.cam = cam;
        gm.camDummy = rig;
        gm.camMover = camMover;
        gm.confettiRain = Particles("ConfettiRain");
        ConfettiMoveUp rain = gm.confettiRain.gameObject.AddComponent<ConfettiMoveUp>();
        rain.verticalMoveSpeed = 5;
        // The confetti rain's mover starts disabled, while its particle system object is active.
        rain.enabled = false;
        gm.confettiExplosion = Particles("ConfettiExplosion");
        gm.confettiExplo_Big = Particles("ConfettiExplosionBig");
        gm.confettiFail_L = Particles("ConfettiFailL");
        gm.confettiFail_R = Particles("ConfettiFailR");
        gm.ballRespawnParticle = Obj("BallRespawnParticle");
        gm.fadeManager = Obj("FadeOutManager").AddComponent<FadeOutManager>();
        gm.fadeManager.sleekSettingsObj = sleek;
        gm.fadeManager.enabled = false;
        // The ball and the game manager share one fade manager, which starts with its component
        // disabled.
        ball.fadeManager = gm.fadeManager;
        gm.wowFeedback = Obj("WowFeedback");
        gm.wowFeedback.AddComponent<Animator>();
        gm.wowFeedback.AddComponent<ReActivate_Animator>().nameOfAnimToPlay = "Wow";
        gm.audiosource1 = gmObj.AddComponent<AudioSource>();
        gm.audiosource2 = gmObj.AddComponent<AudioSource>();
        gm.audiosource3 = gmObj.AddComponent<AudioSource>();
        gm.sound_BallExpl = new AudioClip { name = "BallExplosion" };
        gm.sound_Click = new AudioClip { name = "Click" };
        gm.sound_PassNearTail = new AudioClip { name = "PassNearTail" };
        gm.sound_EndMap = new AudioClip { name = "EndMap" };
        gm.exitPole = At(Obj("ExitPole"), 0, 100, 0);
        gm.exitPoleRefPos = At(Obj("ExitPoleRefPos"), 0, 0, 14);
        gm.playerTrail_ForIntroAnim = Obj("IntroTrail", null, null, false);
        // The intro trail starts inactive and follows the head once it is enabled.
        gm.playerTrail_ForIntroAnim.AddComponent<TrailFollow>().playerBall = head;
        gm.particleDust = Obj("ParticleDust", null, null, false);
        gm.particleDust_Burst = Obj("ParticleDustBurst", null, null, false);

        // The end cinematic is inactive at the root and gets the same camera, rig and CamMover as
        // the game manager.
        EndCinematic cinematic = Obj("EndCinematic", null, null, false).AddComponent<EndCinematic>();
        cinematic.cam = cam;
        cinematic.camMover = camMover;
        cinematic.camDummy = rig;
        cinematic.player = head;
        cinematic.maxCamFov = 80;
        cinematic.maxCamHeight = 30;
        cinematic.camZoomSpeed = 10;
        cinematic.camRotSpeed = 20;
        cinematic.camMoveSpeed = 10;
        gm.endCinematic = cinematic.gameObject;

        // cheats
        gm.cheatsToDisplay = Obj("CheatMenu", canvas, null, false);
        // The cheat menu is inactive under the main canvas, so its label is not listed by Screen
        // until the menu is activated.
        Label("CheatMenuText", gm.cheatsToDisplay, "CHEATS");
        gm.cheatBGPlate = Obj("CheatBGPlate", null, null, false);
        gm.cheatFingerTracker = Obj("FingerTracker", null, null, false);
        Mesh(gm.cheatFingerTracker, new Material());
        gm.cheatFingerTracker.AddComponent<FingerTracker>();
        gm.cheatShadowProj = Obj("ShadowProjector");
        gm.cheatShadowProj.AddComponent<FollowPlayer>().playerball = head;
        // Of the cheat objects, only the shadow projector starts active. It follows the head and
        // is also the ball's shadowProjector.
        ball.shadowProjector = gm.cheatShadowProj;
        gm.cheatHiddenPlayerRefPoint = Obj("HiddenPlayerRefPoint", null, null, false);
        gm.cheatHiddenPlayerRefPoint.AddComponent<HiddenPlayerRefPoint>().player = head;
        gm.cheatFixedCam_MoveControls = Obj("FixedCamControls", canvas, null, false);

        // settings and skin shop
        SettingsMenu settings = Obj("SettingsMenu").AddComponent<SettingsMenu>();
        settings.playerController = pc;
        settings.gameManager = gm;
        settings.settingsCam = settingsCam;
        settings.mainCanvas = canvas;
        // The settings canvas is a separate root Canvas. Its buttons' presses therefore depend on
        // this Canvas being enabled, not on the main canvas.
        settings.settingsCanvas = Obj("SettingsCanvas").AddComponent<Canvas>();
        Label("SettingsText", settings.settingsCanvas.gameObject, "SETTINGS");
        settings.privacyButton = Carries(Obj("PrivacyButton", settings.settingsCanvas.gameObject), "SettingsMenu Click_PrivacyButton");
        settings.hapticsButton = Carries(Obj("HapticsButton", settings.settingsCanvas.gameObject), "SettingsMenu Click_HapticsButton");
        settings.hapticsButton.gameObject.AddComponent<Image>();
        settings.hapticSprite_Enabled = new Sprite { name = "HapticsOn" };
        settings.hapticSprite_Disabled = new Sprite { name = "HapticsOff" };
        // The settings menu is handed the same cheat menu and swipe animation objects as the game
        // manager.
        settings.cheatsToDisplay = gm.cheatsToDisplay;
        settings.swipeAnimParent = gm.swipeAnimParent;

        SkinShop shop = Obj("SkinShop").AddComponent<SkinShop>();
        GameObject shopCanvas = Obj("SkinShopCanvas");
        shop.skinShopCanvas = shopCanvas.AddComponent<Canvas>();
        shop.playerController = pc;
        shop.skinShopCam = shopCam;
        shop.mainCanvas = canvas;
        // One Text object is assigned to both the shop and the game manager.
        shop.shopCoinsUI = gm.shopCoinsUI = Label("ShopCoinsText", shopCanvas);
        shop.player = head;
        shop.gameManager = gm;
        // There are four unlock entries to match the four skin objects and buttons that the loop
        // below fills at indices 0 to 3, named Skin1 to Skin4.
        shop.skinUnlocks = new string[] { "coins 0", "coins 5", "coins 100", "crown level 2" };
        shop.skinObjects = new GameObject[4];
        shop.skinButtons = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            shop.skinObjects[i] = Obj("Skin" + (i + 1));
            Mesh(shop.skinObjects[i], new Material { name = "Skin" + (i + 1) });
            GameObject button = Obj("SkinButton" + (i + 1), shopCanvas);
            button.AddComponent<Image>();
            ShopButton sb = button.AddComponent<ShopButton>();
            sb.slotForModel = Obj("Slot", button).transform;
            sb.textNew = Label("SkinButton" + (i + 1) + "Text", button).gameObject;
            sb.redDot = Obj("RedDot", button, null, false);
            sb.tickSelected = Obj("Tick", button);
            sb.gameManager = gm;
            shop.skinButtons[i] = button;
        }
        shop.skinButtonsParentPanel = (RectTransform)shopCanvas.transform;
        shop.skinCounter = Label("SkinCounterText", shopCanvas);
        shop.popupWindow = Obj("Popup", shopCanvas, null, false);
        shop.buySkin_Button = Picture("BuySkinButton", shop.popupWindow);
        // The buy button lives inside the inactive popup, so ClickUnlockSkin is refused until the
        // popup is shown.
        Carries(shop.buySkin_Button.gameObject, "SkinShop ClickUnlockSkin");
        shop.buySkin_Btn_CanUnlock = new Sprite { name = "CanUnlock" };
        shop.buySkin_Btn_CanNotUnlock = new Sprite { name = "CanNotUnlock" };
        shop.popup_SlotForSkin = Obj("PopupSlot", shop.popupWindow).transform;
        shop.popupGoalText = Label("PopupGoalText", shop.popupWindow);
        shop.popupPriceText = Label("PopupPriceText", shop.popupWindow);
        shop.popupCoinIcon = Obj("PopupCoinIcon", shop.popupWindow);
        shop.popupProgressParent = Obj("PopupProgress", shop.popupWindow);
        shop.popupProgress = Picture("PopupProgressFill", shop.popupProgressParent);
        shop.particle_UnlockSkin = Obj("UnlockSkinParticle", null, null, false);
        // The red dot hangs under the start UI's skin shop button and starts hidden.
        shop.skinShopButtonRedDot = Obj("SkinShopRedDot", skinShopButton, null, false);

        Obj("PurchaseDelegate").AddComponent<MyPurchaseDelegate>();
        DecorationsPlacer decorations = Obj("DecorationsPlacer").AddComponent<DecorationsPlacer>();
        decorations.Tree1 = Obj("Tree1");
        decorations.Tree2 = Obj("Tree2");
        decorations.Tree3 = Obj("Tree3");
        decorations.Tree4 = Obj("Tree4");
        decorations.Island = Obj("Island");
        decorations.Volcano = Obj("Volcano");
        PillarPlacer pillars = Obj("PillarPlacer").AddComponent<PillarPlacer>();
        pillars.pillarstoPlace = new GameObject[] { Obj("Pillar1"), Obj("Pillar2") };
    }

    static GameObject Container(string name, GameObject block) {
        GameObject go = Obj(name, prefabs);
        // The container lists the same block object twice.
        go.AddComponent<Maze_BlockContainer>().blocksContained = new GameObject[] { block, block };
        return go;
    }

    static Maze MazeOf(string name, int blockType, bool bonusStage) {
        // Each maze is an inactive root with one tile that is marked both lowest and highest. Its
        // fixed cam position is 4 along z from the maze.
        Maze maze = Obj(name, null, null, false).AddComponent<Maze>();
        maze.bonusStage = bonusStage;
        maze.fixedCamPos = At(Obj("FixedCamPos", maze.gameObject), 0, 0, 4);
        MazeBlock_Tile tile = Obj("Tile", maze.gameObject).AddComponent<MazeBlock_Tile>();
        tile.blockType = blockType;
        tile.isLowestBlock = tile.isHighestBlock = true;
        return maze;
    }

    // a maze block: paths of ground 2 wide, a waypoint placeholder where paths meet or turn
    static GameObject Block(string name, Material pathMat, Material waypointMat, CamMover camMover, bool loop) {
        // The block is a tagged template under prefabs, with its MazeBlock and BgSpawner
        // components disabled. The spawn position's height of 0.5 matches the head's.
        GameObject block = Obj(name, prefabs, "MapBlock");
        MazeBlock mb = block.AddComponent<MazeBlock>();
        mb.enabled = false;
        mb.combineParent = Obj("Combine", block);
        mb.waypointsParent = Obj("Waypoints", block);
        mb.spawnPosition = At(Obj("SpawnPosition", block), 0, 0.5f, 0);
        mb.bgSpawners = new BgSpawner[] { Obj("BgSpawner", block).AddComponent<BgSpawner>() };
        mb.bgSpawners[0].enabled = false;
        mb.bridges = new GameObject[] { At(Obj("Bridge", block), 0, 0, -20) };
        int ground = LayerMask.NameToLayer("Ground");
        // strips: x, z, width along x, depth along z
        float[][] strips = loop
            ? new[] { new[] { 0f, 0, 30, 2 }, new[] { 0f, 12, 30, 2 }, new[] { -14f, 6, 2, 14 }, new[] { 14f, 6, 2, 14 } }
            : new[] { new[] { 0f, -6, 14, 2 }, new[] { 0f, 0, 14, 2 }, new[] { 0f, 6, 14, 2 }, new[] { -6f, 0, 2, 14 }, new[] { 0f, 0, 2, 14 }, new[] { 6f, 0, 2, 14 } };
        // Each strip is a box of height 1 centred at y −0.5, so its top is at y 0, the
        // groundHeight given to the pellet placer. For example, the loop's first strip is centred
        // at (0, 0), 30 wide and 2 deep, so it covers x −15 to 15 and z −1 to 1.
        foreach (float[] s in strips) {
            GameObject tileObj = At(Obj("Ground", mb.combineParent, "Ground"), s[0], -0.5f, s[1]);
            tileObj.layer = ground;
            Box<BoxCollider>(tileObj, new Vector3(s[2], 1, s[3]), false);
            Mesh(tileObj, pathMat);
        }
        // A placeholder goes at every pairing of xs and zs. The loop gets 2 × 2 = 4, at (±14, 0)
        // and (±14, 12), where the side strips meet the long ones. The grid gets 3 × 3 = 9, where
        // its three x strips cross its three z strips.
        float[] xs = loop ? new[] { -14f, 14 } : new[] { -6f, 0, 6 }, zs = loop ? new[] { 0f, 12 } : new[] { -6f, 0, 6 };
        foreach (float x in xs)
            foreach (float z in zs) {
                GameObject ph = At(Obj("Waypoint_Placeholder", mb.waypointsParent, "Waypoint_Placeholder"), x, 0.5f, z);
                Box<BoxCollider>(ph, Vector3.one, false);
                Mesh(ph, waypointMat);
                ph.AddComponent<HideAtStart>();
            }
        // Grid blocks end here. Only the loop carries the pickups, triggers and level pieces
        // below.
        if (!loop) return block;

        // what lies on the loop: a coin, a diamond, a FOV trigger and a checkpoint, then the level's pieces
        GameObject coin = At(Obj("Coin", block), -8, 0.5f, 12);
        Coin c = coin.AddComponent<Coin>();
        // The coin uses a 2D trigger circle while the diamond uses a 3D trigger box. Both sit on
        // the loop's far strip at z 12, at x −8 and 8.
        coin.AddComponent<CircleCollider2D>().isTrigger = true;
        c.animator = coin.AddComponent<Animator>();
        c.particleShine = Obj("Shine", coin);
        c.particleCollected = Obj("Collected", coin, null, false);
        GameObject diamond = At(Obj("Diamond", block), 8, 0.5f, 12);
        Diamond d = diamond.AddComponent<Diamond>();
        Box<BoxCollider>(diamond, Vector3.one, true);
        d.animator = diamond.AddComponent<Animator>();
        d.particleShine = Obj("Shine", diamond);
        d.particleCollected = Obj("Collected", diamond, null, false);
        d.particle10Coins = Obj("TenCoins", diamond, null, false);
        d.diamondDummyToFollow = At(Obj("DiamondDummy", block), 8, 0.5f, 12);
        // The FOV trigger sits on the right side strip and the checkpoint on the left, both at z
        // 5. Each is a box 2 by 2 and only 0.5 deep along z, so it is crossed while travelling
        // along z.
        FovValueSetter fov = At(Obj("FovTrigger", block), 14, 0.5f, 5).AddComponent<FovValueSetter>();
        Box<BoxCollider>(fov.gameObject, new Vector3(2, 2, 0.5f), true);
        fov.extraFov = 70;
        fov.camMover = camMover;
        Box<BoxCollider>(At(Obj("Checkpoint", block, "Checkpoint"), -14, 0.5f, 5), new Vector3(2, 2, 0.5f), true);

        LevelBlock lb = Obj("LevelBlock", block).AddComponent<LevelBlock>();
        lb.obstaclesA = At(Obj("ObstaclesA", lb.gameObject), 0, 0, 6);
        lb.obstaclesB = At(Obj("ObstaclesB", lb.gameObject), 0, 0, 6);
        // The block holds an easy piece and a normal piece, and the easy version applies up to
        // level 3.
        lb.useEasyVersionUntilLv = 3;
        lb.showOnlyInEasyMode = Obj("EasyPiece", lb.gameObject);
        lb.showOnlyInNormalMode = Obj("NormalPiece", lb.gameObject);
        RandomizePos tree = At(Obj("Tree", block), -20, 0, 6).AddComponent<RandomizePos>();
        tree.xOffset = 2;
        RandomizePos rock = At(Obj("Rock", block), 20, 0, 6).AddComponent<RandomizePos>();
        rock.fixedPositions = true;
        rock.fixedPositionsList = new Vector2[] { new Vector2(20, 0), new Vector2(22, 2) };
        // The bush itself is parked 50 below the ground. Only the placeholder at (−20, −4) refers
        // to it as its original decoration.
        GameObject bush = At(Obj("Bush", block), 0, -50, 0);
        At(Obj("BushPlaceHolder", block), -20, 0, -4).AddComponent<DecorationPlaceHolder>().myOriginalDecoration = bush;
        At(Obj("Sign", block), 0, 2, 14).AddComponent<RotateToFaceCamera>().cammover = camMover;
        At(Obj("Sparkles", block), 0, 3, -4).AddComponent<ParticleMoveForward>();
        return block;
    }
}
