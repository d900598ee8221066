using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a data folder of its own, and arranges cards on the
/// board the game built.
/// </summary>
public static class TestGame
{
    /// <summary>A first launch on an empty data folder: the game opens dungeon 1 with the tutorial.</summary>
    public static GameHost FirstLaunch(int seed = 1)
    {
        string folder = Path.Combine(Path.GetTempPath(), "cardgame-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        UnityEngine.Random.InitState(seed);
        Engine.log = null;
        return new GameHost();
    }

    /// <summary>The game launched again on the same data folder.</summary>
    public static GameHost Relaunch()
    {
        return new GameHost();
    }

    /// <summary>
    /// A battle in that dungeon with that hero, started from the dungeon screen as the player
    /// would, after leaving the first launch's battle. The tutorial is off.
    /// </summary>
    public static GameHost Battle(int level = 1, int characterID = 0, int seed = 1)
    {
        GameHost game = FirstLaunch(seed);
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        data.characterSelected = characterID;
        data.thisCharacterUnlocked[characterID] = true;
        data.showTutorial = false;
        for (int i = 0; i < level; i++) data.thisDungeonUnlocked[i] = true;
        game.Execute("SwitchStateToWaiting");
        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        game.Execute("MainMenuPlayButtonPressed");
        if (level == 6)
        {
            game.Execute("DungeonScreenNextScreenPressed");
            Assert.Null(game.Execute("DungeonClickOnDungeon44"));
        }
        else
        {
            Assert.Null(game.Execute("DungeonClickOnDungeon" + level));
        }
        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);
        return game;
    }

    /// <summary>
    /// Makes the card in that cell a card of the given kind and level, in place, as the new-card
    /// logic fills one (health and bonus from the level, a rotating trap's facings), and redraws it.
    /// </summary>
    public static CardData PutCard(GameHost game, int row, int column, CARDS.CardType type, CARDS.CardSubType subType, int level)
    {
        CardData card = game.levelControl.logicData.cardsDataArray[row, column];
        int id = card.ID;
        card.InstantiateEmpty();
        card.ID = id;
        card.row = row;
        card.column = column;
        card.cardType = type;
        card.cardSubType = subType;
        card.cardLevel = level;
        CARDS cards = game.gameManager.GetComponent<CARDS>();
        cards.PopulateHealthAndBonusDependingOnTypeAndSubtype(card);
        if (cards.listOfAllRotatingTraps.Contains(subType)) card.FillRotatingTrapDirectionsDataForThisCard();
        game.gameManager.GetComponent<Graphics1>().ExecuteCardAnimationForThisCardData(card, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS));
        game.Settle();
        return card;
    }
}
