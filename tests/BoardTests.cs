/*
 * Checks the board a battle starts with and the two helpers behind it: making a new card in a cell
 * and finding a card's neighbour. Each test builds a fresh game through TestGame.Battle. It then
 * compares the game's LogicData grid, indexed [row, column], with the card objects Graphics1 holds
 * and with GameHost.CardAt.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using T = CARDS.CardType;
using S = CARDS.CardSubType;

public class BoardTests
{
    /// <summary>
    /// Each row gives the level, the character, the board side, the weapon the hero holds and its
    /// attack; on the 4 by 4 board the hero still stands at row 1, column 1.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 3, S.SWORD2, 3)]
    [InlineData(6, 2, 4, S.SWORD1, 12)]
    public void ALevelStartsWithEveryCellFilledAndTheHeroHoldingItsWeaponWithTheHealthItsScreenShows(int level, int characterID, int size, S weapon, int attack)
    {
        GameHost game = TestGame.Battle(level, characterID);
        LogicData logicData = game.levelControl.logicData;
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        CardData hero = logicData.characterCardData;
        Assert.Equal((T.CHARACTER, 1, 1, weapon, attack), (hero.cardType, hero.row, hero.column, hero.weaponSubTypeInPosession, hero.mainWeaponAttackValue));
        // Starting health is the character's base health plus its level, and the hero starts full.
        int health = data.characterREALBaseHealth[characterID] + data.characterLevels[characterID];
        Assert.Equal((health, health), (hero.health, hero.maxHealth));
        Assert.Equal(size * size, Graphics1.cardsGameObjectList.Count);
        for (int row = 0; row < size; row++)
            for (int column = 0; column < size; column++)
            {
                CardData card = logicData.cardsDataArray[row, column];
                Assert.Equal((row, column), (card.row, card.column));
                Assert.Same(card, game.CardAt(row, column));
                // Only the hero's cell may hold a CHARACTER card.
                Assert.Equal(card == hero, card.cardType == T.CHARACTER);
                Assert.NotEqual(T.NULL, card.cardType);
            }
        // No two cells share a card ID, so there are 9 distinct IDs on a 3 by 3 board.
        Assert.Equal(size * size, logicData.cardsDataArray.Cast<CardData>().Select(card => card.ID).Distinct().Count());
        Assert.Contains(logicData.lastCreatedCardData, logicData.cardsDataArray.Cast<CardData>());
        Assert.True(game.menuManager.weaponCellGroup.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>
    /// Many new cards in one cell, as moves would make them: each is of a subtype the dungeon allows
    /// at its level, the level is drawn up to the difficulty, a rotating trap faces its ways once,
    /// and a chest holds only what may come in a chest of its kind. A new stage brings the
    /// max-health card next. Cards the dungeon lists below its starting difficulty come up too.
    /// </summary>
    [Fact]
    public void ANewCardIsOfAnAllowedSubTypeAndLevelAndOnlyChestableCardsComeInChests()
    {
        GameHost game = TestGame.Battle(3);
        LogicData logicData = game.levelControl.logicData;
        CARDS cards = game.gameManager.GetComponent<CARDS>();
        int stage = logicData.gameStage;
        // Kept for the last assertion, which uses integer halving: a starting difficulty of 5
        // looks for a drawn subtype whose level range tops out below 2.
        int startingDifficulty = (int)logicData.currentDifficulty;
        HashSet<S> drawn = new HashSet<S>();
        bool maxHealthCardIsDue = false;
        HashSet<S> chestsHeld = new HashSet<S>();
        // The assertions after the loop require these 300 draws at row 0, column 0 to pass stage 2
        // and to include a chest.
        for (int i = 0; i < 300; i++)
        {
            // This is read before the card is made, so the level bound is the difficulty in force
            // for that draw.
            int difficulty = (int)logicData.currentDifficulty;
            CardData card = game.levelControl.logicNewCard.CreateNewCardAtThisPosition(0, 0);
            Assert.Same(card, logicData.cardsDataArray[0, 0]);
            Assert.Same(card, logicData.lastCreatedCardData);
            S subType = card.cardSubType;
            if (card.cardType == T.CHEST)
            {
                // For a chest, the checks apply to what it becomes once opened, which needs a
                // nonzero chance of coming in a chest of that kind.
                subType = card.nextCardSubTypeAfterOpeningChest;
                chestsHeld.Add(subType);
                Assert.True(card.cardSubType == S.CHEST_GOOD ? cards.GetProbabilityOfTurningThisCardIntoGoodChest(subType) > 0 : cards.GetProbabilityOfTurningThisCardIntoBadChest(subType) > 0);
            }
            else
            {
                Assert.True(cards.GetProbabilityOfTurningThisCardIntoGoodChest(subType) < 1 && cards.GetProbabilityOfTurningThisCardIntoBadChest(subType) < 1);
            }
            if (maxHealthCardIsDue)
            {
                // The card right after a stage rise must be, or hold, the max-health card, and its
                // level goes unchecked.
                Assert.Equal(S.MAX_HEALTH_INCREASE, subType);
            }
            else
            {
                Assert.InRange(card.cardLevel, 1, difficulty);
                drawn.Add(subType);
                // COIN_1 passes at any level.
                Assert.True(subType == S.COIN_1 || cards.availableSubTypesOfThisCardLevel[card.cardLevel].Contains(subType), subType + " at level " + card.cardLevel);
            }
            // A blank card with the same subtype, filled once, gives the expected facings, so the
            // new card's list must match a single fill.
            CardData facings = new CardData();
            facings.InstantiateEmpty();
            facings.cardSubType = subType;
            facings.FillRotatingTrapDirectionsDataForThisCard();
            Assert.Equal(facings.trapDirectionsList, card.trapDirectionsList);
            // This is set after the checks, so it applies to the next draw.
            maxHealthCardIsDue = logicData.gameStage > stage;
            stage = logicData.gameStage;
        }
        Assert.True(logicData.gameStage > 2);
        Assert.NotEmpty(chestsHeld);
        Assert.Contains(drawn, subType => cards.GetcardLevelRange(subType).y < startingDifficulty / 2);
    }

    [Fact]
    public void TheNeighbourOfACardIsTheNextCellsCardOrNullOffTheGrid()
    {
        GameHost game = TestGame.Battle();
        CardData[,] board = game.levelControl.logicData.cardsDataArray;
        LogicHelperMethods helper = game.gameManager.GetComponent<LogicHelperMethods>();
        (LevelControl.Direction direction, int row, int column)[] steps = {
            (LevelControl.Direction.UP, 1, 0), (LevelControl.Direction.DOWN, -1, 0), (LevelControl.Direction.RIGHT, 0, 1), (LevelControl.Direction.LEFT, 0, -1) };
        // UP adds one to the row and RIGHT adds one to the column; the bounds below assume the
        // default 3 by 3 board.
        foreach (CardData card in board)
        {
            foreach ((LevelControl.Direction direction, int row, int column) in steps)
            {
                bool onTheGrid = card.row + row >= 0 && card.row + row < 3 && card.column + column >= 0 && card.column + column < 3;
                Assert.Same(onTheGrid ? board[card.row + row, card.column + column] : null, helper.GetCardInThisDirectionFromThisCard(card, direction));
                Assert.Equal(onTheGrid, helper.CanIMoveInThisDirectionFromThisCardWithoutGoingOutOfTheArrayBoundaries(card, direction));
            }
            // Direction NULL gives no neighbour for any card.
            Assert.Null(helper.GetCardInThisDirectionFromThisCard(card, LevelControl.Direction.NULL));
        }
        // A null card gives null rather than an exception.
        Assert.Null(helper.GetCardInThisDirectionFromThisCard(null, LevelControl.Direction.UP));
    }
}
