/*
 * Builds, in code, the scene the game starts from and hands back its GameManager object. The
 * static constructor fills the parents map first; Load then clears the engine and the code's
 * static fields, opens a scene load, and adds the camera, the GameManager with its components, one
 * object per public GameObject field of MenuManager (placed under its screen or panel by that map)
 * and the prefabs registered by path, before closing the load. The arrayLengths and parents maps
 * are the only state the methods share: AssignMenuManagerObjects reads both, and any MenuManager
 * name they list must match a field or the load throws.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part of loading the game's scene, which is not written as a scene file: the
/// GameManager object with its components, the main camera, the objects the inspector would assign
/// to the components' public fields (each under its screen or panel, so hiding a screen hides what
/// is on it) and the prefabs the code loads by path.
/// </summary>
public static class GameScene
{
    /// <summary>Array fields and the length the code's comments ask for.</summary>
    static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
    {
        { "storeBuyButtons", 7 }, { "storeSuccessSprites", 7 }, { "storeTexts", 7 },
        { "powersSpriteArray", 9 }, { "powersLockArray", 9 }, { "powersBackgroundArray", 9 }, { "powersFrameArray", 9 },
        { "dungeonNameTexts", 5 }, { "dungeonDescriptionTexts", 5 }, { "dungeonLockObjects", 5 },
        { "dungeonNameTexts2", 1 }, { "dungeonDescriptionTexts2", 1 }, { "dungeonLockObjects2", 1 },
        { "achievementsNames", 9 }, { "achievementsTexts", 9 }, { "achievementsBoxes", 9 },
        { "gameOverRankings", 5 }, { "gameOverNames", 5 }, { "gameOverScores", 5 },
        { "gameOverRankings15", 15 }, { "gameOverNames15", 15 }, { "gameOverScores15", 15 },
        { "skinSprites", 9 }, { "skinOutlines", 9 }, { "skinLockObjects", 9 },
    };

    /// <summary>Where each MenuManager object sits; an object not listed is at the top of the scene.</summary>
    static readonly Dictionary<string, string> parents = new Dictionary<string, string>();

    /// <summary>
    /// Runs once, before the first use of GameScene, so the parents map is complete before Load
    /// reads it. Placements nest: mainMenuPowersGroup sits under mainMenuScreen and the three rune
    /// sprites under mainMenuPowersGroup, so hiding the main menu also hides the runes.
    /// </summary>
    static GameScene()
    {
        // An array field's name stands for all of its elements: each of storeBuyButtons[0] to
        // storeBuyButtons[6] is put under storeScreen.
        Place("storeScreen", "storeBuyButtons", "storeSuccessSprites", "storeTexts");
        Place("goldPanel", "goldText");
        Place("googlePlayPanel", "signInNameText", "signInLoadingDots1", "signInLoadingDots2", "signInLoadingDots3");
        Place("backgroundGroup", "backgroundFrameSprite");
        // The quit panel is a child of the main menu screen, so it can only be seen while that
        // screen is active.
        Place("mainMenuScreen", "title1Group", "title2Group", "mainMenuCharacterSpriteContainer", "mainMenuPowersGroup",
            "mainMenuTrophiesSpriteContainer", "mainMenuPlaySpriteContainer", "mainMenuShopSpriteContainer", "quitGamePanel", "quitSprite", "infoSprite");
        Place("mainMenuPowersGroup", "mainMenuRuneSprite1", "mainMenuRuneSprite2", "mainMenuRuneSprite3");
        Place("mainMenuCharacterSpriteContainer", "mainMenuCharacterSprite");
        Place("preferencesScreen", "preferencesLogInToSaveOrLoadPanel", "preferencesSuccessOrFailurePanel", "googleSaveLoadGroup", "otherSettingsGroup");
        Place("preferencesSuccessOrFailurePanel", "preferencesSuccessOrFailureText");
        Place("googleSaveLoadGroup", "preferencesSaveButton", "preferencesLoadButton", "preferencesSaveDots");
        Place("otherSettingsGroup", "soundOnButton", "soundOffButton", "musicOnButton", "musicOffButton",
            "showCardNamesOnButton", "showCardNamesOffButton", "preferencesStoreTextLink");
        Place("languageScreen", "languageEngButton", "languageRuButton", "languageFrButton", "languageGerButton", "languagePortButton",
            "languageItaButton", "languageSpaButton", "languagePolButton", "languageHindButton", "languageKorButton", "languageJapButton",
            "languageChineseSimpButton", "languageChineseTraditionalButton", "languageDutchButton", "languageSwedenButton", "languageTurkishButton");
        Place("characterScreen", "characterSprite", "characterNameText", "characterLevelText", "characterHighScoreText",
            "characterStar1", "characterStar2", "characterStar3", "characterStarInfoIcon",
            "characterDescriptionObject", "characterUpgradeGroup", "characterLockObject", "characterSelectButtonSprite", "characterSelectButtonText");
        // The stars' info panel stands on its own: a locked skin shows it over the skins screen.
        Place("characterStarInfoPanel", "characterStarText1", "characterStarText2", "characterStarText3");
        Place("characterDescriptionObject", "characterDescriptionHealthText", "characterDescriptionText");
        Place("characterUpgradeGroup", "characterMaxLevelText", "characterUpgradeButtonGroup");
        Place("characterUpgradeButtonGroup", "characterDescriptionUpgradeButtonSprite", "characterDescriptionUpgradeButtonText", "characterDescriptionUpgradeCostText");
        Place("characterLockObject", "characterLockCartSprite", "characterLockCartHolder", "characterLockText", "characterUnlockForGoldMenu");
        Place("characterUnlockForGoldMenu", "characterUnlockForGoldPrice", "characterUnlockButtonSprite");
        Place("powersScreen", "howManyPowersSelectedText", "powersSpriteArray", "powersLockArray", "powersBackgroundArray", "powersFrameArray",
            "activePowerDescriptionGroup", "activePowerLockGroup", "activePowerSprite", "activePowerNameText", "activePowerLevelText");
        Place("activePowerDescriptionGroup", "powerSelectButtonText", "powerSelectButtonSprite", "activePowerEffectText", "activePowerReloadText",
            "textExplainingReload", "activePowerDescriptionText", "powerUpgradeGroup", "powerIsMaxLevelText");
        Place("powerUpgradeGroup", "activePowerUpgradeButton", "activePowerPriceText");
        Place("activePowerLockGroup", "activePowerLockText");
        // The power info panel and the quit panel are children of the battle screen, so they
        // disappear with it.
        Place("battleScreen", "BattleDungeonText", "battleTopPanelWithGoldAndPowers", "battleBottomPanelWithBackAndWeapons",
            "battlePowerEffectText", "battlePowerInfoPanel", "quitLevelPanel");
        Place("battleTopPanelWithGoldAndPowers", "battleMultiplierText", "battlePowerInfoButton");
        Place("battleBottomPanelWithBackAndWeapons", "backButtonInBattleMode", "weaponStackHolder", "weaponCellGroup");
        Place("weaponStackHolder", "weapon0Sprite", "weapon0Text", "weapon1Sprite", "weapon1Text");
        Place("weaponCellGroup", "weaponCellSprite");
        Place("selectDungeonScreen", "dungeonNameTexts", "dungeonDescriptionTexts", "dungeonLockObjects", "dungeonShowTutorialText",
            "dungeonShowTutorailBox", "leaderboardForDungeon3Sign", "leaderboardForDungeon4Sign", "leaderboardForDungeon5Sign");
        Place("selectDungeonScreen2", "dungeonNameTexts2", "dungeonDescriptionTexts2", "dungeonLockObjects2", "leaderboardForDungeon44Sign");
        Place("achievementsScreen", "achievementsCounterText", "achievementsNames", "achievementsTexts", "achievementsBoxes");
        Place("gameOverPanel", "gameOverScoreText", "gameOverDungeonText", "gameOverPreviousHighScoreText1");
        Place("gameOverWithScorePanel", "gameOverWithScoreScoreText", "LogInPanel", "SendingScorePanel", "hiddenAccountPanel",
            "LeaderboardPanel", "gameOverPreviousHighScoreText2");
        Place("LogInPanel", "gameOverLogInButton");
        Place("SendingScorePanel", "gameOverNoInternetConnectionText");
        Place("LeaderboardPanel", "gameOverRankings", "gameOverNames", "gameOverScores", "gameOverLeaderboardDungeonText");
        // adsPanel is not placed under anything, so it stays at the top of the scene and is shown
        // or hidden independently of every screen.
        Place("adsPanel", "adsOfferGroup", "adsThankYouGroup", "adsGoldGroup", "adsErrorGroup");
        Place("adsGoldGroup", "adsGoldText");
        Place("leaderboardScreen", "leaderboardLoginPanel", "leaderboardLoadingPanel", "leaderboardDailyButton", "leaderboardWeeklyButton",
            "leaderboardDotSeparator", "gameOverRankings15", "gameOverNames15", "gameOverScores15", "leaderboardDungeonText");
        Place("leaderboardLoginPanel", "leaderboardLoginButton");
        Place("leaderboardLoadingPanel", "leaderboardNoInternetConntectionText");
        Place("failedToLogInPanel", "failedToLogInNoInternetText");
        Place("cardInfoPanel", "cardInfoPanelSprite", "cardInfoPanelNameText", "cardInfoPanelDescriptionText");
        Place("skinsScreen", "skinSprites", "skinOutlines", "skinLockObjects");
    }

    /// <summary>
    /// Records each child's parent in the shared map; the dictionary indexer overwrites, so if a
    /// name were placed twice the later Place call would win.
    /// </summary>
    static void Place(string parent, params string[] children)
    {
        foreach (string child in children) parents[child] = parent;
    }

    /// <summary>
    /// A fresh scene, as launching the game loads it: every Awake runs before any Start, and the
    /// first frame runs the Starts.
    /// </summary>
    public static GameObject Load()
    {
        Engine.Reset();
        // Static fields start empty in a new run of the program.
        Graphics1.cardsGameObjectList.Clear();
        // A null here means no card tap is left queued for LevelControl when the new scene starts.
        LevelControl.cardDataInQueToInteract = null;
        // Everything created from here until EndSceneLoad belongs to this one load, including the
        // prefabs registered below.
        Engine.BeginSceneLoad();

        // The camera sits under a holder object, and Screen in GameHost skips any root named
        // CameraHolder. The MainCamera tag is the standard Unity tag by which the main camera is
        // found.
        GameObject cameraHolder = new GameObject("CameraHolder");
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.parent = cameraHolder.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        camera.AddComponent<CameraAspectScript>();

        // Every game component lives on this single object; the MenuManager and Graphics1
        // references are kept because their public fields are filled in further down.
        GameObject gameManager = new GameObject("GameManager");
        MenuManager menuManager = gameManager.AddComponent<MenuManager>();
        gameManager.AddComponent<LevelControl>();
        Graphics1 graphics = gameManager.AddComponent<Graphics1>();
        gameManager.AddComponent<CARDS>();
        gameManager.AddComponent<LevelsData>();
        gameManager.AddComponent<CardDimentions>();
        gameManager.AddComponent<POWERS>();
        gameManager.AddComponent<TransltionData>();
        gameManager.AddComponent<Achievements>();
        gameManager.AddComponent<PlayGameScript>();
        gameManager.AddComponent<CloudSaveLoad>();
        gameManager.AddComponent<MovingOrder>();
        gameManager.AddComponent<LogicNewRoom>();
        gameManager.AddComponent<LogicHelperMethods>();
        gameManager.AddComponent<KnightLogicCollision>();
        gameManager.AddComponent<MageLogicCollision>();
        gameManager.AddComponent<VikingLogicCollision>();
        gameManager.AddComponent<AssassinsLogicCollision>();
        gameManager.AddComponent<VampireLogicCollision>();
        gameManager.AddComponent<CactusLogicCollision>();
        gameManager.AddComponent<ThiefLogicCollision>();
        gameManager.AddComponent<BlacksmithLogicCollision>();
        gameManager.AddComponent<AlchemistLogicCollision>();
        gameManager.AddComponent<LogicNewCard_3_3>();
        gameManager.AddComponent<LogicNewCard_4_4>();
        gameManager.AddComponent<LogicPowers>();
        gameManager.AddComponent<LogicCardChangesAfterMovement>();
        gameManager.AddComponent<LogicCheckForThreeCoinsInARow>();
        gameManager.AddComponent<CheckForUnlocks>();
        gameManager.AddComponent<Tutorial>();
        gameManager.AddComponent<AudioSource>();
        gameManager.AddComponent<Sound>();

        // This must come after MenuManager is added and before the next lines, which read its
        // preferencesSaveDots, battleTopPanelWithGoldAndPowers, battleScreen and
        // cameraBlackObjectForTransitions fields; until this call those fields are unset.
        AssignMenuManagerObjects(menuManager);
        // The scene keeps the save dots hidden; the code shows them only while a manual cloud save runs.
        menuManager.preferencesSaveDots.SetActive(false);
        // The gold text is placed under the battle's top panel and the fps text under the battle
        // screen, so both are hidden whenever the battle screen is.
        graphics.goldTextObject = CreateSceneObject("goldTextObject", menuManager.battleTopPanelWithGoldAndPowers);
        graphics.fpsTextObject = CreateSceneObject("fpsTextObject", menuManager.battleScreen);
        // The transition's animation calls SceneTransitionFinished once the screen is black.
        menuManager.cameraBlackObjectForTransitions.GetComponent<Animator>().AddAnimationEvent("Transition", 0.25f, animator => menuManager.SceneTransitionFinished());

        // The prefabs are registered inside the load, after all scene objects exist.
        RegisterPrefabs();
        Engine.EndSceneLoad();
        return gameManager;
    }

    /// <summary>
    /// Works in two passes. The first creates a top-level object for every public GameObject field
    /// and every element of every GameObject[] field. The second reparents them from the parents
    /// map, so the order in which the fields are declared never decides whether a parent exists
    /// yet. Fields of any other type are left as they are.
    /// </summary>
    static void AssignMenuManagerObjects(MenuManager menuManager)
    {
        Dictionary<string, GameObject> created = new Dictionary<string, GameObject>();
        Dictionary<string, GameObject[]> createdArrays = new Dictionary<string, GameObject[]>();
        foreach (FieldInfo field in typeof(MenuManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // activeScreen is set by the code while it runs; the inspector leaves it empty.
            if (field.Name == "activeScreen") continue;
            if (field.FieldType == typeof(GameObject))
            {
                GameObject go = CreateSceneObject(field.Name, null);
                created[field.Name] = go;
                field.SetValue(menuManager, go);
            }
            else if (field.FieldType == typeof(GameObject[]))
            {
                // A GameObject[] field missing from arrayLengths throws KeyNotFoundException here,
                // so a new array field needs an entry.
                GameObject[] array = new GameObject[arrayLengths[field.Name]];
                // Elements are named with their index, as in "dungeonNameTexts[0]"; GameHost finds
                // buttons by these exact names and drops the bracket part to look names up in
                // sceneArtObjects.
                for (int i = 0; i < array.Length; i++) array[i] = CreateSceneObject(field.Name + "[" + i + "]", null);
                createdArrays[field.Name] = array;
                field.SetValue(menuManager, array);
            }
        }
        // Each step sets only its own child's parent, so chains such as runes under
        // mainMenuPowersGroup under mainMenuScreen come out the same in whatever order the map is
        // walked.
        foreach (KeyValuePair<string, string> placement in parents)
        {
            // A parent must be a single GameObject field; using an array name or an unknown name
            // as a parent throws KeyNotFoundException.
            Transform parent = created[placement.Value].transform;
            if (created.TryGetValue(placement.Key, out GameObject single))
            {
                single.transform.parent = parent;
            }
            else
            {
                // Reached when the child is not a single field, so the child must be an array
                // field; any other name throws here.
                foreach (GameObject element in createdArrays[placement.Key]) element.transform.parent = parent;
            }
        }
    }

    /// <summary>An object with every component the code fetches from the inspector's objects.</summary>
    static GameObject CreateSceneObject(string name, GameObject parent)
    {
        // Every one of these objects gets a TextMesh, SpriteRenderer, MeshRenderer, Animator and
        // BoxCollider2D, so a GetComponent call for any of these types on a MenuManager object
        // finds one. A null parent leaves the object at the top of the scene.
        GameObject go = new GameObject(name);
        go.AddComponent<TextMesh>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>();
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Gives the new object only its transform; the caller adds whatever components it needs.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Each prefab is built as a plain object tree and registered under the path the game loads it
    /// by.
    /// </summary>
    static void RegisterPrefabs()
    {
        Resources.RegisterPrefab("Prefabs/CardPrefab", CreateCardPrefab());

        // The message's ReferenceToTextChild points at its RoomName child, which carries the text,
        // the TextController111 and the wrapping.
        GameObject portalMessage = new GameObject("PortalRoomMessage");
        GameObject portalText = Child(portalMessage, "RoomName");
        portalText.AddComponent<TextMesh>();
        portalText.AddComponent<TextController111>();
        // The room's name is a text that a translation may lengthen past its line.
        portalText.AddComponent<Wrapping>();
        portalMessage.AddComponent<ReferenceToTextChild>().textObject = portalText;
        portalMessage.AddComponent<RemoveAfterSeconds>();
        Resources.RegisterPrefab("Prefabs/Portal/PortalRoomMessage", portalMessage);

        // Both popups have the same shape and differ only in name and path, e.g.
        // "Prefabs/AchievementsAndUnlocks/BasicUnlockedPrefab". Each carries a RemoveAfterSeconds
        // component.
        foreach (string popup in new[] { "BasicUnlockedPrefab", "AchievementUnlockedPrefab" })
        {
            GameObject panel = new GameObject(popup);
            Child(panel, "Text").AddComponent<TextMesh>();
            panel.AddComponent<RemoveAfterSeconds>();
            Resources.RegisterPrefab("Prefabs/AchievementsAndUnlocks/" + popup, panel);
        }

        // Unlike the popups, the tutorial panel has no RemoveAfterSeconds component.
        GameObject tutorialPanel = new GameObject("TutorialPanel");
        Child(tutorialPanel, "Text").AddComponent<TextMesh>();
        Resources.RegisterPrefab("Prefabs/Tutorial/TutorialPanel", tutorialPanel);

        // A power's icon in the battle's top panel: its pulsing outline and its recharge count.
        GameObject powerIcon = new GameObject("PowerIcon");
        powerIcon.AddComponent<SpriteRenderer>();
        powerIcon.AddComponent<PowerData>();
        GameObject pulsingOutline = Child(powerIcon, "PulsingOutline");
        // The outline's sprite is loaded when the prefab is built, so each icon made from it
        // already has the same outline sprite.
        pulsingOutline.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Powers/POWER_OUTLINE");
        pulsingOutline.AddComponent<Animator>();
        Child(powerIcon, "RechargeText").AddComponent<TextMesh>();
        Resources.RegisterPrefab("Prefabs/Powers/PowerIcon", powerIcon);

        // Every effect gets the same components: mover, particle system, trail and timed removal.
        foreach (string effect in new[] { "HurricaneEffect", "Powers/HealingPower", "Powers/Healing/HealingPower", "Powers/DamageAll/DamagePower",
            "Powers/CharacterWeaponBuff/WeaponBuff", "Powers/BonusBuff/BonusBuff", "Arrow/ArrowTrailEffect" })
        {
            // The object's name is the last path segment. "Powers/Healing/HealingPower" gives
            // "HealingPower", and so does "Powers/HealingPower", though the two are registered
            // under different paths. "HurricaneEffect" has no slash, so LastIndexOf returns -1,
            // the substring starts at 0 and the whole string is the name.
            GameObject moving = new GameObject(effect.Substring(effect.LastIndexOf('/') + 1));
            moving.AddComponent<MoveGamobjectToTarget>();
            moving.AddComponent<ParticleSystem>();
            moving.AddComponent<TrailRenderer>();
            moving.AddComponent<RemoveAfterSeconds>();
            // The registered path keeps the full relative path, e.g.
            // "Prefabs/EffectPrefabs/Arrow/ArrowTrailEffect".
            Resources.RegisterPrefab("Prefabs/EffectPrefabs/" + effect, moving);
        }
    }

    /// <summary>The card: CardGraphics on the root, its inspector fields on the children.</summary>
    static GameObject CreateCardPrefab()
    {
        // Screen in GameHost skips root objects with the CardObject tag; cards are described
        // through Grid instead.
        GameObject card = new GameObject("CardPrefab");
        card.tag = "CardObject";
        CardGraphics cardGraphics = card.AddComponent<CardGraphics>();
        cardGraphics.rootObjectTransform = card.transform;

        // Layout: card, then ObjectForAnimations, then MainSpriteContainer, which holds MainSprite
        // and CactusEyes. The other sprites and the texts hang directly from ObjectForAnimations.
        GameObject forAnimations = Child(card, "ObjectForAnimations");
        cardGraphics.objectForAnimations = forAnimations;
        cardGraphics.objectForAnimationsAnimator = forAnimations.AddComponent<Animator>();

        GameObject container = Child(forAnimations, "MainSpriteContainer");
        container.AddComponent<Animator>();
        cardGraphics.mainSpriteContainer = container;
        GameObject mainSprite = Child(container, "MainSprite");
        cardGraphics.mainSpriteGameobject = mainSprite;
        cardGraphics.mainspriteTransform = mainSprite.transform;
        cardGraphics.mainSpriteRenderer = mainSprite.AddComponent<SpriteRenderer>();
        cardGraphics.mainSpriteAnimator = mainSprite.AddComponent<Animator>();
        GameObject cactusEyes = Child(container, "CactusEyes");
        // The eyes sprite is set here, so the cactus eyes object starts active with its sprite
        // already in place.
        cactusEyes.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/CACTUS_EYES");
        cardGraphics.cactusEyesGameObject = cactusEyes;

        cardGraphics.secondSpriteRenderer = Child(forAnimations, "SecondSprite").AddComponent<SpriteRenderer>();
        cardGraphics.effectSquareSprite = Child(forAnimations, "EffectSquare").AddComponent<SpriteRenderer>();
        GameObject weaponSprite = Child(forAnimations, "WeaponSprite");
        cardGraphics.mainCharacterWeaponSpriteRenderer = weaponSprite.AddComponent<SpriteRenderer>();
        cardGraphics.weaponSpriteAnimator = weaponSprite.AddComponent<Animator>();
        // The broken weapon's animation ends by hiding the weapon sprite through its event.
        weaponSprite.AddComponent<disactivateWeapon>();
        // The event fires at 0.3 seconds into the ChangeToZero clip and calls Disactivate on the
        // weapon sprite's own component. It depends on the component being added on the line
        // above; without it, GetComponent would find nothing.
        cardGraphics.weaponSpriteAnimator.AddAnimationEvent("ChangeToZero", 0.3f, animator => animator.GetComponent<disactivateWeapon>().Disactivate());
        cardGraphics.frameSpriteRenderer = Child(forAnimations, "Frame").AddComponent<SpriteRenderer>();
        cardGraphics.heartSpriteRenderer = Child(forAnimations, "Heart").AddComponent<SpriteRenderer>();

        cardGraphics.healthText = TextChild(forAnimations, "HealthText");
        cardGraphics.mainCharacterWeaponText = TextChild(forAnimations, "WeaponText");
        cardGraphics.bonusText = TextChild(forAnimations, "BonusText");
        cardGraphics.nameTextObject = TextChild(forAnimations, "NameText");
        // NameTextMesh is the name text's own TextMesh; the bomb timer's TextMesh is taken the
        // same way below.
        cardGraphics.NameTextMesh = cardGraphics.nameTextObject.GetComponent<TextMesh>();
        cardGraphics.bombTimerTextObject = TextChild(forAnimations, "BombTimerText");
        cardGraphics.bombTimerTextMesh = cardGraphics.bombTimerTextObject.GetComponent<TextMesh>();
        return card;
    }

    /// <summary>
    /// A text child also gets an Animator, which the weapon sprite and main sprite get separately
    /// above.
    /// </summary>
    static GameObject TextChild(GameObject parent, string name)
    {
        GameObject text = Child(parent, name);
        text.AddComponent<TextMesh>();
        text.AddComponent<Animator>();
        return text;
    }
}
