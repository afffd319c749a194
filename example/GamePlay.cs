/*
 * Start registers Build as the builder of the GamePlay scene, loads scene 0 and runs two frames.
 * Build creates the managers, cameras, pond, the leaf and frog prefabs, the population spawn grid,
 * the selection menu and the Resources entries, then calls Canvas for the UI, handing objects to
 * the manager fields that hold them. Every GameObject comes from Make. Path reuses objects it
 * finds by name, so calls that share a path prefix grow one subtree. The prefabs root is set first
 * in Build and must exist before Prefab, Leaf, Frog or Canvas run.
 */
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

// The GamePlay scene as the Unity editor holds it, built in code; art is blank.
public static class GamePlay
{
    /// <summary>
    /// Parent of every object Prefab makes. Build creates it inactive, which keeps all templates
    /// under it inactive in the hierarchy. It is null until Build runs, so a Prefab call before
    /// that would place objects at the scene root.
    /// </summary>
    static Transform prefabs;

    public static void Start()
    {
        SceneManager.AddScene("GamePlay", Build);
        SceneManager.LoadScene(0);
        Engine.RunFrame();
        Engine.RunFrame();
    }

    /// <summary>
    /// Parents with worldPositionStays false, so x, y and z are local to parent, or world
    /// coordinates when parent is null. The active state is set last, after placement.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string path, Transform parent, bool active = true)
    {
        return Path(path, parent, active).AddComponent<Text>();
    }

    // Makes the objects along a path that are missing; the last one gets the given state.
    static GameObject Path(string path, Transform parent, bool active = true)
    {
        Transform t = parent;
        string[] names = path.Split('/');
        for (int i = 0; i < names.Length; i++)
        {
            Transform next = t.Find(names[i]);
            // A found object is reused and its active state is left alone. A newly made
            // intermediate object is always active, and only a newly made last object takes
            // active. E.g. after Path("Revive", d, false), Path("Revive/btn_Revive", d) keeps
            // Revive inactive and makes btn_Revive active under it.
            t = next != null ? next : Make(names[i], t, 0, 0, 0, i < names.Length - 1 || active).transform;
        }
        return t.gameObject;
    }

    /// <summary>
    /// Wires onClick to the given handler and returns the Button, so callers can chain AddListener
    /// to add a second handler, such as an ad call.
    /// </summary>
    static Button Button(string path, Transform parent, UnityEngine.Events.UnityAction onClick, bool active = true)
    {
        Button button = Path(path, parent, active).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Prefab(string name, params string[] children)
    {
        // The prefab itself is active but sits under the inactive Prefabs root. Each child path
        // ends in an inactive object, e.g. the gem's "explode".
        GameObject go = Make(name, prefabs);
        foreach (string child in children)
            Path(child, go.transform, false);
        return go;
    }

    static GameObject[] Prefabs(string name, int count)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
            list[i] = Prefab(name + i);
        return list;
    }

    static void Build()
    {
        // Must come first: Prefab, and with it Leaf, Frog and Canvas, parents its templates to
        // this root.
        prefabs = Make("Prefabs", null, 0, 0, 0, false).transform;

        GameObject managers = Make("Managers");
        GameManager gameManager = managers.AddComponent<GameManager>();
        LevelManager levelManager = managers.AddComponent<LevelManager>();
        LevelDesigner levelDesigner = managers.AddComponent<LevelDesigner>();
        managers.AddComponent<ScoreManager>();
        SkinManager skinManager = managers.AddComponent<SkinManager>();
        UiManager uiManager = managers.AddComponent<UiManager>();
        InAppHandler inAppHandler = managers.AddComponent<InAppHandler>();
        PopulationController population = managers.AddComponent<PopulationController>();
        CameraManager cameraManager = managers.AddComponent<CameraManager>();
        AudioManager audioManager = managers.AddComponent<AudioManager>();
        S_AdsSetting adsSetting = Make("S_AdsSetting").AddComponent<S_AdsSetting>();
        adsSetting.Banner_Position = S_AdsSetting.Banner_Pos.Bottom;

        // cameras
        GameObject rig = Make("CameraRig", null, 0, 5, -18.5f);
        rig.AddComponent<SmoothFollow>();
        GameObject mainCamera = Make("Main Camera", rig.transform);
        mainCamera.tag = "MainCamera";
        // Tilted 20 degrees down about X. From the rig's start at (0, 5, -18.5), its line of sight
        // meets y 0 about 5 / tan 20° ≈ 13.7 ahead, near z -4.8.
        mainCamera.transform.localEulerAngles = new Vector3(20, 0, 0);
        cameraManager.mainCamera = mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        mainCamera.AddComponent<CameraShaker>();
        GameObject uiCamera = Make("UI Camera", null, 0, 0, 0, false);
        cameraManager.uiCamera = uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<CameraShaker>();
        GameObject selectionCamera = Make("Selection Camera", null, 0, 2, -5, false);
        cameraManager.selectionCamera = selectionCamera.AddComponent<Camera>();
        selectionCamera.AddComponent<CameraShaker>();

        // pond
        GameObject stand = Make("stand", null, 0, 0, -8.5f);
        stand.tag = "stand";
        // Solid 3 x 0.5 x 3 box centred 0.25 below the stand, so its top face is at y 0 and its
        // bottom at -0.5.
        Box(stand, new Vector3(0, -0.25f, 0), new Vector3(3, 0.5f, 3), false);
        Make("center", stand.transform);
        GameObject water = Make("water");
        water.tag = "Floor";
        // Trigger 200 wide and 400 long, centred 3.5 below the origin, so it spans y -4 to -3
        // under the whole playing area.
        Box(water, new Vector3(0, -3.5f, 0), new Vector3(200, 1, 400), true);
        levelManager.water = water;
        levelManager.croco_Rotate = Make("croco_Rotate", null, 3, 0, -6);
        levelManager.croco_Attack = Make("croco_Attack", null, 0, 0, 0, false);
        levelManager.followerJumpTarget = Make("followerJumpTarget").transform;
        // Like a leaf prefab, FinalPoint is a base-tagged 3 x 4 x 1.6 trigger over a solid
        // realLeaf with a hole. Its realLeaf is tagged target rather than base2, and it has no
        // leaf, Ring or Follower.
        GameObject finalPoint = Make("FinalPoint", null, 0, 0, 27);
        finalPoint.tag = "base";
        Box(finalPoint, Vector3.zero, new Vector3(3, 4, 1.6f), true);
        GameObject island = Make("realLeaf", finalPoint.transform);
        island.tag = "target";
        Box(island, new Vector3(0, -0.1f, 0), new Vector3(3, 0.2f, 3), false);
        Make("hole", island.transform, 0, 0.6f, 0);
        // y 0.6 is the height at which frogs start on the stand. z -5 is 3.5 ahead of the stand
        // and equals levelDesigner.startZ.
        GameObject realTarget = Make("realTarget", null, 0, 0.6f, -5);
        Make("marker", realTarget.transform);
        GameObject bonusLocations = Make("bonusLevelSpawningLocation", null, 0, 0, -8.5f);
        // Six points on a circle of radius 6.755 around the stand's position, 60 degrees apart
        // starting straight ahead: i 0 gives (0, 0, 6.755) and i 1 gives about (5.85, 0, 3.38).
        for (int i = 0; i < 6; i++)
            Make("location" + i, bonusLocations.transform, 6.755f * Mathf.Sin(i * 60 * Mathf.Deg2Rad), 0, 6.755f * Mathf.Cos(i * 60 * Mathf.Deg2Rad));
        levelDesigner.bonusLevelSpawningLocation = bonusLocations.transform;

        // leaves, gem and particles
        levelDesigner.prefab = new GameObject[] { Leaf("leaf_green"), Leaf("leaf_red"), Leaf("leaf_purple") };
        GameObject gem = Prefab("gem", "explode");
        gem.tag = "gem";
        gem.AddComponent<SphereCollider>().isTrigger = true;
        levelDesigner.gemPrefab = gem;
        levelDesigner.comeParticles = Prefabs("comeParticle", 3);
        levelDesigner.numberOfleaf = 8;
        levelDesigner.startZ = -5;
        levelDesigner.minZ = 3.5f;
        levelDesigner.maxZ = 4;
        levelDesigner.minX = -0.5f;
        levelDesigner.maxX = 0.5f;
        levelDesigner.levelModes = new LevelDesigner.LevelMode[]
        {
            new LevelDesigner.LevelMode { levelType = LevelDesigner.LevelType.easy, randomleafs = true, noOfLeafs = 2, gemLocation = 3 },
            new LevelDesigner.LevelMode { levelType = LevelDesigner.LevelType.medium, randomleafs = true, noOfLeafs = 2, animatedLeafsNumber = 2, gemLocation = 2 },
            new LevelDesigner.LevelMode { levelType = LevelDesigner.LevelType.child, randomleafs = true, noOfLeafs = 2, childLocation = 5, gemLocation = 2 },
            new LevelDesigner.LevelMode { levelType = LevelDesigner.LevelType.boss, randomleafs = true, noOfLeafs = 2, animatedLeafsNumber = 2 },
            new LevelDesigner.LevelMode { levelType = LevelDesigner.LevelType.bonus, randomleafs = true, noOfLeafs = 2 },
        };
        skinManager.waterMaterial = new Material("water");
        skinManager.waterColorTypes = new SkinManager.WaterColorType[]
        {
            new SkinManager.WaterColorType { color0 = new Color(0.2f, 0.6f, 0.8f), color1 = new Color(0.1f, 0.5f, 0.7f), color2 = new Color(0.1f, 0.4f, 0.6f), fresnelColor = Color.white },
            new SkinManager.WaterColorType { color0 = new Color(0.3f, 0.7f, 0.5f), color1 = new Color(0.2f, 0.6f, 0.4f), color2 = new Color(0.1f, 0.5f, 0.3f), fresnelColor = Color.white },
            new SkinManager.WaterColorType { color0 = new Color(0.5f, 0.4f, 0.8f), color1 = new Color(0.4f, 0.3f, 0.7f), color2 = new Color(0.3f, 0.2f, 0.6f), fresnelColor = Color.white },
        };

        // frogs
        GameObject allFrogs = Make("AllFrogs");
        levelManager.AllFrogs = allFrogs;
        // One set of three leaf-impact prefabs and one water-impact prefab is shared by all three
        // frogs.
        GameObject[] impactLeaf = Prefabs("impact_leaf", 3);
        GameObject impactWater = Prefab("impact_water");
        for (int i = 0; i < 3; i++)
            Frog("Player" + i, allFrogs.transform, realTarget.transform, stand.transform, impactLeaf, impactWater);

        // population of rescued frogs
        GameObject spawn = Make("PopulationSpawn");
        // A 30-point grid behind the stand, 6 across and 5 deep. x = (i % 6 - 2.5) * 1.5 runs from
        // -3.75 to 3.75, and integer i / 6 puts the rows at z -11, -12.5, ..., -17. For example, i
        // 7 gives (-2.25, 0, -12.5).
        for (int i = 0; i < 30; i++)
            Make("point" + i, spawn.transform, (i % 6 - 2.5f) * 1.5f, 0, -11 - i / 6 * 1.5f);
        population.spawningPositions = spawn.transform;
        // These are new Player0 to Player2 templates under Prefabs, separate from the frogs of the
        // same names under AllFrogs.
        population.prefabs = Prefabs("Player", 3);

        // character selection
        GameObject selection = Make("SelectionMenu", null, 0, 0, 0, false);
        SliderMenu slider = selection.AddComponent<SliderMenu>();
        slider.SlidesContent = Make("SlidesContent", selection.transform);
        Material shadow = new Material("shadow");
        for (int i = 0; i < 3; i++)
        {
            GameObject character = Make("Player" + i, Make("Slide" + i, slider.SlidesContent.transform).transform);
            SelectionObjectScript script = character.AddComponent<SelectionObjectScript>();
            // Slide i holds Player i. Player0 unlocks by gems at price 0, Player1 by gems at price
            // 3, and Player2 by video ads with price 0.
            script.selectionType = i == 2 ? SelectionObjectScript.SelectionType.videoAds : SelectionObjectScript.SelectionType.gems;
            script.priceToUnlock = i == 1 ? 3 : 0;
            script.shadow_Material = shadow;
            GameObject model = Make("model", character.transform);
            model.AddComponent<SkinnedMeshRenderer>().material = new Material("frog" + i);
            model.AddComponent<Animator>();
            Make("poof2", character.transform, 0, 0, 0, false);
        }
        inAppHandler.sliderMenu = slider;
        uiManager.selectionMenu = selection;

        // resources
        Resources.assets["ScorePrefab/scorePrefab"] = Prefab("scorePrefab").AddComponent<Text>();
        Resources.assets["UiParticlesCamera"] = Prefab("UiParticlesCamera", "0", "1", "2", "3", "LevelComplete");
        for (int i = 0; i < 3; i++)
            Resources.assets["_AttackParticles/attackParticle" + i] = Prefab("attackParticle" + i);
        GameObject soundPrefab = Prefab("sound");
        soundPrefab.AddComponent<AudioSource>();
        audioManager.prefab = soundPrefab;
        // Sixteen placeholder clips, sound0 to sound15, so every index from 0 to 15 of
        // gamePlaySounds holds a clip.
        audioManager.gamePlaySounds = new AudioClip[16];
        for (int i = 0; i < 16; i++)
            audioManager.gamePlaySounds[i] = new AudioClip("sound" + i);

        Canvas(gameManager, uiManager, inAppHandler);
    }

    /// <summary>
    /// Each leaf prefab is an outer base-tagged 3 x 4 x 1.6 trigger holding a solid realLeaf
    /// platform tagged base2. On the platform sit hole, Ring, a hidden Follower and a hidden
    /// ChildParticle.
    /// </summary>
    static GameObject Leaf(string name)
    {
        GameObject leaf = Prefab(name);
        leaf.tag = "base";
        leaf.AddComponent<leaf>();
        Box(leaf, Vector3.zero, new Vector3(3, 4, 1.6f), true);
        GameObject realLeaf = Make("realLeaf", leaf.transform);
        realLeaf.tag = "base2";
        // The platform is 0.2 thick and centred 0.1 down, so its top is at the leaf's own y 0.
        Box(realLeaf, new Vector3(0, -0.1f, 0), new Vector3(3, 0.2f, 3), false);
        Make("hole", realLeaf.transform, 0, 0.6f, 0);
        Make("Ring", realLeaf.transform).AddComponent<ParticleSystem>();
        // The Follower starts inactive 0.55 above the platform top. FreezeAll on its Rigidbody
        // keeps physics from moving its solid 0.5 box, and its h of 3 matches each frog
        // launcher's.
        GameObject child = Make("Follower", realLeaf.transform, 0, 0.55f, 0, false);
        follower script = child.AddComponent<follower>();
        script.h = 3;
        child.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Box(child, Vector3.zero, Vector3.one * 0.5f, false);
        script.animator = child.AddComponent<Animator>();
        Make("ChildParticle", realLeaf.transform, 0, 0, 0, false);
        return leaf;
    }

    /// <summary>
    /// Builds one inactive frog at the stand. The root holds movement, launcher, a Rigidbody that
    /// may move only along Y, a solid box and a trigger capsule of the same extent. The children
    /// hold the arrow, a hidden particle and the model.
    /// </summary>
    static void Frog(string name, Transform parent, Transform realTarget, Transform stand, GameObject[] impactLeaf, GameObject impactWater)
    {
        GameObject frog = Make(name, parent, 0, 0.6f, -8.5f, false);
        PlayerMovement movement = frog.AddComponent<PlayerMovement>();
        BallLauncher launcher = frog.AddComponent<BallLauncher>();
        Rigidbody rb = frog.AddComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        // Box and capsule both span y -0.6 to 0 relative to the frog, so a frog at y 0.6 has its
        // feet at y 0, the top of the stand.
        Box(frog, new Vector3(0, -0.3f, 0), Vector3.one * 0.6f, false);
        CapsuleCollider capsule = frog.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, -0.3f, 0);
        capsule.radius = 0.3f;
        capsule.height = 0.6f;
        capsule.isTrigger = true;
        movement.animation = frog.AddComponent<Animation>();

        GameObject player = Make("Player", frog.transform);
        movement.rotateAnimator = player.AddComponent<Animator>();
        Rotate rotate = player.AddComponent<Rotate>();
        // Rotate stays disabled here, so its speed of 90 has no effect until something enables it.
        rotate.speed = 90;
        rotate.enabled = false;
        GameObject arrow = Make("arrow", player.transform);
        // Trigger centred 3.75 ahead of and 1.7 below the Player child, so it spans local z 1.5 to
        // 6 and y -2.1 to -1.3.
        Box(arrow, new Vector3(0, -1.7f, 3.75f), new Vector3(3, 0.8f, 4.5f), true);
        GameObject arrowRef = Make("arrowRef", arrow.transform);
        // Pitched 90 degrees about X, so arrowRef's forward points straight down relative to the
        // arrow.
        arrowRef.transform.localEulerAngles = new Vector3(90, 0, 0);
        Make("particle1", frog.transform, 0, 0, 0, false);
        GameObject model = Make("frog", frog.transform);
        Make("shadow", model.transform);
        movement.frog = model;
        movement.skinnedMeshRenderer = model.AddComponent<SkinnedMeshRenderer>();
        // The frog's own material, named after the frog, goes onto the renderer and into
        // _normalMat. _powerMat is a second material that nothing here assigns.
        movement._normalMat = movement.skinnedMeshRenderer.material = new Material(name);
        movement._powerMat = new Material("power");
        movement.impact_leaf = impactLeaf;
        movement.impact_water = impactWater;

        launcher.h = 3;
        launcher.gravity = -18;
        // The launcher's ball is this frog's own Rigidbody. Its animator, added below, is on the
        // model, separate from the rotateAnimator on the Player child.
        launcher.ball = rb;
        launcher.realTarget = realTarget;
        launcher.stand = stand;
        launcher.arrowRef = arrowRef.transform;
        launcher.animator = model.AddComponent<Animator>();
    }

    /// <summary>
    /// Builds the UI under two roots: CanvasOverLayer for the menus, HUD, dialogues and selection
    /// screen, and CanvasCamera for a diamond label. Program searches for buttons only under these
    /// two roots.
    /// </summary>
    static void Canvas(GameManager gameManager, UiManager uiManager, InAppHandler inAppHandler)
    {
        GameObject overLayer = Make("CanvasOverLayer");
        S_AdsOnClick ads = overLayer.AddComponent<S_AdsOnClick>();
        Transform canvas = overLayer.transform;
        uiManager.overLayerCanvas = overLayer;
        Make("perfectLocation", canvas, 540, 1400, 0);

        GameObject mainMenu = Make("ui_MainMenu", canvas);
        uiManager.ui_MainMenu = mainMenu;
        Make("logo", mainMenu.transform);
        Label("levelno", mainMenu.transform);
        Label("bestScore/bestScore", mainMenu.transform);
        Button("btn_Play", mainMenu.transform, gameManager._OnPlay).onClick.AddListener(ads.ShowBannerAd);
        Button("btn_Setting", mainMenu.transform, uiManager.OnSetting);
        Button("btn_Selection", mainMenu.transform, uiManager.OnSelection);

        GameObject setting = Make("SettingDialogue", canvas);
        uiManager.SettingDialogue = setting;
        uiManager.VolumeOpen = new Sprite("volume_on");
        uiManager.VolumeMute = new Sprite("volume_off");
        uiManager.VibrateOpen = new Sprite("vibrate_on");
        uiManager.VibrateMute = new Sprite("vibrate_off");
        Button("btn_Volume", setting.transform, uiManager.OnVolume, false).gameObject.AddComponent<Image>();
        Button("btn_Vibrate", setting.transform, uiManager.OnVibrate, false).gameObject.AddComponent<Image>();
        Button("btn_Privacy", setting.transform, () => ads.OpenURL("https://example.com/privacy"));
        // One click both clears saved prefs through ClearPlayPref and reloads scene 0.
        Button("btn_Reset", setting.transform, ads.ClearPlayPref).onClick.AddListener(() => ads.loadScene(0));

        GameObject gameplay = Make("ui_Gameplay", canvas, 0, 0, 0, false);
        uiManager.ui_Gameplay = gameplay;
        Label("Score", gameplay.transform);
        Path("stageBar/filler", gameplay.transform).AddComponent<Image>();
        Label("stageBar/prevBg/prev", gameplay.transform);
        Label("stageBar/nextBg/next", gameplay.transform);
        Path("bonusLevelText", gameplay.transform, false);
        Path("bossLevelText", gameplay.transform, false);
        Path("whiteFade", gameplay.transform, false);

        GameObject dialogues = Make("dialogues", canvas, 0, 0, 0, false);
        uiManager.dialogues = dialogues;
        foreach (string dialogue in new string[] { "LevelComplete", "LevelFail" })
        {
            // The dialogue is made inactive before the paths through it, so those paths reuse it.
            // Reversing the order would create it as an active intermediate object.
            Path(dialogue, dialogues.transform, false);
            Label(dialogue + "/score/score", dialogues.transform);
            Path(dialogue + "/newBestScore", dialogues.transform, false);
        }
        // Each dialogue button gets a game handler plus an interstitial ad listener: a video ad on
        // Next, a static ad on Restart.
        Button("LevelComplete/btn_Next", dialogues.transform, gameManager._OnNext).onClick.AddListener(ads.Show_videoInterstitialAd);
        Button("LevelFail/btn_Restart", dialogues.transform, gameManager.Restart).onClick.AddListener(ads.Show_staticInterstitialAd);
        dialogues.transform.Find("LevelFail").gameObject.AddComponent<S_AdsOnEnable>().Select_Ad = S_AdsOnEnable.Interstitial_Ads.Show;
        // Revive is made inactive before its children for the same reason. btn_Revive first gets
        // S_Rewardedvideo, then a Button on that same object whose click shows the video under the
        // default tag.
        Path("Revive", dialogues.transform, false);
        S_Rewardedvideo revive = Path("Revive/btn_Revive", dialogues.transform).AddComponent<S_Rewardedvideo>();
        Button("Revive/btn_Revive", dialogues.transform, revive.ShowRewardedVideo);
        Path("Revive/btn_Revive/filler", dialogues.transform).AddComponent<Image>();
        Button("Revive/btn_NoThanks", dialogues.transform, gameManager.NotGiveReward, false);

        GameObject selection = Make("ui_Selection", canvas, 0, 0, 0, false);
        uiManager.ui_Selection = selection;
        selection.AddComponent<S_AdsOnEnable>().Select_Banner = S_AdsOnEnable.Banner_Ad.Hide;
        selection.AddComponent<S_AdsOnDisable>().Select_Banner = S_AdsOnDisable.Banner_Ad.Show;
        Label("diamond/diamond", selection.transform);
        Button("btn_Select", selection.transform, inAppHandler.SelectCharacter);
        Button("btn_Back", selection.transform, uiManager.OnSelectionBack);
        inAppHandler.unlockDialogue = Path("unlockDialogue", selection.transform);
        Button("unlockDialogue/unlockButton", selection.transform, inAppHandler.SuccessFullyPaid);
        Label("unlockDialogue/unlockButton/price", selection.transform);
        inAppHandler.watchAdDialogue = Path("watchAdDialogue", selection.transform);
        Path("watchAdDialogue/watchAdBar/filler", selection.transform).AddComponent<Image>();
        Label("watchAdDialogue/remaingAdsNumber", selection.transform);
        S_Rewardedvideo watchAd = Path("watchAdDialogue/watchAdButton", selection.transform).AddComponent<S_Rewardedvideo>();
        // The purchase tag sends a finished ad to InAppHandler.SuccessFullyAdFinished instead of
        // GameManager.GiveReward.
        watchAd.Ad_Tag = "purchase";
        Button("watchAdDialogue/watchAdButton", selection.transform, watchAd.ShowRewardedVideo);
        Path("watchAdDialogue/watchAdButton/lock", selection.transform);

        GameObject cameraCanvas = Make("CanvasCamera");
        uiManager.cameraCanvas = cameraCanvas;
        // Same path as the label in ui_Selection, but under another root, so the two are separate
        // objects.
        Label("diamond/diamond", cameraCanvas.transform);

        uiManager.closeLand = Prefab("closeLand");
        uiManager.perfectScorePrefabs = Prefabs("perfectScore", 4);
        foreach (GameObject perfect in uiManager.perfectScorePrefabs)
            perfect.AddComponent<itwana>();
    }
}
