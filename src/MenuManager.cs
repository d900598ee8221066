/*
 * Drives every menu screen and the battle overlay of a card dungeon game from one Unity component.
 * In Awake it subscribes to the sign-in, cloud save and leaderboard services. Every screen change
 * has two steps: SwitchScreenToThis records the target in activeScreen and starts the black
 * transition animation, and SceneTransitionFinished hides every screen and panel and rebuilds only
 * the recorded one. All player state lives in the shared gameAndCharacterData object; the menus
 * read it to draw gold, levels, unlocks, powers, skins and settings, and write it when the player
 * buys, selects or toggles something. Text comes from translationData.translationsArray, indexed
 * by a row number and the current languageID, and service callbacks redraw only the panels active
 * when they arrive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.Analytics;



public class MenuManager : MonoBehaviour {
    // Initial stuff

    bool currentPlatformIsAndroid;


    // Set non-private:
    public Graphics1 graphics;
    /// <summary>
    /// Fetched from the main camera in Start rather than in Awake.
    /// </summary>
    public CameraAspectScript cameraAspectScript;
    public POWERS powers;
    public CloudSaveLoad cloudSaveLoad;
    public PlayGameScript playGame;
    public GameAndCharacterData gameAndCharacterData;
    /// <summary>
    /// Source of every on-screen string: translationsArray is indexed as [row, languageID], and the
    /// language codes this component sets run from 10 to 25.
    /// </summary>
    public TransltionData translationData;

    // Set with unity interface
    public LevelControl levelControl;


    private LevelsData levelsData;


    // other variables
    private int currentGameLevel;
    public Font regularSans;
    public Font boldSans;
    public Font PixelUniCode;
    /// <summary>
    /// Period sent with every leaderboard query: 0 highlights the daily button and any other value
    /// the weekly one. Awake starts it at 1, and the daily and weekly buttons change it before
    /// re-entering the leaderboard screen.
    /// </summary>
    int leaderboardZeroForDayANd1ForWeek;

    /// <summary>
    /// High score of the current dungeon, captured when a battle starts or restarts, before the run
    /// can change the stored value. The game over panel compares the run's gold against it to
    /// choose between the previous-best text and the new-record text.
    /// </summary>
    int previoushighScoreAtThisLevel;

    /// <summary>
    /// Set when the player taps the power info button while a targeting power is pending. While it
    /// is true, ShowPowersMessageOrGoldAndPowers replaces the top battle panel with the targeting
    /// instruction. Start clears it.
    /// </summary>
    public bool powerTextShouldBeShown;

    /// <summary>
    /// Index of the character drawn on the character and skins screens, from 0 to 8. The arrow
    /// buttons wrap it around, and it is seeded from the selected character when the character
    /// screen opens.
    /// </summary>
    int characterIDShownInCharacterMenu;
    /// <summary>
    /// Power shown in detail on the powers screen, used as an index into powersBackgroundArray and
    /// the per-power data arrays. Start resets it to 0 and the nine tile handlers set it.
    /// </summary>
    int activePowerID;

    #region interface-serialized
    //set with serialized interface:
    /* #######################################
    /*STORE PANEL
    /* #######################################
     */
    [Header("Store panel")]
    public GameObject storeScreen;

    /// <summary>
    /// The three store arrays share one index. Slot 0 is the option tied to
    /// gameAndCharacterData.data2, slots 1 to 5 are characters picked by
    /// GetCharacterIDFromTheNumberOfBuyingOption, and slot 6 is the sixth dungeon, so each array
    /// needs at least seven entries.
    /// </summary>
    public GameObject[] storeBuyButtons;
    public GameObject[] storeSuccessSprites;
    public GameObject[] storeTexts;



    /* #######################################
    /* GOLD PANEL
    /* #######################################
     */
    [Header("Gold panel")]
    public GameObject goldPanel;
    public GameObject goldText;


    /* #######################################
    /* GOOGLE PLAY PANEL
    /* #######################################
     */
    [Header("Google play panel")]
    public GameObject googlePlayPanel;
    public GameObject signOutPanel;
    public GameObject signInNameText;

    // loading dots:
    public GameObject signInLoadingDots1;
    public GameObject signInLoadingDots2;
    public GameObject signInLoadingDots3;


    /* #######################################
    /* BACKGROUND PANEL
    /* #######################################
     */
    [Header("Background panel")]
    public GameObject backgroundGroup;
    public GameObject backgroundFrameSprite;

    /* #######################################
    /* MAIN MENU
    /* #######################################
    */
    [Header("Main menu")]
    public GameObject mainMenuScreen;

    // title texts:
    public GameObject title1Group;
    public GameObject title2Group;

    // rune sprites:
    public GameObject mainMenuRuneSprite1;
    public GameObject mainMenuRuneSprite2;
    public GameObject mainMenuRuneSprite3;

    // character sprite
    public GameObject mainMenuCharacterSpriteContainer;
    public GameObject mainMenuCharacterSprite;

    // upgrade:
    public GameObject mainMenuPowersGroup;
    public GameObject mainMenuTrophiesSpriteContainer;

    public GameObject mainMenuPlaySpriteContainer;

    public GameObject mainMenuShopSpriteContainer;

    public GameObject quitGamePanel;

    public GameObject quitSprite;
    public GameObject infoSprite;



    /* #######################################
    /* PREFERNCES
    /* #######################################
    */
    [Header("Preferences")]
    public GameObject preferencesScreen;
    public GameObject preferencesLogInToSaveOrLoadPanel;
    public GameObject preferencesSuccessOrFailurePanel;
    public GameObject preferencesSuccessOrFailureText;
    public GameObject preferencesSaveButton;
    public GameObject preferencesLoadButton;
    public GameObject preferencesSaveDots;


    public GameObject soundOnButton;
    public GameObject soundOffButton;
    public GameObject musicOnButton;
    public GameObject musicOffButton;

    public GameObject showCardNamesOnButton;
    public GameObject showCardNamesOffButton;

    public GameObject preferencesStoreTextLink;

    public GameObject googleSaveLoadGroup;
    public GameObject otherSettingsGroup;

    // language:
    [Header("Langue")]
    public GameObject languageScreen;
    public GameObject languageEngButton;
    public GameObject languageRuButton;
    public GameObject languageFrButton;
    public GameObject languageGerButton;
    public GameObject languagePortButton;
    public GameObject languageItaButton;
    public GameObject languageSpaButton;
    public GameObject languagePolButton;
    public GameObject languageHindButton;
    public GameObject languageKorButton;
    public GameObject languageJapButton;
    public GameObject languageChineseSimpButton;
    public GameObject languageChineseTraditionalButton;
    public GameObject languageDutchButton;
    public GameObject languageSwedenButton;
    public GameObject languageTurkishButton;


    /* #######################################
    /*CHARACTER SCREEN
    /* #######################################
    */
    [Header("Character screen")]
    public GameObject characterScreen;
    public GameObject characterSprite;
    public GameObject characterNameText;
    public GameObject characterLevelText;
    public GameObject characterHighScoreText;

    public GameObject characterStar1;
    public GameObject characterStar2;
    public GameObject characterStar3;

    public GameObject characterStarInfoPanel;
    public GameObject characterStarInfoIcon;
    public GameObject characterStarText1;
    public GameObject characterStarText2;
    public GameObject characterStarText3;


    public GameObject characterDescriptionObject;
    public GameObject characterDescriptionHealthText;
    public GameObject characterDescriptionUpgradeButtonSprite;
    public GameObject characterDescriptionUpgradeButtonText;
    public GameObject characterDescriptionUpgradeCostText;
    public GameObject characterDescriptionText;

    public GameObject characterUpgradeGroup;
    public GameObject characterMaxLevelText;
    public GameObject characterUpgradeButtonGroup;

    public GameObject characterLockCartSprite;
    public GameObject characterLockCartHolder;

    public GameObject characterLockObject;
    public GameObject characterLockText;

    public GameObject characterSelectButtonSprite;
    public GameObject characterSelectButtonText;

    public GameObject characterUnlockForGoldMenu;
    public GameObject characterUnlockForGoldPrice;
    public GameObject characterUnlockButtonSprite;

    /* #######################################
    /* POWERS SCREEN
    /* #######################################
    */
    [Header("Powers screen")]
    public GameObject powersScreen;
    public GameObject howManyPowersSelectedText;

    /// <summary>
    /// The four power arrays are indexed by power ID and read for IDs 0 to 8, so each needs at
    /// least nine entries, in the same order as the tile click handlers.
    /// </summary>
    public GameObject[] powersSpriteArray;
    public GameObject[] powersLockArray;
    public GameObject[] powersBackgroundArray;
    public GameObject[] powersFrameArray;

    public GameObject activePowerDescriptionGroup;
    public GameObject powerSelectButtonText;
    public GameObject powerSelectButtonSprite;
    public GameObject activePowerLockGroup;
    public GameObject activePowerSprite;
    public GameObject activePowerNameText;
    public GameObject activePowerLevelText;
    public GameObject activePowerUpgradeButton;
    public GameObject activePowerPriceText;
    public GameObject activePowerEffectText;
    public GameObject activePowerReloadText;
    public GameObject textExplainingReload;
    public GameObject activePowerDescriptionText;
    public GameObject activePowerLockText;

    public GameObject powerUpgradeGroup;
    public GameObject powerIsMaxLevelText;

    /* #######################################
    /* BATTLE SCREEN
    /* #######################################
    */
    [Header("Battle screen")]
    public GameObject BattleDungeonText;
    public GameObject battleMultiplierText;

	public GameObject battleScreen;
    public GameObject backButtonInBattleMode;
	public GameObject battleTopPanelWithGoldAndPowers;
    public GameObject battleBottomPanelWithBackAndWeapons;
    public GameObject battlePowerEffectText;
    public GameObject weaponStackHolder;
    public GameObject weapon0Sprite;
    public GameObject weapon0Text;
    public GameObject weapon1Sprite;
    public GameObject weapon1Text;
    public GameObject weaponCellGroup;
    public GameObject weaponCellSprite;
    public GameObject battlePowerInfoButton;


    /* #######################################
    /* BATTLE POWER INFO PANEL
    /* #######################################
    */
    [Header("Battle power info panel")]
    public GameObject battlePowerInfoPanel;



    /* #######################################
    /* OTHER SCREENS
    /* #######################################
    */
    [Header("Other screens screen")]
    public GameObject quitLevelPanel;

    public GameObject menuMusic;
    public GameObject battleMusic;


    public GameObject creditsScreen;

    public GameObject rateTheGamePanel;




    /* #######################################
    /* DUNGEONS SCREEN
    /* #######################################
    */
    [Header("Dungeons screen")]
    public GameObject selectDungeonScreen;
    /// <summary>
    /// Indexed 0 to 4 by UpdateSelectDungeonScreen, one entry per dungeon on the first screen,
    /// matching thisDungeonUnlocked and thisDungeonHighScore at the same index.
    /// </summary>
    public GameObject[] dungeonNameTexts;
    public GameObject[] dungeonDescriptionTexts;
    public GameObject[] dungeonLockObjects;

    public GameObject dungeonShowTutorialText;
    public GameObject dungeonShowTutorailBox;


    public GameObject leaderboardForDungeon3Sign;
    public GameObject leaderboardForDungeon4Sign;
    public GameObject leaderboardForDungeon5Sign;

    /* #######################################
    /* DUNGEONS SCREEN2
    /* #######################################
    */
    [Header("Dungeons screen 2")]
    public GameObject selectDungeonScreen2;
    /// <summary>
    /// The second dungeon screen reads only element 0 of each array, which stands for saved dungeon
    /// index 5 and game level 6.
    /// </summary>
    public GameObject[] dungeonNameTexts2;
    public GameObject[] dungeonDescriptionTexts2;
    public GameObject[] dungeonLockObjects2;

    public GameObject leaderboardForDungeon44Sign;


    /* #######################################
    /* ACHIEVEMENTS SCREEN
    /* #######################################
    */
    [Header("Achievements screen")]
    public GameObject achievementsScreen;
    public GameObject achievementsCounterText;
    public GameObject[] achievementsNames;
    /// <summary>
    /// achievementsTexts and achievementsBoxes are read for indices 0 to 8 by
    /// ShowAchievementsProgress, so each needs at least nine entries.
    /// </summary>
    public GameObject[] achievementsTexts;
    public GameObject[] achievementsBoxes;




    /* #######################################
    /* GAME OVER screen
    /* #######################################
    */
    [Header("Game over screen")]
    public GameObject gameOverPanel;
    public GameObject gameOverScoreText;
    public GameObject gameOverDungeonText;

    public GameObject gameOverWithScorePanel;
    public GameObject gameOverWithScoreScoreText;
    public GameObject LogInPanel;
    public GameObject gameOverLogInButton;
    public GameObject SendingScorePanel;
    public GameObject hiddenAccountPanel;
    public GameObject LeaderboardPanel;

    /// <summary>
    /// Five rows of the game over leaderboard. GameOverLeaderboardDataResievedSuccessfuly fills
    /// them in order from the downloaded scores and blanks any row past the end of the data.
    /// </summary>
    public GameObject[] gameOverRankings;
    public GameObject[] gameOverNames;
    public GameObject[] gameOverScores;

    public GameObject gameOverLeaderboardDungeonText;

    public GameObject gameOverNoInternetConnectionText;

    public GameObject gameOverPreviousHighScoreText1;
    public GameObject gameOverPreviousHighScoreText2;


    /* #######################################
    /* ads panel
    /* #######################################
     */
    [Header("Ads panel")]
    public GameObject adsPanel;
    public GameObject adsGoldText;

    public GameObject adsOfferGroup;
    public GameObject adsThankYouGroup;
    public GameObject adsGoldGroup;
    public GameObject adsErrorGroup;

    /* #######################################
    /* leaderboard screen
    /* #######################################
    */
    [Header("leaderboard screen")]
    public GameObject leaderboardScreen;
    public GameObject leaderboardLoginPanel;
    public GameObject leaderboardLoginButton;
    public GameObject leaderboardLoadingPanel;
    public GameObject leaderboardDailyButton;
    public GameObject leaderboardWeeklyButton;
    public GameObject leaderboardDotSeparator;

    /// <summary>
    /// Fifteen rows of the leaderboard screen, emptied by SetAllDataEntriesAsNull and then filled
    /// by FillTopData.
    /// </summary>
    public GameObject[] gameOverRankings15;
    public GameObject[] gameOverNames15;
    public GameObject[] gameOverScores15;

    public GameObject leaderboardDungeonText;

    public GameObject leaderboardNoInternetConntectionText;

    /* #######################################
    /*failed to log in panel
    /* #######################################
    */
    [Header("Failed to log in panel")]
    public GameObject failedToLogInPanel;
    public GameObject failedToLogInNoInternetText;



    /* #######################################
    /*card info panel
    /* #######################################
    */
    [Header("card info panel")]
    public GameObject cardInfoPanel;

    public GameObject cardInfoPanelSprite;
    public GameObject cardInfoPanelNameText;
    public GameObject cardInfoPanelDescriptionText;



    // check for unlocks script:
    CheckForUnlocks checkForUnlocks;


    #endregion
    // skins

    /* #######################################
    /* SKINS
    /* ####################################### */
    [Header("Skins")]
   public GameObject skinsScreen;
   public GameObject[] skinSprites;
   public GameObject[] skinOutlines;
   public GameObject[] skinLockObjects;
   /// <summary>
   /// Helper created in Awake that reads and writes each character's chosen skin. The choice is
   /// kept inside gameAndCharacterData.totalEnemiesSlayed, which SkinWasClicked rewrites and saves.
   /// </summary>
   private Skins skins;






    /// <summary>
    /// Full-screen object whose Animator plays the Transition trigger. Awake turns it off and every
    /// SwitchScreenToThis call turns it back on.
    /// </summary>
    public GameObject cameraBlackObjectForTransitions;

    /// <summary>
    /// Screen the menus are on or moving to. It is set at the start of a transition, before the new
    /// screen is drawn, so SceneTransitionFinished, TurnMusicOnOrOff and the Escape handling all
    /// read the target screen.
    /// </summary>
    public GameObject activeScreen;
    /// <summary>
    /// True until the main menu intro animation has played once. Entering a battle sets it again,
    /// so the animation replays on the next visit to the main menu.
    /// </summary>
    bool shouldShowMenuAnimations;

    LogicPowers logicPowers;

    /// <summary>
    /// Seconds played and not yet counted. Arriving at the main menu, the end of each move and the
    /// game over move the whole seconds into totalDaysPlayed and keep only the fraction here.
    /// </summary>
    public float incrementInTotalPlayedTime;

    /// <summary>
    /// Signature of the callbacks that WaitAndExecuteNoParametersMethod runs after its delay.
    /// </summary>
    private delegate void NoParametersDelegate();

    // Use this for initialization

    void Awake ()
    {


       currentPlatformIsAndroid = false;


        currentPlatformIsAndroid = true;




        // Sibling components are fetched first because the event subscriptions below need playGame
        // and cloudSaveLoad to be set.
        cloudSaveLoad = GetComponent<CloudSaveLoad>();
        playGame = GetComponent<PlayGameScript>();
		// One successful login fires three handlers: the main menu name and buttons, the
		// leaderboard screen query and the game over score upload. The last two act only when
		// their own screen or panel is active.
		playGame.loginSucessfull += SignInWasSuccessfull;
        playGame.loginSucessfull += LeaderboardLoggedIn;
        playGame.loginSucessfull += GameOverPlayerSignedIn;
        playGame.loadingGameOverDataFailedBecauseOfHiddenAccount += ShowHiddenAccountPanel;
        playGame.loginFailed += LoginFailed;
        playGame.downloadingGameOverLeaderboardDataSuccessful += GameOverLeaderboardDataResievedSuccessfuly;
        playGame.downloadingLeaderboardDataSuccessful += LeaderboardDataResievedSuccessfuly;

		// Save and load results end the preferences loading state, and they show a message only
		// when the preferences screen is open.
		cloudSaveLoad.saveSuccessful += ShowSaveSuccessPanel;
        cloudSaveLoad.saveFail += ShowSaveFailurePanel;
        cloudSaveLoad.loadSuccessful += ShowLoadSuccessPanel;
        cloudSaveLoad.loadFail += ShowLoadFailurePanel;

        checkForUnlocks = GetComponent<CheckForUnlocks>();

        logicPowers = GetComponent<LogicPowers>();
        levelsData = GetComponent<LevelsData>();

        graphics = GetComponent<Graphics1>();

        // load the game stats from disk:
        gameAndCharacterData = new GameAndCharacterData();
        // see if the language needs to be changed to the system language
        SetlanguageOnLoad();



        powers = GetComponent<POWERS>();

        translationData = GetComponent<TransltionData>();
        // The transition overlay starts hidden, and SwitchScreenToThis turns it on again.
        cameraBlackObjectForTransitions.SetActive(false);
        powers = GetComponent<POWERS>();

        levelControl = GetComponent<LevelControl>();


        AssignMenuFrameSpriteAccordingToScreenAspect();

        // Sets the global listener volume once, for all audio, at startup.
        AudioListener.volume = 0.6f;

        // Leaderboards open on the weekly period until the player presses the daily button.
        leaderboardZeroForDayANd1ForWeek = 1;



        weaponStackHolder.SetActive(false);


        skins = new Skins();
    }


    /// <summary>
    /// Picks languageID from the device language only while the player has never chosen a language
    /// in the menu. Once LanguageSwitchToThisCode sets languageWasChangedInMenuBefore, the saved ID
    /// is kept. Russian, Ukrainian and Belarusian all map to 11, and any language without a branch
    /// falls back to 10. Code 18 is never chosen here, only by its button. For example, a device
    /// set to Swedish gets 24.
    /// </summary>
    void SetlanguageOnLoad()
    {
        if (!gameAndCharacterData.languageWasChangedInMenuBefore)
        {
            if (Application.systemLanguage == SystemLanguage.English)
            {
                gameAndCharacterData.languageID = 10;
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                gameAndCharacterData.languageID = 11;
            }
            else if (Application.systemLanguage == SystemLanguage.Ukrainian)
            {
                gameAndCharacterData.languageID = 11;
            }
            else if (Application.systemLanguage == SystemLanguage.Belarusian)
            {
                gameAndCharacterData.languageID = 11;
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                gameAndCharacterData.languageID = 12;
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                gameAndCharacterData.languageID = 13;
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                gameAndCharacterData.languageID = 14;
            }
            else if (Application.systemLanguage == SystemLanguage.Italian)
            {
                gameAndCharacterData.languageID = 15;
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                gameAndCharacterData.languageID = 16;
            }
            else if (Application.systemLanguage == SystemLanguage.Polish)
            {
                gameAndCharacterData.languageID = 17;
            }
            else if (Application.systemLanguage == SystemLanguage.Korean)
            {
                gameAndCharacterData.languageID = 19;
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                gameAndCharacterData.languageID = 20;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                print("System language detected as chinese simplified");
                gameAndCharacterData.languageID = 21;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                print("System language detected as chinese traditional");
                gameAndCharacterData.languageID = 22;
            }
            else if (Application.systemLanguage == SystemLanguage.Dutch)
            {
                print("System language detected as Dutch");
                gameAndCharacterData.languageID = 23;
            }
            else if (Application.systemLanguage == SystemLanguage.Swedish)
            {
                print("System language detected as swedish");
                gameAndCharacterData.languageID = 24;
            }
            else if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                print("System language detected as Turkish");
                gameAndCharacterData.languageID = 25;
            }
            else
            {
                gameAndCharacterData.languageID = 10;
            }
        }
    }



    // Use this for initialization
    void Start () {


        // The aspect script lives on the main camera, not on this object, so it is looked up
        // there.
        cameraAspectScript = Camera.main.GetComponent<CameraAspectScript>();

        // Played time is counted from zero each session. Update adds frame time to it, and
        // SceneTransitionFinished moves whole seconds out of it.
        incrementInTotalPlayedTime = 0f;


        // Music is chosen from activeScreen as it stands before any switch.
        // SceneTransitionFinished calls TurnMusicOnOrOff again for whichever screen it draws.
        TurnMusicOnOrOff();

		shouldShowMenuAnimations = true;

        // Everything is hidden first, so only the screen picked below becomes visible.
        TurnOffAllScenesAndPanels();



        activePowerID = 0;

        // Auto sign-in is attempted before the first screen is chosen, when the stored preference
        // asks for it.
        DesideIfAutoSignInOnLoad();


        // A first launch skips the menus and starts dungeon 1 through a normal transition; the
        // flag is cleared before the switch. Later launches draw the main menu at once, without a
        // transition.
        if (gameAndCharacterData.firstLaunch)
        {
            // here we deside wherre to start
            currentGameLevel = 1;
            gameAndCharacterData.firstLaunch = false;
            SwitchScreenToThis(battleScreen);

        }
		else
		{
            ShowMainMenuElements();
            mainMenuScreen.SetActive(true);
            // switch to the main screen

        }
		// Reports lifetime gold as one of seven bands with inclusive upper bounds. For example,
		// 1000 falls in the first band, 1001 in the second, 5000 still in the second, and 200001
		// in the last.
		if (gameAndCharacterData.totalGoldEarned <= 1000)
		{
			Analytics.CustomEvent("Total_Gold_1_0_1000");
		}
		else if (gameAndCharacterData.totalGoldEarned > 1000 && gameAndCharacterData.totalGoldEarned <= 5000)
		{
			Analytics.CustomEvent("Total_Gold_2_1001_5000");

		}
        else if (gameAndCharacterData.totalGoldEarned > 5000 && gameAndCharacterData.totalGoldEarned <= 20000)
        {
            Analytics.CustomEvent("Total_Gold_3_5001_20000");
        }
        else if (gameAndCharacterData.totalGoldEarned > 20000 && gameAndCharacterData.totalGoldEarned <= 50000)
        {
            Analytics.CustomEvent("Total_Gold_4_20001_50000");
        }
        else if (gameAndCharacterData.totalGoldEarned > 50000 && gameAndCharacterData.totalGoldEarned <= 100000)
        {
            Analytics.CustomEvent("Total_Gold_5_50001_100000");
        }
        else if (gameAndCharacterData.totalGoldEarned > 100000 && gameAndCharacterData.totalGoldEarned <= 200000)
        {
            Analytics.CustomEvent("Total_Gold_6_100001_200000");
        }
        else if (gameAndCharacterData.totalGoldEarned > 200000)
        {
            Analytics.CustomEvent("Total_Gold_7_200000_");
        }

        powerTextShouldBeShown = false;
    }

    // Update is called once per frame
    void Update()
    {


        // Accumulates real frame time every frame, whatever screen is shown.
        incrementInTotalPlayedTime += Time.deltaTime;


        // GetKeyDown is true only on the frame the key goes down, so a held key goes back one
        // screen and does not reach the main menu's quit panel during the switch.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back from the main menu opens the quit confirmation instead of switching screens.
            // Each listed sub-screen returns to the main menu. Screens without a branch, such as
            // the dungeon, store, skins, language or leaderboard screens, ignore Escape.
            if (activeScreen == mainMenuScreen)
            {


                quitGamePanel.SetActive(true);
            }
            else if (activeScreen == preferencesScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == characterScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == powersScreen)
            {
                SwitchScreenToThis(mainMenuScreen);

            }
            else if (activeScreen == creditsScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == achievementsScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == battleScreen &&
                     gameOverPanel.activeSelf == false &&
                     gameOverWithScorePanel.activeSelf == false)
            {
                BackButtonInBattleModePressed();
            }
        }

        // Runs every frame, so each no-internet notice follows the connection while a leaderboard
        // request is waiting.
        ShowNoInternetTextIfLeaderboardPanelActive();
    }

    /// <summary>
    /// Shows each no-internet text only while its matching waiting panel is visible and the
    /// connection test fails, and hides it in every other case. The game over text follows
    /// SendingScorePanel and the leaderboard text follows leaderboardLoadingPanel.
    /// </summary>
    private void ShowNoInternetTextIfLeaderboardPanelActive()
    {
        if (SendingScorePanel.activeSelf)
        {
            if (TestForInternet.IsInternetReachable())
            {
                gameOverNoInternetConnectionText.SetActive(false);
            }
            else
            {
                gameOverNoInternetConnectionText.SetActive(true);
            }
        }
        else
        {
            gameOverNoInternetConnectionText.SetActive(false);
        }

        if (leaderboardLoadingPanel.activeSelf)
        {
            if (TestForInternet.IsInternetReachable())
            {
                leaderboardNoInternetConntectionText.SetActive(false);
            }
            else
            {
                leaderboardNoInternetConntectionText.SetActive(true);
            }
        }
        else
        {
            leaderboardNoInternetConntectionText.SetActive(false);
        }
    }

    void  AssignMenuFrameSpriteAccordingToScreenAspect()
    {
        if (Camera.main.aspect <= 0.51f)
        {
           

        }
        

        
    }
	/// <summary>
	/// Coroutine that waits delay seconds of scaled game time and then calls the given method. It
	/// runs only when started with StartCoroutine.
	/// </summary>
	IEnumerator WaitAndExecuteNoParametersMethod(float delay, NoParametersDelegate noParametersMethod)
	{
		yield return new WaitForSeconds(delay);
		//execute block of code here
		noParametersMethod();
	}

    /// <summary>
    /// First half of every screen change. It only records the target and starts the black
    /// transition, and nothing is redrawn here; the recorded screen is drawn when
    /// SceneTransitionFinished runs. Passing the screen already shown rebuilds that screen, which
    /// the settings and carousel handlers use to redraw after a change.
    /// </summary>
    public void SwitchScreenToThis(GameObject screen)
    {
        activeScreen = screen;
        cameraBlackObjectForTransitions.SetActive(true);
        // animations:
        cameraBlackObjectForTransitions.GetComponent<Animator>().SetTrigger("Transition");
    }

    /// <summary>
    /// Builds whatever activeScreen holds. It is also called directly after purchases, to redraw
    /// the current screen without a transition. It hides all screens and panels, runs the setup for
    /// activeScreen and activates that screen last, so each setup works on objects that are still
    /// hidden. A screen with no branch here, such as the credits or language screen, is only
    /// activated.
    /// </summary>
    public void SceneTransitionFinished()
	{
        int languageID = gameAndCharacterData.languageID;

        // Runs before the screens are hidden, so the music follows the new activeScreen: battle
        // music in battle and menu music everywhere else.
        TurnMusicOnOrOff();




        // turn off all the scenes
        TurnOffAllScenesAndPanels();


        // The background is shown for every screen except battle, which turns it off again below.
        backgroundGroup.SetActive(true);

		if (activeScreen == battleScreen)
		{
            // Entering battle re-arms the main menu animation for the return. The previous high
            // score is read here, before InstantiateLevel starts the run; currentGameLevel runs
            // from 1 to 6, so it maps to indices 0 to 5.
            shouldShowMenuAnimations = true;
            previoushighScoreAtThisLevel = gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1];
            backgroundGroup.SetActive(false);
            InstantiateLevel();
            ShowPowersMessageOrGoldAndPowers();
        }
        else if (activeScreen == mainMenuScreen)
        {
            // Shown here and then set by platform when ShowMainMenuElements runs
            // ShowOrHideGooglePanel below, so off Android it ends hidden.
            googlePlayPanel.SetActive(true);
            // Analytics:

            if (gameAndCharacterData.totalDaysPlayed == 0)
            {
                // A zero total is first seeded from totalGoldEarned, and the session's seconds are
                // then added on top of that value.
                gameAndCharacterData.totalDaysPlayed = gameAndCharacterData.totalGoldEarned;
            }



            // Only whole seconds are added, and the fraction stays for the next count. For
            // example, 12.7 accumulated seconds add 12 and 0.7 is kept.
            gameAndCharacterData.totalDaysPlayed += (int)incrementInTotalPlayedTime;

            incrementInTotalPlayedTime -= (int)incrementInTotalPlayedTime;

            // SaveData runs on every arrival at the main menu, after the played time has been
            // added, so changes made in the sub-screens are included in it.
            gameAndCharacterData.SaveData();

            ShowMainMenuElements();

            // Cloud autosave runs only for players past 10000 lifetime gold. It is also skipped
            // while the save dots show a manual save from preferences still running, so the two do
            // not run alongside each other.
            if (gameAndCharacterData.totalGoldEarned > 10000 && !preferencesSaveDots.activeSelf)
            {
                cloudSaveLoad.SaveToCloud("AutoSave");
            }

            // The sign-in label shows the player's name when signed in, and translation row 107
            // otherwise, the same row used at startup and after sign-out.
            if (playGame.isPlayerSignedIn)
            {
                signInNameText.GetComponent<TextMesh>().text = playGame.playerName;

            }
            else
            {
                signInNameText.GetComponent<TextMesh>().text = translationData.translationsArray[107, languageID];
            }
        }

        else if (activeScreen == characterScreen)
        {


            // The gold panel is re-enabled because TurnOffAllScenesAndPanels hid it. The character
            // drawn is characterIDShownInCharacterMenu, which callers set before switching.
            UpdateAndEnableGoldText();
            SetCharacterScreenAccordingToShownCharacter();
        }
        else if (activeScreen == preferencesScreen)
        {
            // Entering preferences resets the save and load buttons to the inactive sprite and
            // hides the save dots and any earlier message before the toggles are painted from
            // saved data.
            preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
            preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
            preferencesSaveDots.SetActive(false);
            preferencesSuccessOrFailurePanel.SetActive(false);
            preferencesLogInToSaveOrLoadPanel.SetActive(false);
            PreferencesShowSoundButton();
            PreferencesShowMusicButton();
            PreferencesShowCardNames();

            LanguageTurnCorrectLanguageButton();

            PreferencesSetupDependingOnPlatform();
        }
        else if (activeScreen == powersScreen)
        {
            
            // The tiles are drawn before the detail panel because the detail step repaints the
            // tile backgrounds that the tile step has just set dark.
            UpdateAndEnableGoldText();
            ShowSelectedPowersOnPowerScreen();
            ShowActivePowerAndItsInfo();
        }
        else if (activeScreen == selectDungeonScreen)
        {
            
            // The dungeon screen last opened is stored in PlayerPrefs so the play button reopens
            // it: 0 means the first screen and 1 the second.
            PlayerPrefs.SetInt("lastDungeonScreen", 0);
            PlayerPrefs.Save();
            UpdateSelectDungeonScreen();
        }
        else if (activeScreen == selectDungeonScreen2)
        {
            
            PlayerPrefs.SetInt("lastDungeonScreen", 1);
            PlayerPrefs.Save();
            UpdateSelectDungeonScreen2();
        }
        else if (activeScreen == achievementsScreen)
        {
           
            ShowAchievementsProgress();
        }
        else if (activeScreen == leaderboardScreen)
        {
           
            // The leaderboard request is sent while the screen is built, using the
            // currentGameLevel set by the dungeon leaderboard buttons.
            InstantiateLeaderboardScreen();
        }
        else if (activeScreen == skinsScreen)
        {
            
            // Skins are drawn for the character last shown on the character screen, not
            // necessarily the selected one.
            ShowSkinsScreen();
        }
        else if (activeScreen == storeScreen)
        {
            Analytics.CustomEvent("IAPPageOpened");
            ShowStoreScreen();
        }
        // Activation comes last, after the screen's contents are set.
        activeScreen.SetActive(true);
    }


    /// <summary>
    /// Keeps one music object active for the current activeScreen when music is on, and none when
    /// it is off. A track is enabled only when it is off, so moving between two menu screens leaves
    /// the menu music running.
    /// </summary>
    void TurnMusicOnOrOff()
    {
        if (gameAndCharacterData.musicIsOn)
        {
            if (activeScreen == battleScreen)
            {
                menuMusic.SetActive(false);
                if (!battleMusic.activeSelf)
                {
                    battleMusic.SetActive(true);
                }

            }
            else
            {
                battleMusic.SetActive(false);
                if (!menuMusic.activeSelf)
                {
                    menuMusic.SetActive(true);
                }
            }
        }
        else
        {
            battleMusic.SetActive(false);
            menuMusic.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every screen and overlay panel, the gold panel and the sign-in dots, and destroys the
    /// battle's card objects through graphics, so every screen change also clears cards left from a
    /// battle.
    /// </summary>
    void TurnOffAllScenesAndPanels()
    {
        backgroundGroup.SetActive(false);

        battleScreen.SetActive(false);
        mainMenuScreen.SetActive(false);
        quitLevelPanel.SetActive(false);
        preferencesScreen.SetActive(false);
        languageScreen.SetActive(false);
        characterScreen.SetActive(false);
        powersScreen.SetActive(false);
        goldPanel.SetActive(false);
        selectDungeonScreen.SetActive(false);
        selectDungeonScreen2.SetActive(false);
        achievementsScreen.SetActive(false);
        gameOverPanel.SetActive(false);
        adsPanel.SetActive(false);
        gameOverWithScorePanel.SetActive(false);
        creditsScreen.SetActive(false);
        graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        rateTheGamePanel.SetActive(false);
        quitGamePanel.SetActive(false);
        signOutPanel.SetActive(false);
        leaderboardScreen.SetActive(false);
        cardInfoPanel.SetActive(false);
        failedToLogInPanel.SetActive(false);
        hiddenAccountPanel.SetActive(false);
        skinsScreen.SetActive(false);
        battlePowerInfoPanel.SetActive(false);
        googlePlayPanel.SetActive(false);

        // hide the loading sprites:
        signInLoadingDots1.SetActive(false);
        signInLoadingDots2.SetActive(false);
        signInLoadingDots3.SetActive(false);
        preferencesSuccessOrFailurePanel.SetActive(false);

        characterStarInfoPanel.SetActive(false);

        storeScreen.SetActive(false);
    }

    /// <summary>
    /// Draws the main menu apart from the sign-in label: title, Google panel, selected power runes,
    /// shop icon, intro animation, character skin and gold. Both Start and SceneTransitionFinished
    /// use it.
    /// </summary>
    void ShowMainMenuElements()
    {
        ShowCorrectTitle();
        ShowOrHideGooglePanel();

        backgroundGroup.SetActive(true);
        ShowMainScreenPowerSprites();
        ShowOrHideShopSprite();
        ShowMenuAnimations();
        SetMainScreenCharacterSpriteAndGoldCounter();
        UpdateAndEnableGoldText();

    }



    /// <summary>
    /// Title group 1 is used on Android and title group 2 on every other platform.
    /// </summary>
    public void ShowCorrectTitle()
    {
        
        if (currentPlatformIsAndroid)
        {
            title1Group.SetActive(true);
            title2Group.SetActive(false);

        }
        else
        {
            title1Group.SetActive(false);
            title2Group.SetActive(true);
        }
    }



    /// <summary>
    /// The Google panel exists only on Android. While it is shown, the quit and info icons sit
    /// lower; without it, they move up.
    /// </summary>
    private void ShowOrHideGooglePanel()
    {
        print("currentPlatformIsAndroid? " + currentPlatformIsAndroid);
        if (!currentPlatformIsAndroid)
        {
            googlePlayPanel.SetActive(false);
            
                quitSprite.GetComponent<Transform>().position = new Vector3(1.35f, 2.63f, 0f);
                infoSprite.GetComponent<Transform>().position = new Vector3(1.37f, 2.18f, 0f);
            
            
        }
        else
        {
            googlePlayPanel.SetActive(true);
            
                quitSprite.GetComponent<Transform>().position = new Vector3(1.35f, 2.2f, 0f);
                infoSprite.GetComponent<Transform>().position = new Vector3(1.37f, 1.72f, 0f);
            
        }
    }

    /// <summary>
    /// Hides all three rune slots, asks gameAndCharacterData to fill threePowersSelected, and then
    /// shows a rune only for slots holding an ID below 20; a slot holding 20 or more stays hidden.
    /// The array must hold at least three entries.
    /// </summary>
    void ShowMainScreenPowerSprites()
    {
        mainMenuRuneSprite1.SetActive(false);
        mainMenuRuneSprite2.SetActive(false);
        mainMenuRuneSprite3.SetActive(false);
        gameAndCharacterData.FillThreeSelectedPowersArray();
        if (gameAndCharacterData.threePowersSelected[0] < 20)
        {
            mainMenuRuneSprite1.SetActive(true);
            mainMenuRuneSprite1.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(gameAndCharacterData.threePowersSelected[0]);
        }
        if (gameAndCharacterData.threePowersSelected[1] < 20)
        {
            mainMenuRuneSprite2.SetActive(true);
            mainMenuRuneSprite2.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(gameAndCharacterData.threePowersSelected[1]);
        }
        if (gameAndCharacterData.threePowersSelected[2] < 20)
        {
            mainMenuRuneSprite3.SetActive(true);
            mainMenuRuneSprite3.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(gameAndCharacterData.threePowersSelected[2]);
        }

    }


    /// <summary>
    /// The shop icon needs both Android and more than 700 lifetime gold, so exactly 700 keeps it
    /// hidden. The cart icon on the character screen uses the same test.
    /// </summary>
    private void ShowOrHideShopSprite()
    {
        if (gameAndCharacterData.totalGoldEarned > 700 &&
            currentPlatformIsAndroid)
        {
            mainMenuShopSpriteContainer.SetActive(true);
        }
        else
        {
            mainMenuShopSpriteContainer.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the intro animation once, then clears the flag. Only Start and entering a battle set
    /// the flag again, so moving between menu screens does not replay it.
    /// </summary>
    void ShowMenuAnimations()
    {
        if (shouldShowMenuAnimations)
        {
            graphics.AnimateMainMenuItems();
            shouldShowMenuAnimations = false;
        }
    }




    /// <summary>
    /// The main menu shows the selected character wearing its saved skin.
    /// </summary>
    void SetMainScreenCharacterSpriteAndGoldCounter()
    {
        mainMenuCharacterSprite.GetComponent<SpriteRenderer>().sprite = GetSkinSpriteFromCharacterIDAndSavedSkinIndex(gameAndCharacterData.characterSelected);


    }

	/// <summary>
	/// Writes totalGoldInPosession into the gold text and shows the gold panel, which every screen
	/// change hides.
	/// </summary>
	void UpdateAndEnableGoldText()
    {
        goldText.GetComponent<TextMesh>().text = gameAndCharacterData.totalGoldInPosession.ToString();
        goldPanel.SetActive(true);
    }



    /// <summary>
    /// Refreshes dungeon unlocks before opening the dungeon list, so the locks drawn are current.
    /// The screen opened follows the lastDungeonScreen preference; a missing key is created as 0. A
    /// stored value other than 0 or 1 opens nothing.
    /// </summary>
    public void MainMenuPlayButtonPressed()
    {
        checkForUnlocks.CheckUnlocksForAllDungeons();

        if (PlayerPrefs.HasKey("lastDungeonScreen"))
        {
            if (PlayerPrefs.GetInt("lastDungeonScreen") == 0)
            {
                SwitchScreenToThis(selectDungeonScreen);
            }
            else if (PlayerPrefs.GetInt("lastDungeonScreen") == 1)
            {
                SwitchScreenToThis(selectDungeonScreen2);
            }
        }
        else
        {
            PlayerPrefs.SetInt("lastDungeonScreen", 0);
            PlayerPrefs.Save();
            SwitchScreenToThis(selectDungeonScreen);
        }
    }

    public void MainMenuPowersClicked()
    {
        SwitchScreenToThis(powersScreen);
    }

    /// <summary>
    /// Starts the character carousel on the selected character. The ID is set before the switch
    /// because the character screen is drawn from it.
    /// </summary>
    public void MainMenuCharacterClicked()
    {
        characterIDShownInCharacterMenu = gameAndCharacterData.characterSelected;
        SwitchScreenToThis(characterScreen);
    }

    public void MainMenuPreferencesButtonClicked()
    {
        SwitchScreenToThis(preferencesScreen);
    }

    public void mainScreenClickOnAchievements()
    {
        SwitchScreenToThis(achievementsScreen);
    }

    public void mainSwitchToCreditsScreen()
    {
       
        Analytics.CustomEvent("ClickedInfoButton");

        SwitchScreenToThis(creditsScreen);
    }



    /// <summary>
    /// Puts translation row 107 in the sign-in label, then signs in automatically only when the
    /// stored preference is 1. The preference is reset to 0 before the attempt, and only
    /// SignInWasSuccessfull sets it back to 1, so a failed or unfinished attempt is not repeated on
    /// the next launch. A missing key is created as 0.
    /// </summary>
    private void DesideIfAutoSignInOnLoad()
    {
        int languageID = gameAndCharacterData.languageID;
        signInNameText.GetComponent<TextMesh>().text = translationData.translationsArray[107, languageID];

        if (PlayerPrefs.HasKey("playerPrefersAutoSignIn"))
        {
            if (PlayerPrefs.GetInt("playerPrefersAutoSignIn") == 1)
            {
                PlayerPrefs.SetInt("playerPrefersAutoSignIn", 0);
                PlayerPrefs.Save();

                TryToSignInToGoogle();
            }
        }
        else
        {
            PlayerPrefs.SetInt("playerPrefersAutoSignIn", 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// One button does both jobs: it signs in when signed out, and otherwise asks for confirmation
    /// through the sign-out panel.
    /// </summary>
    public void PlaySignInPressed()
    {

        if (!playGame.isPlayerSignedIn)
        {
            //first, show loading dots (three dots)

            TryToSignInToGoogle();

        }
        else
        {
            ShowSignOutPanel();
        }

    }

    /// <summary>
    /// Hides the name label and both login buttons and shows the loading dots before calling
    /// SignIn. SignInWasSuccessfull or LoginFailed restores them, so no login button is visible
    /// while the attempt is pending.
    /// </summary>
    public void TryToSignInToGoogle()
    {
        print("trying to sign in to play services xxx");
        signInNameText.SetActive(false);
        gameOverLogInButton.SetActive(false);
        leaderboardLoginButton.SetActive(false);
        signInLoadingDots1.SetActive(true);
        signInLoadingDots2.SetActive(true);
        signInLoadingDots3.SetActive(true);
        playGame.SignIn();

    }

    private void ShowSignOutPanel()
    {
        signOutPanel.SetActive(true);
    }



    public void MainMenuHideSignOutPanel()
    {
        signOutPanel.SetActive(false);
    }

    /// <summary>
    /// Clears the auto sign-in preference before signing out, so the next launch does not sign back
    /// in, then restores the signed-out label and closes the panel.
    /// </summary>
    public void MainMenuSignOutButtonPressed()
    {
        PlayerPrefs.SetInt("playerPrefersAutoSignIn", 0);
        PlayerPrefs.Save();
        playGame.SignOut();
        int languageID = gameAndCharacterData.languageID;
        signInNameText.GetComponent<TextMesh>().text = translationData.translationsArray[107, languageID];
        signOutPanel.SetActive(false);
    }

    /// <summary>
    /// Handler for playGame.loginSucessfull. It stores the auto sign-in preference, shows the
    /// player's name and undoes the loading state set by TryToSignInToGoogle.
    /// </summary>
    public  void SignInWasSuccessfull()
    {
        PlayerPrefs.SetInt("playerPrefersAutoSignIn", 1);
        PlayerPrefs.Save();
        print("successfull sign in recieved");
        signInNameText.GetComponent<TextMesh>().text = playGame.playerName;

        signInNameText.SetActive(true);
        gameOverLogInButton.SetActive(true);
        leaderboardLoginButton.SetActive(true);
        // hide the loading
        signInLoadingDots1.SetActive(false);
        signInLoadingDots2.SetActive(false);
        signInLoadingDots3.SetActive(false);

    }

    /// <summary>
    /// Handler for playGame.loginFailed. It shows the failure panel, adding the no-internet line
    /// only when the connection test fails, and restores the label, buttons and dots changed during
    /// the attempt.
    /// </summary>
    public  void LoginFailed()
    {
        print("failed to log in to google");
        failedToLogInPanel.SetActive(true);

        if (!TestForInternet.IsInternetReachable())
        {
            failedToLogInNoInternetText.SetActive(true);
        }
        else
        {
            failedToLogInNoInternetText.SetActive(false);
        }
        // show the Log In button
        signInNameText.SetActive(true);
        gameOverLogInButton.SetActive(true);
        leaderboardLoginButton.SetActive(true);

        // hide the loading
        signInLoadingDots1.SetActive(false);
        signInLoadingDots2.SetActive(false);
        signInLoadingDots3.SetActive(false);
    }

    public void FailedToLogInClosePanel()
    {
        failedToLogInPanel.SetActive(false);
    }



    public void QuitGame()
    {
         Application.Quit();
    }


    public void MainMenuQuitPressed()
    {
        quitGamePanel.SetActive(true);
    }

    public void MainMenuCloseQuitPanel()
    {
        quitGamePanel.SetActive(false);
    }

    public void MainMenuStoreIconClicked()
    {
        SwitchScreenToThis(storeScreen);
    }

    /// <summary>
    /// Chooses what the battle's top area shows. When a targeting power is pending and the player
    /// asked for help, the gold and powers panel is swapped for instruction row 601 or 602.
    /// Otherwise the panel returns, all pulsing outlines are cleared, and a pending power is
    /// outlined again, with 5 passed for the explode state and 8 for the swap state.
    /// </summary>
    public void ShowPowersMessageOrGoldAndPowers()
    {
        int languageID = gameAndCharacterData.languageID;
        if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE && powerTextShouldBeShown)
        {
            battleTopPanelWithGoldAndPowers.SetActive(false);
            battlePowerEffectText.GetComponent<TextMesh>().text = translationData.translationsArray[601, languageID];

            battlePowerEffectText.SetActive(true);
        }
        else if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP && powerTextShouldBeShown)
        {
            battleTopPanelWithGoldAndPowers.SetActive(false);
            battlePowerEffectText.GetComponent<TextMesh>().text = translationData.translationsArray[602, languageID];

            battlePowerEffectText.SetActive(true);
        }
        else
        {
            battleTopPanelWithGoldAndPowers.SetActive(true);
            battlePowerEffectText.SetActive(false);
            logicPowers.TurnOffAllPulsingSprites();
            if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE)
            {
                logicPowers.DrawPulsingOutlineForPendingPower(5);
            }
            if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP)
            {
                logicPowers.DrawPulsingOutlineForPendingPower(8);
            }


        }
    }

    /// <summary>
    /// Sets the level to WAITING before starting it with currentGameLevel. The button placement
    /// runs after StartOrRestart and reads logicPowers.numberOfSelectedPowers.
    /// </summary>
    void InstantiateLevel()
    {
        levelControl.gameState = LevelControl.GameState.WAITING;
        levelControl.StartOrRestart(currentGameLevel);
        ShowDungeonLevelText();
        DrawPowerInfoButton();
    }

    /// <summary>
    /// Places the info button after the selected power icons at x = -1.52 + 0.44 per selected
    /// power. For example, three powers give -0.20 and none gives -1.52.
    /// </summary>
    void DrawPowerInfoButton()
    {
        float buttonPosition = -1.52f + logicPowers.numberOfSelectedPowers * 0.44f;
        battlePowerInfoButton.GetComponent<Transform>().position = new Vector3(buttonPosition, 2.44f, 0f);

    }

    /// <summary>
    /// With no power pending, this opens the info panel; with one pending, it turns on the
    /// instruction text instead.
    /// </summary>
    public void BattlePowerInfoButtonClicked()
    {

        

        if (levelControl.powerState == LevelControl.PowerState.NULL)
        {

            battlePowerInfoPanel.SetActive(true);
        }
        else
        {
            powerTextShouldBeShown = true;
            ShowPowersMessageOrGoldAndPowers();
        }

    }

    public void BattlePowerInfoPanelClosed()
    {
        battlePowerInfoPanel.SetActive(false);
    }



    /// <summary>
    /// The dungeon title comes from row 900 + level for levels 1 to 6; any other level leaves the
    /// previous text in place.
    /// </summary>
    void ShowDungeonLevelText()
    {
        int languageID = gameAndCharacterData.languageID;
        switch (currentGameLevel)
        {
            case 1:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[901, languageID];
                break;
            case 2:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[902, languageID];
                break;
            case 3:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[903, languageID];
                break;
            case 4:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[904, languageID];
                break;
            case 5:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[905, languageID];
                break;
            case 6:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[906, languageID];
                break;
        }


    }

    /// <summary>
    /// Opens the quit confirmation only while the character's health is above zero and neither the
    /// quit panel nor the power info panel is open.
    /// </summary>
    public void BackButtonInBattleModePressed()
    {

        if (levelControl.logicData.characterCardData.health > 0 && quitLevelPanel.activeSelf == false && battlePowerInfoPanel.activeSelf == false )
        {
            // if character health is more than 0
            quitLevelPanel.SetActive(true);
        }

    }

    public void BattleQuitPanelNo()
    {
        quitLevelPanel.SetActive(false);
    }

    /// <summary>
    /// Sets the game state to MENU and clears the cards before switching, so the battle stops
    /// before the main menu is drawn.
    /// </summary>
    public void BattleQuitPanelYes()
    {
        levelControl.gameState = LevelControl.GameState.MENU;
        levelControl.graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        SwitchScreenToThis(mainMenuScreen);
    }


    /// <summary>
    /// The Google panel, store link and cloud save group are shown only on Android.
    /// </summary>
    private void PreferencesSetupDependingOnPlatform()
    {
        if (currentPlatformIsAndroid)
        {
            googlePlayPanel.SetActive(true);
        }
        else
        {
            googlePlayPanel.SetActive(false);
        }
        PreferencesShowOrHideStoreLink();
        PreferencesShowOrHideSaveLoadDependingOnPlatform();
    }

    private void PreferencesShowOrHideStoreLink()
    {
        if (currentPlatformIsAndroid)
        {
            preferencesStoreTextLink.SetActive(true);
        }
        else
        {
            preferencesStoreTextLink.SetActive(false);
        }

    }

    /// <summary>
    /// On Android, both the save/load group and the other settings show at their default place.
    /// Elsewhere, the save/load group is hidden and the other settings move up 0.64 units.
    /// </summary>
    private void PreferencesShowOrHideSaveLoadDependingOnPlatform()
    {
        if (currentPlatformIsAndroid)
        {

            googleSaveLoadGroup.SetActive(true);
            otherSettingsGroup.SetActive(true);
            googleSaveLoadGroup.GetComponent<Transform>().position = new Vector3(0f, 0f, 0f);
            otherSettingsGroup.GetComponent<Transform>().position = new Vector3(0f, 0f, 0f);
        }
        else
        {
            googleSaveLoadGroup.SetActive(false);
            otherSettingsGroup.SetActive(true);
            googleSaveLoadGroup.GetComponent<Transform>().position = new Vector3(0f, 0f, 0f);
            otherSettingsGroup.GetComponent<Transform>().position = new Vector3(0f, 0.64f, 0f);
        }
    }

    public void PreferencesStoreLinkClicked()
    {
        SwitchScreenToThis(storeScreen);
    }

    /// <summary>
    /// Needs a signed-in player, and otherwise only shows the log-in notice. When signed in, it
    /// opens the cloud save selection UI and highlights the load button until a load result handler
    /// resets it.
    /// </summary>
    public void PreferencesClickOnSaveOrLoadButton()
    {
        print("load button clicked");
        Analytics.CustomEvent("LoadButtonPressed");
        if (!playGame.isPlayerSignedIn)
        {
            preferencesLogInToSaveOrLoadPanel.SetActive(true);
        }
        else
        {
            cloudSaveLoad.ShowSelectUI();
            print("showing save ui");
            preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
        }
    }

    /// <summary>
    /// When signed in, this saves under the name GameSave and shows the dots. The dots stay until
    /// ShowSaveSuccessPanel or ShowSaveFailurePanel hides them, and while they show, the main menu
    /// skips its autosave.
    /// </summary>
    public void PreferencesClickedOnSaveButton()
    {
        Analytics.CustomEvent("SaveButtonPressed");
        print("save button clicked");
        if (!playGame.isPlayerSignedIn)
        {
            preferencesLogInToSaveOrLoadPanel.SetActive(true);
        }
        else
        {
            cloudSaveLoad.SaveToCloud("GameSave");
            preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
            preferencesSaveDots.SetActive(true);
        }
    }

    public void preferencesLogInToSaveOrLoadPanelOKClicked()
    {
        preferencesLogInToSaveOrLoadPanel.SetActive(false);
    }

    /// <summary>
    /// Paints the on and off buttons to match the stored sound flag. The two toggles below change
    /// the flag and repaint at once, without a screen change.
    /// </summary>
    void PreferencesShowSoundButton()
    {
        if (gameAndCharacterData.sounIsOn)
        {

            soundOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
            soundOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        }
        else
        {
            soundOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
            soundOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
        }
    }
    public void PreferencesTurnSoundOff()
    {
        gameAndCharacterData.sounIsOn = false;
        PreferencesShowSoundButton();
    }

    public void PreferencesTurnSoundOn()
    {
        gameAndCharacterData.sounIsOn = true;
        PreferencesShowSoundButton();
    }



    /// <summary>
    /// Card names count as on when data3 is 1, and as off for any other value.
    /// </summary>
    void PreferencesShowCardNames()
    {
        if (gameAndCharacterData.data3 == 1)
        {
            showCardNamesOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
            showCardNamesOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        }
        else
        {
            showCardNamesOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
            showCardNamesOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
        }
    }

    public void PreferencesShowCardsNamesOnClicked()
    {
        gameAndCharacterData.data3 = 1;
        PreferencesShowCardNames();
    }

    public void PreferencesShowCardsNamesOffClicked()
    {
        gameAndCharacterData.data3 = 0;
        PreferencesShowCardNames();
    }




    void PreferencesShowMusicButton()
    {
        if (gameAndCharacterData.musicIsOn)
        {

            musicOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
            musicOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        }
        else
        {
            musicOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
            musicOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
        }
    }

    /// <summary>
    /// The music toggles re-enter the preferences screen, so SceneTransitionFinished runs
    /// TurnMusicOnOrOff and starts or stops the track. The sound toggles only repaint.
    /// </summary>
    public void PreferencesTurnMusicOff()
    {
        Analytics.CustomEvent("ClickedMusicOff");
        musicOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        musicOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
        gameAndCharacterData.musicIsOn = false;
        SwitchScreenToThis(preferencesScreen);
    }

    public void PreferencesTurnMusicOn()
    {
        Analytics.CustomEvent("ClickedMusicOn");
        musicOnButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
        musicOffButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        gameAndCharacterData.musicIsOn = true;
        SwitchScreenToThis(preferencesScreen);
    }

    public void PreferencesScreenBackButtonClicked()
    {
        SwitchScreenToThis(mainMenuScreen);
    }

        


    public void PreferencesChooseLanguageButtonClicked()
    {
        SwitchScreenToThis(languageScreen);
    }



    /// <summary>
    /// Handler for cloudSaveLoad.saveSuccessful, which also covers the main menu autosave. The
    /// message appears only if preferences is open, but the buttons and dots are reset in every
    /// case.
    /// </summary>
    void ShowSaveSuccessPanel()
    {
        int languageID = gameAndCharacterData.languageID;

        if (preferencesScreen.activeSelf)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[711, languageID];
            preferencesSuccessOrFailurePanel.SetActive(true);
        }
        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesSaveDots.SetActive(false);


    }

    /// <summary>
    /// Handler for cloudSaveLoad.saveFail: same steps as the success handler, with row 712 as the
    /// message.
    /// </summary>
    void ShowSaveFailurePanel()
    {
        int languageID = gameAndCharacterData.languageID;


        if (preferencesScreen.activeSelf)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[712, languageID];

            preferencesSuccessOrFailurePanel.SetActive(true);
        }
        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesSaveDots.SetActive(false);

    }
    /// <summary>
    /// Handler for cloudSaveLoad.loadSuccessful. It reports to analytics, shows the success message
    /// only on the preferences screen, and resets both buttons.
    /// </summary>
    void ShowLoadSuccessPanel()
    {
        
        Analytics.CustomEvent("LoadSuccess");
        int languageID = gameAndCharacterData.languageID;

        

        if (preferencesScreen.activeSelf)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[713, languageID];
            preferencesSuccessOrFailurePanel.SetActive(true);
        }
        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");


    }
    /// <summary>
    /// Handler for cloudSaveLoad.loadFail: same steps as the load success handler, with row 714 as
    /// the message.
    /// </summary>
    void ShowLoadFailurePanel()
    {
        
        Analytics.CustomEvent("LoadFailure");
        int languageID = gameAndCharacterData.languageID;

        
        if (preferencesScreen.activeSelf)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[714, languageID];
            preferencesSuccessOrFailurePanel.SetActive(true);
        }
        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
    }

    public void PreferencesCloseSaveOrLoadMessagePanel()
    {
        preferencesSuccessOrFailurePanel.SetActive(false);
    }

    // language switching

    void LanguageTurnCorrectLanguageButton()
    {
        // Highlights the button for the stored languageID. An ID outside 10 to 25 leaves every
        // button as it was.
        switch (gameAndCharacterData.languageID)
        {
            case 10:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageEngButton);
                
                break;
            case 11:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageRuButton);
                
                break;
            case 12:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageFrButton);
                break;
            case 13:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageGerButton);
                break;
            case 14:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languagePortButton);
                break;
            case 15:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageItaButton);
                break;
            case 16:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageSpaButton);
                break;
            case 17:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languagePolButton);
                break;
            case 18:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageHindButton);
                break;
            case 19:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageKorButton);
                break;
            case 20:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageJapButton);
                break;
            case 21:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageChineseSimpButton);
                break;
            case 22:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageChineseTraditionalButton);
                break;
            case 23:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageDutchButton);
                break;
            case 24:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageSwedenButton);
                break;
            case 25:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageTurkishButton);
                break;
        }
    }

    /// <summary>
    /// Each language button passes its fixed code, the same codes that SetlanguageOnLoad assigns.
    /// </summary>
    public void LanguageENGbuttonPressed()
    {
        LanguageSwitchToThisCode(10);
    }

    public void LanguageRUbuttonPressed()
    {
        LanguageSwitchToThisCode(11);
    }

    public void LanguageFRbuttonPressed()
    {
        LanguageSwitchToThisCode(12);
    }

    public void LanguageGERbuttonPressed()
    {
        LanguageSwitchToThisCode(13);
    }

    public void LanguagePORTbuttonPressed()
    {
        LanguageSwitchToThisCode(14);
    }

    public void LanguageITAbuttonPressed()
    {
        LanguageSwitchToThisCode(15);
    }

    public void LanguageSpaAbuttonPressed()
    {
        LanguageSwitchToThisCode(16);
    }

    public void LanguagePolAbuttonPressed()
    {
        LanguageSwitchToThisCode(17);
    }
    public void LanguageHindAbuttonPressed()
    {
        LanguageSwitchToThisCode(18);
    }

	public void LanguageKorAbuttonPressed()
    {
        LanguageSwitchToThisCode(19);
    }

    public void LanguageJapAbuttonPressed()
    {
        LanguageSwitchToThisCode(20);
    }

    public void LanguageChiSimpAbuttonPressed()
    {
        LanguageSwitchToThisCode(21);
    }

    public void LanguageChiTradAbuttonPressed()
    {
        LanguageSwitchToThisCode(22);
    }

    public void LanguageDutchAbuttonPressed()
    {
        LanguageSwitchToThisCode(23);
    }

    public void LanguageSwedAbuttonPressed()
    {
        LanguageSwitchToThisCode(24);
    }

    public void LanguageTurkishButtonPressed()
    {
        LanguageSwitchToThisCode(25);
    }

    /// <summary>
    /// Stores the new languageID and marks it as chosen in the menu, so SetlanguageOnLoad no longer
    /// replaces it with the device language. Other screens pick up the new language when they are
    /// next drawn, because each reads languageID at draw time. The language screen is re-entered
    /// last.
    /// </summary>
    void LanguageSwitchToThisCode(int code)
    {
        gameAndCharacterData.languageID = code;
        // enabled a parameter that says the lanuage has been changed
        // to save the lanauge in the future:
        gameAndCharacterData.languageWasChangedInMenuBefore = true;


        // turn eveyrthing black
        SetAllLanguageButtonsBlack();
        // turn this white
        switch (code)
        {
            case 10:
                SetThisLanguageButtonWhite(languageEngButton);
                break;
            case 11:
                SetThisLanguageButtonWhite(languageRuButton);
                break;
            case 12:
                SetThisLanguageButtonWhite(languageFrButton);
                break;
            case 13:
                SetThisLanguageButtonWhite(languageGerButton);
                break;
            case 14:
                SetThisLanguageButtonWhite(languagePortButton);
                break;
            case 15:
                SetThisLanguageButtonWhite(languageItaButton);
                break;
            case 16:
                SetThisLanguageButtonWhite(languageSpaButton);
                break;
            case 17:
                SetThisLanguageButtonWhite(languagePolButton);
                break;
            case 18:
                SetThisLanguageButtonWhite(languageHindButton);
                break;
            case 19:
                SetThisLanguageButtonWhite(languageKorButton);
                break;
            case 20:
                SetThisLanguageButtonWhite(languageJapButton);
                break;
            case 21:
                SetThisLanguageButtonWhite(languageChineseSimpButton);
                break;
            case 22:
                SetThisLanguageButtonWhite(languageChineseTraditionalButton);
                break;
            case 23:
                SetThisLanguageButtonWhite(languageDutchButton);
                break;
            case 24:
                SetThisLanguageButtonWhite(languageSwedenButton);
                break;
            case 25:
                SetThisLanguageButtonWhite(languageTurkishButton);
                break;
        }

        SwitchScreenToThis(languageScreen);
    }


    /// <summary>
    /// Resets every language button to the inactive sprite, so exactly one can be highlighted after
    /// it.
    /// </summary>
    private void SetAllLanguageButtonsBlack()
    {
        languageEngButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageRuButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageFrButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageGerButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languagePortButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageItaButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageSpaButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languagePolButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageHindButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageKorButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageJapButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageChineseSimpButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageChineseTraditionalButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageDutchButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageSwedenButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageTurkishButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
    }

    void SetThisLanguageButtonWhite(GameObject languageBttonObject)
    {
        languageBttonObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
    }

    public void LanguageScreenBackButtonClicked()
    {
        SwitchScreenToThis(preferencesScreen);
    }

    /// <summary>
    /// Draws the character screen for characterIDShownInCharacterMenu, using name row 401 + ID and
    /// description row 430 + ID. An unlocked character gets a clickable select button and the
    /// upgrade group. A locked one gets a grey, non-clickable select button and either the gold
    /// unlock menu or the score-and-dungeon requirement, chosen by thisCharacterIsUnlockedByGold.
    /// </summary>
    private void SetCharacterScreenAccordingToShownCharacter()
    {
        
        int languageID = gameAndCharacterData.languageID;
        int characterID = characterIDShownInCharacterMenu;

        FillCharacterDescription(characterID);
        UpdateAndEnableGoldText();

        characterSprite.GetComponent<SpriteRenderer>().sprite = GetSkinSpriteFromCharacterIDAndSavedSkinIndex(characterID);

        characterNameText.GetComponent<TextMesh>().text = translationData.translationsArray[401 + characterID, languageID];
        characterLevelText.GetComponent<TextMesh>().text = translationData.translationsArray[415, languageID] + " " + gameAndCharacterData.characterLevels[characterID].ToString();
        characterHighScoreText.GetComponent<TextMesh>().text = translationData.translationsArray[418, languageID] + " " + gameAndCharacterData.thisCharacterHighScore[characterID].ToString();

        DoEverythingRelatedToCharacterStars(characterID);

        if (gameAndCharacterData.thisCharacterUnlocked[characterID])
        {

            //select button and upgrade
            characterSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            characterSelectButtonSprite.GetComponent<BoxCollider2D>().enabled = true;

            //hide lock object
            characterLockObject.SetActive(false);

            // show normal
            characterUpgradeGroup.SetActive(true);
            CharacterRedrawUpgradeGroup();

        }
        else
        {

            // grey out select button
            characterSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
            characterSelectButtonSprite.GetComponent<BoxCollider2D>().enabled = false;

            // hide upgrade compnenets
            characterUpgradeGroup.SetActive(false);

            //show lock object:
            characterLockObject.SetActive(false);
            // The cart icon uses the same rule as the main menu shop icon: Android and more than
            // 700 lifetime gold.
            if (gameAndCharacterData.totalGoldEarned > 700 &&
                currentPlatformIsAndroid)
            {
                characterLockCartSprite.SetActive(true);
            }
            else
            {
                characterLockCartSprite.SetActive(false);
            }

            // The gold price is written even when the score requirement is the part shown.
            characterUnlockForGoldPrice.GetComponent<TextMesh>().text = gameAndCharacterData.goldToUnlockCharacters[characterID].ToString();





            // The requirement text joins rows 412 and 413 with the score and dungeon number this
            // character needs.
            characterLockText.GetComponent<TextMesh>().text = translationData.translationsArray[412, languageID] + " "
                                                           + gameAndCharacterData.scoreToUnlockCaracters[characterID].ToString()
                                                          + " " + translationData.translationsArray[413, languageID] + " "
                                                              + gameAndCharacterData.dungeonLevelsToUnlockCharacters[characterID].ToString();

            // show or hide green/black dollar
            int goldRequired = gameAndCharacterData.goldToUnlockCharacters[characterID];
            // The gold unlock button is clickable only when gold in possession is at least the
            // price; equal gold is enough.
            if (goldRequired <= gameAndCharacterData.totalGoldInPosession)
            {
                characterUnlockButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                characterUnlockButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                characterUnlockButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                characterUnlockButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
            }


            // unlocked by score or unlocked by gold:

            if (gameAndCharacterData.thisCharacterIsUnlockedByGold[characterID])
            {
                characterUnlockForGoldMenu.SetActive(true);
                characterLockText.SetActive(false);
            }
            else
            {
                characterUnlockForGoldMenu.SetActive(false);
                characterLockText.SetActive(true);
            }

            // The lock object was hidden above and is shown again only after all its contents are
            // set.
            characterLockObject.SetActive(true);

        }
    }

    public void CharacterClickOnTheCartLogo()
    {
        SwitchScreenToThis(storeScreen);
    }
    /// <summary>
    /// The star labels state the thresholds as plain text. The same 1000, 2500 and 5500 values
    /// decide stars in SetCharacterStars and skin tiers in IsThisSkinAvailable.
    /// </summary>
    private void DoEverythingRelatedToCharacterStars(int ID)
    {
        int languageID = gameAndCharacterData.languageID;
        characterStarText1.GetComponent<TextMesh>().text = translationData.translationsArray[418, languageID] + " > 1000";
        characterStarText2.GetComponent<TextMesh>().text = translationData.translationsArray[418, languageID] + " > 2500";
        characterStarText3.GetComponent<TextMesh>().text = translationData.translationsArray[418, languageID] + " > 5500";
        ShowOrHideInfoIconSprite();
        SetCharacterStars(ID);
    }
    public void CharacterCloseStarsInfoPanel()
    {
        characterStarInfoPanel.SetActive(false);
    }
    /// <summary>
    /// Opens the stars info panel. When the starInfoWasShown key already exists it is set to 1, so
    /// ShowOrHideInfoIconSprite hides the hint icon from the next draw on. That method creates the
    /// key each time the character screen is drawn.
    /// </summary>
    public void CharacterShowStarsInfoPanel()
    {
        if (PlayerPrefs.HasKey("starInfoWasShown"))
        {
            PlayerPrefs.SetInt("starInfoWasShown", 1);
            PlayerPrefs.Save();           
        }
        PlayerPrefs.Save();
        characterStarInfoPanel.SetActive(true);
    }
    /// <summary>
    /// The hint icon shows while the key holds 0 and hides for any other value. A missing key is
    /// created as 0 and the icon is shown.
    /// </summary>
    private void ShowOrHideInfoIconSprite()
    {
        if (PlayerPrefs.HasKey("starInfoWasShown"))
        {
            if (PlayerPrefs.GetInt("starInfoWasShown") == 0)
            {
                //show icon
                characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                //hide icon
                characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else
        {
            characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled = true;
            PlayerPrefs.SetInt("starInfoWasShown", 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Resets all three stars to grey, then lights each star whose threshold the character's high
    /// score exceeds. The tests are strict, so exactly 2500 earns one star and 2501 earns two.
    /// </summary>
    private void SetCharacterStars(int ID)
    {
        characterStar1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_GREY");
        characterStar2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_GREY");
        characterStar3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_GREY");
        if (gameAndCharacterData.thisCharacterHighScore[ID] > 1000)
        {
            characterStar1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_WHITE");
        }
        if (gameAndCharacterData.thisCharacterHighScore[ID] > 2500)
        {
            characterStar2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_WHITE");
        }
        if (gameAndCharacterData.thisCharacterHighScore[ID] > 5500)
        {
            characterStar3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_WHITE");
        }
    }


    /// <summary>
    /// Health shown is base health plus the character level, one point per level. For example, base
    /// 5 at level 3 shows 8.
    /// </summary>
    private void FillCharacterDescription(int ID)
    {
        int languageID = gameAndCharacterData.languageID;
        int healthNum = gameAndCharacterData.characterREALBaseHealth[ID] + gameAndCharacterData.characterLevels[ID];


        characterDescriptionHealthText.GetComponent<TextMesh>().text = healthNum.ToString();
        characterDescriptionText.GetComponent<TextMesh>().text = translationData.translationsArray[430 + ID, languageID];
    }

    /// <summary>
    /// Shows the price of the next level, read from pricesToUpgradeCharacter at the current level
    /// index, and enables the button only when gold covers it. At maxLevelOfCharacter the price
    /// group is replaced by the max level text.
    /// </summary>
    private void CharacterRedrawUpgradeGroup()
    {
        int characterID = characterIDShownInCharacterMenu;


        // if max level, show "max level" otherwise upgrade
        if (gameAndCharacterData.characterLevels[characterID] < gameAndCharacterData.maxLevelOfCharacter[characterID])
        {


            characterMaxLevelText.SetActive(false);
            characterUpgradeButtonGroup.SetActive(true);

            int characterLevel = gameAndCharacterData.characterLevels[characterID];

            int moneyToUpgrade = gameAndCharacterData.pricesToUpgradeCharacter[characterLevel];
            characterDescriptionUpgradeCostText.GetComponent<TextMesh>().text = moneyToUpgrade.ToString();

            if (moneyToUpgrade <= gameAndCharacterData.totalGoldInPosession)
            {
                characterDescriptionUpgradeButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                characterDescriptionUpgradeButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                characterDescriptionUpgradeButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                characterDescriptionUpgradeButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        else
        {
            characterUpgradeButtonGroup.SetActive(false);
            characterMaxLevelText.SetActive(true);
        }
    }

    /// <summary>
    /// Nine characters with IDs 0 to 8 wrap around: right from 8 goes to 0 and left from 0 goes to
    /// 8. Each step re-enters the character screen to redraw it.
    /// </summary>
    public void CharacterMenuRightButtonClick()
    {
        characterIDShownInCharacterMenu++;
        if (characterIDShownInCharacterMenu > 8)
        {
            characterIDShownInCharacterMenu = 0;
        }

        SwitchScreenToThis(characterScreen);


    }

    public void CharacterMenuLeftButtonClick()
    {
        characterIDShownInCharacterMenu--;
        if (characterIDShownInCharacterMenu < 0)
        {
            characterIDShownInCharacterMenu = 8;
        }

        SwitchScreenToThis(characterScreen);
    }

    /// <summary>
    /// Makes the shown character the one used in battle and on the main menu. For locked characters
    /// the select button's collider is off, so through that button only unlocked IDs arrive here.
    /// </summary>
    public void CharacterScreenSelectButtonClicked()
    {
        gameAndCharacterData.characterSelected = characterIDShownInCharacterMenu;

        SwitchScreenToThis(mainMenuScreen);
    }

    /// <summary>
    /// Checks gold again, pays the price for the current level and raises the level by one.
    /// SceneTransitionFinished is called directly; activeScreen is still the character screen, so
    /// it redraws that screen at once with the new gold, health and price, and the change
    /// animations are triggered after that.
    /// </summary>
    public void CharacterUpgradeButtonClicked()
    {
        int characterID = characterIDShownInCharacterMenu;

        int characterLevel = gameAndCharacterData.characterLevels[characterID];

        int moneyToUpgrade = gameAndCharacterData.pricesToUpgradeCharacter[characterLevel];


        if (moneyToUpgrade <= gameAndCharacterData.totalGoldInPosession)
        {
            // buy the upgrade
            gameAndCharacterData.totalGoldInPosession -= moneyToUpgrade;
            gameAndCharacterData.characterLevels[characterID]++;

            // redraw upgrade panel
            SceneTransitionFinished();

            //activate gold animation and character stats animation
            goldText.GetComponent<Animator>().SetTrigger("Change");
            characterDescriptionHealthText.GetComponent<Animator>().SetTrigger("Change");
            characterDescriptionUpgradeCostText.GetComponent<Animator>().SetTrigger("Change");
        }
        else
        {
            print("ERROR: should not be able to press button if not enough gold");
        }
    }

    /// <summary>
    /// Follows the upgrade flow: pays goldToUnlockCharacters for the shown character, marks it
    /// unlocked and redraws the character screen in place.
    /// </summary>
    public void CharacterUnlockButtonClicked()
    {
        int characterID = characterIDShownInCharacterMenu;

        int goldToUnlock = gameAndCharacterData.goldToUnlockCharacters[characterID];


        if (goldToUnlock <= gameAndCharacterData.totalGoldInPosession)
        {
            // buy the upgrade
            gameAndCharacterData.totalGoldInPosession -= goldToUnlock;
            gameAndCharacterData.thisCharacterUnlocked[characterID] = true;

            // redraw upgrade panel
            SceneTransitionFinished();

            //activate gold animation and character stats animation
            goldText.GetComponent<Animator>().SetTrigger("Change");

        }
        else
        {
            print("ERROR: should not be able to press button if not enough gold");
        }
    }

    public void CharacterScreenSkinButtonClicked()
    {
        SwitchScreenToThis(skinsScreen);
    }





    /// <summary>
    /// Redraws all nine power tiles. Each gets its sprite, a dark background and no frame, then
    /// shows the sprite if unlocked or the lock if not, plus a frame if selected. The counter
    /// reads, for example, [2 / 3 followed by row 511 and a closing bracket.
    /// </summary>
    void ShowSelectedPowersOnPowerScreen()
    {

        int languageID = gameAndCharacterData.languageID;
        for (int i = 0; i < 9; i++)
        {


            powersSpriteArray[i].GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(i);

            // set all to gray
            powersBackgroundArray[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/GRAY_SQUARE_DARK");
            // show all backgrounds:
            powersBackgroundArray[i].SetActive(true);
            // hide all frames
            powersFrameArray[i].SetActive(false);

            // show or hide locked sprites/unlocked sprites
            if (!gameAndCharacterData.thisPowerUnlocked[i])
            {
                powersSpriteArray[i].SetActive(false);
                powersLockArray[i].SetActive(true);
            }
            else
            {
                powersSpriteArray[i].SetActive(true);
                powersLockArray[i].SetActive(false);
            }

            //show select sprites if selected
            if (gameAndCharacterData.thisPowerSelected[i])
            {
                powersBackgroundArray[i].SetActive(true);
                powersFrameArray[i].SetActive(true);
            }

        }


        int numberOfPowersSelected = GetNumberOfSelectedPowers();
        howManyPowersSelectedText.GetComponent<TextMesh>().text = "[" + numberOfPowersSelected + " / 3 " + translationData.translationsArray[511, languageID] + "]";
    }

    /// <summary>
    /// Highlights the active tile by making every background dark and then the active one light. It
    /// fills the name from row 502 + ID and the level, then shows the description group for an
    /// unlocked power or the unlock requirement for a locked one.
    /// </summary>
    void ShowActivePowerAndItsInfo()
    {
        int languageID = gameAndCharacterData.languageID;
        // make all the backgrounds gray
        foreach (GameObject square in powersBackgroundArray)
        {
            square.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/GRAY_SQUARE_DARK");
        }
        // make the active background white
        powersBackgroundArray[activePowerID].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/GRAY_SQUARE_LIGHT");
        // show correct sprite, name and level
        activePowerSprite.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(activePowerID);
        int nameParameter = 502 + activePowerID;
        activePowerNameText.GetComponent<TextMesh>().text = translationData.translationsArray[nameParameter, languageID];
        activePowerLevelText.GetComponent<TextMesh>().text = translationData.translationsArray[415, languageID] + " " + gameAndCharacterData.powersLevels[activePowerID];

        // show special group based on wheter power is selected and unloced:

        if (gameAndCharacterData.thisPowerUnlocked[activePowerID])
        {
            ShowActivePowerDescription();
        }
        else
        {
            ShowActivePowerLockGroup();
        }
    }



    /// <summary>
    /// Counts selections over indices 0 to 19, so thisPowerSelected needs at least 20 entries,
    /// although the screen draws only nine.
    /// </summary>
    private int GetNumberOfSelectedPowers()
    {
        int count = 0;
        for (int i = 0; i < 20; i++)
        {
            if (gameAndCharacterData.thisPowerSelected[i])
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The select button has three states: clickable select when this power is not chosen and fewer
    /// than three are, grey select when three are already chosen, and clickable unselect when this
    /// power is chosen. The effect, the reload time for powers that IsPowerActive reports, and the
    /// price all use the power's current level.
    /// </summary>
    void ShowActivePowerDescription()
    {
        int languageID = gameAndCharacterData.languageID;
        // show the correct buttons
        activePowerDescriptionGroup.SetActive(true);
        activePowerLockGroup.SetActive(false);

        if (!gameAndCharacterData.thisPowerSelected[activePowerID] && GetNumberOfSelectedPowers() < 3)
        {
            powerSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            powerSelectButtonSprite.GetComponent<Collider2D>().enabled = true;
            powerSelectButtonText.GetComponent<TextMesh>().text = translationData.translationsArray[414, languageID];
        }
        else if (!gameAndCharacterData.thisPowerSelected[activePowerID] && GetNumberOfSelectedPowers() >= 3)
        {
            powerSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
            powerSelectButtonSprite.GetComponent<Collider2D>().enabled = false;
            powerSelectButtonText.GetComponent<TextMesh>().text = translationData.translationsArray[414, languageID];
        }
        else if (gameAndCharacterData.thisPowerSelected[activePowerID])
        {
            powerSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            powerSelectButtonSprite.GetComponent<Collider2D>().enabled = true;
            powerSelectButtonText.GetComponent<TextMesh>().text = translationData.translationsArray[416, languageID];
        }

        // fill the array about power information
        int level = gameAndCharacterData.powersLevels[activePowerID];
        //description:

        int effectiveness = powers.GetPowerStrengthByIDAndLevel(activePowerID, level);

        activePowerEffectText.GetComponent<TextMesh>().text = translationData.translationsArray[512, languageID] + ": "
                                                             + effectiveness;
        if (powers.IsPowerActive(activePowerID))
        {
            activePowerReloadText.GetComponent<TextMesh>().text = translationData.translationsArray[513, languageID] + ": "
                                                                 + powers.GetRechargeTimeByIDAndLevel(activePowerID, level);
            activePowerReloadText.SetActive(true);

            textExplainingReload.GetComponent<TextMesh>().text = translationData.translationsArray[540, languageID];
        }
        else
        {
            activePowerReloadText.SetActive(false);
            textExplainingReload.GetComponent<TextMesh>().text = translationData.translationsArray[541, languageID];
        }


        activePowerPriceText.GetComponent<TextMesh>().text = powers.GetPriceToUpgradePowerFromThisLevel(activePowerID, level).ToString();

        // power description:

        int descriptionParameter = 514 + activePowerID;
        // this is to trigger animations on power change
        activePowerDescriptionText.SetActive(false);

        activePowerDescriptionText.GetComponent<TextMesh>().text = translationData.translationsArray[descriptionParameter, languageID];

        activePowerDescriptionText.SetActive(true);
        // upgrade description:
        ShowPowerUpgradeCost();

    }

    /// <summary>
    /// At or above GetMaxLevelByPowerID, the upgrade group is replaced by the max level text. Below
    /// it, the upgrade button is enabled only when gold covers the price; equal gold is enough.
    /// </summary>
    void ShowPowerUpgradeCost()
    {
        if (gameAndCharacterData.powersLevels[activePowerID] >= powers.GetMaxLevelByPowerID(activePowerID))
        {
            powerUpgradeGroup.SetActive(false);
            powerIsMaxLevelText.SetActive(true);
        }
        else
        {
            powerUpgradeGroup.SetActive(true);
            powerIsMaxLevelText.SetActive(false);
            // buy button:
            int level = gameAndCharacterData.powersLevels[activePowerID];

            int moneyToUpgrade = powers.GetPriceToUpgradePowerFromThisLevel(activePowerID, level);

            if (moneyToUpgrade > gameAndCharacterData.totalGoldInPosession)
            {
                activePowerUpgradeButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                activePowerUpgradeButton.GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                activePowerUpgradeButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                activePowerUpgradeButton.GetComponent<Collider2D>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Hides the description and shows the unlock requirement, which joins rows 412 and 413 with
    /// the score and dungeon number from powers. The text is switched off while it is rewritten and
    /// on again after.
    /// </summary>
    void ShowActivePowerLockGroup()
    {
        int languageID = gameAndCharacterData.languageID;
        activePowerDescriptionGroup.SetActive(false);
        activePowerLockGroup.SetActive(true);
        activePowerLockText.SetActive(false);
        activePowerLockText.GetComponent<TextMesh>().text = translationData.translationsArray[412, languageID] + " " +
                                                             powers.GetScoreToUnlockThisPower(activePowerID).ToString() +
                                                             " " + translationData.translationsArray[413, languageID] + " " +
                                                              powers.GetDungeonNumberToUnlockThisPower(activePowerID).ToString();

        activePowerLockText.SetActive(true);
    }

    /// <summary>
    /// Toggles the active power's selection with no limit or unlock check of its own. It relies on
    /// ShowActivePowerDescription disabling the button when three are chosen, and on a locked power
    /// showing the lock group instead of the button. Both parts of the screen are then redrawn.
    /// </summary>
    public void PowersSelectButtonPressed()
    {
        if (gameAndCharacterData.thisPowerSelected[activePowerID])
        {
            gameAndCharacterData.thisPowerSelected[activePowerID] = false;
        }
        else
        {
            gameAndCharacterData.thisPowerSelected[activePowerID] = true;
        }
        ShowSelectedPowersOnPowerScreen();
        ShowActivePowerAndItsInfo();
    }

    /// <summary>
    /// Pays for one power level and redraws the tiles and details in place. The gold text is
    /// written directly because the gold panel is redrawn only on a screen change.
    /// </summary>
    public void PowersUpgradeButtonPressed()
    {
        int level = gameAndCharacterData.powersLevels[activePowerID];

        int moneyToUpgrade = powers.GetPriceToUpgradePowerFromThisLevel(activePowerID, level);

        if (moneyToUpgrade <= gameAndCharacterData.totalGoldInPosession)
        {
            // buy the upgrade
            gameAndCharacterData.totalGoldInPosession -= moneyToUpgrade;
            gameAndCharacterData.powersLevels[activePowerID]++;

            //redraw upgrade panel
            ShowSelectedPowersOnPowerScreen();
            ShowActivePowerAndItsInfo();
            goldText.GetComponent<TextMesh>().text = gameAndCharacterData.totalGoldInPosession.ToString();

            // activate upgrade animations
            goldText.GetComponent<Animator>().SetTrigger("Change");
            activePowerEffectText.GetComponent<Animator>().SetTrigger("Change");
            activePowerReloadText.GetComponent<Animator>().SetTrigger("Change");
            activePowerPriceText.GetComponent<Animator>().SetTrigger("Change");
        }
        else
        {
            print("ERROR: should not be able to press button if not enough gold");
        }
    }

    /// <summary>
    /// Makes a tile the detailed one. The nine click handlers below pass fixed IDs 0 to 8.
    /// </summary>
    public void MakeThisPowerActive(int powerID)
    {
        activePowerID = powerID;
        ShowActivePowerAndItsInfo();
    }

    /// <summary>
    /// Selection toggle that does its own checks: it adds a power only if it is unlocked and fewer
    /// than three are chosen, and it always allows removal. It redraws the tiles but not the detail
    /// panel.
    /// </summary>
    public void PowersSelectThisPower()
    {

        if (!gameAndCharacterData.thisPowerSelected[activePowerID])
        {
            if (GetNumberOfSelectedPowers() < 3
                && gameAndCharacterData.thisPowerUnlocked[activePowerID])
            {
                gameAndCharacterData.thisPowerSelected[activePowerID] = true;
            }
        }
        else
        {
            gameAndCharacterData.thisPowerSelected[activePowerID] = false;
        }

        ShowSelectedPowersOnPowerScreen();
    }

    public void ClickOnPower0InMenu()
    {
        MakeThisPowerActive(0);
    }
    public void ClickOnPower1InMenu()
    {
        MakeThisPowerActive(1);
    }
    public void ClickOnPower2InMenu()
    {
        MakeThisPowerActive(2);
    }
    public void ClickOnPower3InMenu()
    {
        MakeThisPowerActive(3);
    }
    public void ClickOnPower4InMenu()
    {
        MakeThisPowerActive(4);
    }
    public void ClickOnPower5InMenu()
    {
        MakeThisPowerActive(5);
    }
    public void ClickOnPower6InMenu()
    {
        MakeThisPowerActive(6);
    }
    public void ClickOnPower7InMenu()
    {
        MakeThisPowerActive(7);
    }
    public void ClickOnPower8InMenu()
    {
        MakeThisPowerActive(8);
    }

    // show tutorial button:
    void UpdateSelectDungeonScreen()
    {
        // Draws the first dungeon screen: leaderboard icons by platform, the tutorial checkbox,
        // and for indices 0 to 4 either an unlocked row (clickable, light name, high score after
        // row 418) or a locked row (not clickable, grey name, required score). The number after
        // row 413 in a locked row is the loop index i, so the row at index 2 shows 2.
        ShowOrHideLeaderboardIconsDependingOnThePlatform();

        int languageID = gameAndCharacterData.languageID;
        if (gameAndCharacterData.showTutorial)
        {
            dungeonShowTutorailBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
        else
        {
            dungeonShowTutorailBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        // the first 5 dungeons: 
        for (int i = 0; i < 5; i++)
        {
            if (gameAndCharacterData.thisDungeonUnlocked[i])
            {
                dungeonLockObjects[i].SetActive(false);
                dungeonNameTexts[i].GetComponent<Collider2D>().enabled = true;
                dungeonNameTexts[i].GetComponent<TextMesh>().color = new Color(1f, 0.9137255f, 0.6901961f);
                dungeonDescriptionTexts[i].GetComponent<TextMesh>().text = translationData.translationsArray[418, languageID] + " " + gameAndCharacterData.thisDungeonHighScore[i].ToString();

            }
            else
            {
                dungeonLockObjects[i].SetActive(true);
                dungeonNameTexts[i].GetComponent<Collider2D>().enabled = false;
                dungeonNameTexts[i].GetComponent<TextMesh>().color = new Color(0.49019608f, 0.49019608f, 0.49019608f);
                dungeonDescriptionTexts[i].GetComponent<TextMesh>().text = translationData.translationsArray[412, languageID] + " " + gameAndCharacterData.scoreToUnlockDungeons[i].ToString() + " " + translationData.translationsArray[413, languageID] + " " + i.ToString();

            }

        }
    }

    /// <summary>
    /// The leaderboard shortcuts for dungeons 3, 4 and 5 appear only on Android.
    /// </summary>
    private void ShowOrHideLeaderboardIconsDependingOnThePlatform()
    {
        if (currentPlatformIsAndroid)
        {
            leaderboardForDungeon3Sign.SetActive(true);
            leaderboardForDungeon4Sign.SetActive(true);
            leaderboardForDungeon5Sign.SetActive(true);
        }
        else
        {
            leaderboardForDungeon3Sign.SetActive(false);
            leaderboardForDungeon4Sign.SetActive(false);
            leaderboardForDungeon5Sign.SetActive(false);
        }
    }

    /// <summary>
    /// Flips the showTutorial flag and repaints its box at once, without a screen change.
    /// </summary>
    public void DungeonTutorialBoxClicked()
    {
        if (gameAndCharacterData.showTutorial)
        {
            gameAndCharacterData.showTutorial = false;
            dungeonShowTutorailBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            gameAndCharacterData.showTutorial = true;
            dungeonShowTutorailBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
    }

    public void DungeonClickOnBackButton()
    {
        SwitchScreenToThis(mainMenuScreen);
    }
    /// <summary>
    /// Each dungeon button sets currentGameLevel before switching, because entering battle reads it
    /// for the high score index and for StartOrRestart.
    /// </summary>
    public void DungeonClickOnDungeon1()
    {
        currentGameLevel = 1;
        SwitchScreenToThis(battleScreen);
    }
    public void DungeonClickOnDungeon2()
    {
        currentGameLevel = 2;
        SwitchScreenToThis(battleScreen);
    }
    public void DungeonClickOnDungeon3()
    {
        currentGameLevel = 3;
        SwitchScreenToThis(battleScreen);
    }
    /// <summary>
    /// The leaderboard buttons set the same level numbers, which InstantiateLeaderboardScreen uses
    /// for the title and the query.
    /// </summary>
    public void Dungeon3LeaderboardButton()
    {
        currentGameLevel = 3;
        SwitchScreenToThis(leaderboardScreen);
    }
    public void DungeonClickOnDungeon4()
    {
        currentGameLevel = 4;
        SwitchScreenToThis(battleScreen);
    }
    public void Dungeon4LeaderboardButton()
    {
        currentGameLevel = 4;
        SwitchScreenToThis(leaderboardScreen);
    }
    public void DungeonClickOnDungeon5()
    {
        currentGameLevel = 5;
        SwitchScreenToThis(battleScreen);
    }
    public void Dungeon5LeaderboardButton()
    {
        currentGameLevel = 5;
        SwitchScreenToThis(leaderboardScreen);
    }
    public void DungeonScreenNextScreenPressed()
    {
        SwitchScreenToThis(selectDungeonScreen2);
    }

    /// <summary>
    /// The second dungeon screen holds a single dungeon, saved at index 5 and played as level 6.
    /// When it is locked, it shows row 913 instead of a score requirement.
    /// </summary>
    void UpdateSelectDungeonScreen2()
    {
        ShowOrHideLeaderboardIconsDependingOnThePlatform2();

        int languageID = gameAndCharacterData.languageID;

            if (gameAndCharacterData.thisDungeonUnlocked[5])
            {
                dungeonLockObjects2[0].SetActive(false);
                dungeonNameTexts2[0].GetComponent<Collider2D>().enabled = true;
                dungeonNameTexts2[0].GetComponent<TextMesh>().color = new Color(1f, 0.9137255f, 0.6901961f);
                dungeonDescriptionTexts2[0].GetComponent<TextMesh>().text = translationData.translationsArray[418, languageID] + " " + gameAndCharacterData.thisDungeonHighScore[5].ToString();

            }
            else
            {
                dungeonLockObjects2[0].SetActive(true);
                dungeonLockObjects2[0].SetActive(true);
                dungeonNameTexts2[0].GetComponent<Collider2D>().enabled = false;
                dungeonNameTexts2[0].GetComponent<TextMesh>().color = new Color(0.49019608f, 0.49019608f, 0.49019608f);
                dungeonDescriptionTexts2[0].GetComponent<TextMesh>().text = translationData.translationsArray[913, languageID];
            }

        
    }

    /// <summary>
    /// The leaderboard shortcut for the second screen's dungeon appears only on Android.
    /// </summary>
    private void ShowOrHideLeaderboardIconsDependingOnThePlatform2()
    {
        if (currentPlatformIsAndroid)
        {
            leaderboardForDungeon44Sign.SetActive(true);
        }
        else
        {
            leaderboardForDungeon44Sign.SetActive(false);
        }
    }

    /// <summary>
    /// The second screen's dungeon is game level 6, saved under index 5.
    /// </summary>
    public void DungeonClickOnDungeon44()
    {
        currentGameLevel = 6;
        SwitchScreenToThis(battleScreen);
    } 
    public void Dungeon44LeaderboardButton()
    {
        currentGameLevel = 6;
        SwitchScreenToThis(leaderboardScreen);
    }
    public void DungeonScreen2PreviousScreenPressed()
    {
        SwitchScreenToThis(selectDungeonScreen);
    }

    
    /// <summary>
    /// Reports the visit and draws the progress. SceneTransitionFinished calls
    /// ShowAchievementsProgress directly.
    /// </summary>
    void ShowAchievementsScreen()
    {
        Analytics.CustomEvent("EnteringTrophiesMenu");
        ShowAchievementsProgress();
    }


    /// <summary>
    /// Counts unlocked achievements among indices 0 to 8.
    /// </summary>
    public int GetAchievementsCount()
    {
        int count = 0;
        for (int i = 0; i < 9; i++)
        {
            if (gameAndCharacterData.achievementUnlocked[i])
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Shows an n / 9 counter and, for each achievement, a ticked box when unlocked or an empty box
    /// when not. An unfinished achievement with target 0 shows no progress text; the others show
    /// progress/target, for example 3/10.
    /// </summary>
    void ShowAchievementsProgress()
    {
        achievementsCounterText.GetComponent<TextMesh>().text = GetAchievementsCount().ToString() + " / " + 9.ToString();

        for (int i = 0; i < 9; i++)
        {
            if (gameAndCharacterData.achievementUnlocked[i])
            {
                //when unlocked, hide text above hte |---| bar and show completed box
                achievementsTexts[i].GetComponent<MeshRenderer>().enabled = false;
             

                achievementsBoxes[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");

            }
            else
            {
                // if not unlocked show the normal box (empty)
                achievementsBoxes[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");

                if (gameAndCharacterData.achievementTargetValue[i] == 0)
                {
                    // this is ahack for upcoming achievments to show a "??" 
                    achievementsTexts[i].GetComponent<MeshRenderer>().enabled = false;

                }
                else
                {
                    // if not unlocked and it's not an upcoming achievment, show the |---| line and the "x/y" text
                    achievementsTexts[i].GetComponent<MeshRenderer>().enabled = true;
                    achievementsTexts[i].GetComponent<TextMesh>().text = gameAndCharacterData.achievementProgress[i].ToString() + "/" + gameAndCharacterData.achievementTargetValue[i].ToString();
                }
            }
        }
    }



    /// <summary>
    /// Runs when a run ends. A run whose gold is at most the high score captured at battle start
    /// shows row 114 with the stored high score; a higher run shows row 115 in another color. Both
    /// game over layouts get the same texts, and then analytics and the panels follow.
    /// </summary>
    public void GameOverShowGameOverPanel()
    {
        int languageID = gameAndCharacterData.languageID;

        if (levelControl.goldRecievedOnThisLevel <= previoushighScoreAtThisLevel)
        {
            gameOverPreviousHighScoreText1.GetComponent<TextMesh>().color = new Color(0.7647059f, 0.62352943f, 0.7372549f);

            gameOverPreviousHighScoreText2.GetComponent<TextMesh>().color = new Color(0.7647059f, 0.62352943f, 0.7372549f);

            gameOverPreviousHighScoreText1.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[114, languageID] + " " + gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1];

            gameOverPreviousHighScoreText2.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[114, languageID] + " " + gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1];
        }
        else
        {
            gameOverPreviousHighScoreText1.GetComponent<TextMesh>().color = new Color(0.44313726f, 0.7647059f, 0.34117648f);
            gameOverPreviousHighScoreText2.GetComponent<TextMesh>().color = new Color(0.44313726f, 0.7647059f, 0.34117648f);
            gameOverPreviousHighScoreText1.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[115, languageID];
            gameOverPreviousHighScoreText2.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[115, languageID];
        }

        SendGameOverDataToAnalytics(currentGameLevel, levelControl.goldRecievedOnThisLevel, gameAndCharacterData.characterSelected);
        gameOverScoreText.GetComponent<TextMesh>().text = levelControl.goldRecievedOnThisLevel.ToString();
        gameOverWithScoreScoreText.GetComponent<TextMesh>().text = levelControl.goldRecievedOnThisLevel.ToString();

        ShowGameOverAndAdsPanel();

    }



    /// <summary>
    /// Decides the layout and the ads offer. The offer appears when lifetime gold exceeds 850, a
    /// rewarded ad is ready on a supported device outside the editor, and data2 is not 1. Levels 1
    /// and 2, and every level off Android, use the plain game over panel; levels 3 to 6 on Android
    /// use the panel with the leaderboard.
    /// </summary>
    void ShowGameOverAndAdsPanel()
    {

        Analytics.CustomEvent("GameOver");

        int goldRewardForAds = GetGoldRewardForAdsAmount();

        // Strictly above 850, so a player with exactly 850 lifetime gold gets no offer.
        bool playerHasMoreThanThreshold = (levelControl.menuManager.gameAndCharacterData.totalGoldEarned > 850);
        if (playerHasMoreThanThreshold)
        {
            print("condition1 met");
            Analytics.CustomEvent("GameOverCondition1Met");
        }
        bool adIsReady = false;
        if (Advertisement.isSupported && !Application.isEditor)
        {
            // Readiness is checked only on supported devices outside the editor; elsewhere the ad
            // counts as not ready and no offer is made.
            adIsReady = Advertisement.IsReady("rewardedVideo");
        }
        if (adIsReady)
        {
            print("condition2 met");
            Analytics.CustomEvent("GameOverCondition2Met");
        }
        // data2 == 1 is the same value that marks store option 0 as owned in ShowStoreScreen and
        // switches GetGoldRewardForAdsAmount to its other formula.
        bool thisGameObjectWasClickedAlready = (gameAndCharacterData.data2 == 1);


        bool shouldShowAd = playerHasMoreThanThreshold && adIsReady && !thisGameObjectWasClickedAlready;

        print("shouldShowAd = " + shouldShowAd);
        // The ads panel is reset to its offer state and hidden before a layout decides whether to
        // show it, so the state from the previous game over does not carry over.
        adsPanel.SetActive(false);
        adsGoldGroup.SetActive(true);
        adsOfferGroup.SetActive(true);
        adsThankYouGroup.SetActive(false);
        adsErrorGroup.SetActive(false);
        adsGoldText.GetComponentInChildren<TextMesh>().text = goldRewardForAds.ToString();
        // if portrait
        if (currentGameLevel < 3 ||
            !currentPlatformIsAndroid)
        {
            gameOverPanel.SetActive(true);
            if (shouldShowAd)
            {


                // With the offer, the game over panel moves up and the ads panel sits below it;
                // without the offer, the panel returns to the center.
                gameOverPanel.GetComponent<Transform>().position = new Vector3(0f, 0.85f, 0f);
                adsPanel.GetComponent<Transform>().position = new Vector3(0f, -1.02f, 0f);
                adsPanel.SetActive(true);
                Analytics.CustomEvent("GameOverAdsPanelShown");
            }
            else
            {
                gameOverPanel.GetComponent<Transform>().position = new Vector3(0f, 0f, 0f);
                adsPanel.SetActive(false);

                // "clicking the ad" was clicked already before!
                if (thisGameObjectWasClickedAlready)
                {
                    adsPanel.SetActive(true);
                    gameOverPanel.GetComponent<Transform>().position = new Vector3(0f, 0.85f, 0f);
                    adsPanel.GetComponent<Transform>().position = new Vector3(0f, -1.02f, 0f);

                    // When data2 is 1, the ads panel appears anyway and the reward is paid here at
                    // once, with no ad shown.
                    ActivateAdsReward();
                }
            }
        }
        else
        {
            // The leaderboard layout also starts the score upload or shows the log-in prompt.
            gameOverWithScorePanel.SetActive(true);
            GameOverShowRightSignInPanelOnStart();
            if (shouldShowAd)
            {


                gameOverWithScorePanel.GetComponent<Transform>().position = new Vector3(0f, 0.73f, 0f);
                adsPanel.GetComponent<Transform>().position = new Vector3(0f, -1.8f, 0f);
                adsPanel.SetActive(true);
                Analytics.CustomEvent("GameOverAdsPanelShown");
            }
            else
            {
                gameOverWithScorePanel.GetComponent<Transform>().position = new Vector3(0f, 0f, 0f);
                adsPanel.SetActive(false);

                // "clicking the ad" was clicked already before!
                if (thisGameObjectWasClickedAlready)
                {
                    adsPanel.SetActive(true);
                    gameOverWithScorePanel.GetComponent<Transform>().position = new Vector3(0f, 0.73f, 0f);
                    adsPanel.GetComponent<Transform>().position = new Vector3(0f, -1.8f, 0f);

                    ActivateAdsReward();
                }
            }
        }







    }


    /// <summary>
    /// Both the amount shown in the offer and the amount paid come from here. For example, with
    /// data2 at 0, 437 gold gives 400 and 120 gives the floor of 200; with any other data2 value,
    /// 437 gives 440 and 0 gives 10.
    /// </summary>
    private int GetGoldRewardForAdsAmount()
    {
        if (gameAndCharacterData.data2 == 0)
        {
            // the reward is the gold amount rounded down to 50, but not lower than 200
            return Mathf.Max(levelControl.goldRecievedOnThisLevel - (levelControl.goldRecievedOnThisLevel % 50), 200);

        }
        else
        {
            // the reward is the gold amount rounded down to 10, plus 10
            return levelControl.goldRecievedOnThisLevel - (levelControl.goldRecievedOnThisLevel % 10) + 10;
        }
    }

    /// <summary>
    /// Shows the error group when ads are unsupported or running in the editor. A ready ad is shown
    /// with HandleShowResult as its callback; an ad that is not ready leaves the panel unchanged.
    /// </summary>
    public void adsButtonShowClicked()
    {
        Analytics.CustomEvent("GameOverWatchButtonClicked");

        if (!Advertisement.isSupported || Application.isEditor)
        {
            ShowAdsErrorMessage();
            return;
        }

        if (Advertisement.IsReady("rewardedVideo"))
        {
            print("tying to show ads...");
            ShowOptions shownOptions = new ShowOptions();
            shownOptions.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", shownOptions);
        }
        else
        {
            print("ads not ready");
        }
    }

    /// <summary>
    /// A finished ad and a skipped ad both pay the reward; only a failed ad shows the error group.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                print("The ad was successfully shown");
                ActivateAdsReward();
                Analytics.CustomEvent("GameOverAdWasShown");
                break;
            case ShowResult.Skipped:
                print("The ad was skipped before reaching the end");
                Analytics.CustomEvent("GameOverAdWasSkipped");
                ActivateAdsReward();
                break;
            case ShowResult.Failed:
                print("The ad failed to be shown");
                ShowAdsErrorMessage();
                break;
        }
    }


    /// <summary>
    /// Adds the reward to both gold in possession and lifetime gold, then switches the panel to its
    /// thank-you state.
    /// </summary>
    void ActivateAdsReward()
    {
        int goldReward = GetGoldRewardForAdsAmount();


        levelControl.menuManager.gameAndCharacterData.totalGoldInPosession += goldReward;
        levelControl.menuManager.gameAndCharacterData.totalGoldEarned += goldReward;

        adsGoldGroup.SetActive(true);
        adsOfferGroup.SetActive(false);
        adsThankYouGroup.SetActive(true);
        adsErrorGroup.SetActive(false);
    }

    /// <summary>
    /// Leaves only the error group visible in the ads panel.
    /// </summary>
    void ShowAdsErrorMessage()
    {
        Analytics.CustomEvent("GameOverAdWasNotShownBecauseOfError");
        adsGoldGroup.SetActive(false);
        adsOfferGroup.SetActive(false);
        adsThankYouGroup.SetActive(false);
        adsErrorGroup.SetActive(true);

    }






    /// <summary>
    /// Sends a character event for runs over 5000 gold, then one score event per dungeon for levels
    /// 1 to 4; levels 5 and 6 send no dungeon event.
    /// </summary>
    void SendGameOverDataToAnalytics(int level, int score, int selectedCharacterID)
    {
        if(score > 5000)
        {
            Analytics.CustomEvent("UsedCharacterIfTheScoreMoreThan5000", new Dictionary<string, object> {
        { "characterID", selectedCharacterID } });
        }
        
        switch (level)
        {
            case 1:
                Analytics.CustomEvent("gameOverDungeon1", new Dictionary<string, object> {
        { "score", score } });
                print("custom event 1 triggered");
                break;
            case 2:
                Analytics.CustomEvent("gameOverDungeon2", new Dictionary<string, object> {
        { "score", score } });
                break;
            case 3:
                Analytics.CustomEvent("gameOverDungeon3", new Dictionary<string, object> {
        { "score", score } });
                break;
            case 4:
                Analytics.CustomEvent("gameOverDungeon4", new Dictionary<string, object> {
        { "score", score } });
                break;
        }








    }

    /// <summary>
    /// The text is written into the loaded prefab before Instantiate, so the new copy carries it.
    /// Each unlock kind uses its own row: 110 for characters, 112 for powers and 111 for dungeons.
    /// </summary>
    public void UnlockShowCharacterUnlockedPanel()
    {
        int languageID = gameAndCharacterData.languageID;

        GameObject unlockedObject = (GameObject)Resources.Load("Prefabs/AchievementsAndUnlocks/BasicUnlockedPrefab");
        unlockedObject.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[110, languageID];
        Instantiate(unlockedObject);

    }
    public void UnlockShowPowerUnlockedPanel()
    {
        int languageID = gameAndCharacterData.languageID;

        GameObject unlockedObject = (GameObject)Resources.Load("Prefabs/AchievementsAndUnlocks/BasicUnlockedPrefab");
        unlockedObject.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[112, languageID];
        Instantiate(unlockedObject);
    }

    public void UnlockShowDungeonUnlockedPanel()
    {
        int languageID = gameAndCharacterData.languageID;

        GameObject unlockedObject = (GameObject)Resources.Load("Prefabs/AchievementsAndUnlocks/BasicUnlockedPrefab");
        unlockedObject.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[111, languageID];
        Instantiate(unlockedObject);
    }

    public void UnlockCloseUnlockPanel()
    {
        gameOverPanel.SetActive(false);
        gameOverWithScorePanel.SetActive(false);
    }






    /// <summary>
    /// Restarts without a screen change. It closes the result panels, clears the cards, captures
    /// the high score again for the next comparison, and restarts levelControl.currentLevel. The
    /// finished run's gold is read before StartOrRestart and passed to the rate prompt check.
    /// </summary>
    public void GameOverRestartLevel()
    {
        int goldEarnedInThePreviousLevel = levelControl.goldRecievedOnThisLevel;

        gameOverPanel.SetActive(false);
        gameOverWithScorePanel.SetActive(false);
        adsPanel.SetActive(false);
        levelControl.graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        previoushighScoreAtThisLevel = gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1];
        levelControl.StartOrRestart(levelControl.currentLevel);
        ShowRateGameIfConditionsAreMet(goldEarnedInThePreviousLevel);
    }

    /// <summary>
    /// Clears the cards, then switches; the transition's redraw hides every panel.
    /// </summary>
    public void GameOverQuitToMenu()
    {
        levelControl.graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        SwitchScreenToThis(mainMenuScreen);
    }


    /// <summary>
    /// When signed out, this shows the log-in panel. When signed in, it shows the sending panel and
    /// uploads the run's gold for currentGameLevel; the result arrives through
    /// GameOverLeaderboardDataResievedSuccessfuly or ShowHiddenAccountPanel.
    /// </summary>
    void GameOverShowRightSignInPanelOnStart()
    {

        if (!playGame.isPlayerSignedIn)
        {
            LogInPanel.SetActive(true);
            SendingScorePanel.SetActive(false);
            LeaderboardPanel.SetActive(false);
        }
        else
        {
            LogInPanel.SetActive(false);
            SendingScorePanel.SetActive(true);
            LeaderboardPanel.SetActive(false);
            //send the data to the leaderboard

            playGame.GameOverSendDataToLeaderboardAndGetResults(levelControl.goldRecievedOnThisLevel, currentGameLevel);


        }
    }

    /// <summary>
    /// Handler for playGame.loginSucessfull. If the player signs in while the game over leaderboard
    /// panel is open, the upload starts at once.
    /// </summary>
    void GameOverPlayerSignedIn()
    {
        if (gameOverWithScorePanel.activeSelf)
        {
            LogInPanel.SetActive(false);
            SendingScorePanel.SetActive(true);
            LeaderboardPanel.SetActive(false);
            playGame.GameOverSendDataToLeaderboardAndGetResults(levelControl.goldRecievedOnThisLevel, currentGameLevel);
        }
    }
    /// <summary>
    /// Fills up to five rows from the downloaded scores, blanks the rest, and highlights the row
    /// whose userID matches the player's own score. Names come from playGame.gameOverNames at the
    /// same index, which must hold an entry for every filled row.
    /// </summary>
    void GameOverLeaderboardDataResievedSuccessfuly()
    {
        print("recieved leadrboard data");
        int languageID = gameAndCharacterData.languageID;
        gameOverLeaderboardDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[900 + currentGameLevel, languageID];


        LogInPanel.SetActive(false);
        SendingScorePanel.SetActive(false);
        LeaderboardPanel.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            if (i < playGame.gameOverLeaderboardData.Scores.Length)
            {
                gameOverRankings[i].GetComponent<TextMesh>().text = "#" + playGame.gameOverLeaderboardData.Scores[i].rank.ToString();
                gameOverNames[i].GetComponent<TextMesh>().text = playGame.gameOverNames[i].ToString();
                gameOverScores[i].GetComponent<TextMesh>().text = playGame.gameOverLeaderboardData.Scores[i].value.ToString();
                if(playGame.gameOverLeaderboardData.Scores[i].userID == playGame.gameOverLeaderboardData.PlayerScore.userID)
                {
                    gameOverRankings[i].GetComponent<TextMesh>().color = new Color(0.8039216f, 0.8039216f, 0.8039216f);
                    gameOverNames[i].GetComponent<TextMesh>().color = new Color(0.9137255f, 0.84313726f, 0.57254905f);
                    gameOverScores[i].GetComponent<TextMesh>().color = new Color(1f, 0.57254905f, 0.9137255f);
                }
                else
                {
                    gameOverRankings[i].GetComponent<TextMesh>().color = new Color(0.54901963f, 0.54901963f, 0.54901963f);
                    gameOverNames[i].GetComponent<TextMesh>().color = new Color(0.7647059f, 0.7411765f, 0.65882355f);
                    gameOverScores[i].GetComponent<TextMesh>().color = new Color(0.70980394f, 0.63529414f, 0.7647059f);
                }
            }
            else
            {
                gameOverRankings[i].GetComponent<TextMesh>().text = string.Empty;
                gameOverNames[i].GetComponent<TextMesh>().text = string.Empty;
                gameOverScores[i].GetComponent<TextMesh>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Handler for the hidden-account failure. It replaces the waiting panel with the hidden
    /// account notice.
    /// </summary>
    public void ShowHiddenAccountPanel()
    {
        LogInPanel.SetActive(false);
        SendingScorePanel.SetActive(false);
        hiddenAccountPanel.SetActive(true);
        LeaderboardPanel.SetActive(false);


    }

    /// <summary>
    /// Opens the store page of the Play Games app.
    /// </summary>
    public void GameOverOpenPlayGamesApp()
    {
        Application.OpenURL("market://details?id=com.google.android.play.games");

    }






    /// <summary>
    /// Titles the screen with row 900 + currentGameLevel and marks the period button. When signed
    /// out, it asks the player to sign in; when signed in, it shows the loading panel and requests
    /// scores for that level and period, and the result arrives through
    /// LeaderboardDataResievedSuccessfuly.
    /// </summary>
    void InstantiateLeaderboardScreen()
    {
        int languageID = gameAndCharacterData.languageID;
        leaderboardDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[900 + currentGameLevel, languageID];
        LeaderboardSHowActivePeriodButton();

        if (!playGame.isPlayerSignedIn)
        {
            leaderboardLoginPanel.SetActive(true);
            leaderboardLoadingPanel.SetActive(false);
        }
        else
        {
            leaderboardLoginPanel.SetActive(false);
            leaderboardLoadingPanel.SetActive(true);
            //send query to get data
            playGame.GetLeaderboardScores(currentGameLevel, leaderboardZeroForDayANd1ForWeek);
        }

    }
    /// <summary>
    /// Only the chosen period's button sprite is drawn: daily for 0, weekly for any other value.
    /// </summary>
    void LeaderboardSHowActivePeriodButton()
    {
        if (leaderboardZeroForDayANd1ForWeek == 0)
        {
            leaderboardDailyButton.GetComponent<SpriteRenderer>().enabled = true;
            leaderboardWeeklyButton.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            leaderboardDailyButton.GetComponent<SpriteRenderer>().enabled = false;
            leaderboardWeeklyButton.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    /// <summary>
    /// Handler for playGame.loginSucessfull. When the leaderboard screen is open, it moves from the
    /// log-in prompt to loading and sends the query.
    /// </summary>
    void LeaderboardLoggedIn()
    {
        print("leaderboard logged in");
        if (leaderboardScreen.activeSelf)
        {
            leaderboardLoginPanel.SetActive(false);
            leaderboardLoadingPanel.SetActive(true);

            //send query to get data
            playGame.GetLeaderboardScores(currentGameLevel, leaderboardZeroForDayANd1ForWeek);
        }
    }
    
    /// <summary>
    /// Hides both waiting panels, empties all fifteen rows and refills them, so rows without data
    /// stay empty.
    /// </summary>
    void LeaderboardDataResievedSuccessfuly()
    {
        leaderboardLoginPanel.SetActive(false);
        leaderboardLoadingPanel.SetActive(false);

        // make all of the values in the table empty
        SetAllDataEntriesAsNull();

        // show top dataz
        FillTopData();
    }

    /// <summary>
    /// Empties the text of rows 0 to 14 and hides the dot separator.
    /// </summary>
    void SetAllDataEntriesAsNull()
    {
        leaderboardDotSeparator.SetActive(false);

        for (int i = 0; i < 15; i++)
        {
            gameOverRankings15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverNames15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverScores15[i].GetComponent<TextMesh>().text = string.Empty;
        }
    }


    // here we fill the table with top 15
    void FillTopData()
    {
      
            // Fills rows in order, up to the number of scores and at most fifteen, with rank, name
            // and value, and highlights the player's own row by userID. Rows beyond the data keep
            // the empty text set just before. With no data object, nothing is filled and a message
            // is printed.
            if (playGame.leaderboardTop15Data != null)
            {
                for (int i = 0; i < 15; i++)
                {
                    if (i < playGame.leaderboardTop15Data.Scores.Length)
                    {
                        gameOverRankings15[i].GetComponent<TextMesh>().text = "#" + playGame.leaderboardTop15Data.Scores[i].rank.ToString();
                        gameOverNames15[i].GetComponent<TextMesh>().text = playGame.leaderboardTopNames[i].ToString();
                        gameOverScores15[i].GetComponent<TextMesh>().text = playGame.leaderboardTop15Data.Scores[i].value.ToString();
                        if (playGame.leaderboardTop15Data.Scores[i].userID == playGame.leaderboardTop15Data.PlayerScore.userID)
                        {
                            gameOverRankings15[i].GetComponent<TextMesh>().color = new Color(0.8039216f, 0.8039216f, 0.8039216f);
                            gameOverNames15[i].GetComponent<TextMesh>().color = new Color(0.9137255f, 0.84313726f, 0.57254905f);
                            gameOverScores15[i].GetComponent<TextMesh>().color = new Color(1f, 0.57254905f, 0.9137255f);
                        }
                        else
                        {
                            gameOverRankings15[i].GetComponent<TextMesh>().color = new Color(0.54901963f, 0.54901963f, 0.54901963f);
                            gameOverNames15[i].GetComponent<TextMesh>().color = new Color(0.7647059f, 0.7411765f, 0.65882355f);
                            gameOverScores15[i].GetComponent<TextMesh>().color = new Color(0.70980394f, 0.63529414f, 0.7647059f);
                        }
                    }


                }

            }
            else
            {
                print("leaderboard top 10 data is null");
            }
        
            

        
    }

    // here we fill the table with centered values:
    void FillCenteredDataWithBlankValues()
    {
        // Blanks rows 10 to 14 and hides the separator, leaving rows 0 to 9 as they are.
        leaderboardDotSeparator.SetActive(false);
        //if player is in the top 10, no need for that, and set the centered data blank
        // fill centered data (not topper) with empty spaces
        for (int i = 10; i < 15; i++)
        {
            gameOverRankings15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverNames15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverScores15[i].GetComponent<TextMesh>().text = string.Empty;
        }
    }




    /// <summary>
    /// The period buttons store the period and re-enter the leaderboard screen, which sends a new
    /// query.
    /// </summary>
    public void LeaderboardDailyButtonPressed()
    {
        leaderboardZeroForDayANd1ForWeek = 0;
        SwitchScreenToThis(leaderboardScreen);
    }
    public void LeaderboardWeeklyButtonPressed()
    {
        leaderboardZeroForDayANd1ForWeek = 1;
        SwitchScreenToThis(leaderboardScreen);
    }
    /// <summary>
    /// Back always returns to the first dungeon screen, even after the leaderboard of the second
    /// screen's dungeon.
    /// </summary>
    public void LeaderboardScreenBackButton()
    {
        SwitchScreenToThis(selectDungeonScreen);
    }


    /// <summary>
    /// Shows the rate prompt at most once. It needs the stored flag unset, lifetime gold above
    /// 7000, more than 450 gold in the finished run, a working connection and any dungeon after the
    /// first. The flag is set to 1 before the panel opens, and a missing flag is created as 0.
    /// </summary>
    void ShowRateGameIfConditionsAreMet(int goldEarned)
    {
        bool RateMyAppWasShown = true;
        if (PlayerPrefs.HasKey("rateMyAppWasShownBoolPref"))
        {
            if (PlayerPrefs.GetInt("rateMyAppWasShownBoolPref") == 1)
            {
                RateMyAppWasShown = true;
            }
            else
            {
                RateMyAppWasShown = false;
            }
        }
        else
        {
            RateMyAppWasShown = false;
            PlayerPrefs.SetInt("rateMyAppWasShownBoolPref", 0);
            PlayerPrefs.Save();
        }

        if (!RateMyAppWasShown &&
            gameAndCharacterData.totalGoldEarned > 7000 &&
            goldEarned > 450 &&
            TestForInternet.IsInternetReachable() &&
            // not the first dungeon!
            currentGameLevel > 1)
        {
            Analytics.CustomEvent("PleaseRateWindowShown");
            PlayerPrefs.SetInt("rateMyAppWasShownBoolPref", 1);
            PlayerPrefs.Save();
            rateTheGamePanel.SetActive(true);
        }
    }
    public void RatePanelNoButton()
    {
        Analytics.CustomEvent("PleaseRateNoClick");
        rateTheGamePanel.SetActive(false);
    }

    /// <summary>
    /// Opens the store page only on Android, then closes the panel on every platform.
    /// </summary>
    public void RatePanelYesButton()
    {
        Analytics.CustomEvent("PleaseRateYesClick");
        if (currentPlatformIsAndroid)
        {
            Application.OpenURL("market://details?id=com.Thefenbebex.DungeonCards");
        }
        rateTheGamePanel.SetActive(false);

    }

    /// <summary>
    /// Opens a store page for the linked game: the Android store on Android and the iOS app store
    /// elsewhere.
    /// </summary>
    public void creditsOpenLookYourLoor()
    {
        Analytics.CustomEvent("ClickedLyLLink");
        if (currentPlatformIsAndroid)
        {
            Application.OpenURL("market://details?id=com.example.hamster");
        }
        else
        {
            Application.OpenURL("itms-apps:itunes.apple.com/app/look-your-loot/id1339205191");

        }
    }

    /// <summary>
    /// Each credits handler opens its fixed link through the system's handler for that link type.
    /// </summary>
    public void creditsOpenTileSet()
    {
        Application.OpenURL("https://tileset-artist.example/16x16-dungeon-tileset");
    }
    public void creditsSoundsPack()
    {
        Application.OpenURL("https://opengameart.org/content/rpg-sound-pack");
    }

    public void creditsZapslatCom()
    {
        Application.OpenURL("https://www.zapsplat.com");
    }
    public void creditsMusic()
    {
        Application.OpenURL("https://soundcloud.com/example-composer");
    }
    /// <summary>
    /// Opens a mail draft through a mailto link.
    /// </summary>
    public void creditsEmail()
    {
        string email = "contact@studio.example";
        Application.OpenURL("mailto:" + email);
    }
    /// <summary>
    /// Opens the store page only on Android; elsewhere the tap is only counted in analytics.
    /// </summary>
    public void creditsRateTheApp()
    {
        Analytics.CustomEvent("ClickedRateGame");
        if (currentPlatformIsAndroid)
        {
            Application.OpenURL("market://details?id=com.Thefenbebex.DungeonCards");
        }
    }

    public void creditsRedditLinkClicked()
    {
        Analytics.CustomEvent("ClickedRateGame");
        Application.OpenURL("https://www.reddit.com/r/DungeonCards/");
    }

    /// <summary>
    /// Uses the card subtype's name to find the name row, the name plus _DESCRIPTION to find the
    /// description row, and the same name for the sprite under Textures/CARDS. The description
    /// object is turned off and on after its text is set, the same step the powers screen uses to
    /// restart its animation.
    /// </summary>
    public void ShowCardInfo(CARDS.CardSubType sybType)
    {
        Analytics.CustomEvent("Seing card info on a long-press");
        
        int languageID = gameAndCharacterData.languageID;
        string cardName = sybType.ToString();
        string cardDescriptionName = cardName + "_DESCRIPTION";
        int nameParameter = translationData.GetIDBasedOnThisName(cardName);
        int descriptionParameter = translationData.GetIDBasedOnThisName(cardDescriptionName);


        cardInfoPanelSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/CARDS/" + cardName);
        cardInfoPanelNameText.GetComponent<TextMesh>().text = translationData.translationsArray[nameParameter, languageID];
        cardInfoPanelDescriptionText.GetComponent<TextMesh>().text = translationData.translationsArray[descriptionParameter, languageID];
        cardInfoPanelDescriptionText.SetActive(false);
        cardInfoPanelDescriptionText.SetActive(true);

        cardInfoPanel.SetActive(true);


    }

    public void cardInfoPanelClose()
    {
        cardInfoPanel.SetActive(false);
    }




    // STORE METHODS
    public void ShowStoreScreen()
    {
        // Draws seven store options. Option 0 shows as owned when data2 is 1, options 1 to 5 when
        // their character is unlocked, and option 6 when dungeon index 5 is unlocked. An owned
        // option greys its text, hides its buy button and shows its success sprite.
        int languageID = gameAndCharacterData.languageID;


        storeTexts[0].GetComponent<TextMesh>().text = translationData.translationsArray[151, languageID];
        if (gameAndCharacterData.data2 == 1)
        {
            print("constant gold bonus is activated");
            storeTexts[0].GetComponent<TextMesh>().color = new Color(0.6509804f, 0.6509804f, 0.6509804f);
            storeBuyButtons[0].SetActive(false);
            storeSuccessSprites[0].SetActive(true);
        }

        else
        {
            storeTexts[0].GetComponent<TextMesh>().color = new Color(0.85882354f, 0.85882354f, 0.85882354f);
            storeBuyButtons[0].SetActive(true);
            storeSuccessSprites[0].SetActive(false);
        }



        // Each option's text is row 420 followed by the character name from row 401 + character
        // ID, as on the character screen.
        for (int i = 1; i < 6; i++)
        {
            int characterID = GetCharacterIDFromTheNumberOfBuyingOption(i);
            storeTexts[i].GetComponent<TextMesh>().text = translationData.translationsArray[420, languageID] + " "
                                                        + translationData.translationsArray[401 + characterID, languageID];

            if (gameAndCharacterData.thisCharacterUnlocked[characterID])
            {
                storeTexts[i].GetComponent<TextMesh>().color = new Color(0.6509804f, 0.6509804f, 0.6509804f);
                storeBuyButtons[i].SetActive(false);
                storeSuccessSprites[i].SetActive(true);
            }

            else
            {
                storeTexts[i].GetComponent<TextMesh>().color = new Color(0.85882354f, 0.85882354f, 0.85882354f);
                storeBuyButtons[i].SetActive(true);
                storeSuccessSprites[i].SetActive(false);
            }
        }

        storeTexts[6].GetComponent<TextMesh>().text = translationData.translationsArray[419, languageID] + ": " + translationData.translationsArray[906, languageID];
        if (gameAndCharacterData.thisDungeonUnlocked[5])
        {
            storeTexts[6].GetComponent<TextMesh>().color = new Color(0.6509804f, 0.6509804f, 0.6509804f);
            storeBuyButtons[6].SetActive(false);
            storeSuccessSprites[6].SetActive(true);
        }
        else
        {
            storeTexts[6].GetComponent<TextMesh>().color = new Color(0.85882354f, 0.85882354f, 0.85882354f);
            storeBuyButtons[6].SetActive(true);
            storeSuccessSprites[6].SetActive(false);
        }

    }




    /// <summary>
    /// Maps store options 1 to 5 to characters 2, 3, 6, 7 and 8. Any other input prints an error
    /// and returns 1.
    /// </summary>
    private int GetCharacterIDFromTheNumberOfBuyingOption(int numberOfBuyingOption)
    {
        switch (numberOfBuyingOption)
        {

            case 1:
                return 2;

            case 2:
                return 3;

            case 3:
                return 6;

            case 4:
                return 7;

            case 5:
                return 8;

            default:
                print("ERROR: failed to determine buying option!");
                return 1;
        }
    }






    /// <summary>
    /// Draws nine skin tiles for the character shown on the character screen. Each tile gets its
    /// sprite; unlocked tiles show it and locked tiles show the lock, and an outline marks the
    /// saved skin. skinSprites, skinOutlines and skinLockObjects each need at least nine entries.
    /// </summary>
    public void ShowSkinsScreen()
    {
        int characterID = characterIDShownInCharacterMenu;
        skinSprites[0].SetActive(true);

        for (int i = 0; i < 9; i++)
        {
            skinOutlines[i].SetActive(false);
            skinSprites[i].GetComponent<SpriteRenderer>().sprite = GetSkinSpriteFromCharacterIDAndSkinID(characterID, i);

            if (IsThisSkinAvailable(characterID, i))
            {
                skinSprites[i].SetActive(true);
                skinLockObjects[i].SetActive(false);
            }
            else
            {
                skinSprites[i].SetActive(false);
                skinLockObjects[i].SetActive(true);
            }
        }

        int activeSkinID = skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(characterID, gameAndCharacterData.totalEnemiesSlayed);
        skinOutlines[activeSkinID].SetActive(true);
    }

    /// <summary>
    /// Skin 0 is always available. Skins 1 and 2 need a high score above 1000, skins 3 to 5 above
    /// 2500, and skins 6 to 8 above 5500. For example, a 3000 high score opens skins 0 to 5. Any
    /// skin number outside 0 to 8 is unavailable.
    /// </summary>
    private bool IsThisSkinAvailable(int characterID, int skinNumber)
    {
        if (skinNumber == 0)
        {
            return true;
        }

        if(gameAndCharacterData.thisCharacterHighScore[characterID] > 1000
            && skinNumber > 0
            && skinNumber < 3)
        {
            return true;
        }
        if (gameAndCharacterData.thisCharacterHighScore[characterID] > 2500
            && skinNumber > 2
            && skinNumber < 6)
        {
            return true;
        }
        if (gameAndCharacterData.thisCharacterHighScore[characterID] > 5500
            && skinNumber > 5
            && skinNumber < 9)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps character IDs 0 to 8 to sprite name prefixes.
    /// </summary>
    private string GetCharacterBaseNameWithoutSprite(int characterID)
    {
        string BaseName = string.Empty;


        switch (characterID)
        {

            case 0:
                BaseName = "CHARACTER_KNIGHT";
                break;

            case 1:
                BaseName = "CHARACTER_MAGE";
                break;

            case 2:

                BaseName = "CHARACTER_VIKING";
                break;

            case 3:
                BaseName = "CHARACTER_ROGUE";
                break;

            case 4:
                BaseName = "CHARACTER_VAMPIRE";
                break;

            case 5:
                BaseName = "CHARACTER_CACTUS";
                break;

            case 6:
                BaseName = "CHARACTER_THIEF";
                break;

            case 7:
                BaseName = "CHARACTER_BLACKSMITH";
                break;

            case 8:
                BaseName = "CHARACTER_ALCHEMIST";
                break;
        }

        return BaseName;
    }

    /// <summary>
    /// The sprite path is Textures/Cards/ plus the prefix, an underscore and the skin ID. For
    /// example, character 2 with skin 4 loads Textures/Cards/CHARACTER_VIKING_4.
    /// </summary>
    public Sprite GetSkinSpriteFromCharacterIDAndSkinID(int characterID, int skinID)
    {
        string characterBaseName = GetCharacterBaseNameWithoutSprite(characterID);
        string characterSpriteName = characterBaseName + "_" + skinID.ToString();
        return Resources.Load<Sprite>("Textures/Cards/" + characterSpriteName);
    }

    /// <summary>
    /// Reads the character's saved skin through skins and loads its sprite. The main menu and the
    /// character screen both use it.
    /// </summary>
    public Sprite GetSkinSpriteFromCharacterIDAndSavedSkinIndex(int characterID)
    {
        int activeSkinID = skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(characterID, gameAndCharacterData.totalEnemiesSlayed);
        return GetSkinSpriteFromCharacterIDAndSkinID(characterID, activeSkinID);
    }

    public void SkinsScreenBackButonClicked()
    {
        SwitchScreenToThis(characterScreen);
    }

    /// <summary>
    /// The nine tile handlers pass fixed skin IDs 0 to 8.
    /// </summary>
    public void SkinScreenTapOnScreen0()
    {
        SkinWasClicked(0);
    }
    public void SkinScreenTapOnScreen1()
    {
        SkinWasClicked(1);
    }
    public void SkinScreenTapOnScreen2()
    {
        SkinWasClicked(2);
    }
    public void SkinScreenTapOnScreen3()
    {
        SkinWasClicked(3);
    }
    public void SkinScreenTapOnScreen4()
    {
        SkinWasClicked(4);
    }
    public void SkinScreenTapOnScreen5()
    {
        SkinWasClicked(5);
    }
    public void SkinScreenTapOnScreen6()
    {
        SkinWasClicked(6);
    }
    public void SkinScreenTapOnScreen7()
    {
        SkinWasClicked(7);
    }
    public void SkinScreenTapOnScreen8()
    {
        SkinWasClicked(8);
    }

    /// <summary>
    /// An available skin is written into the saved data and saved at once, and the skins screen is
    /// then re-entered to move the outline. A locked skin opens the stars info panel over the skins
    /// screen instead.
    /// </summary>
    private void SkinWasClicked(int skinID)
    {
        if (IsThisSkinAvailable(characterIDShownInCharacterMenu, skinID))
        {
            gameAndCharacterData.totalEnemiesSlayed = skins.GetNewMasterValueWithThisSkinForThisCharacter(gameAndCharacterData.totalEnemiesSlayed, characterIDShownInCharacterMenu, skinID);
            gameAndCharacterData.SaveData();
            SwitchScreenToThis(skinsScreen);
            print("skin is available for this skin: " + skinID);
        }
        else
        {
            // show the starInfo panel
            characterStarInfoPanel.SetActive(true);
        }
    }
}
