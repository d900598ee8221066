/*
 * Tests check the unlocks that scores earn: the popups shown for each new dungeon, hero and power,
 * the high scores kept, and the dungeon buttons that follow. Battles start through TestGame.Battle
 * with the tutorial off, and score comes from a tapped coin or from setting the level gold and
 * running the end of a move. Two tests cover the first launch: the tutorial holding the first tap,
 * and a translated text wrapped between words.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UnlockTests
{
    /// <summary>
    /// Popup texts are sorted, so the check does not depend on the order the unlocks fire in.
    /// </summary>
    static string[] UnlockPanels()
    {
        return Engine.SceneObjects().Where(go => go.name == "BasicUnlockedPrefab(Clone)")
            .Select(go => go.GetComponentInChildren<TextMesh>().text).OrderBy(text => text).ToArray();
    }

    [Fact]
    public void Scoring160InDungeon1UnlocksDungeon2AHeroAndAPowerEachShownOnce()
    {
        GameHost game = TestGame.Battle(1);
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        // The hero takes a coin worth 160, its level.
        TestGame.TapACardPutBelowTheHero(game, CARDS.CardType.COIN, CARDS.CardSubType.COIN_1, 160);
        Assert.Equal(160, game.levelControl.goldRecievedOnThisLevel);
        // Dungeon 2, hero 1 and power 1 each show one popup.
        Assert.Equal(new[] { "New dungeon unlocked!", "New hero unlocked!", "New power unlocked!" }, UnlockPanels());
        Assert.True(data.thisDungeonUnlocked[1]);
        Assert.True(data.thisCharacterUnlocked[1]);
        Assert.True(data.thisPowerUnlocked[1]);
        // The Cactus, Thief and Blacksmith need 0 in dungeon 1 but are sold for gold.
        Assert.False(data.thisCharacterUnlocked[5] || data.thisCharacterUnlocked[6] || data.thisCharacterUnlocked[7]);

        // The second coin must not show the three popups again, though the score still passes 160.
        game.Execute("wait 3");
        TestGame.TapACardPutBelowTheHero(game, CARDS.CardType.COIN, CARDS.CardSubType.COIN_1, 10);
        int gold = game.levelControl.goldRecievedOnThisLevel;
        Assert.Empty(UnlockPanels());
        // The dungeon record, the hero record and achievement 8 all take the run's total gold.
        Assert.Equal(gold, data.thisDungeonHighScore[0]);
        Assert.Equal(gold, data.thisCharacterHighScore[0]);
        Assert.Equal(gold, data.achievementProgress[8]);

        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        game.Execute("MainMenuPlayButtonPressed");
        // The dungeon screen's description for dungeon 1 ends with its new record.
        Assert.EndsWith(" " + gold, game.menuManager.dungeonDescriptionTexts[0].GetComponent<TextMesh>().text);
        Assert.Null(game.Execute("DungeonClickOnDungeon2"));
        Assert.Equal(2, game.levelControl.currentLevel);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AHeroOrPowerCountsOnlyItsOwnDungeonAndDungeon6IsNeverEarnedByScore()
    {
        // Dungeons 1 to 5 are unlocked and the run is in dungeon 5.
        GameHost game = TestGame.Battle(5);
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        // The Alchemist needs 5500 in dungeon 5; the Vampire 6000 in dungeon 4, every power a
        // score in dungeons 1 to 4.
        game.levelControl.goldRecievedOnThisLevel = 6000;
        // Setting the gold shows nothing by itself; the end of the move is where the unlocks are
        // checked.
        TestGame.Moves(game);
        Assert.Equal(new[] { "New hero unlocked!" }, UnlockPanels());
        Assert.True(data.thisCharacterUnlocked[8]);
        Assert.False(data.thisCharacterUnlocked[4]);
        // The one unlocked power is the one the save starts with, since 6000 in dungeon 5 earns
        // none.
        Assert.Equal(1, data.thisPowerUnlocked.Count(unlocked => unlocked));
        Assert.False(data.thisDungeonUnlocked[5]);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PlayOpensTheDungeonsTheSavedHighScoresHaveEarned()
    {
        GameHost game = TestGame.MainMenu();
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        // As a cloud load leaves them: dungeon 3's record earns dungeon 4, dungeon 4's does not
        // reach dungeon 5's 5000.
        data.thisDungeonHighScore[2] = 2500;
        data.thisDungeonHighScore[3] = 4999;
        game.Execute("MainMenuPlayButtonPressed");
        // Dungeon 1 stays open and dungeon 4 opens from dungeon 3's 2500, while dungeons 2 and 3
        // stay locked because their earlier dungeons hold no record.
        Assert.Equal(new[] { true, false, false, true, false, false }, data.thisDungeonUnlocked.Take(6));
        Assert.Null(game.Execute("DungeonClickOnDungeon4"));
        // A locked dungeon's button is hidden, so Execute refuses it with this message in place of
        // null.
        Assert.Equal("refused: DungeonClickOnDungeon2 (its button is hidden or off)", game.Execute("DungeonClickOnDungeon2"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheTutorialHoldsTheFirstBattleUntilItIsClosed()
    {
        GameHost game = TestGame.FirstLaunch();
        Assert.Contains("TutorialPanel(Clone)", game.Screen());
        // A tap during the tutorial does not move; the state stays TUTORIAL and the tapped card
        // waits in the static queue.
        game.Execute("tap 2 1");
        Assert.Equal(LevelControl.GameState.TUTORIAL, game.levelControl.gameState);
        Assert.NotNull(LevelControl.cardDataInQueToInteract);

        Assert.Null(game.Execute("SwitchStateToWaiting"));
        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);
        Assert.DoesNotContain("TutorialPanel", game.Screen());
        // Once the panel is closed its button is gone, so a second press is refused.
        Assert.Equal("refused: SwitchStateToWaiting (its button is hidden or off)", game.Execute("SwitchStateToWaiting"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ATranslatedTextLongerThanItsLineIsWrappedBetweenWords()
    {
        GameHost game = TestGame.FirstLaunch();
        // The portal room's name, written as CardGraphics.ShowPortalMessage writes it.
        GameObject message = (GameObject)Resources.Load("Prefabs/Portal/PortalRoomMessage");
        GameObject label = message.GetComponent<ReferenceToTextChild>().textObject;
        // The loaded prefab itself is changed, so the clone made below starts with this text code
        // and a 12-character line limit.
        label.GetComponent<TextController111>().textCode = 712;
        label.GetComponent<Wrapping>().maxCharactersInLine = 12;
        label = Object.Instantiate(message).GetComponent<ReferenceToTextChild>().textObject;
        // Settle lets the text controller fill in and wrap the clone's text.
        game.Settle();
        // Words are kept whole: "Could not" has 9 characters, and adding " save" would make 14,
        // over 12, so "save" starts the next line.
        Assert.Equal("Could not\nsave the\ngame.\nPlease try\nagain later.", label.GetComponent<TextMesh>().text);
    }
}
