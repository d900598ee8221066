using System.Linq;
using UnityEngine;
using Xunit;

public class UnlockTests
{
    /// <summary>A move that ends with the run's gold at this value, as LevelControl settles every move.</summary>
    static void MoveEndsWithGold(GameHost game, int gold)
    {
        game.levelControl.goldRecievedOnThisLevel = gold;
        game.levelControl.gameState = LevelControl.GameState.MOVING;
        game.levelControl.DoAfterCollisionLogicDoesItsThingAndAllMovementStops();
        game.Settle();
    }

    /// <summary>The hero takes a coin of this value from the cell below it (above it on the bottom row).</summary>
    static void TakeCoin(GameHost game, int value)
    {
        CardData hero = game.levelControl.logicData.characterCardData;
        int row = hero.row > 0 ? hero.row - 1 : hero.row + 1;
        TestGame.PutCard(game, row, hero.column, CARDS.CardType.COIN, CARDS.CardSubType.COIN_1, 1).bonus = value;
        Assert.Null(game.Execute("tap " + row + " " + hero.column));
    }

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
        TakeCoin(game, 160);
        Assert.Equal(160, game.levelControl.goldRecievedOnThisLevel);
        Assert.Equal(new[] { "New dungeon unlocked!", "New hero unlocked!", "New power unlocked!" }, UnlockPanels());
        Assert.True(data.thisDungeonUnlocked[1]);
        Assert.True(data.thisCharacterUnlocked[1]);
        Assert.True(data.thisPowerUnlocked[1]);
        // The Cactus, Thief and Blacksmith need 0 in dungeon 1 but are sold for gold.
        Assert.False(data.thisCharacterUnlocked[5] || data.thisCharacterUnlocked[6] || data.thisCharacterUnlocked[7]);

        game.Execute("wait 3");
        TakeCoin(game, 10);
        int gold = game.levelControl.goldRecievedOnThisLevel;
        Assert.Empty(UnlockPanels());
        Assert.Equal(gold, data.thisDungeonHighScore[0]);
        Assert.Equal(gold, data.thisCharacterHighScore[0]);
        Assert.Equal(gold, data.achievementProgress[8]);

        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        game.Execute("MainMenuPlayButtonPressed");
        Assert.EndsWith(" " + gold, game.menuManager.dungeonDescriptionTexts[0].GetComponent<TextMesh>().text);
        Assert.Null(game.Execute("DungeonClickOnDungeon2"));
        Assert.Equal(2, game.levelControl.currentLevel);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AHeroOrPowerCountsOnlyItsOwnDungeonAndDungeon6IsNeverEarnedByScore()
    {
        GameHost game = TestGame.Battle(5);
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        // The Alchemist needs 5500 in dungeon 5; the Vampire 6000 in dungeon 4, every power a
        // score in dungeons 1 to 4.
        MoveEndsWithGold(game, 6000);
        Assert.Equal(new[] { "New hero unlocked!" }, UnlockPanels());
        Assert.True(data.thisCharacterUnlocked[8]);
        Assert.False(data.thisCharacterUnlocked[4]);
        Assert.Equal(1, data.thisPowerUnlocked.Count(unlocked => unlocked));
        Assert.False(data.thisDungeonUnlocked[5]);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PlayOpensTheDungeonsTheSavedHighScoresHaveEarned()
    {
        GameHost game = TestGame.FirstLaunch();
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        game.Execute("SwitchStateToWaiting");
        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        // As a cloud load leaves them: dungeon 3's record earns dungeon 4, dungeon 4's does not
        // reach dungeon 5's 5000.
        data.thisDungeonHighScore[2] = 2500;
        data.thisDungeonHighScore[3] = 4999;
        game.Execute("MainMenuPlayButtonPressed");
        Assert.Equal(new[] { true, false, false, true, false, false }, data.thisDungeonUnlocked.Take(6));
        Assert.Null(game.Execute("DungeonClickOnDungeon4"));
        Assert.Equal("refused: DungeonClickOnDungeon2 (its button is hidden or off)", game.Execute("DungeonClickOnDungeon2"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheTutorialHoldsTheFirstBattleUntilItIsClosed()
    {
        GameHost game = TestGame.FirstLaunch();
        Assert.Contains("TutorialPanel(Clone)", game.Screen());
        game.Execute("tap 2 1");
        Assert.Equal(LevelControl.GameState.TUTORIAL, game.levelControl.gameState);
        Assert.NotNull(LevelControl.cardDataInQueToInteract);

        Assert.Null(game.Execute("SwitchStateToWaiting"));
        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);
        Assert.DoesNotContain("TutorialPanel", game.Screen());
        Assert.Equal("refused: SwitchStateToWaiting (its button is hidden or off)", game.Execute("SwitchStateToWaiting"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ASkinChosenForOneHeroLeavesTheOthersAndShowsAfterARestart()
    {
        GameHost game = TestGame.FirstLaunch();
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        game.Execute("SwitchStateToWaiting");
        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        data.thisCharacterHighScore[0] = 1200;
        data.thisCharacterHighScore[1] = 3000;
        game.Execute("MainMenuCharacterClicked");
        game.Execute("CharacterMenuRightButtonClick");
        game.Execute("CharacterScreenSkinButtonClicked");
        game.Execute("SkinScreenTapOnScreen4");
        game.Execute("SkinsScreenBackButonClicked");
        game.Execute("CharacterMenuLeftButtonClick");
        game.Execute("CharacterScreenSkinButtonClicked");
        game.Execute("SkinScreenTapOnScreen2");
        // Skin 3 needs more than 2500 with the Knight: refused, the star info shows instead.
        game.Execute("SkinScreenTapOnScreen3");
        Assert.True(game.menuManager.characterStarInfoPanel.activeSelf);
        Assert.True(game.menuManager.skinOutlines[2].activeSelf);

        game = TestGame.Relaunch();
        Assert.Equal("CHARACTER_KNIGHT_2", game.menuManager.mainMenuCharacterSprite.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("CHARACTER_MAGE_4", game.menuManager.GetSkinSpriteFromCharacterIDAndSavedSkinIndex(1).name);
        Assert.Equal("CHARACTER_VIKING_0", game.menuManager.GetSkinSpriteFromCharacterIDAndSavedSkinIndex(2).name);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ATranslatedTextLongerThanItsLineIsWrappedBetweenWords()
    {
        GameHost game = TestGame.FirstLaunch();
        // The portal room's name, written as CardGraphics.ShowPortalMessage writes it.
        GameObject message = (GameObject)Resources.Load("Prefabs/Portal/PortalRoomMessage");
        GameObject label = message.GetComponent<ReferenceToTextChild>().textObject;
        label.GetComponent<TextController111>().textCode = 712;
        label.GetComponent<Wrapping>().maxCharactersInLine = 12;
        label = Object.Instantiate(message).GetComponent<ReferenceToTextChild>().textObject;
        game.Settle();
        Assert.Equal("Could not\nsave the\ngame.\nPlease try\nagain later.", label.GetComponent<TextMesh>().text);
    }
}
