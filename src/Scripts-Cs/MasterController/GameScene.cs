/*
 * Builds the whole scene as one tree of objects and then hands control to the command loop that
 * reads standard input. Build creates each part through its own builder and then finds the needed
 * objects by child name, so the names given in the builders must match the names passed to
 * transform.Find. Set wires each component's serialized fields by reflection. All this happens
 * while the root is inactive, because the stub GameObject wakes a new component at once only when
 * its object is active in the hierarchy; activating the root at the end wakes everything in one
 * pass.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
//
// =============================================================================
//
// GameScene
//   The start: builds in code the scene that Unity would load, with the objects,
//   components and serialized values that the scripts look up, then runs the
//   commands read from stdin (see README).
//
//   Build
//      everything under one inactive root, then the root is activated:
//      Awake runs in the order built
//
public static class GameScene {

    // Layers, as the masks in GunEmitter, GuideEmitter and EnemyBomb read them.
    private const int itsBodyLayer   = 16;
    private const int itsMenuLayer   = 17;
    private const int itsEnemyLayer  = 19;
    private const int itsSensorLayer = 20;

    /// <summary>
    /// Every enemy and bomb from Enemy starts at this local position, 200 units up, well outside
    /// the field's y range of 0 to 60.
    /// </summary>
    private static readonly Vector3 itsStandby = new Vector3(0f, 200f, 0f);


    /// <summary>
    /// The scene must be built and activated before Player.Run starts reading commands; the root
    /// that Build returns is not kept here.
    /// </summary>
    public static void Main (string[] theArguments) {
        Build();
        Player.Run(Console.In);
    }


    public static GameObject Build () {
        GameObject theRoot = new GameObject("Scene");
        // While the root is inactive, AddComponent below only registers each component; none of
        // them wakes until the root is activated at the end.
        theRoot.SetActive(false);
        Transform theScene = theRoot.transform;

        // Sprite providers first: the other Awakes read their sprites.
        Set(Make("GameSprite", theScene).AddComponent<GameSpriteProvider>(), "itsBaseTexture", Blank("GameTexture", 1024, 512));
        // Both provider textures are blank, at the sizes the sprite code cuts from them.
        Set(Make("HelpSprite", theScene).AddComponent<HelpSpriteProvider>(), "itsAlphaTexture", Blank("HelpTexture", 2048, 1024));

        // Fader before the GameMaster's SetStartAction
        GameObject theFader = Make("Fader", theScene, new Vector3(0f, 30f, 0f));
        theFader.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        // The box is 200 by 100 around y = 30, so it contains the whole field (x -48 to 48, y 0 to
        // 60) with margin on every side.
        theFader.AddComponent<BoxCollider2D>().size = new Vector2(200f, 100f);
        Set(theFader.AddComponent<GlobalFader>(), "itsDelayTime", 0.5f);
        theFader.AddComponent<FaderSpriteSetup>();

        AudioClipPlayer theClipPlayer = BuildAudio(theScene);
        // The monitor is made before BuildUi because the UI's LoadDisplayController receives it.
        FrameRateMonitor theMonitor = Make("FrameRateMonitor", theScene).AddComponent<FrameRateMonitor>();
        GameObject theField = BuildField(theScene);
        GameObject theMenu = BuildMenu(theScene);
        GameObject theUi = BuildUi(theScene, theMonitor);
        // Both the settings and the GameMaster below use this highlight and this gun motor, so
        // they are looked up once here.
        MenuHighlightAction theHighlight = theMenu.transform.Find("MenuHighlight").GetComponent<MenuHighlightAction>();
        GunMotor theGunMotor = theField.transform.Find("Kyklops").Find("GunCore").GetComponent<GunMotor>();
        // The GameTimer sits on the Enemies object from BuildField; its display and Esc info come
        // from BuildUi.
        Set(theField.transform.Find("Enemies").GetComponent<GameTimer>(), "itsNumberDisplay", theUi.transform.Find("Time").GetComponent<NumberDisplay>(),
            "itsEscInfo", theUi.transform.Find("EscInfo").gameObject);

        // Settings: narrator, volume, window size
        GameObject thePrefs = Make("Prefs", theScene);
        // OtherSetting receives the same GameTimer and the AudioClipPlayer that BuildAudio
        // returned.
        Set(thePrefs.AddComponent<OtherSetting>(), "itsGameTimer", theField.transform.Find("Enemies").GetComponent<GameTimer>(),
            "itsAudioPlayer", theClipPlayer, "itsMenuHighlight", theHighlight);
        Set(thePrefs.AddComponent<AudioSetting>(), "itsAudioAdjuster", theMenu.transform.Find("AudioAdjuster").gameObject,
            "itsGunMotor", theGunMotor, "itsVolumeDisplay", theUi.transform.Find("Volume").GetComponent<NumberDisplay>());
        // The prefs key and the default position are passed through as given.
        Set(thePrefs.AddComponent<AudioVolumeManager>(), "itsPrefsKey", "UserPrefs_AudioVolume", "itsDefaultPosition", 800);
        thePrefs.AddComponent<LoopAudio>();
        // This AudioSource belongs to the Prefs object and is separate from the one that
        // BuildAudio creates.
        thePrefs.AddComponent<AudioSource>().clip = Clip("VolumeCheck");
        Set(thePrefs.AddComponent<WinSizeSetting>(), "itsMenuHighlight", theHighlight);
        thePrefs.AddComponent<PrefsImageAction>();
        // The image children start inactive, while their owners' actions stay on active objects.
        Make("PrefsImage", thePrefs.transform, typeof(Image)).SetActive(false);

        GameObject theHelp = Make("Help", theScene);
        Set(theHelp.AddComponent<HelpAction>(), "itsMenuHighlight", theHighlight);
        Make("HelpImage", theHelp.transform, typeof(Image)).SetActive(false);
        GameObject theNote = Make("Note", theScene);
        Set(theNote.AddComponent<StoryNoteAction>(), "itsMenuHighlight", theHighlight);
        Make("NoteImage", theNote.transform, typeof(Image)).SetActive(false);

        // GameMaster: UserDataManager before ScoreManager
        GameObject theMaster = Make("GameMaster", theScene);
        // The controller is added now, but its fields are set only further down, after everything
        // they point to exists.
        GameMasterController theController = theMaster.AddComponent<GameMasterController>();
        Set(theMaster.AddComponent<UserDataManager>(), "itsFolderName", "Kyklops", "itsFileName", "HighScore.dat");
        RecordDisplay theRecord = theUi.transform.Find("Record").GetComponent<RecordDisplay>();
        // Set returns its target, so the ScoreManager can be kept and passed to
        // ResultDisplayAction.
        ScoreManager theScore = Set(theMaster.AddComponent<ScoreManager>(),
            "itsNumberDisplay", theUi.transform.Find("Score").GetComponent<NumberDisplay>(), "itsRecordDisplay", theRecord);
        Set(theMaster.AddComponent<MouseClickDispatcher>(), "is3dEnable", true);
        // The same two-texture array goes into both cursor fields, and hotspot 0 (0, 0) and
        // hotspot 1 (10, 0) pair with those textures by index.
        Texture2D[] theCursors = { Blank("CursorArrow", 32, 32), Blank("CursorHand", 32, 32) };
        Set(theMaster.AddComponent<MouseCursorManager>(), "itsCursorM", theCursors, "itsCursorW", theCursors,
            "itsHotspot", new[] { Vector2.zero, new Vector2(10f, 0f) });
        Set(theUi.transform.Find("Result").GetComponent<ResultDisplayAction>(), "itsScoreManager", theScore);
        // Every target named here was created earlier in Build or by a builder; a name that no
        // field matches makes Set fail.
        Set(theController, "itsGameField", theField.GetComponent<GameFieldController>(),
            "itsResultDisplay", theUi.transform.Find("Result").GetComponent<ResultDisplayAction>(),
            "itsRecordDisplay", theRecord, "itsOtherSetting", thePrefs.GetComponent<OtherSetting>(),
            "itsAudioSetting", thePrefs.GetComponent<AudioSetting>(), "itsWinSizeSetting", thePrefs.GetComponent<WinSizeSetting>(),
            "itsMenu", theMenu.GetComponent<MenuManager>(), "itsHelp", theHelp.GetComponent<HelpAction>(),
            "itsStoryNote", theNote.GetComponent<StoryNoteAction>(), "itsTitle", theUi.transform.Find("Title").GetComponent<TitleAction>(),
            "itsGunMotor", theGunMotor);

        // Cameras: the field is x -48..48, y 0..60, seen from z = -20
        GameObject theCamera = Make("MainCamera", theScene, new Vector3(0f, 30f, -20f));
        // Camera.main in the stub returns the first running camera on an object with this tag; no
        // other camera here gets it.
        theCamera.tag = "MainCamera";
        // A half-height of 30 centred on y = 30 shows y from 0 to 60; at 640 by 400 the aspect is
        // 1.6, so the half-width is 30 × 1.6 = 48, which gives x from -48 to 48.
        theCamera.AddComponent<Camera>().orthographicSize = 30f;
        theCamera.AddComponent<ScreenManagerCamera>();
        GameObject theScreen = Make("ScreenCamera", theScene, new Vector3(0f, 30f, -20f));
        theScreen.AddComponent<Camera>().depth = -1f;
        Set(theScreen.AddComponent<ScreenManager>(), "itsStandardSize", new Vector2Int(640, 400));
        GameObject theSub = Make("SubCamera", theScene, new Vector3(0f, 30f, -20f));
        // This camera starts disabled and has no MainCamera tag, so Camera.main never returns it.
        theSub.AddComponent<Camera>().enabled = false;
        theSub.AddComponent<SubCameraAction>();

        // Activation wakes each object's components in the order they were added and then its
        // active children in order, so the earlier steps of Build fix the wake order.
        theRoot.SetActive(true);
        return theRoot;
    }


    // Audio: the clips are named after their fields.
    private static AudioClipPlayer BuildAudio (Transform theScene) {
        GameObject theAudio = Make("Audio", theScene);
        AudioClipPlayer thePlayer = theAudio.AddComponent<AudioClipPlayer>();
        theAudio.AddComponent<AudioSource>();
        // Each name gives two fields; for example, "Beam" sets itsBeamClip to a clip named Beam
        // and sets itsBeamVolume to 1.
        foreach (string theName in new[] { "Beam", "Walker", "Bomb", "Explosion", "End", "Opening", "Stop" }) {
            Set(thePlayer, "its" + theName + "Clip", Clip(theName), "its" + theName + "Volume", 1f);
        }
        foreach (string theName in new[] { "Count2m", "Count1m", "Count10s" }) {
            // These fields take a pair of clips; for example, Count2m gets clips named Count2mF
            // and Count2mM, in that order.
            Set(thePlayer, "its" + theName + "Clip", new[] { Clip(theName + "F"), Clip(theName + "M") }, "its" + theName + "Volume", 1f);
        }
        return thePlayer;
    }


    // GameField: the turret at the origin, the enemies, the frame sensors and the bombs.
    private static GameObject BuildField (Transform theScene) {
        GameObject theField = Make("GameField", theScene);
        theField.AddComponent<GameFieldController>();

        // Prefabs sits under the scene, not the field, and is inactive, so the barrel and guide
        // never wake where they stand; GunController only holds references to them.
        GameObject thePrefabs = Make("Prefabs", theScene);
        thePrefabs.SetActive(false);
        GameObject theBarrel = Make("GunBarrel", thePrefabs.transform, typeof(GunEmitter), typeof(LineRenderer));
        // Particle returns the object inactive; setting its own flag on here lets it wake together
        // with a barrel that becomes active, while it stays asleep under Prefabs.
        Particle("HitParticle1", theBarrel.transform, false, 0.1f, ParticleSystemStopAction.None).SetActive(true);
        Particle("HitParticle2", theBarrel.transform, false, 0.1f, ParticleSystemStopAction.None).SetActive(true);
        GameObject theGuide = Make("BeamGuide", thePrefabs.transform, typeof(GuideEmitter), typeof(LineRenderer));

        GameObject theKyklops = Make("Kyklops", theField.transform);
        GameObject theCore = Make("GunCore", theKyklops.transform);
        Set(theCore.AddComponent<GunController>(), "itsBarrelPrefab", theBarrel, "itsGuidePrefab", theGuide);
        theCore.AddComponent<GunMotor>();
        theCore.AddComponent<LoopAudio>();
        theCore.AddComponent<AudioSource>().clip = Clip("Motor");
        GameObject theBody = Make("GunBody", theKyklops.transform, typeof(BombAffecter));
        // The turret body takes layer 16 with a sphere of radius 3 around the origin.
        Collide(theBody, itsBodyLayer, 3f);

        // The enemies in the order EnemyMother sends them out.
        GameObject theEnemies = Make("Enemies", theField.transform);
        // The arguments are score, collider radius and maximum life; for example, Triplet gives 30
        // points, has radius 2 and has life 1.
        GameObject theTriplet = Enemy("Triplet", theEnemies.transform, 30, 2f, 1f, typeof(EnemyTripletController), typeof(EnemyTripletMotor));
        GameObject theTorpedo = Enemy("Torpedo", theEnemies.transform, 50, 1.5f, 1f, typeof(EnemyTorpedoController));
        GameObject theScout = Enemy("Scout", theEnemies.transform, 80, 2.5f, 1f, typeof(EnemyScoutController), typeof(EnemyScoutMotor));
        GameObject theBomber = Enemy("Bomber", theEnemies.transform, 100, 3f, 1.5f, typeof(EnemyBomberController), typeof(BombReleaser));
        GameObject theWalker = Enemy("Walker", theEnemies.transform, 150, 3f, 1.5f, typeof(EnemyWalkerController), typeof(BombReleaser));
        // Enemy adds a Bomb child only to bomb types, so Triplet and Torpedo get theirs here.
        Bomb(theTriplet.transform);
        Bomb(theTorpedo.transform);

        // Frame sensors, 0 far left to 4 far right, beyond the beam but within the guide.
        GameObject theSensors = Make("Sensors", theField.transform);
        FieldFrameSensor[] theSensor = new FieldFrameSensor[5];
        for (int i = 0; i < 5; i++) {
            // Sensors are 36.8 degrees apart around the straight-up line: i = 0 gives 73.6
            // degrees, at about (-191.9, 56.5); i = 2 gives (0, 200); i = 4 gives about (191.9,
            // 56.5).
            float theAngle = (2 - i) * 36.8f * Mathf.Deg2Rad;
            GameObject theObject = Make("Sensor" + i, theSensors.transform, new Vector3(-200f * Mathf.Sin(theAngle), 200f * Mathf.Cos(theAngle), 0f),
                typeof(FieldFrameSensor), typeof(BeamAffecter));
            // Neighbouring centres are 2 × 200 × sin 18.4° ≈ 126 apart, which is less than the 210
            // that two radii add up to, so adjacent spheres overlap; each sphere comes no closer
            // than 95 to the origin.
            Collide(theObject, itsSensorLayer, 105f);
            theSensor[i] = theObject.GetComponent<FieldFrameSensor>();
        }

        // The base bombs that BombReleaser clones.
        GameObject theBombs = Make("Bombs", theField.transform);
        // Grenade and Drop are built as enemies whose first controller is a bomb's, so they get
        // BombController and their own Bomb child.
        GameObject theGrenade = Enemy("Grenade", theBombs.transform, 10, 1f, 0.3f, typeof(EnemyGrenadeController));
        Particle("Smoke", theGrenade.transform, false, 5f, ParticleSystemStopAction.None).SetActive(true);
        GameObject theDrop = Enemy("Drop", theBombs.transform, 5, 1f, 0.3f, typeof(EnemyDropController), typeof(EnemyDropMotor));
        // Each releaser gets its own base bomb: the Walker gets the Grenade, the Bomber gets the
        // Drop.
        Set(theWalker.GetComponent<BombReleaser>(), "itsBaseBomb", theGrenade);
        Set(theBomber.GetComponent<BombReleaser>(), "itsBaseBomb", theDrop);

        // EnemyMother receives the five enemies in this order and the sensors in index order, 0 to
        // 4.
        Set(theEnemies.AddComponent<EnemyMother>(), "itsEnemyObject", new[] { theTriplet, theTorpedo, theScout, theBomber, theWalker },
            "itsFieldSensor", theSensor);
        theEnemies.AddComponent<GameTimer>();

        GameObject theGuard = Make("ClickGuard", theField.transform, new Vector3(0f, 30f, 0f));
        // A 96 by 60 box centred on y = 30 covers exactly x -48 to 48 and y 0 to 60; the guard
        // starts inactive.
        theGuard.AddComponent<BoxCollider2D>().size = new Vector2(96f, 60f);
        theGuard.SetActive(false);
        return theField;
    }


    // An enemy, or a bomb when its controller is a bomb's: life, beam, collider and explosion.
    private static GameObject Enemy (string theName, Transform theParent, int theScore, float theRadius, float theLife, params Type[] theControllers) {
        // Only the first controller type decides the bomb case, so a bomb's controller must come
        // first in the list.
        bool theBombFlag = theControllers[0] == typeof(EnemyGrenadeController) || theControllers[0] == typeof(EnemyDropController);
        GameObject theEnemy = Make(theName, theParent, itsStandby);
        // The non-generic AddComponent returns a Component, and Set still finds itsScore because
        // it searches from the runtime type.
        Set(theEnemy.AddComponent(theBombFlag ? typeof(BombController) : typeof(EnemyController)), "itsScore", theScore);
        foreach (Type theType in theControllers) theEnemy.AddComponent(theType);
        Set(theEnemy.AddComponent<EnemyLifeController>(), "itsMaxLife", theLife);
        theEnemy.AddComponent<BeamAffecter>();
        Collide(theEnemy, itsEnemyLayer, theRadius);
        GameObject theExplosion = Make("Explosion", theEnemy.transform);
        Set(theExplosion.AddComponent<EnemyExplosion>(), "itsAudioLevel", 1f);
        // This particle plays on awake and disables its object when it stops, unlike the hit
        // particles; it is left inactive.
        Particle("ExplosionParticle", theExplosion.transform, true, 0.8f, ParticleSystemStopAction.Disable);
        if (theBombFlag) Bomb(theEnemy.transform);
        return theEnemy;
    }


    // The bomb that goes off when it reaches the turret.
    private static void Bomb (Transform theParent) {
        // Each call adds a new Bomb child under the given parent, with its particle left inactive.
        GameObject theBomb = Make("Bomb", theParent);
        Set(theBomb.AddComponent<EnemyBomb>(), "itsAudioLevel", 1f);
        Particle("BombParticle", theBomb.transform, true, 0.8f, ParticleSystemStopAction.Disable);
    }


    // Menu: the balls on an arc of seven slots that the turret can aim at.
    private static GameObject BuildMenu (Transform theScene) {
        GameObject theMenu = Make("Menu", theScene);
        // A single pair of materials is shared by every ball in every set.
        Material theNormal = new Material { name = "BallNormal" };
        Material theSelected = new Material { name = "BallSelected" };
        (string theSet, string theBall, int theIndex, int theSlot)[] theBalls = {
            ("MainMenu", "Note", 0, 0), ("MainMenu", "Help", 1, 1), ("MainMenu", "Quit", 2, 2), ("MainMenu", "Start", 3, 3),
            ("MainMenu", "Prefs", 4, 4), ("MainMenu", "Audio", 5, 5), ("MainMenu", "WinSize", 6, 6),
            ("HelpMenu", "Help1", 10, 2), ("HelpMenu", "Help2", 11, 3), ("HelpMenu", "Help3", 12, 4), ("HelpMenu", "Help4", 13, 5), ("HelpMenu", "Return", 19, 6),
            ("NoteMenu", "Note1", 20, 1), ("NoteMenu", "Note2", 21, 2), ("NoteMenu", "Return", 29, 6),
            ("WinSizeMenu", "Size1", 30, 0), ("WinSizeMenu", "Size2", 31, 1), ("WinSizeMenu", "Size3", 32, 2), ("WinSizeMenu", "Size4", 33, 3),
            ("WinSizeMenu", "Size5", 34, 4), ("WinSizeMenu", "Size6", 35, 5), ("WinSizeMenu", "Return", 39, 6),
            ("PrefsMenu", "SpeechOnF", 40, 3), ("PrefsMenu", "SpeechOnM", 41, 2), ("PrefsMenu", "SpeechOff", 42, 1), ("PrefsMenu", "Return", 49, 6)
        };
        // The index and the slot are separate: the main set uses indices 0 to 6, the other sets
        // use the tens, 10 to 40, with each Return ending in 9, and the prefs balls fill slots 3,
        // 2, 1 in index order.
        foreach (var theBall in theBalls) {
            // The first ball of a set creates the set's object and later balls find it, so the
            // sets keep the order in which they first appear in the table.
            Transform theSet = theMenu.transform.Find(theBall.theSet) ?? Make(theBall.theSet, theMenu.transform).transform;
            // Every set starts inactive; repeating this for each ball changes nothing after the
            // first.
            theSet.gameObject.SetActive(false);
            // At radius 35, slot 3 is at (0, 35) and slot 0 is at about (-32.3, 13.4).
            GameObject theObject = Make("MenuBall" + theBall.theBall, theSet, Slot(theBall.theSlot, 35f),
                typeof(MenuBallController), typeof(MeshRenderer), typeof(BeamAffecter), typeof(MouseClickReceiver));
            Collide(theObject, itsMenuLayer, 4f);
            Set(theObject.GetComponent<MenuBallController>(), "itsMenuIndex", theBall.theIndex, "itsMaterialN", theNormal, "itsMaterialS", theSelected);
            theObject.GetComponent<MeshRenderer>().material = theNormal;
            Set(theObject.GetComponent<MouseClickReceiver>(), "itsTargetType", 1);
            Make("MenuIcon", theObject.transform, typeof(SpriteRenderer));
        }

        GameObject theHighlight = Make("MenuHighlight", theMenu.transform);
        // Seven highlight sprites, one for each slot, use the same positions as the balls and
        // start inactive.
        for (int i = 0; i < 7; i++) Make("Highlight" + i, theHighlight.transform, Slot(i, 35f), typeof(SpriteRenderer)).SetActive(false);
        theHighlight.AddComponent<MenuHighlightAction>();

        // Volume adjusters: whatever the turret aims at, it hits one.
        GameObject theAdjuster = Make("AudioAdjuster", theMenu.transform);
        theAdjuster.SetActive(false);
        for (int i = 0; i < 7; i++) {
            // Adjusters are 30 degrees apart at radius 20, from (-20, 0) for i = 0 through (0, 20)
            // to (20, 0) for i = 6; neighbours are about 10.4 apart, which is less than the 12
            // that two radii of 6 add up to, so the spheres overlap.
            float theAngle = (90f - 30f * i) * Mathf.Deg2Rad;
            GameObject theObject = Make("AudioAdjuster" + (i + 1), theAdjuster.transform, new Vector3(-20f * Mathf.Sin(theAngle), 20f * Mathf.Cos(theAngle), 0f), typeof(BeamAffecter));
            Collide(theObject, itsMenuLayer, 6f);
        }
        Make("AudioGuide", theAdjuster.transform, typeof(SpriteRenderer));

        GameObject theGuide = Make("MenuGuide", theScene);
        foreach (string theSide in new[] { "MenuGuideR", "MenuGuideL" }) {
            // Both guide images start with their Image disabled.
            Make(theSide, theGuide.transform, typeof(Image), typeof(ImageSpriteFader)).GetComponent<Image>().enabled = false;
        }
        GameObject theInfo = Make("MenuInfoManager", theScene);
        Make("MenuInfo", theInfo.transform, typeof(Image)).SetActive(false);
        // Set returns the component, so the guide and info managers are configured inline and
        // passed straight to MenuManager.
        Set(theMenu.AddComponent<MenuManager>(), "itsMenuGuide", Set(theGuide.AddComponent<MenuGuideAction>(), "itsAlphaTexture", Blank("MenuGuideTexture", 512, 512)),
            "itsMenuInfo", Set(theInfo.AddComponent<MenuInfoManager>(), "itsAlphaTexture", Blank("MenuInfoTexture", 512, 512)));
        Set(theMenu.AddComponent<MenuSpriteSetup>(), "itsAlphaTexture", Blank("MenuIconTexture", 256, 256));
        return theMenu;
    }


    // UI: numbers, marks, title, result and record.
    private static GameObject BuildUi (Transform theScene, FrameRateMonitor theMonitor) {
        GameObject theUi = Make("UI", theScene);
        Make("EscInfo", theUi.transform, typeof(Image)).SetActive(false);
        // Score has 5 digits, Time and Volume have 3 each, and all start inactive.
        Number("Score", theUi.transform, 5).SetActive(false);
        Number("Time", theUi.transform, 3).SetActive(false);
        Number("Volume", theUi.transform, 3).SetActive(false);
        GameObject theLoad = Make("LoadMark", theUi.transform, typeof(Image));
        theLoad.GetComponent<Image>().enabled = false;
        Set(theLoad.AddComponent<LoadDisplayController>(), "itsFrameRateMonitor", theMonitor);
        Make("Watermark", theUi.transform, typeof(SpriteRenderer), typeof(WatermarkSetup));
        theUi.AddComponent<UiSpriteSetup>();

        GameObject theTitle = Make("Title", theUi.transform, typeof(Image), typeof(ImageSpriteFader));
        // The title sprite covers the whole 512 by 128 blank texture, with its pivot at the corner
        // and 100 pixels per unit.
        theTitle.GetComponent<Image>().sprite = Sprite.Create(Blank("TitleTexture", 512, 128), new Rect(0f, 0f, 512f, 128f), Vector2.zero, 100f, 0, SpriteMeshType.FullRect);
        GameObject theVersion = Make("Version", theTitle.transform, typeof(Text), typeof(TextColorFader));
        Set(theTitle.AddComponent<TitleAction>(), "itsVersionText", theVersion);

        GameObject theResult = Make("Result", theUi.transform, typeof(ResultDisplayAction));
        // The result panel starts inactive; its score and label are built under it.
        theResult.SetActive(false);
        Number("ResultScore", theResult.transform, 5);
        Make("ResultLabel", theResult.transform, typeof(Image));

        GameObject theRecord = Make("Record", theUi.transform);
        GameObject thePanel = Make("RecordPanel", theRecord.transform);
        thePanel.SetActive(false);
        Make("RecordLabel", thePanel.transform, typeof(Image));
        NumberDisplay[] theRanks = new NumberDisplay[10];
        // Record1 to Record10 go into the array in rank order.
        for (int i = 0; i < 10; i++) theRanks[i] = Number("Record" + (i + 1), thePanel.transform, 5).GetComponent<NumberDisplay>();
        Set(theRecord.AddComponent<RecordDisplay>(), "itsNumberDisplay", theRanks);
        return theUi;
    }


    // A number display with its digit images, units first.
    private static GameObject Number (string theName, Transform theParent, int theDigits) {
        // The constructor uses the RectTransform as the object's transform instead of adding a
        // plain Transform.
        GameObject theObject = new GameObject(theName, typeof(RectTransform));
        theObject.transform.parent = theParent;
        Image[] theImages = new Image[theDigits];
        // Digit0 comes first in the array.
        for (int i = 0; i < theDigits; i++) theImages[i] = Make("Digit" + i, theObject.transform, typeof(Image)).GetComponent<Image>();
        Set(theObject.AddComponent<NumberDisplay>(), "itsDigitImages", theImages);
        return theObject;
    }


    private static GameObject Particle (string theName, Transform theParent, bool thePlayOnAwake, float theDuration, ParticleSystemStopAction theStopAction) {
        GameObject theObject = Make(theName, theParent);
        // The object is inactive before the ParticleSystem is added and stays so until a caller
        // activates it.
        theObject.SetActive(false);
        ParticleSystem theSystem = theObject.AddComponent<ParticleSystem>();
        theSystem.playOnAwake = thePlayOnAwake;
        ParticleSystem.MainModule theMain = theSystem.main;
        theMain.duration = theDuration;
        theMain.stopAction = theStopAction;
        return theObject;
    }


    private static void Collide (GameObject theObject, int theLayer, float theRadius) {
        theObject.layer = theLayer;
        theObject.AddComponent<SphereCollider>().radius = theRadius;
    }


    // Slot 0 far left to 6 far right, 22.5 degrees apart, as GunMotor positions 12.5 .. 87.5.
    private static Vector3 Slot (int theSlot, float theRadius) {
        // Slot 3 is straight up; each step away turns 22.5 degrees, so slot 0 lies 67.5 degrees to
        // the left and slot 6 lies 67.5 degrees to the right.
        float theAngle = (3 - theSlot) * 22.5f * Mathf.Deg2Rad;
        return new Vector3(-theRadius * Mathf.Sin(theAngle), theRadius * Mathf.Cos(theAngle), 0f);
    }


    private static GameObject Make (string theName, Transform theParent, params Type[] theComponents) =>
        Make(theName, theParent, Vector3.zero, theComponents);

    // Parented before its components are added, so that they wake with the root.
    private static GameObject Make (string theName, Transform theParent, Vector3 thePosition, params Type[] theComponents) {
        GameObject theObject = new GameObject(theName);
        theObject.transform.parent = theParent;
        // The position is local, so it is measured from the parent just set.
        theObject.transform.localPosition = thePosition;
        foreach (Type theType in theComponents) theObject.AddComponent(theType);
        return theObject;
    }


    // Missing art: a blank placeholder of the size the sprite code cuts.
    private static Texture2D Blank (string theName, int theWidth, int theHeight) =>
        new Texture2D(theWidth, theHeight, TextureFormat.RGBA32, false) { name = theName };

    /// <summary>
    /// The clip carries only its name.
    /// </summary>
    private static AudioClip Clip (string theName) => new AudioClip { name = theName };


    // Sets serialized fields by name, as Unity's loader does.
    private static T Set<T> (T theTarget, params object[] theFieldValues) {
        // Arguments alternate between field name and value; an odd count runs past the end of the
        // array at theFieldValues[i + 1].
        for (int i = 0; i < theFieldValues.Length; i += 2) {
            FieldInfo theField = null;
            // GetField on a derived type does not return private fields of a base class, so the
            // loop walks up the base types; a name that no type declares ends with a
            // NullReferenceException once BaseType is null.
            for (Type theType = theTarget.GetType(); theField == null; theType = theType.BaseType) {
                theField = theType.GetField((string)theFieldValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // FieldInfo.SetValue throws ArgumentException when the value does not fit the field's
            // type.
            theField.SetValue(theTarget, theFieldValues[i + 1]);
        }
        return theTarget;
    }
}
