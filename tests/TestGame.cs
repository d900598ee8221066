using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a data folder of its own, arranges cards on the board
/// the game built, and takes the steps many tests share (to the main menu, into a dungeon, the end
/// of a move, a game over).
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

    /// <summary>The main menu after the first launch's battle, with the progress arranged before it saves.</summary>
    public static GameHost MainMenu(Action<GameAndCharacterData> arrange = null, int seed = 1)
    {
        GameHost game = FirstLaunch(seed);
        game.Execute("SwitchStateToWaiting");
        arrange?.Invoke(game.menuManager.gameAndCharacterData);
        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        Assert.True(game.menuManager.mainMenuScreen.activeInHierarchy);
        return game;
    }

    /// <summary>
    /// A battle in that dungeon with that hero, started from the dungeon screen as the player
    /// would, after leaving the first launch's battle. The tutorial is off.
    /// </summary>
    public static GameHost Battle(int level = 1, int characterID = 0, int seed = 1)
    {
        GameHost game = MainMenu(data =>
        {
            data.characterSelected = characterID;
            data.thisCharacterUnlocked[characterID] = true;
            data.showTutorial = false;
            for (int i = 0; i < level; i++) data.thisDungeonUnlocked[i] = true;
        }, seed);
        PlayDungeon(game, level);
        return game;
    }

    /// <summary>Opens that dungeon, unlocked already, from the main menu's play button.</summary>
    public static void PlayDungeon(GameHost game, int level)
    {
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
    }

    /// <summary>
    /// Makes the card in that cell a card of the given kind and level, in place, as the new-card
    /// logic fills one (health and bonus from the level, a rotating trap's facings), and redraws it.
    /// It keeps the age of the card it replaces, so it acts on the steps that card would have.
    /// </summary>
    public static CardData PutCard(GameHost game, int row, int column, CARDS.CardType type, CARDS.CardSubType subType, int level)
    {
        CardData card = game.levelControl.logicData.cardsDataArray[row, column];
        int id = card.ID;
        int age = card.thisCardAgeInSteps;
        card.InstantiateEmpty();
        card.ID = id;
        card.thisCardAgeInSteps = age;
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

    /// <summary>
    /// Every card but the hero becomes this card at level 1 (an empty card unless told), so
    /// nothing acts on the board but what the test puts there.
    /// </summary>
    public static GameHost ClearBoard(GameHost game, CARDS.CardType type = CARDS.CardType.RARE_BONUS, CARDS.CardSubType subType = CARDS.CardSubType.EMPTY)
    {
        foreach (CardData card in game.levelControl.logicData.cardsDataArray)
            if (card.cardType != CARDS.CardType.CHARACTER) PutCard(game, card.row, card.column, type, subType, 1);
        Assert.Equal(CARDS.CardType.CHARACTER, game.CardAt(1, 1).cardType);
        return game;
    }

    /// <summary>Moves as the clash ends them: the state is MOVING and the end of the move runs.</summary>
    public static void Moves(GameHost game, int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            game.levelControl.gameState = LevelControl.GameState.MOVING;
            game.levelControl.DoAfterCollisionLogicDoesItsThingAndAllMovementStops();
            game.Settle();
        }
    }

    /// <summary>
    /// A real move: the hero clashes with this card (an empty one unless told), put in the cell
    /// below it (above it on the bottom row).
    /// </summary>
    public static CardData TapACardPutBelowTheHero(GameHost game, CARDS.CardType type = CARDS.CardType.RARE_BONUS, CARDS.CardSubType subType = CARDS.CardSubType.EMPTY, int level = 1)
    {
        CardData hero = game.levelControl.logicData.characterCardData;
        int row = hero.row > 0 ? hero.row - 1 : hero.row + 1;
        CardData card = PutCard(game, row, hero.column, type, subType, level);
        Assert.Null(game.Execute("tap " + row + " " + hero.column));
        return card;
    }

    /// <summary>Ends the run with this gold: the hero, at 1 health and without a weapon, falls to an enemy.</summary>
    public static void GameOver(GameHost game, int gold)
    {
        game.levelControl.goldRecievedOnThisLevel = gold;
        CardData hero = game.levelControl.logicData.characterCardData;
        hero.health = 1;
        hero.mainWeaponAttackValue = 0;
        TapACardPutBelowTheHero(game, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 5);
        Assert.Equal(LevelControl.GameState.GAMEOVER, game.levelControl.gameState);
    }
}
