using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the game as the engine would: loads the scene, runs frames, feeds the player's taps, long
/// presses, keys and button presses, and reads back what the screen shows.
/// </summary>
public class GameHost
{
    /// <summary>An input never waits longer than this for the game to settle.</summary>
    public const float maxSettleSeconds = 30f;

    public readonly GameObject gameManager;
    public readonly MenuManager menuManager;
    public readonly LevelControl levelControl;

    /// <summary>
    /// The object that holds each button of the scene: a press is refused while the object is
    /// hidden or its collider is off, as a tap on it would be. Any of the listed objects may carry
    /// the button. Listed here are the buttons the code treats as objects and those whose handler's
    /// name does not tell their screen; the other buttons are found by buttonScreens.
    /// </summary>
    static readonly Dictionary<string, string[]> buttonObjects = new Dictionary<string, string[]>
    {
        { "DungeonClickOnDungeon1", new[] { "dungeonNameTexts[0]" } },
        { "DungeonClickOnDungeon2", new[] { "dungeonNameTexts[1]" } },
        { "DungeonClickOnDungeon3", new[] { "dungeonNameTexts[2]" } },
        { "DungeonClickOnDungeon4", new[] { "dungeonNameTexts[3]" } },
        { "DungeonClickOnDungeon5", new[] { "dungeonNameTexts[4]" } },
        { "DungeonClickOnDungeon44", new[] { "dungeonNameTexts2[0]" } },
        { "Dungeon3LeaderboardButton", new[] { "leaderboardForDungeon3Sign" } },
        { "Dungeon4LeaderboardButton", new[] { "leaderboardForDungeon4Sign" } },
        { "Dungeon5LeaderboardButton", new[] { "leaderboardForDungeon5Sign" } },
        { "Dungeon44LeaderboardButton", new[] { "leaderboardForDungeon44Sign" } },
        { "CharacterScreenSelectButtonClicked", new[] { "characterSelectButtonSprite" } },
        { "CharacterUnlockButtonClicked", new[] { "characterUnlockButtonSprite" } },
        { "CharacterUpgradeButtonClicked", new[] { "characterDescriptionUpgradeButtonSprite" } },
        { "PowersSelectButtonPressed", new[] { "powerSelectButtonSprite" } },
        { "PowersUpgradeButtonPressed", new[] { "activePowerUpgradeButton" } },
        { "adsButtonShowClicked", new[] { "adsOfferGroup" } },
        { "WeaponSellWeaponClicked", new[] { "weaponCellGroup" } },
        { "BackButtonInBattleModePressed", new[] { "backButtonInBattleMode" } },
        { "BattleQuitPanelYes", new[] { "quitLevelPanel" } },
        { "BattleQuitPanelNo", new[] { "quitLevelPanel" } },
        { "BattlePowerInfoButtonClicked", new[] { "battlePowerInfoButton" } },
        { "GameOverRestartLevel", new[] { "gameOverPanel", "gameOverWithScorePanel" } },
        { "GameOverQuitToMenu", new[] { "gameOverPanel", "gameOverWithScorePanel" } },
        { "QuitGame", new[] { "quitGamePanel" } },
        { "MainMenuSignOutButtonPressed", new[] { "signOutPanel" } },
        { "SwitchStateToWaiting", new[] { "TutorialPanel(Clone)" } },
        { "MainMenuStoreIconClicked", new[] { "mainMenuShopSpriteContainer" } },
        { "CharacterClickOnTheCartLogo", new[] { "characterLockCartSprite" } },
        { "PreferencesStoreLinkClicked", new[] { "preferencesStoreTextLink" } },
        { "RatePanelYesButton", new[] { "rateTheGamePanel" } },
        { "RatePanelNoButton", new[] { "rateTheGamePanel" } },
        { "PlaySignInPressed", new[] { "googlePlayPanel" } },
        { "TryToSignInToGoogle", new[] { "gameOverLogInButton", "leaderboardLoginButton" } },
        { "MainMenuHideSignOutPanel", new[] { "signOutPanel" } },
        { "MainMenuCloseQuitPanel", new[] { "quitGamePanel" } },
        { "FailedToLogInClosePanel", new[] { "failedToLogInPanel" } },
        { "BattlePowerInfoPanelClosed", new[] { "battlePowerInfoPanel" } },
        { "preferencesLogInToSaveOrLoadPanelOKClicked", new[] { "preferencesLogInToSaveOrLoadPanel" } },
        { "PreferencesCloseSaveOrLoadMessagePanel", new[] { "preferencesSuccessOrFailurePanel" } },
        // The stars' info panel also opens over the skins screen (a locked skin).
        { "CharacterCloseStarsInfoPanel", new[] { "characterStarInfoPanel" } },
        { "MakeThisPowerActive", new[] { "powersScreen" } },
        { "DungeonScreen2PreviousScreenPressed", new[] { "selectDungeonScreen2" } },
        { "GameOverOpenPlayGamesApp", new[] { "hiddenAccountPanel" } },
        { "cardInfoPanelClose", new[] { "cardInfoPanel" } },
        // The code has no handler of the store's own to leave it, so its back button is taken to
        // call the dungeon screen's, which returns to the main menu.
        { "DungeonClickOnBackButton", new[] { "selectDungeonScreen", "storeScreen" } },
    };

    /// <summary>
    /// The other buttons, by the start of their handler's name (any case): the screen that holds
    /// them. A public method named by neither table is one the code calls for itself (such as
    /// SellNonCharacterWeapon, CheckForUnlocksAndShowPanels or GameOver), which no button calls.
    /// </summary>
    static readonly Dictionary<string, string> buttonScreens = new Dictionary<string, string>
    {
        { "Main", "mainMenuScreen" }, { "Preferences", "preferencesScreen" }, { "Language", "languageScreen" },
        { "Character", "characterScreen" }, { "Powers", "powersScreen" }, { "ClickOnPower", "powersScreen" },
        { "Dungeon", "selectDungeonScreen" }, { "Leaderboard", "leaderboardScreen" }, { "credits", "creditsScreen" },
        { "Skin", "skinsScreen" }, { "ClickOnRuneInBattle", "battleTopPanelWithGoldAndPowers" },
    };

    /// <summary>Panels shown over the board: a touch meets them before the card under them.</summary>
    static readonly string[] panelsOverTheBoard = { "battlePowerInfoPanel", "quitLevelPanel", "cardInfoPanel", "gameOverPanel", "gameOverWithScorePanel" };

    /// <summary>Objects (or arrays of them) whose look is their art in the scene, not set by the code.</summary>
    static readonly HashSet<string> sceneArtObjects = new HashSet<string>
    {
        "menuMusic", "battleMusic", "mainMenuShopSpriteContainer", "characterStarInfoIcon", "characterLockCartSprite",
        "powersLockArray", "powersFrameArray", "dungeonLockObjects", "dungeonLockObjects2",
        "storeBuyButtons", "storeSuccessSprites", "skinOutlines", "skinLockObjects",
        "adsOfferGroup", "adsThankYouGroup", "adsErrorGroup", "failedToLogInNoInternetText",
        "gameOverNoInternetConnectionText", "leaderboardNoInternetConntectionText",
        "AchievementUnlockedPrefab(Clone)", "powerIsMaxLevelText", "characterMaxLevelText",
    };

    public GameHost()
    {
        gameManager = GameScene.Load();
        menuManager = gameManager.GetComponent<MenuManager>();
        levelControl = gameManager.GetComponent<LevelControl>();
        Settle();
    }

    /// <summary>Runs frames until nothing is pending (bounded).</summary>
    public void Settle()
    {
        float end = Engine.time + maxSettleSeconds;
        int settledFrames = 0;
        // Two quiet frames in a row: a card tapped during a move is fought from LevelControl's
        // Update on the frame after the move settles.
        while (settledFrames < 2 && Engine.time < end && !Engine.quitRequested)
        {
            Engine.RunFrame();
            settledFrames = Engine.Settled ? settledFrames + 1 : 0;
        }
    }

    /// <summary>Carries out one line of input and lets the game settle; returns a note when the input is refused.</summary>
    public string Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        string note = null;
        switch (words[0])
        {
            case "wait":
                Engine.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                Input.PressKey(ParseKey(words[1]));
                break;
            case "tap":
            case "hold":
                CardData card = CardAt(int.Parse(words[1]), int.Parse(words[2]));
                // The tutorial panel is left out: LevelControl queues a tap made during the tutorial.
                string panel = panelsOverTheBoard.FirstOrDefault(name => SceneObject(name).activeInHierarchy);
                if (panel != null) note = "refused: " + words[0] + " (" + panel + " is shown over the board)";
                else if (card == null) note = "no card there";
                else if (words[0] == "tap") levelControl.ProcessClickedCard(card);
                else levelControl.ProcessLongPress(card);
                break;
            default:
                note = PressButton(words[0], words.Skip(1).ToArray());
                break;
        }
        Settle();
        return note;
    }

    static KeyCode ParseKey(string name)
    {
        switch (name)
        {
            case "up": return KeyCode.UpArrow;
            case "down": return KeyCode.DownArrow;
            case "left": return KeyCode.LeftArrow;
            case "right": return KeyCode.RightArrow;
            case "escape": return KeyCode.Escape;
            default: throw new ArgumentException("unknown key " + name);
        }
    }

    /// <summary>The card whose object is shown in that cell, as a touch there would find it.</summary>
    public CardData CardAt(int row, int column)
    {
        foreach (GameObject card in Graphics1.cardsGameObjectList)
        {
            if (card == null) continue;
            int[] cell = CellOf(card);
            if (cell != null && cell[0] == row && cell[1] == column) return card.GetComponent<CardGraphics>().thisCardData;
        }
        return null;
    }

    int[] CellOf(GameObject card)
    {
        LogicData logicData = levelControl.logicData;
        CardDimentions dimensions = gameManager.GetComponent<CardDimentions>();
        Vector3 position = card.transform.position;
        for (int row = 0; row < logicData.rowWidth; row++)
        {
            for (int column = 0; column < logicData.columnWidth; column++)
            {
                if ((dimensions.GetCardPositionDependingOnRowAndColumn(row, column) - position).magnitude < 0.1f) return new[] { row, column };
            }
        }
        return null;
    }

    /// <summary>Calls the public method of that name on a GameManager component, as its button would.</summary>
    public string PressButton(string method, string[] arguments)
    {
        string[] objectNames = buttonObjects.TryGetValue(method, out string[] listed) ? listed
            : buttonScreens.Where(screen => method.StartsWith(screen.Key, StringComparison.OrdinalIgnoreCase)).Select(screen => new[] { screen.Value }).FirstOrDefault();
        if (objectNames != null && !objectNames.Any(ButtonCanBeTapped))
        {
            return "refused: " + method + " (its button is hidden or off)";
        }
        foreach (Component component in gameManager.GetComponents())
        {
            MethodInfo found = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == arguments.Length);
            if (found == null) continue;
            if (objectNames == null) return "refused: " + method + " (it is not a button)";
            ParameterInfo[] parameters = found.GetParameters();
            object[] values = new object[arguments.Length];
            for (int i = 0; i < arguments.Length; i++) values[i] = ParseArgument(arguments[i], parameters[i].ParameterType);
            try
            {
                found.Invoke(component, values);
            }
            catch (TargetInvocationException e)
            {
                // A button handler that throws is logged and the game goes on, as in the engine.
                Engine.exceptions.Add(e.InnerException);
                Debug.Log("Exception: " + e.InnerException);
            }
            return null;
        }
        return "unknown input: " + method;
    }

    static object ParseArgument(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    bool ButtonCanBeTapped(string objectName)
    {
        GameObject button = SceneObject(objectName);
        if (button == null || !button.activeInHierarchy) return false;
        Collider2D collider = button.GetComponent<Collider2D>();
        return collider == null || collider.enabled;
    }

    static GameObject SceneObject(string name)
    {
        return Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy)
            ?? Engine.SceneObjects().FirstOrDefault(go => go.name == name);
    }

    // ---------------------------------------------------------------- what the screen shows

    public string Screen()
    {
        StringBuilder text = new StringBuilder();
        string screens = string.Join(", ", Engine.SceneObjects().Where(go => go.transform.parent == null && go.activeSelf && IsScreen(go)).Select(go => go.name));
        text.AppendLine("== screen: " + screens + "   total gold: " + menuManager.gameAndCharacterData.totalGoldInPosession);
        foreach (GameObject root in Engine.SceneObjects().Where(go => go.transform.parent == null && go.activeInHierarchy))
        {
            // The transition's black overlay stays active once used; its animation makes it clear.
            if (root == gameManager || root.tag == "CardObject" || root.name == "CameraHolder" || root == menuManager.cameraBlackObjectForTransitions) continue;
            DescribeVisible(root, 0, text);
        }
        if (menuManager.battleScreen.activeSelf && levelControl.logicData != null)
        {
            text.AppendLine("battle: " + levelControl.gameState + (levelControl.powerState != LevelControl.PowerState.NULL ? " " + levelControl.powerState : "")
                + "   gold " + levelControl.goldRecievedOnThisLevel + " (x" + levelControl.logicData.coinsMultiplier + ")");
            text.Append(Grid());
        }
        return text.ToString();
    }

    /// <summary>A screen object: "...Screen", or "...Screen2" for the dungeons' second page.</summary>
    static bool IsScreen(GameObject go)
    {
        return go.name.EndsWith("Screen") || go.name.EndsWith("Screen2");
    }

    /// <summary>Visible texts and sprites, indented under their objects; empty branches are left out.</summary>
    static bool DescribeVisible(GameObject go, int depth, StringBuilder text)
    {
        StringBuilder own = new StringBuilder();
        TextMesh textMesh = go.GetComponent<TextMesh>();
        // The code also hides a text by switching off its MeshRenderer (the achievements).
        MeshRenderer mesh = go.GetComponent<MeshRenderer>();
        bool textShown = mesh == null || mesh.enabled;
        if (textMesh != null && textShown && !string.IsNullOrEmpty(textMesh.text)) own.Append(" \"" + textMesh.text.Replace("\n", "\\n") + "\"");
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null) own.Append(" [" + sprite.sprite.name + "]");
        // An object the code only shows or hides (a lock, a tick, a frame, the music) has its art
        // in the scene, which is not written: while shown, it is listed by its name. The achievement
        // popup has no sprite of its own to switch off.
        bool sceneArt = sceneArtObjects.Contains(go.name.Split('[')[0]) && (sprite == null || sprite.enabled);
        Collider2D collider = go.GetComponent<Collider2D>();
        if (collider != null && !collider.enabled && (own.Length > 0 || sceneArt)) own.Append(" (off)");
        StringBuilder children = new StringBuilder();
        bool anyChild = false;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (child.activeSelf) anyChild |= DescribeVisible(child, depth + 1, children);
        }
        // An effect copied from a blank placeholder prefab shows nothing and is left out.
        bool isContainer = IsScreen(go) || go.name.EndsWith("Panel");
        if (own.Length == 0 && !anyChild && !isContainer && !sceneArt) return false;
        text.AppendLine(new string(' ', depth * 2) + go.name + own);
        text.Append(children);
        return true;
    }

    /// <summary>The card objects row by row, top row first, each with what its texts show.</summary>
    public string Grid()
    {
        LogicData logicData = levelControl.logicData;
        string[,] cells = new string[logicData.rowWidth, logicData.columnWidth];
        foreach (GameObject card in Graphics1.cardsGameObjectList)
        {
            if (card == null) continue;
            int[] cell = CellOf(card);
            if (cell != null) cells[cell[0], cell[1]] = (cells[cell[0], cell[1]] == null ? "" : cells[cell[0], cell[1]] + " + ") + Describe(card.GetComponent<CardGraphics>());
        }
        StringBuilder text = new StringBuilder();
        for (int row = logicData.rowWidth - 1; row >= 0; row--)
        {
            text.Append("  row " + row + ":");
            for (int column = 0; column < logicData.columnWidth; column++) text.Append(" | " + (cells[row, column] ?? "(empty)"));
            text.AppendLine(" |");
        }
        return text.ToString();
    }

    static string Describe(CardGraphics card)
    {
        StringBuilder text = new StringBuilder(card.mainSpriteRenderer.sprite == null ? "?" : card.mainSpriteRenderer.sprite.name);
        if (card.healthText.activeInHierarchy) text.Append(" hp " + card.healthText.GetComponent<TextMesh>().text);
        if (card.bonusText.activeInHierarchy) text.Append(" +" + card.bonusText.GetComponent<TextMesh>().text);
        if (card.mainCharacterWeaponSpriteRenderer.enabled && card.mainCharacterWeaponSpriteRenderer.sprite != null)
        {
            text.Append(" " + card.mainCharacterWeaponSpriteRenderer.sprite.name);
            if (card.mainCharacterWeaponText.activeInHierarchy) text.Append(" atk " + card.mainCharacterWeaponText.GetComponent<TextMesh>().text);
        }
        if (card.bombTimerTextObject.activeInHierarchy) text.Append(" " + card.bombTimerTextMesh.text);
        // A rotating trap's sprite shows which way it faces; 0 is up and the angle grows counter-clockwise.
        int turned = ((int)Math.Round(card.mainspriteTransform.localEulerAngles.z) % 360 + 360) % 360;
        if (turned != 0) text.Append(" turned " + turned);
        if (card.cactusEyesGameObject.activeInHierarchy) text.Append(" (eyes)");
        if (card.nameTextObject.activeInHierarchy) text.Append(" \"" + (card.NameTextMesh.text ?? "").Replace("\n", " ") + "\"");
        for (int i = 0; i < card.objectForAnimations.transform.childCount; i++)
        {
            // The constant poison, healing and fire particles are shown on the card.
            string effect = card.objectForAnimations.transform.GetChild(i).gameObject.name;
            if (effect.EndsWith("Constant(Clone)")) text.Append(" {" + effect.Replace("(Clone)", "") + "}");
        }
        return text.ToString();
    }
}
