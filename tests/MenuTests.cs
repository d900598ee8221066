/*
 * Drives the menu screens and battle panels through game.Execute with button names and asserts on
 * the objects MenuManager shows and on the save data. Most tests start from TestGame.MainMenu,
 * seeding the save through a lambda; some play a dungeon or end one with TestGame.GameOver, and
 * TestGame.Relaunch checks what the save kept. Expected strings are built from translation rows
 * through Row, so they follow the table rather than fixed text. A taken press answers null and
 * Refused recognises one that was not; OpenedAddresses hooks Engine.log to see which addresses a
 * press opened.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu screens, run from the start through MenuManager's buttons.</summary>
public class MenuTests
{
    /// <summary>
    /// Reads the shown text; the object must carry a TextMesh.
    /// </summary>
    static string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }

    /// <summary>
    /// Sprites are compared by name, so a test names the expected image without loading it.
    /// </summary>
    static string Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite.name; }

    static string[] Sprites(params GameObject[] objects) { return objects.Select(Sprite).ToArray(); }

    /// <summary>A row of the translation table in English.</summary>
    static string Row(GameHost game, int row) { return game.menuManager.translationData.translationsArray[row, 10]; }

    /// <summary>
    /// activeInHierarchy, so an object inside a hidden screen counts as not shown even when itself
    /// active.
    /// </summary>
    static bool Shown(GameObject go) { return go.activeInHierarchy; }

    /// <summary>
    /// A taken press answers null, which is no refusal; a refused one answers a note beginning with
    /// "refused".
    /// </summary>
    static bool Refused(string note) { return note != null && note.StartsWith("refused"); }

    static List<string> OpenedAddresses()
    {
        List<string> opened = new List<string>();
        // Replaces any earlier log hook; lines starting with "[open url] " are kept with those 11
        // characters cut, so only the address remains. The returned list fills as later presses
        // log.
        Engine.log = line => { if (line.StartsWith("[open url] ")) opened.Add(line.Substring(11)); };
        return opened;
    }

    [Fact]
    public void TheMainMenuShowsGoldHeroAndRunesAndItsQuitPanelEndsTheProgram()
    {
        GameHost game = TestGame.MainMenu(data =>
        {
            data.totalGoldInPosession = 1234;
            data.characterSelected = 2;
            data.thisPowerSelected[4] = true;
            data.thisPowerSelected[7] = true;
        });
        MenuManager menu = game.menuManager;
        // Gold and hero sprite follow the seeded save: hero 2's sprite is the viking's.
        Assert.Equal("1234", Text(menu.goldText));
        Assert.Equal("CHARACTER_VIKING_0", Sprite(menu.mainMenuCharacterSprite));
        // Three runes in id order: power 0, selected in a fresh save, then the seeded 4 and 7.
        Assert.Equal(new[] { "HEALTH", "ALL_BONUSES_INCREASE", menu.powers.GetSpriteById(7).name },
            Sprites(menu.mainMenuRuneSprite1, menu.mainMenuRuneSprite2, menu.mainMenuRuneSprite3));

        // QuitGame is refused while the quit panel is hidden, as its button is not on screen.
        Assert.True(Refused(game.Execute("QuitGame")));
        game.Execute("MainMenuQuitPressed");
        Assert.True(Shown(menu.quitGamePanel));
        game.Execute("MainMenuCloseQuitPanel");
        Assert.False(Shown(menu.quitGamePanel));
        // Escape on the main menu opens the quit panel as well.
        game.Execute("key escape");
        Assert.True(Shown(menu.quitGamePanel));
        // The program is asked to end only once QuitGame is pressed on the open panel.
        Assert.False(Engine.quitRequested);
        game.Execute("QuitGame");
        Assert.True(Engine.quitRequested);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EscapeGoesBackToTheMainMenuFromEachScreenAndTheCreditsOpenTheirLinks()
    {
        GameHost game = TestGame.MainMenu();
        MenuManager menu = game.menuManager;
        // Each button that opens a screen, paired with that screen.
        var screens = new Dictionary<string, GameObject>
        {
            { "MainMenuPreferencesButtonClicked", menu.preferencesScreen }, { "MainMenuCharacterClicked", menu.characterScreen },
            { "MainMenuPowersClicked", menu.powersScreen }, { "mainScreenClickOnAchievements", menu.achievementsScreen },
            { "mainSwitchToCreditsScreen", menu.creditsScreen },
        };
        foreach (KeyValuePair<string, GameObject> screen in screens)
        {
            game.Execute(screen.Key);
            Assert.True(Shown(screen.Value) && !Shown(menu.mainMenuScreen), screen.Key);
            game.Execute("key escape");
            // Escape from a screen must land on the main menu without opening the quit panel, as
            // it does when pressed on the main menu itself.
            Assert.True(!Shown(screen.Value) && Shown(menu.mainMenuScreen) && !Shown(menu.quitGamePanel), screen.Key);
        }

        List<string> opened = OpenedAddresses();
        game.Execute("mainSwitchToCreditsScreen");
        // The credits' mail button opens exactly one address.
        game.Execute("creditsEmail");
        Assert.Equal("mailto:contact@studio.example", Assert.Single(opened));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheHeroesScreenBrowsesBothWaysAndShowsEachHerosLevelScoreStarsAndHealth()
    {
        GameHost game = TestGame.MainMenu(data =>
        {
            // Hero 0 at level 3 with a best of 2501; hero 1 with a best of exactly 1000.
            data.characterLevels[0] = 3;
            data.thisCharacterHighScore[0] = 2501;
            data.thisCharacterHighScore[1] = 1000;
        });
        MenuManager menu = game.menuManager;
        game.Execute("MainMenuCharacterClicked");
        // Hero names are rows 401 on, one per id: 401 for hero 0, 402 for hero 1, 409 for the
        // last.
        Assert.Equal(Row(game, 401), Text(menu.characterNameText));
        Assert.Equal(Row(game, 415) + " 3", Text(menu.characterLevelText));
        Assert.Equal(Row(game, 418) + " 2501", Text(menu.characterHighScoreText));
        // 2501 passes the second star's 2500, so two stars are white and the third grey.
        Assert.Equal(new[] { "STAR_WHITE", "STAR_WHITE", "STAR_GREY" }, Sprites(menu.characterStar1, menu.characterStar2, menu.characterStar3));
        // Displayed health is the real base health (9) plus the level.
        Assert.Equal("12", Text(menu.characterDescriptionHealthText));
        Assert.Equal(Row(game, 430), Text(menu.characterDescriptionText));
        // The stars' info icon shows until its panel has been opened once.
        Assert.True(menu.characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled);
        game.Execute("CharacterShowStarsInfoPanel");
        Assert.True(Shown(menu.characterStarInfoPanel));
        Assert.Equal(Row(game, 418) + " > 2500", Text(menu.characterStarText2));
        game.Execute("CharacterCloseStarsInfoPanel");
        Assert.False(Shown(menu.characterStarInfoPanel));

        // Exactly 1000 earns no star; the Knight's level does not raise another hero's health.
        game.Execute("CharacterMenuRightButtonClick");
        Assert.Equal(Row(game, 402), Text(menu.characterNameText));
        Assert.Equal("STAR_GREY", Sprite(menu.characterStar1));
        Assert.Equal("8", Text(menu.characterDescriptionHealthText));
        // A locked hero shows what unlocks it, built from rows 412 and 413: a score of 140 in
        // dungeon 1.
        Assert.Equal(Row(game, 412) + " 140 " + Row(game, 413) + " 1", Text(menu.characterLockText));
        // Left from the first hero wraps to the last, the Alchemist; once seen, the stars' info icon stays hidden.
        game.Execute("CharacterMenuLeftButtonClick");
        game.Execute("CharacterMenuLeftButtonClick");
        Assert.Equal(Row(game, 409), Text(menu.characterNameText));
        Assert.Equal("CHARACTER_ALCHEMIST_0", Sprite(menu.characterSprite));
        Assert.Equal("7", Text(menu.characterDescriptionHealthText));
        Assert.False(menu.characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled);
        // Browsing changes nothing in the save: hero 0 is still selected.
        Assert.Equal(0, menu.gameAndCharacterData.characterSelected);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AHeroIsSelectedUpgradedOrBoughtOnlyWhenUnlockedAndPaidFor()
    {
        GameHost game = TestGame.MainMenu(data => data.totalGoldInPosession = 300);
        MenuManager menu = game.menuManager;
        GameAndCharacterData data = menu.gameAndCharacterData;
        game.Execute("MainMenuCharacterClicked");
        // Upgrading the Knight from level 1 costs 300, all the gold held.
        Assert.Equal("300", Text(menu.characterDescriptionUpgradeCostText));
        // The upgrade takes all 300: level 2, gold 0, shown health 9 + 2 = 11, and the next
        // upgrade costs 2000.
        Assert.Null(game.Execute("CharacterUpgradeButtonClicked"));
        Assert.Equal(2, data.characterLevels[0]);
        Assert.Equal("0", Text(menu.goldText));
        Assert.Equal("11", Text(menu.characterDescriptionHealthText));
        Assert.Equal("2000", Text(menu.characterDescriptionUpgradeCostText));
        // With no gold left the next upgrade is refused.
        Assert.True(Refused(game.Execute("CharacterUpgradeButtonClicked")));

        // The Mage is locked by score: neither selected nor sold.
        game.Execute("CharacterMenuRightButtonClick");
        // A hero locked by score shows only the lock text, with no gold price and no upgrade.
        Assert.True(Shown(menu.characterLockText) && !Shown(menu.characterUnlockForGoldMenu) && !Shown(menu.characterUpgradeGroup));
        Assert.True(Refused(game.Execute("CharacterScreenSelectButtonClicked")));
        // The Thief is sold for 12000 gold.
        for (int i = 0; i < 5; i++) game.Execute("CharacterMenuRightButtonClick");
        Assert.Equal("12000", Text(menu.characterUnlockForGoldPrice));
        Assert.True(Shown(menu.characterUnlockForGoldMenu));
        // With no gold the unlock is refused.
        Assert.True(Refused(game.Execute("CharacterUnlockButtonClicked")));
        data.totalGoldInPosession = 12000;
        // Stepping away and back redraws the screen after the gold was set directly in the save.
        game.Execute("CharacterMenuLeftButtonClick");
        game.Execute("CharacterMenuRightButtonClick");
        Assert.Null(game.Execute("CharacterUnlockButtonClicked"));
        // The unlock takes all 12000, and the upgrade group replaces the lock.
        Assert.True(data.thisCharacterUnlocked[6]);
        Assert.Equal("0", Text(menu.goldText));
        Assert.True(!Shown(menu.characterLockObject) && Shown(menu.characterUpgradeGroup));

        // Selecting returns to the main menu, which then shows the selected hero's sprite.
        Assert.Null(game.Execute("CharacterScreenSelectButtonClicked"));
        Assert.Equal(6, data.characterSelected);
        Assert.True(Shown(menu.mainMenuScreen));
        Assert.Equal("CHARACTER_THIEF_0", Sprite(menu.mainMenuCharacterSprite));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AnEarnedSkinIsPickedAndSavedWhileALockedOneShowsTheStarsPanel()
    {
        // A best of 1001 for hero 0, one above the 1000 that earns no star.
        GameHost game = TestGame.MainMenu(data => data.thisCharacterHighScore[0] = 1001);
        MenuManager menu = game.menuManager;
        game.Execute("MainMenuCharacterClicked");
        game.Execute("CharacterScreenSkinButtonClicked");
        Assert.True(Shown(menu.skinsScreen));
        // Of the nine skins the first three are shown and the other six locked.
        Assert.Equal(new[] { true, true, true, false, false, false, false, false, false }, menu.skinSprites.Select(Shown));
        // Each skin's lock object shows exactly when its sprite is hidden.
        Assert.Equal(menu.skinSprites.Select(s => !Shown(s)), menu.skinLockObjects.Select(Shown));
        Assert.Equal("CHARACTER_KNIGHT_2", Sprite(menu.skinSprites[2]));
        // Only skin 0, the one worn, has its outline shown.
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, 9).Where(i => Shown(menu.skinOutlines[i])));

        game.Execute("SkinScreenTapOnScreen2");
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 9).Where(i => Shown(menu.skinOutlines[i])));
        // Skin 3 is locked: tapping it opens the stars' info panel and leaves the outline on skin
        // 2.
        game.Execute("SkinScreenTapOnScreen3");
        Assert.True(Shown(menu.characterStarInfoPanel));
        Assert.True(Shown(menu.skinOutlines[2]));
        game.Execute("SkinsScreenBackButonClicked");
        // Leaving the skins screen shows the picked skin on the heroes screen and closes the
        // panel.
        Assert.Equal("CHARACTER_KNIGHT_2", Sprite(menu.characterSprite));
        Assert.False(Shown(menu.characterStarInfoPanel));
        // The pick was written at once, before any return to the main menu.
        game = TestGame.Relaunch();
        Assert.Equal("CHARACTER_KNIGHT_2", Sprite(game.menuManager.mainMenuCharacterSprite));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EachPowerShowsItsStrengthReloadAndPriceOrWhatUnlocksIt()
    {
        // Power 3 is unlocked by the seed and power 0 in a fresh save.
        GameHost game = TestGame.MainMenu(data => data.thisPowerUnlocked[3] = true);
        MenuManager menu = game.menuManager;
        POWERS powers = menu.powers;
        game.Execute("MainMenuPowersClicked");
        for (int id = 0; id < 9; id++)
        {
            game.Execute("ClickOnPower" + id + "InMenu");
            // Power names are rows 502 on, one per id.
            Assert.Equal(Row(game, 502 + id), Text(menu.activePowerNameText));
            Assert.Equal(powers.GetSpriteById(id).name, Sprite(menu.activePowerSprite));
            // Only the clicked power's square gets the light background.
            Assert.Equal(new[] { id }, Enumerable.Range(0, 9).Where(i => Sprite(menu.powersBackgroundArray[i]) == "GRAY_SQUARE_LIGHT"));
            bool unlocked = id == 0 || id == 3;
            Assert.Equal(unlocked, Shown(menu.activePowerDescriptionGroup));
            Assert.Equal(!unlocked, Shown(menu.activePowerLockGroup) && Shown(menu.powersLockArray[id]));
            if (unlocked) continue;
            // A locked power shows the score and dungeon that unlock it, from the POWERS lookups,
            // and cannot be selected.
            Assert.Equal(Row(game, 412) + " " + powers.GetScoreToUnlockThisPower(id) + " " + Row(game, 413) + " " + powers.GetDungeonNumberToUnlockThisPower(id),
                Text(menu.activePowerLockText));
            Assert.True(Refused(game.Execute("PowersSelectButtonPressed")));
        }

        game.Execute("ClickOnPower0InMenu");
        // Power 0 at level 1: strength 2, reload 10, upgrade price 100; its description is row
        // 514, as power 3's is row 517.
        Assert.Equal(Row(game, 512) + ": 2", Text(menu.activePowerEffectText));
        Assert.Equal(Row(game, 513) + ": 10", Text(menu.activePowerReloadText));
        Assert.Equal(Row(game, 540), Text(menu.textExplainingReload));
        Assert.Equal("100", Text(menu.activePowerPriceText));
        Assert.Equal(Row(game, 514), Text(menu.activePowerDescriptionText));
        // The fast recharge works all the time: no reload, its own explanation.
        game.Execute("ClickOnPower3InMenu");
        // Power 3 hides the reload line, and its explanation row is 541 instead of 540.
        Assert.False(Shown(menu.activePowerReloadText));
        Assert.Equal(Row(game, 541), Text(menu.textExplainingReload));
        Assert.Equal(Row(game, 517), Text(menu.activePowerDescriptionText));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void UpToThreePowersAreSelectedDeselectedAndUpgradedWithGold()
    {
        GameHost game = TestGame.MainMenu(data =>
        {
            for (int id = 0; id < 9; id++) data.thisPowerUnlocked[id] = true;
            data.totalGoldInPosession = 100;
        });
        MenuManager menu = game.menuManager;
        GameAndCharacterData data = menu.gameAndCharacterData;
        game.Execute("MainMenuPowersClicked");
        // A fresh save has one power selected, power 0.
        Assert.Equal("[1 / 3 " + Row(game, 511) + "]", Text(menu.howManyPowersSelectedText));
        // Row 416 labels the button for a power already selected, row 414 for one that is not.
        Assert.Equal(Row(game, 416), Text(menu.powerSelectButtonText));
        game.Execute("ClickOnPower2InMenu");
        Assert.Equal(Row(game, 414), Text(menu.powerSelectButtonText));
        Assert.Null(game.Execute("PowersSelectButtonPressed"));
        game.Execute("ClickOnPower5InMenu");
        Assert.Null(game.Execute("PowersSelectButtonPressed"));
        Assert.Equal("[3 / 3 " + Row(game, 511) + "]", Text(menu.howManyPowersSelectedText));
        Assert.Equal(new[] { 0, 2, 5 }, Enumerable.Range(0, 9).Where(id => Shown(menu.powersFrameArray[id])));
        // A fourth is refused by its greyed button; deselecting one frees a place.
        game.Execute("ClickOnPower8InMenu");
        // With three selected the button greys for an unselected fourth, and the press is refused.
        Assert.Equal("UPGRADE_BUTTON_GREY", Sprite(menu.powerSelectButtonSprite));
        Assert.True(Refused(game.Execute("PowersSelectButtonPressed")));
        // Pressing select on a selected power deselects it, leaving two.
        game.Execute("ClickOnPower2InMenu");
        Assert.Null(game.Execute("PowersSelectButtonPressed"));
        Assert.Equal("[2 / 3 " + Row(game, 511) + "]", Text(menu.howManyPowersSelectedText));
        game.Execute("ClickOnPower8InMenu");
        Assert.Null(game.Execute("PowersSelectButtonPressed"));
        // The save holds the final three: 0, 5 and 8.
        Assert.Equal(new[] { 0, 5, 8 }, Enumerable.Range(0, 9).Where(id => data.thisPowerSelected[id]));

        // The healing power's upgrade costs 100, all the gold held.
        game.Execute("ClickOnPower0InMenu");
        // The upgrade takes all 100 gold and raises power 0 to level 2; the texts then come from
        // the POWERS lookups for level 2.
        Assert.Null(game.Execute("PowersUpgradeButtonPressed"));
        Assert.Equal(2, data.powersLevels[0]);
        Assert.Equal("0", Text(menu.goldText));
        Assert.Equal(Row(game, 415) + " 2", Text(menu.activePowerLevelText));
        Assert.Equal(Row(game, 512) + ": " + menu.powers.GetPowerStrengthByIDAndLevel(0, 2), Text(menu.activePowerEffectText));
        Assert.Equal(menu.powers.GetPriceToUpgradePowerFromThisLevel(0, 2).ToString(), Text(menu.activePowerPriceText));
        // Refused with no gold left.
        Assert.True(Refused(game.Execute("PowersUpgradeButtonPressed")));

        game.Execute("key escape");
        // Back on the main menu the runes show the three selected powers in id order.
        Assert.Equal(Sprites(menu.powersSpriteArray[0], menu.powersSpriteArray[5], menu.powersSpriteArray[8]),
            Sprites(menu.mainMenuRuneSprite1, menu.mainMenuRuneSprite2, menu.mainMenuRuneSprite3));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheDungeonsShowTheirLocksAndBestScoresAndTheLastPageOpensAgainAfterARelaunch()
    {
        GameHost game = TestGame.MainMenu(data =>
        {
            // Dungeon 1's best is 150; dungeon 2 is unlocked with 999, one short of the 1000 that
            // opens dungeon 3.
            data.thisDungeonHighScore[0] = 150;
            data.thisDungeonUnlocked[1] = true;
            data.thisDungeonHighScore[1] = 999;
        });
        MenuManager menu = game.menuManager;
        game.Execute("MainMenuPlayButtonPressed");
        Assert.True(Shown(menu.selectDungeonScreen));
        Assert.Equal(Row(game, 418) + " 150", Text(menu.dungeonDescriptionTexts[0]));
        Assert.Equal(Row(game, 418) + " 999", Text(menu.dungeonDescriptionTexts[1]));
        // A locked dungeon shows what opens it: 1000 in dungeon 2.
        Assert.Equal(Row(game, 412) + " 1000 " + Row(game, 413) + " 2", Text(menu.dungeonDescriptionTexts[2]));
        // Five dungeons on this page: the first two open, the rest locked.
        Assert.Equal(new[] { false, false, true, true, true }, menu.dungeonLockObjects.Select(Shown));
        Assert.True(Refused(game.Execute("DungeonClickOnDungeon3")));
        // The tutorial box, off since the first battle, switches on.
        Assert.Equal("SHOW_TUTORIAL_BOX_OFF", Sprite(menu.dungeonShowTutorailBox));
        game.Execute("DungeonTutorialBoxClicked");
        Assert.Equal("SHOW_TUTORIAL_BOX_ON", Sprite(menu.dungeonShowTutorailBox));
        Assert.True(menu.gameAndCharacterData.showTutorial);

        game.Execute("DungeonScreenNextScreenPressed");
        Assert.Contains("== screen: selectDungeonScreen2 ", game.Screen());
        // The second page's first dungeon is locked and described by row 913.
        Assert.Equal(Row(game, 913), Text(menu.dungeonDescriptionTexts2[0]));
        Assert.True(Shown(menu.dungeonLockObjects2[0]));
        Assert.True(Refused(game.Execute("DungeonClickOnDungeon44")));

        // After a relaunch, Play opens the page left last, the second.
        game = TestGame.Relaunch();
        menu = game.menuManager;
        game.Execute("MainMenuPlayButtonPressed");
        Assert.True(Shown(menu.selectDungeonScreen2));
        game.Execute("DungeonScreen2PreviousScreenPressed");
        game.Execute("DungeonClickOnBackButton");
        Assert.True(Shown(menu.mainMenuScreen));
        // Having gone back to the first page, Play now opens that one.
        game.Execute("MainMenuPlayButtonPressed");
        Assert.True(Shown(menu.selectDungeonScreen));
        Assert.Null(game.Execute("DungeonClickOnDungeon2"));
        Assert.True(Shown(menu.battleScreen));
        // Dungeon 2 is entered and the level becomes 2.
        Assert.Equal(2, game.levelControl.currentLevel);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PreferencesSwitchSoundMusicAndCardNamesAndTheChosenLanguageIsKept()
    {
        GameHost game = TestGame.MainMenu();
        MenuManager menu = game.menuManager;
        GameObject[] buttons = { menu.soundOnButton, menu.soundOffButton, menu.musicOnButton, menu.musicOffButton, menu.showCardNamesOnButton, menu.showCardNamesOffButton };
        game.Execute("MainMenuPreferencesButtonClicked");
        // Fresh save: sound on, music off, card names off; each setting has an on and an off
        // button, with ACTIVE_BUTTON on the chosen one.
        Assert.Equal(new[] { "ACTIVE_BUTTON", "INACTIVE_BUTTON", "INACTIVE_BUTTON", "ACTIVE_BUTTON", "INACTIVE_BUTTON", "ACTIVE_BUTTON" }, Sprites(buttons));
        Assert.False(Shown(menu.menuMusic));
        game.Execute("PreferencesTurnSoundOff");
        game.Execute("PreferencesTurnMusicOn");
        game.Execute("PreferencesShowCardsNamesOnClicked");
        Assert.Equal(new[] { "INACTIVE_BUTTON", "ACTIVE_BUTTON", "ACTIVE_BUTTON", "INACTIVE_BUTTON", "ACTIVE_BUTTON", "INACTIVE_BUTTON" }, Sprites(buttons));
        // The menu music object follows the music setting.
        Assert.True(Shown(menu.menuMusic));
        game.Execute("PreferencesTurnMusicOff");
        Assert.False(Shown(menu.menuMusic));
        Assert.Equal("ACTIVE_BUTTON", Sprite(menu.musicOffButton));

        game.Execute("PreferencesChooseLanguageButtonClicked");
        Assert.True(Shown(menu.languageScreen));
        Assert.Equal("ACTIVE_BUTTON", Sprite(menu.languageEngButton));
        game.Execute("LanguageGERbuttonPressed");
        // Choosing German moves the active mark off the English button.
        Assert.Equal(new[] { "INACTIVE_BUTTON", "ACTIVE_BUTTON" }, Sprites(menu.languageEngButton, menu.languageGerButton));
        game.Execute("LanguageScreenBackButtonClicked");
        Assert.True(Shown(menu.preferencesScreen));
        game.Execute("PreferencesScreenBackButtonClicked");
        Assert.True(Shown(menu.mainMenuScreen));

        // The names show on the cards in battle, never on the hero; sound off silences the battle.
        TestGame.PlayDungeon(game, 1);
        // With sound off the whole battle is silent: the listener's volume is 0.
        Assert.Equal(0f, AudioListener.volume);
        foreach (CardGraphics card in Graphics1.cardsGameObjectList.Select(card => card.GetComponent<CardGraphics>()))
        {
            // Names show on every card but the hero.
            Assert.Equal(card.thisCardData.cardType != CARDS.CardType.CHARACTER, card.nameTextObject.activeSelf);
        }

        game = TestGame.Relaunch();
        menu = game.menuManager;
        // The language choice was saved: 13 is the id stored after pressing the German button.
        Assert.Equal(13, menu.gameAndCharacterData.languageID);
        game.Execute("MainMenuPreferencesButtonClicked");
        // Sound off was kept too.
        Assert.Equal("INACTIVE_BUTTON", Sprite(menu.soundOnButton));
        game.Execute("PreferencesChooseLanguageButtonClicked");
        Assert.Equal(new[] { "INACTIVE_BUTTON", "ACTIVE_BUTTON" }, Sprites(menu.languageEngButton, menu.languageGerButton));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AchievementsCountTheUnlockedOnesAndShowTheOthersProgress()
    {
        GameHost game = TestGame.MainMenu(data =>
        {
            // Achievements 1 and 7 are reached; 5 and 8 have progress short of their targets.
            data.achievementUnlocked[1] = true;
            data.achievementUnlocked[7] = true;
            data.achievementProgress[7] = 30000;
            data.achievementProgress[5] = 12;
            data.achievementProgress[8] = 4321;
        });
        MenuManager menu = game.menuManager;
        game.Execute("mainScreenClickOnAchievements");
        // The counter shows how many of the nine are reached.
        Assert.Equal("2 / 9", Text(menu.achievementsCounterText));
        // Progress shows as value/target: 12 of 10000, 4321 of 9000.
        Assert.Equal("12/10000", Text(menu.achievementsTexts[5]));
        Assert.Equal("4321/9000", Text(menu.achievementsTexts[8]));
        // Only the progress of those not reached and with a target shows.
        Assert.Equal(new[] { 5, 8 }, Enumerable.Range(0, 9).Where(i => menu.achievementsTexts[i].GetComponent<MeshRenderer>().enabled));
        // Reached achievements get the ticked box sprite; 7 shows no progress despite its 30000.
        Assert.Equal(new[] { 1, 7 }, Enumerable.Range(0, 9).Where(i => Sprite(menu.achievementsBoxes[i]) == "SHOW_TUTORIAL_BOX_ON"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheStoreOpensPast700LifetimeGoldAndShowsWhatIsOwnedAsBought()
    {
        // Lifetime gold of exactly 700 is not enough: the store icon is hidden and its press
        // refused.
        GameHost game = TestGame.MainMenu(data => data.totalGoldEarned = 700);
        Assert.False(Shown(game.menuManager.mainMenuShopSpriteContainer));
        Assert.True(Refused(game.Execute("MainMenuStoreIconClicked")));

        game = TestGame.MainMenu(data =>
        {
            // 701 opens the store; hero 3 and dungeon 5 are owned.
            data.totalGoldEarned = 701;
            data.thisCharacterUnlocked[3] = true;
            data.thisDungeonUnlocked[5] = true;
        });
        MenuManager menu = game.menuManager;
        Assert.Null(game.Execute("MainMenuStoreIconClicked"));
        Assert.True(Shown(menu.storeScreen));
        // Entry 2 names hero 3 (row 404 = 401 + 3) after row 420; entry 6 names dungeon 5's row
        // 906 after row 419.
        Assert.Equal(Row(game, 420) + " " + Row(game, 404), Text(menu.storeTexts[2]));
        Assert.Equal(Row(game, 419) + ": " + Row(game, 906), Text(menu.storeTexts[6]));
        // Entries 2 and 6, the owned hero and dungeon, show as bought with their buy buttons
        // hidden.
        bool[] owned = { false, false, true, false, false, false, true };
        Assert.Equal(owned, menu.storeSuccessSprites.Select(Shown));
        Assert.Equal(owned.Select(o => !o), menu.storeBuyButtons.Select(Shown));

        // Its back button leads to the main menu; a locked hero's cart and the preferences' link
        // lead to the store too.
        foreach (string presses in new[] { "MainMenuCharacterClicked CharacterMenuRightButtonClick CharacterClickOnTheCartLogo", "MainMenuPreferencesButtonClicked PreferencesStoreLinkClicked" })
        {
            // The store's back button leads to the main menu, from where each path must reach the
            // store again; the right arrow shows hero 1, locked in this save, whose cart leads
            // there.
            Assert.Null(game.Execute("DungeonClickOnBackButton"));
            foreach (string press in presses.Split(' ')) Assert.Null(game.Execute(press));
            Assert.True(Shown(menu.storeScreen));
        }
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void InBattleTheQuitPanelCardInfoAndWeaponSaleAnswerThePlayer()
    {
        GameHost game = TestGame.Battle();
        MenuManager menu = game.menuManager;
        // Card names are off until the preferences turn them on.
        Assert.DoesNotContain(Graphics1.cardsGameObjectList, card => card.GetComponent<CardGraphics>().nameTextObject.activeSelf);
        // The back button and escape both open the battle's quit panel, and No closes it.
        game.Execute("BackButtonInBattleModePressed");
        Assert.True(Shown(menu.quitLevelPanel));
        game.Execute("BattleQuitPanelNo");
        Assert.False(Shown(menu.quitLevelPanel));
        game.Execute("key escape");
        Assert.True(Shown(menu.quitLevelPanel));
        game.Execute("BattleQuitPanelNo");

        TestGame.PutCard(game, 2, 1, CARDS.CardType.ENEMY, CARDS.CardSubType.SPIDER, 1);
        // Holding a card opens its info panel, whose name and description rows are looked up by
        // translation key.
        game.Execute("hold 2 1");
        Assert.True(Shown(menu.cardInfoPanel));
        Assert.Equal("SPIDER", Sprite(menu.cardInfoPanelSprite));
        Assert.Equal(Row(game, menu.translationData.GetIDBasedOnThisName("SPIDER")), Text(menu.cardInfoPanelNameText));
        Assert.Equal(Row(game, menu.translationData.GetIDBasedOnThisName("SPIDER_DESCRIPTION")), Text(menu.cardInfoPanelDescriptionText));
        game.Execute("cardInfoPanelClose");
        Assert.False(Shown(menu.cardInfoPanel));

        // The weapon sells for its attack, once.
        CardData hero = game.levelControl.logicData.characterCardData;
        int attack = hero.mainWeaponAttackValue;
        // The starting weapon's attack is above 0, so the sale pays something.
        Assert.True(attack > 0);
        Assert.Null(game.Execute("WeaponSellWeaponClicked"));
        Assert.Equal(attack, game.levelControl.goldRecievedOnThisLevel);
        Assert.Equal(0, hero.mainWeaponAttackValue);
        // No weapon is left, so a second sale is refused.
        Assert.True(Refused(game.Execute("WeaponSellWeaponClicked")));

        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        Assert.True(Shown(menu.mainMenuScreen));
        // Leaving the battle removes every card object and puts the game in the MENU state.
        Assert.Empty(Graphics1.cardsGameObjectList);
        Assert.Equal(LevelControl.GameState.MENU, game.levelControl.gameState);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void APressIsTakenOnlyForAButtonShownOnTheScreen()
    {
        GameHost game = TestGame.Battle();
        // A main-menu button is refused in battle, not being on screen.
        Assert.True(Refused(game.Execute("MainMenuPowersClicked")));
        game.Execute("BattlePowerInfoButtonClicked");
        // With the power info panel open, a tap on the board is refused.
        Assert.True(Refused(game.Execute("tap 2 1")));
        game.Execute("BattlePowerInfoPanelClosed");
        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        // A name that is no button gets its own refusal note, whatever follows it.
        Assert.Equal("refused: SellNonCharacterWeapon (it is not a button)", game.Execute("SellNonCharacterWeapon 99999"));
        // Back on the main menu, the same powers button is taken.
        Assert.Null(game.Execute("MainMenuPowersClicked"));
        Assert.True(Shown(game.menuManager.powersScreen));
    }

    [Fact]
    public void TheGameOverPanelComparesTheScoreWithTheDungeonsBestAndRestartsOrQuits()
    {
        GameHost game = TestGame.MainMenu(data => data.thisDungeonHighScore[0] = 300);
        MenuManager menu = game.menuManager;
        TestGame.PlayDungeon(game, 1);
        // Restart is refused while no game-over panel is shown.
        Assert.True(Refused(game.Execute("GameOverRestartLevel")));
        // Equalling the best is no record.
        TestGame.GameOver(game, 300);
        // Dungeon 1 shows the plain game-over panel, without the ads panel.
        Assert.True(Shown(menu.gameOverPanel) && !Shown(menu.adsPanel));
        Assert.Equal("300", Text(menu.gameOverScoreText));
        // Row 114 shows the previous best, in the colour used when no record was set.
        Assert.Equal(Row(game, 114) + " 300", Text(menu.gameOverPreviousHighScoreText1));
        Assert.Equal(new Color(0.7647059f, 0.62352943f, 0.7372549f), menu.gameOverPreviousHighScoreText1.GetComponent<TextMesh>().color);

        Assert.Null(game.Execute("GameOverRestartLevel"));
        // Restarting hides the panel, offers no rating here, resets the level's gold to 0 and
        // deals nine cards, ready for a tap.
        Assert.False(Shown(menu.gameOverPanel) || Shown(menu.rateTheGamePanel));
        Assert.Equal(0, game.levelControl.goldRecievedOnThisLevel);
        Assert.Equal(9, Graphics1.cardsGameObjectList.Count);
        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);

        // 301 beats 300: row 115 replaces the previous best, in the other colour.
        TestGame.GameOver(game, 301);
        Assert.Equal(Row(game, 115), Text(menu.gameOverPreviousHighScoreText1));
        Assert.Equal(new Color(0.44313726f, 0.7647059f, 0.34117648f), menu.gameOverPreviousHighScoreText1.GetComponent<TextMesh>().color);
        Assert.Null(game.Execute("GameOverQuitToMenu"));
        Assert.True(Shown(menu.mainMenuScreen) && !Shown(menu.gameOverPanel));
        // Quitting to the menu clears the card objects.
        Assert.Empty(Graphics1.cardsGameObjectList);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheFatalMovesGoldIsTheDungeonsBestAndARestartComparesWithIt()
    {
        GameHost game = TestGame.Battle();
        MenuManager menu = game.menuManager;
        CardData hero = game.levelControl.logicData.characterCardData;
        // At 1 health and poisoned, the hero dies on the next move.
        hero.health = 1;
        hero.currentEffect = CardData.CardCurrentEffect.POISONED;
        // The coin pays before the hero dies, so the fatal move's gold is the score.
        TestGame.PutCard(game, 1, 2, CARDS.CardType.COIN, CARDS.CardSubType.COIN_1, 9);
        game.Execute("tap 1 2");
        int gold = game.levelControl.goldRecievedOnThisLevel;
        Assert.True(gold > 0 && Shown(menu.gameOverPanel));
        // With no earlier best in this save, it is a record.
        Assert.Equal(Row(game, 115), Text(menu.gameOverPreviousHighScoreText1));

        game.Execute("GameOverRestartLevel");
        // A score one below that gold shows the gold as the best to beat.
        TestGame.GameOver(game, gold - 1);
        Assert.Equal(Row(game, 114) + " " + gold, Text(menu.gameOverPreviousHighScoreText1));
        game.Execute("GameOverQuitToMenu");
        game.Execute("MainMenuPlayButtonPressed");
        // The dungeon screen shows the same gold as dungeon 1's best.
        Assert.Equal(Row(game, 418) + " " + gold, Text(menu.dungeonDescriptionTexts[0]));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AfterAGoodRunPastDungeon2TheRatePanelIsOfferedOnce()
    {
        GameHost game = TestGame.MainMenu(data =>
        {
            // Dungeon 3 is unlocked and 7001 gold has been earned in all.
            data.thisDungeonUnlocked[2] = true;
            data.totalGoldEarned = 7001;
        });
        MenuManager menu = game.menuManager;
        List<string> opened = OpenedAddresses();
        TestGame.PlayDungeon(game, 3);
        // From dungeon 3 the panel with the leaderboard shows.
        TestGame.GameOver(game, 451);
        Assert.True(Shown(menu.gameOverWithScorePanel) && !Shown(menu.gameOverPanel) && Shown(menu.LogInPanel));
        Assert.Equal("451", Text(menu.gameOverWithScoreScoreText));
        // 451 is a record, as this dungeon has no earlier best.
        Assert.Equal(Row(game, 115), Text(menu.gameOverPreviousHighScoreText2));

        game.Execute("GameOverRestartLevel");
        // The rate panel comes up on the restart after this game over.
        Assert.True(Shown(menu.rateTheGamePanel));
        Assert.Null(game.Execute("RatePanelYesButton"));
        Assert.False(Shown(menu.rateTheGamePanel));
        // Yes closes it and opens one store address.
        Assert.StartsWith("market://details?id=", Assert.Single(opened));
        // No is refused now that the panel is gone.
        Assert.True(Refused(game.Execute("RatePanelNoButton")));

        TestGame.GameOver(game, 451);
        game.Execute("GameOverRestartLevel");
        // The next restart, after the same score, no longer offers it.
        Assert.False(Shown(menu.rateTheGamePanel));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ProgressSurvivesARestartAndTheSpareSaveStandsInForADamagedOne()
    {
        GameHost game = TestGame.MainMenu(data => data.totalGoldInPosession = 500);
        // A relaunch starts at the main menu, not in battle, with the seeded gold kept.
        game = TestGame.Relaunch();
        Assert.True(Shown(game.menuManager.mainMenuScreen) && !Shown(game.menuManager.battleScreen));
        Assert.Equal("500", Text(game.menuManager.goldText));

        // The game over writes the spare save as well; with the main one damaged, the spare loads.
        TestGame.PlayDungeon(game, 1);
        game.menuManager.gameAndCharacterData.totalGoldInPosession = 640;
        TestGame.GameOver(game, 10);
        // A game over writes the spare save file beside the main one in the persistent data
        // folder.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "spareGameSave.dat")));
        // The main save is overwritten with text that cannot load, so the relaunch must fall back
        // on the spare, which holds 640.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "gameSave.dat"), "damaged");
        game = TestGame.Relaunch();
        Assert.Equal("640", Text(game.menuManager.goldText));

        // The launch that found a save damaged lets go of it, so the next save replaces it: the
        // main one at the main menu, the spare at a game over.
        game.menuManager.gameAndCharacterData.totalGoldInPosession = 700;
        // Returning to the main menu from the preferences writes the main save, replacing the
        // damaged one with 700.
        game.Execute("MainMenuPreferencesButtonClicked");
        game.Execute("PreferencesScreenBackButtonClicked");
        game = TestGame.Relaunch();
        Assert.Equal("700", Text(game.menuManager.goldText));
        // The spare is now damaged; the game over below must rewrite it, which the next damaged
        // main save shows by loading 800.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "spareGameSave.dat"), "damaged");
        game = TestGame.Relaunch();
        TestGame.PlayDungeon(game, 1);
        game.menuManager.gameAndCharacterData.totalGoldInPosession = 800;
        TestGame.GameOver(game, 10);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "gameSave.dat"), "damaged");
        game = TestGame.Relaunch();
        Assert.Equal("800", Text(game.menuManager.goldText));
        Assert.Empty(Engine.exceptions);
    }
}
