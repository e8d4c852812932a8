/*
 * Builds the whole scene in one call: Go creates each object under its parent, Add attaches a
 * component, and the lines after each Add assign the fields that script reads. Persistent managers
 * and popups come first, then the menu with vehicle selection and the shop, then the inactive Game
 * root that holds everything for a run. Pools and Vehicles make prefab templates under an inactive
 * Prefabs root, with Platform, Trap, Holder and Obstacle composing each platform from box
 * colliders. Several buttons are kept in locals through the build and end up in
 * BackManager.backButtons at the close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built in code as Unity would load it from the scene file: every script on
/// its object with its fields wired. Art and sound are blank placeholders that have names only.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Host.Launch hands this method to EngineHost.Launch. Later steps read earlier locals, so
    /// tournament, menuCam, names, backgrounds and the kept buttons must exist before the lines
    /// that use them.
    /// </summary>
    public static void Build()
    {
        // Persistent managers
        Add<SaveManager>(Go("SaveManager"));

        // Each source is its own child object, holding an AudioSource whose clip is a placeholder
        // named like the child.
        AudioManager audio = Add<AudioManager>(Go("AudioManager"));
        audio.music = Source(audio.gameObject, "Music");
        audio.sfxSource = Source(audio.gameObject, "Sfx");
        audio.explosion = Source(audio.gameObject, "ExplosionSound");
        audio.fireworks = Source(audio.gameObject, "FireworksSound");
        audio.coinCollect = Asset<AudioClip>("coinCollect");
        audio.lose = Asset<AudioClip>("lose");
        audio.buttonClick = Asset<AudioClip>("buttonClick");
        audio.cool = Asset<AudioClip>("cool");
        audio.boost = Asset<AudioClip>("boost");

        LocalizationManager localization = Add<LocalizationManager>(Go("LocalizationManager"));
        // Four logo sprites in this fixed order: English, Chinese, Korean, Japanese.
        localization.logosSprites = new[] { Asset<Sprite>("LogoEnglish"), Asset<Sprite>("LogoChinese"), Asset<Sprite>("LogoKorean"), Asset<Sprite>("LogoJapanese") };

        AdManager ads = Add<AdManager>(Go("AdManager"));
        ads.googleAdScript = Add<GoogleAd>(ads.gameObject);
        ads.unityAdsScript = Add<UnityAds>(ads.gameObject);
        Add<Analytics>(Go("Analytics"));
        Add<Purchaser>(Go("Purchaser"));

        GameObject services = Go("Services");
        TournamentScreen tournament = Add<TournamentScreen>(services);
        Add<Leaderboard>(services);
        Add<ShareManager>(services);
        Add<CheckNetConn>(services);

        UIManager ui = Add<UIManager>(Go("UIManager"));
        FadeManager fade = Add<FadeManager>(ui.gameObject);
        // The fade image starts inactive; FadeManager activates it only when a fade begins.
        fade.fadeImage = Add<Image>(Go("Fade", ui.gameObject, false));
        LoadScene loadScene = Add<LoadScene>(ui.gameObject);
        BackManager back = Add<BackManager>(ui.gameObject);

        PopupManager popups = Add<PopupManager>(Go("Popups"));
        // Both popups start hidden, and each has a button named PopupOk that closes it, so
        // Host.Click("PopupOk") reaches whichever popup is showing.
        popups.infoPopup = Go("InfoPopup", popups.gameObject, false);
        popups.infoTitleText = Label(popups.infoPopup, "InfoTitle");
        popups.infoText = Label(popups.infoPopup, "Info");
        Button infoOk = Click(popups.infoPopup, "PopupOk", popups.ClosePopUp);
        popups.coinsPopup = Go("CoinsPopup", popups.gameObject, false);
        popups.coinsTitleText = Label(popups.coinsPopup, "CoinsTitle");
        popups.coinsText = Label(popups.coinsPopup, "CoinsInfo");
        Button coinsOk = Click(popups.coinsPopup, "PopupOk", popups.ClosePopUp);

        // Menu
        GameObject menu = ui.menu = Go("Menu");
        Camera menuCam = Add<Camera>(Go("MenuCamera", menu));
        localization.logoImg = Add<Image>(Go("Logo", menu));
        SetProfileValues profile = Add<SetProfileValues>(menu);
        profile.levelText = Label(menu, "Level");
        profile.coinsText = Label(menu, "Coins");
        profile.careerHighScoreText = Label(menu, "HighScore");
        Click(menu, "Play", ui.RestartNext);
        // Index 0 is passed to LoadScene, loading the first scene again.
        Click(menu, "Reload", () => loadScene.LoadSceneAtIndex(0));

        CharacterSelection selection = Add<CharacterSelection>(menu);
        GameObject garage = Go("Garage", menu);
        selection.animator = Add<Animator>(garage);
        // The menu camera follows the garage from 2 up and 5 behind.
        CameraFollow menuFollow = Add<CameraFollow>(menuCam.gameObject);
        menuFollow.target = garage.transform;
        menuFollow.cameraOffset = new Vector3(0, 2, -5);
        // The names and costs arrays are parallel. names.Length (4 here) sizes the showcase,
        // stats, run model and vehicle prefab arrays, so adding a vehicle means extending both
        // lists.
        string[] names = { "Scout", "Racer", "Blaze", "Thunder" };
        int[] costs = { 0, 500, 1500, 3000 };
        selection.vehicles = new GameObject[names.Length];
        selection.vehicleStats = new PlayerVehicles[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            selection.vehicles[i] = Go("Showcase" + i, garage);
            // Stats come straight from the index: i = 2 gives Blaze with unlockCost 1500 and
            // boostPercent 3, and Scout at index 0 costs nothing.
            selection.vehicleStats[i] = new PlayerVehicles { name = names[i], playerVehicleStats = new PlayerVehicleStats { vehicleName = names[i], unlockCost = costs[i], boostPercent = i + 1 } };
        }
        selection.navButtons = new[] { Click(menu, "Prev", selection.OnClickPrev), Click(menu, "Next", selection.OnClickNext) };
        selection.navText = Go("NavText", menu);
        selection.nameText = Label(menu, "VehicleName");
        selection.boostPercentText = Label(menu, "Boost");
        selection.boostBar = Add<Image>(Go("BoostBar", menu));
        selection.costText = Label(menu, "Cost");
        // The cost label and the Unlock button are grouped as costGos so they can be shown or
        // hidden together.
        selection.costGos = new[] { selection.costText.gameObject, Click(menu, "Unlock", selection.CostUnlock).gameObject };
        selection.tryButton = Click(menu, "Try", selection.OnClickTryVehicle).gameObject;
        // No vehicle is listed as locked when the scene starts.
        selection.lockedVehicles = new List<int>();

        IapManager iap = Add<IapManager>(menu);
        Click(menu, "Shop", iap.OnOpen);
        iap.panel = Go("ShopPanel", menu);
        iap.pack1CoinsText = Label(iap.panel, "Pack1Coins");
        iap.pack2CoinsText = Label(iap.panel, "Pack2Coins");
        iap.pack3CoinsText = Label(iap.panel, "Pack3Coins");
        iap.pack4CoinsText = Label(iap.panel, "Pack4Coins");
        iap.pack1PriceText = Label(iap.panel, "Pack1Price");
        iap.pack2PriceText = Label(iap.panel, "Pack2Price");
        iap.pack3PriceText = Label(iap.panel, "Pack3Price");
        iap.pack4PriceText = Label(iap.panel, "Pack4Price");
        iap.noadsPriceText = Label(iap.panel, "NoAdsPrice");
        Click(iap.panel, "Pack1", iap.BuyConsumablePack1);
        Click(iap.panel, "Pack2", iap.BuyConsumablePack2);
        Click(iap.panel, "Pack3", iap.BuyConsumablePack3);
        Click(iap.panel, "Pack4", iap.BuyConsumablePack4);
        Click(iap.panel, "NoAds", iap.BuyNonConsumable);
        // These two lambdas read Purchaser.instance and AdManager.instance when clicked, not while
        // the scene is built.
        Click(iap.panel, "Restore", () => Purchaser.instance.RestorePurchases());
        Click(iap.panel, "FreeCoins", () => AdManager.instance.CoinsAd());
        Button shopClose = Click(iap.panel, "ShopClose", iap.OnClose);
        iap.restoreGo = Go("Restoring", iap.panel);
        // The shop's popup starts hidden; its two connecting logos are handed to
        // LocalizationManager.
        iap.popup = Go("ShopPopup", iap.panel, false);
        iap.popupText = Label(iap.popup, "ShopPopupText");
        iap.popupOkBtn = Click(iap.popup, "ShopPopupOk", iap.CloseContactingPopup).gameObject;
        localization.logoImgConnecting1 = Add<Image>(Go("LogoConnecting1", iap.popup));
        localization.logoImgConnecting2 = Add<Image>(Go("LogoConnecting2", iap.popup));

        // The run: everything under game resets in its OnEnable when a run starts
        GameObject game = ui.game = Go("Game", null, false);
        // Prefabs has no parent and stays inactive, so the templates under it never run or
        // collide; ObjectsPooler and PlayerManager get them by reference.
        GameObject prefabs = Go("Prefabs", null, false);
        ObjectsPooler pooler = Add<ObjectsPooler>(Go("ObjectsPooler", game));
        pooler.pools = Pools(prefabs);

        GameObject inGame = Go("InGame", game);
        PauseManager pause = Add<PauseManager>(Go("PauseManager", game));
        pause.pauseBtn = Click(inGame, "Pause", pause.OnClickPause).gameObject;
        // The pause screen starts hidden, with Resume inside it.
        pause.pauseScreen = Go("PauseScreen", inGame, false);
        Button resume = Click(pause.pauseScreen, "Resume", pause.OnClickResume);

        TutorialManagerInGame tutorialManager = Add<TutorialManagerInGame>(Go("TutorialManagerInGame", game));
        tutorialManager.pause = pause.pauseBtn;
        tutorialManager.coins = Go("CoinsHud", inGame);
        // The pulsing on the coin and score HUDs is added switched off.
        Add<PulsateGameObj>(tutorialManager.coins).enabled = false;
        tutorialManager.coinsInfo = Go("CoinsHudInfo", inGame);
        tutorialManager.score = Go("ScoreHud", inGame);
        Add<PulsateGameObj>(tutorialManager.score).enabled = false;
        tutorialManager.scoreInfo = Go("ScoreHudInfo", inGame);
        // LevelHud is element 0, and its Animator becomes level.levAnim below.
        tutorialManager.nonTutorialGos = new[] { Go("LevelHud", inGame), Go("SpeedHud", inGame) };
        tutorialManager.skip = Go("Skip", inGame);

        LevelManager level = Add<LevelManager>(Go("LevelManager", game));
        level.scoreText = Label(tutorialManager.score, "Score");
        level.coinsText = Label(tutorialManager.coins, "RunCoins");
        level.tournamentScreen = tournament;
        level.levAnim = Add<Animator>(tutorialManager.nonTutorialGos[0]);
        // The tutorial panel sits under Skip and starts hidden.
        level.tutorialPanel = Go("TutorialPanel", tutorialManager.skip, false);
        Label(level.tutorialPanel, "TutorialText");
        level.tutorial = Add<Tutorial>(level.tutorialPanel);

        PlatformGenerator generator = Add<PlatformGenerator>(Go("PlatformGenerator", game));
        // Every tag here and in the tutorial list must equal a Pool tag from Pools, which is a
        // prefab name; otherwise ObjectsPooler's dictionary lookup throws KeyNotFoundException.
        generator.platformTags = new[] { "Platform", "Low", "High", "Coins", "Bridge", "Wall", "Blade", "Spike", "Rock", "Laser", "Gap" };
        // A fixed sequence of 16 tags for the tutorial run.
        generator.tutorialPlatformTags = new[] { "Tutorial", "Tutorial", "Low", "Tutorial", "High", "Tutorial", "Tutorial", "Spike", "Tutorial", "Coins", "Tutorial", "High", "Tutorial", "Tutorial", "Platform", "Platform" };
        // Abyss is an Obstacle trigger spanning y -220 to -180 and 10 million units along z, far
        // below the ground top at y 0.
        Obstacle(game, new Vector3(0, -200, 0), new Vector3(6, 40, 1e7f)).name = "Abyss";

        BGScroller scroller = Add<BGScroller>(Go("Background", game));
        // One image is the run background and one is the menu background; both are handed to
        // SceneColor.
        Image[] backgrounds = { Add<Image>(scroller.gameObject), Add<Image>(Go("MenuBackground", menu)) };

        SceneColor colors = Add<SceneColor>(Go("SceneColor", game));
        colors.platformMaterial = Asset<Material>("PlatformMaterial");
        colors.playerMaterial = Asset<Material>("PlayerMaterial");
        colors.backgroundImage = backgrounds;
        colors.iapImage = new[] { Add<Image>(iap.panel), Add<Image>(Go("ShopShade", iap.panel)) };
        // Platform colours, background colours, player textures and background sprites each have
        // four entries.
        colors.platformColors = new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.8f, 0.4f), new Color(0.3f, 0.5f, 0.9f), new Color(0.9f, 0.8f, 0.2f) };
        colors.backgroundColors = new[] { new Color(0.2f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.1f), new Color(0.1f, 0.1f, 0.2f), new Color(0.2f, 0.2f, 0.1f) };
        colors.playerTextures = new[] { Asset<Texture>("PlayerRed"), Asset<Texture>("PlayerGreen"), Asset<Texture>("PlayerBlue"), Asset<Texture>("PlayerYellow") };
        colors.backgroundSprites = new[] { Asset<Sprite>("Hills"), Asset<Sprite>("Desert"), Asset<Sprite>("City"), Asset<Sprite>("Snow") };
        colors.menuCam = menuCam;

        GameObject rig = Go("CameraRig", game);
        // The main camera is a child at the rig's origin, so it moves with whatever moves the rig;
        // the follow offset is 3 up and 6 behind.
        SmoothCameraFollow follow = Add<SmoothCameraFollow>(rig);
        Add<Animator>(rig);
        follow.cameraOffset = new Vector3(0, 3, -6);
        follow.ceneAnim = Add<Animator>(Go("CameraIntro", game));
        level.smoothCameraFollow = follow;
        GameObject mainCamera = Go("MainCamera", rig);
        colors.cam = Add<Camera>(mainCamera);
        Add<CameraShake>(mainCamera);
        Add<CameraController>(mainCamera).bgImage = Go("BackgroundImage", game);

        PlayerManager players = Add<PlayerManager>(Go("PlayerManager", game));
        players.cameraFollow = follow;
        players.bgScroller = scroller;
        // The vehicle templates, one per name, sit under Prefabs and are not in the pool list.
        players.characters = Vehicles(prefabs, names.Length);
        players.speedLines = Go("SpeedLines", inGame);
        players.boostScore = Go("BoostScore", inGame);
        players.boostScoreText = Label(players.boostScore, "BoostScoreText");
        players.pulsate = Add<PulsateGameObj>(players.boostScore);
        players.rankParticles = Go("RankParticles", game);

        ChallengeManager challenge = Add<ChallengeManager>(Go("ChallengeManager", game));
        challenge.challengeGO = Go("Challenge", inGame);
        challenge.objectiveNoText = Label(challenge.challengeGO, "Objective");
        challenge.challengeText = Label(challenge.challengeGO, "ChallengeText");
        challenge.coinText = Label(challenge.challengeGO, "ChallengeReward");
        challenge.challengeBar = Add<Image>(Go("ChallengeBar", challenge.challengeGO));
        challenge.bgImage = Add<Image>(challenge.challengeGO);
        // A single background colour, black at half opacity.
        challenge.bgcolors = new[] { new Color(0, 0, 0, 0.5f) };
        challenge.coins = new[] { Go("ChallengeCoin1", challenge.challengeGO), Go("ChallengeCoin2", challenge.challengeGO) };
        challenge.pulsateGo = Add<PulsateGameObj>(challenge.challengeGO);

        GameOver gameOver = Add<GameOver>(Go("GameOver", game));
        gameOver.inGameGo = inGame;
        gameOver.extraLife = Go("ExtraLife", inGame);
        gameOver.extraLifeFillBar = Add<Image>(Go("ExtraLifeBar", gameOver.extraLife));
        // Each chance offer pairs its label with its price object: SecondChance with Price500,
        // FinalChance with Price750.
        gameOver.schanceGo = new[] { Go("SecondChance", gameOver.extraLife), Go("Price500", gameOver.extraLife) };
        gameOver.tchanceGo = new[] { Go("FinalChance", gameOver.extraLife), Go("Price750", gameOver.extraLife) };
        Button noThanks = Click(gameOver.extraLife, "NoThanks", gameOver.OnClickNoThanks);
        Click(gameOver.extraLife, "WatchAd", gameOver.OnClickWatchAd);
        Click(gameOver.extraLife, "UseCoins", gameOver.OnClickUseCoins);
        gameOver.gameOverGo = Go("GameOverScreen", inGame);
        gameOver.statusImage = Add<Image>(gameOver.gameOverGo);
        // Two status colours, red first and green second.
        gameOver.statusColors = new[] { new Color(0.8f, 0.2f, 0.2f), new Color(0.2f, 0.8f, 0.2f) };
        gameOver.statusText = Label(gameOver.gameOverGo, "Status");
        gameOver.hiScoreText = Label(gameOver.gameOverGo, "GameOverHighScore");
        gameOver.submissionText = Label(gameOver.gameOverGo, "Submission");
        gameOver.submissionLoadingGo = Go("SubmissionLoading", gameOver.gameOverGo);
        Button home = Click(gameOver.gameOverGo, "Home", gameOver.OnClickHome);
        Click(gameOver.gameOverGo, "Restart", gameOver.OnClickRestart);
        Click(gameOver.gameOverGo, "Share", gameOver.OnClickShare);
        Click(gameOver.gameOverGo, "Leaderboard", gameOver.OnClickLeaderboard);

        HiScoreManager hiScore = Add<HiScoreManager>(Go("HiScoreManager", game));
        // The high-score marker starts hidden.
        hiScore.HiScoreGo = Go("HiScoreMarker", hiScore.gameObject, false);
        hiScore.hiscoreText = Label(hiScore.HiScoreGo, "HiScoreMarkerText");

        InGameCharacterSelect inGameCharacters = Add<InGameCharacterSelect>(Go("InGameCharacterSelect", game));
        inGameCharacters.characters = new GameObject[names.Length];
        inGameCharacters.charSprites = new Texture[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            inGameCharacters.characters[i] = Go("RunModel" + i, inGameCharacters.gameObject);
            // Texture names follow the index, e.g. Vehicle0Texture for i = 0.
            inGameCharacters.charSprites[i] = Asset<Texture>("Vehicle" + i + "Texture");
        }
        // This is the same Material object that SceneColor holds as playerMaterial.
        inGameCharacters.charMaterial = colors.playerMaterial;

        // Collects the dismiss buttons of the info popup, coins popup, shop, pause screen,
        // extra-life offer and game-over screen.
        back.backButtons = new[] { infoOk, coinsOk, shopClose, resume, noThanks, home };
    }

    /// <summary>
    /// One vehicle per selectable vehicle: Player on a Rigidbody with normal and duck colliders, a
    /// jump area and a duck area, and wheels.
    /// </summary>
    static GameObject[] Vehicles(GameObject prefabs, int count)
    {
        GameObject[] vehicles = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Templates are named Vehicle0 to Vehicle3 for the four names.
            GameObject go = vehicles[i] = Go("Vehicle" + i, prefabs);
            Player player = Add<Player>(go);
            player.playerParent = go;
            player.rb = Add<Rigidbody>(go);
            player.rb.mass = 2f;
            player.animator = Add<Animator>(go);
            // Both bodies stand on y 0: the normal one reaches 1.5 and the duck one 0.8. A High
            // obstacle spans y 1 to 3, so it hits the normal body and clears the duck body. A Low
            // one spans y 0 to 1, so it meets both and must be jumped.
            player.normalCollider = Box(Go("Body", go), new Vector3(0, 0.75f, 0), new Vector3(1, 1.5f, 2), false);
            player.duckCollider = Box(Go("DuckBody", go), new Vector3(0, 0.4f, 0), new Vector3(1, 0.8f, 2), false);
            // Host.Tap presses JumpArea and Host.Hold presses DuckArea through these two fields.
            player.tapControl = Add<TouchControls>(Go("JumpArea", go));
            player.holdControl = Add<TouchControls>(Go("DuckArea", go));
            player.wheelRotator = new[] { Add<Rotator>(Go("FrontWheel", go)), Add<Rotator>(Go("BackWheel", go)) };
            player.boostEffect = new[] { Go("BoostEffect", go) };
            player.model = Go("Model", go);
        }
        return vehicles;
    }

    /// <summary>
    /// Platforms are 20 long with the ground's top at y 0. Low obstacles are jumped, high ones
    /// (from 1 to 3 up) ducked under.
    /// </summary>
    static List<ObjectsPooler.Pool> Pools(GameObject prefabs)
    {
        List<ObjectsPooler.Pool> pools = new List<ObjectsPooler.Pool>();
        // The pool tag is the prefab's name, which differs from the GameObject tag that Box sets:
        // the Low template is pooled as "Low" but tagged "Platform".
        Action<GameObject, int> pool = (prefab, size) => pools.Add(new ObjectsPooler.Pool { tag = prefab.name, prefab = prefab, size = size });

        // The plain platform is pooled here instead of through the helper, so its size can be 3
        // rather than the helper's 2.
        pool(Platform(prefabs, "Platform"), 3);
        // The obstacle is 4 wide of the platform's 6 and spans y 0 to 1 at the platform's middle.
        Obstacle(Platform(prefabs, "Low", pool), new Vector3(0, 0.5f, 0), new Vector3(4, 1, 1));
        Obstacle(Platform(prefabs, "High", pool), new Vector3(0, 2, 0), new Vector3(4, 2, 1));
        GameObject coins = Platform(prefabs, "Coins", pool);
        // z runs -8, -4, 0, 4, 8, giving five coins at height 1 along the platform's z -10 to 10.
        for (int z = -8; z <= 8; z += 4)
        {
            GameObject coin = Go("Coin", coins);
            coin.transform.localPosition = new Vector3(0, 1, z);
            Box(coin, Vector3.zero, Vector3.one, true, "Coin");
            Add<PowerUps>(coin);
            Add<InitRotation>(coin).rotation = new Vector3(90, 0, 0);
        }
        // A Win trigger, 6 wide and 10 tall, across the middle of the LevelUp platform.
        GameObject line = Go("Line", Platform(prefabs, "LevelUp", pool));
        Box(line, new Vector3(0, 5, 0), new Vector3(6, 10, 1), true, "Win");
        Add<Image>(line);
        Add<LevelUpLines>(line);
        GameObject step = Go("TutorialStep", Platform(prefabs, "Tutorial", pool));
        // The tutorial step's trigger sits 5 ahead of the platform's centre.
        Box(step, new Vector3(0, 5, 5), new Vector3(6, 10, 1), true, "Tutorial");
        Add<TutorialText>(step);

        // The bridge is built with no ground; its five pieces, tagged Ground, take its place.
        DynamicPlatform bridge = Trap(prefabs, "Bridge", PlatformType.platformBridge, pool, false);
        GameObject pieces = Holder(bridge, "Pieces", new Vector3(0, -10, -1));
        // The holder's z scale of 2 makes each piece, 2 deep locally, cover 4 along z. All five
        // start stacked at the holder, 10 below the ground top, and are kinematic so physics does
        // not move them.
        pieces.transform.localScale = new Vector3(1, 1, 2);
        bridge.bridgeGo = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            bridge.bridgeGo[i] = Go("Piece", pieces);
            Box(bridge.bridgeGo[i], Vector3.zero, new Vector3(6, 0.5f, 2), false, "Ground");
            Add<Rigidbody>(bridge.bridgeGo[i]).isKinematic = true;
        }
        // The pit trigger spans y -8 to -4 and z -10 to 30, running past the platform's far end at
        // z 10.
        Obstacle(bridge.gameObject, new Vector3(0, -6, 10), new Vector3(6, 4, 40)).name = "Pit";

        DynamicPlatform wall = Trap(prefabs, "Wall", PlatformType.platformWall, pool);
        // The wall's holder places it at y -18.75, well below the ground, and 5 ahead of the
        // centre.
        wall.wall = Obstacle(Holder(wall, "WallHolder", new Vector3(0, -18.75f, 5)), Vector3.zero, new Vector3(4, 2, 1));

        DynamicPlatform blade = Trap(prefabs, "Blade", PlatformType.platformBlade, pool);
        GameObject blades = Holder(blade, "Blades", new Vector3(0, 0, 6));
        blade.centerBlade = Obstacle(blades, new Vector3(0, 0.5f, 0), new Vector3(4, 1, 0.5f));
        // The centre blade covers x -2 to 2, and the side blades cover x -2.75 to -2.25 and 2.25
        // to 2.75, all 6 ahead of the centre.
        blade.sideBlades = new[] { Obstacle(blades, new Vector3(-2.5f, 0.5f, 0), new Vector3(0.5f, 1, 0.5f)), Obstacle(blades, new Vector3(2.5f, 0.5f, 0), new Vector3(0.5f, 1, 0.5f)) };

        DynamicPlatform spike = Trap(prefabs, "Spike", PlatformType.platformSpike, pool);
        // The holder at -10 plus the local 8.75 puts the spike's centre at -1.25, so it starts
        // inside the ground, below the top at 0.
        spike.spikes = new[] { Obstacle(Holder(spike, "Spikes", new Vector3(0, -10, 0)), new Vector3(0, 8.75f, 0), new Vector3(4, 0.5f, 1)) };

        DynamicPlatform rock = Trap(prefabs, "Rock", PlatformType.platformRock, pool);
        GameObject rocks = Holder(rock, "Rocks", new Vector3(0, -10, 0));
        // The holder at -10 plus the local 50 puts the three rocks 40 above the ground, staggered
        // across x and z.
        rock.rocks = new[] { Obstacle(rocks, new Vector3(-2, 50, -3), new Vector3(1.5f, 1, 1.5f)), Obstacle(rocks, new Vector3(0, 50, 0), new Vector3(1.5f, 1, 1.5f)), Obstacle(rocks, new Vector3(2, 50, 3), new Vector3(1.5f, 1, 1.5f)) };

        DynamicPlatform laser = Trap(prefabs, "Laser", PlatformType.platformLaser, pool);
        laser.laser = Obstacle(Holder(laser, "LaserHolder", new Vector3(0, 0.5f, 3)), Vector3.zero, new Vector3(4, 0.2f, 0.2f));

        DynamicPlatform gap = Trap(prefabs, "Gap", PlatformType.platformGap, pool);
        // The holder at -20.25 plus the local 28.75 centres the gap cube at y 8.5, spanning 8 to
        // 9, 5 ahead of the centre.
        gap.gapCube = Obstacle(Holder(gap, "GapHolder", new Vector3(0, -20.25f, 0)), new Vector3(0, 28.75f, 5), new Vector3(4, 1, 2));

        // The start platform is built directly, without Platform, so it has no DestroyNotInGame
        // and no Platform tag; its ground and iPlatform trigger both span z -40 to 0.
        GameObject start = Go("iPlatforms", prefabs);
        Add<IPlatforms>(start);
        Box(Go("StartGround", start), new Vector3(0, -0.5f, -20), new Vector3(6, 1, 40), false, "Ground");
        Box(Go("StartArea", start), new Vector3(0, 5, -20), new Vector3(6, 10, 40), true, "iPlatform");
        pool(start, 1);

        // Rank markers carry an 8 by 4 by 8 Rank trigger and two labels.
        GameObject rank = Go("Ranks", prefabs);
        Box(rank, new Vector3(0, 1, 0), new Vector3(8, 4, 8), true, "Rank");
        RankPrefab rankPrefab = Add<RankPrefab>(rank);
        rankPrefab.rankText = Label(rank, "RankNumber");
        rankPrefab.nameText = Label(rank, "RankName");
        Add<DestroyNotInGame>(rank);
        pool(rank, 3);

        // Explosion carries the DeactivatePlatform that InstantiateAndDeactivatePooledObject
        // fetches and uses.
        GameObject explosion = Go("Explosion", prefabs);
        Add<DeactivatePlatform>(explosion);
        Add<InitRotation>(explosion).rotation = new Vector3(-90, 0, 0);
        pool(explosion, 1);
        return pools;
    }

    /// <summary>
    /// The whole platform is a trigger that counts it once the vehicle enters.
    /// </summary>
    static GameObject Platform(GameObject prefabs, string name, Action<GameObject, int> pool = null, bool ground = true)
    {
        GameObject go = Go(name, prefabs);
        // The trigger spans the full platform: 6 wide, y 0 to 10, z -10 to 10.
        Box(go, new Vector3(0, 5, 0), new Vector3(6, 10, 20), true, "Platform");
        Add<DestroyNotInGame>(go);
        if (ground)
        {
            // The ground box spans y -1 to 0, which puts its top at 0.
            Box(Go("Ground", go), new Vector3(0, -0.5f, 0), new Vector3(6, 1, 20), false, "Ground");
        }
        // A null pool leaves registering to the caller, as the plain Platform does.
        if (pool != null)
        {
            pool(go, 2);
        }
        return go;
    }

    static DynamicPlatform Trap(GameObject prefabs, string name, PlatformType type, Action<GameObject, int> pool, bool ground = true)
    {
        DynamicPlatform trap = Add<DynamicPlatform>(Platform(prefabs, name, pool, ground));
        trap.platformType = type;
        return trap;
    }

    /// <summary>
    /// The traps place their parts in the holder's space.
    /// </summary>
    static GameObject Holder(DynamicPlatform trap, string name, Vector3 position)
    {
        GameObject go = Go(name, trap.gameObject);
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Obstacle(GameObject parent, Vector3 position, Vector3 size)
    {
        GameObject go = Go("Obstacle", parent);
        go.transform.localPosition = position;
        // Callers rename some obstacles afterwards, e.g. Abyss and Pit, but the tag stays
        // Obstacle.
        Box(go, Vector3.zero, size, true, "Obstacle");
        return go;
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the new object at local position zero under the parent instead
            // of preserving its world position.
            go.transform.SetParent(parent.transform, false);
        }
        // Activation is set after parenting, so an object under an inactive parent stays inactive
        // in the hierarchy even when active itself.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        // Placeholders carry only a name.
        return new T { name = name };
    }

    static AudioSource Source(GameObject parent, string name)
    {
        AudioSource source = Add<AudioSource>(Go(name, parent));
        source.clip = Asset<AudioClip>(name);
        return source;
    }

    static Text Label(GameObject parent, string name)
    {
        return Add<Text>(Go(name, parent));
    }

    static Button Click(GameObject parent, string name, Action onClick)
    {
        Button button = Add<Button>(Go(name, parent));
        button.onClick.AddListener(onClick);
        return button;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger, string tag = null)
    {
        BoxCollider box = Add<BoxCollider>(go);
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        // Only a given tag replaces the object's tag, so an untagged box leaves any tag already
        // set on the same object.
        if (tag != null)
        {
            go.tag = tag;
        }
        return box;
    }
}
