/*
 * Checks that a language chosen in the preferences reaches both the main menu's text and the names
 * on battle cards. From the first launch it leaves the opening battle, turns card names on, picks
 * French and returns to the main menu, then enters dungeon 1 and reads a coin's name.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void AChosenLanguageShowsOnTheMainMenuAndOnTheCardsNames()
    {
        GameHost game = TestGame.FirstLaunch();
        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        game.Execute("MainMenuPreferencesButtonClicked");
        game.Execute("PreferencesShowCardsNamesOnClicked");
        game.Execute("PreferencesChooseLanguageButtonClicked");
        game.Execute("LanguageFRbuttonPressed");
        game.Execute("LanguageScreenBackButtonClicked");
        game.Execute("PreferencesScreenBackButtonClicked");
        Assert.Equal("Se connecter", game.menuManager.signInNameText.GetComponent<TextMesh>().text);

        game.Execute("MainMenuPlayButtonPressed");
        game.Execute("DungeonClickOnDungeon1");
        // A coin is put at (0,1) and its card object found by that cell, since its name text shows
        // the chosen language.
        TestGame.PutCard(game, 0, 1, CARDS.CardType.COIN, CARDS.CardSubType.COIN_1, 2);
        CardGraphics coin = Graphics1.cardsGameObjectList.Find(card => card.GetComponent<CardGraphics>().thisCardData.row == 0
            && card.GetComponent<CardGraphics>().thisCardData.column == 1).GetComponent<CardGraphics>();
        Assert.True(coin.nameTextObject.activeSelf);
        Assert.Equal("Pièce", coin.NameTextMesh.text);
        Assert.Empty(Engine.exceptions);
    }
}
