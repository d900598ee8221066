using System.Linq;
using UnityEngine;
using Xunit;
using Type = CARDS.CardType;
using Sub = CARDS.CardSubType;
using Effect = CardData.CardCurrentEffect;

/// <summary>
/// What changes on the board after each move (LogicCardChangesAfterMovement) and three coins in a
/// line becoming rubies (LogicCheckForThreeCoinsInARow). The hero stands at row 1, column 1.
/// </summary>
public class AfterMoveTests
{
    /// <summary>A battle whose cards around the hero do nothing by themselves.</summary>
    static GameHost QuietBattle() => TestGame.ClearBoard(TestGame.Battle(), Type.HEALTH, Sub.HEALTH_SMALL);

    static CardData Hero(GameHost game) { return game.levelControl.logicData.characterCardData; }

    static string Cell(GameHost game, int row, int column)
    {
        return game.Grid().Split('\n')[2 - row].Split('|')[column + 1].Trim();
    }

    [Fact]
    public void AfterAMoveTheGridShowsBombsCountingTheSpiderHidingTheGoblinStealingAndTheCannonSettingTheHeroOnFire()
    {
        GameHost game = QuietBattle();
        TestGame.PutCard(game, 0, 0, Type.TRAP, Sub.BOMB, 5);
        TestGame.PutCard(game, 0, 2, Type.ENEMY, Sub.SPIDER, 5);
        TestGame.PutCard(game, 2, 1, Type.ENEMY, Sub.GOBLIN, 2);
        TestGame.PutCard(game, 0, 1, Type.TRAP, Sub.ROTATING_CANNON_1, 1);
        TestGame.PutCard(game, 1, 2, Type.ENEMY, Sub.BAT_WITH_BOMB, 1);
        game.levelControl.logicData.IncreaseGoldAndCallGoldAnimation(5, game.gameManager.GetComponent<Graphics1>(), game.levelControl);
        Assert.Equal("BOMB_5 hp 4 .....", Cell(game, 0, 0));

        // The hero kills the bat in place; the bomb it leaves is new and waits for the next step.
        Assert.Null(game.Execute("tap 1 2"));

        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);
        Assert.Equal("BOMB_4 hp 4 ....", Cell(game, 0, 0));
        Assert.Equal("SPIDER hp 0", Cell(game, 0, 2));
        Assert.Equal("GOBLIN_2 hp 2", Cell(game, 2, 1));
        Assert.Equal("BOMB_5 hp 1 .....", Cell(game, 1, 2));
        Assert.Contains("gold 3 (x1)", game.Screen());
        // The cannon below set the hero on fire; the burn hurts from the next step on.
        Assert.StartsWith("CHARACTER_KNIGHT_0 hp 10/10", Cell(game, 1, 1));
        Assert.Contains("{FireConstant}", Cell(game, 1, 1));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PoisonHealingAndBurningTickUntilTheirTimersRunOutAndAPoisonedHeroAtOneHealthLoses()
    {
        GameHost game = QuietBattle();
        CardData poisoned = TestGame.PutCard(game, 0, 0, Type.ENEMY, Sub.PIG, 9);
        CardData decaying = TestGame.PutCard(game, 0, 2, Type.ENEMY, Sub.ZOMBIE_BIG_AND_DECAYING, 5);
        CardData burning = TestGame.PutCard(game, 2, 0, Type.ENEMY, Sub.PIG, 9);
        CardData hero = Hero(game);
        // Poisoned during the move: no tick on that step.
        poisoned.currentEffect = Effect.POISONED;
        poisoned.wasPoisonedOnThisStep = true;
        burning.currentEffect = Effect.BURNING;
        burning.burningTimer = 2;
        hero.health = 5;
        hero.bonus = 2;
        hero.currentEffect = Effect.HEALING;

        // Poisoned pig, decaying zombie, burning pig, healing hero (capped at its maximum 10).
        int[][] healthsAfterEachStep =
        {
            new[] { 9, 9, 8, 7 }, new[] { 8, 8, 7, 9 }, new[] { 7, 7, 7, 10 }, new[] { 6, 6, 7, 10 }, new[] { 6, 5, 7, 10 },
        };
        foreach (int[] healths in healthsAfterEachStep)
        {
            TestGame.Moves(game);
            Assert.Equal(healths, new[] { poisoned.health, decaying.health, burning.health, hero.health });
        }
        Assert.Equal(Effect.NULL, poisoned.currentEffect);
        Assert.Equal(Effect.NULL, burning.currentEffect);
        Assert.Equal(Effect.NULL, hero.currentEffect);
        Assert.Equal(Effect.POISONED, decaying.currentEffect);
        Assert.Equal(999, decaying.poisonTimer);
        Assert.Equal(3, poisoned.poisonTimer);

        hero.health = 1;
        hero.currentEffect = Effect.POISONED;
        TestGame.Moves(game);
        Assert.Equal(LevelControl.GameState.GAMEOVER, game.levelControl.gameState);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ABombCountsDownThenExplodesOnItsNeighboursTheGoodOneSparesTheHeroDynamiteReachesDiagonallyAndThePoisonOnePoisons()
    {
        GameHost game = QuietBattle();
        CardData hero = Hero(game);
        CardData bomb = TestGame.PutCard(game, 1, 0, Type.TRAP, Sub.BOMB, 5);
        CardData weakPig = TestGame.PutCard(game, 0, 0, Type.ENEMY, Sub.PIG, 2);
        CardData diagonalPig = TestGame.PutCard(game, 0, 1, Type.ENEMY, Sub.PIG, 9);
        bomb.bombTimer = 2;
        int health = hero.health;
        TestGame.Moves(game);
        Assert.Equal("BOMB_1 hp 4 .", Cell(game, 1, 0));
        Assert.Equal(health, hero.health);

        TestGame.Moves(game);
        Assert.Equal(health - 4, hero.health);
        Assert.Equal(Type.COIN, weakPig.cardType);
        Assert.Equal(Type.COIN, bomb.cardType);
        Assert.Equal(Type.HEALTH, game.levelControl.logicData.cardsDataArray[2, 0].cardType);
        Assert.Equal(9, diagonalPig.health);

        CardData goodBomb = TestGame.PutCard(game, 1, 2, Type.TRAP, Sub.BOMB_GOOD, 6);
        CardData pig = TestGame.PutCard(game, 2, 2, Type.ENEMY, Sub.PIG, 2);
        goodBomb.bombTimer = 1;
        TestGame.Moves(game);
        Assert.Equal(health - 4, hero.health);
        Assert.Equal(Type.COIN, pig.cardType);

        CardData dynamite = TestGame.PutCard(game, 2, 0, Type.TRAP, Sub.DYNAMITE, 5);
        dynamite.bombTimer = 1;
        TestGame.Moves(game);
        Assert.Equal(health - 8, hero.health);

        CardData poisonBomb = TestGame.PutCard(game, 1, 2, Type.TRAP, Sub.BOMB_POISON, 5);
        poisonBomb.bombTimer = 1;
        TestGame.Moves(game);
        Assert.Equal(Effect.POISONED, hero.currentEffect);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ACannonSetsOnFireWhereItPointsThenTurnsAQuarterClockwiseAndSpikesOnlyTurn()
    {
        GameHost game = QuietBattle();
        CardData hero = Hero(game);
        CardData cannon = TestGame.PutCard(game, 0, 1, Type.TRAP, Sub.ROTATING_CANNON_2_2, 3);
        CardData spikes = TestGame.PutCard(game, 2, 1, Type.TRAP, Sub.ROTATING_SPIKES_1, 3);
        CardData pig = TestGame.PutCard(game, 0, 2, Type.ENEMY, Sub.PIG, 9);
        CardData potion = game.levelControl.logicData.cardsDataArray[0, 0];
        int health = hero.health;
        // Up at the hero and right at the pig: both catch fire. Then right at the pig again, which
        // burns on and keeps showing its fire, and down off the board; then down, and left at a
        // potion, which does not burn. The spikes come to point down at the hero and do nothing.
        // A burn hurts from the step after it caught fire.
        TestGame.Moves(game);
        Assert.Equal(new[] { Effect.BURNING, Effect.BURNING }, new[] { hero.currentEffect, pig.currentEffect });
        TestGame.Moves(game, 2);
        Assert.Equal(new[] { health - 2, 7 }, new[] { hero.health, pig.health });
        Assert.Contains("{FireConstant}", Cell(game, 0, 2));
        Assert.Equal(Effect.NULL, potion.currentEffect);
        Assert.Equal(new[] { LevelControl.Direction.LEFT, LevelControl.Direction.UP }, cannon.trapDirectionsList);
        Assert.Equal(new[] { LevelControl.Direction.LEFT }, spikes.trapDirectionsList);
        Assert.Equal(-270, cannon.cardRotationInDegrees);
        CardGraphics cannonGraphics = Graphics1.cardsGameObjectList.Select(card => card.GetComponent<CardGraphics>()).First(card => card.thisCardData == cannon);
        Assert.Equal(-270f, cannonGraphics.mainspriteTransform.localEulerAngles.z);
    }

    [Fact]
    public void TheGoblinStealsFromTheHeroNextToItAndItsLootHoldsWhatItStole()
    {
        GameHost game = QuietBattle();
        CardData goblin = TestGame.PutCard(game, 2, 1, Type.ENEMY, Sub.GOBLIN, 3);
        TestGame.PutCard(game, 0, 0, Type.ENEMY, Sub.GOBLIN, 1);
        // Nothing to steal yet.
        TestGame.Moves(game);
        Assert.Equal("GOBLIN_1 hp 3", Cell(game, 2, 1));

        game.levelControl.logicData.IncreaseGoldAndCallGoldAnimation(10, game.gameManager.GetComponent<Graphics1>(), game.levelControl);
        TestGame.Moves(game);
        Assert.Equal("GOBLIN_2 hp 3", Cell(game, 2, 1));
        Assert.Equal("GOBLIN_1 hp 1", Cell(game, 0, 0));
        Assert.Equal(7, game.levelControl.goldRecievedOnThisLevel);

        // It steals once more before the bomb beside it kills it.
        CardData bomb = TestGame.PutCard(game, 2, 2, Type.TRAP, Sub.BOMB, 5);
        bomb.bombTimer = 1;
        TestGame.Moves(game);
        Assert.Equal(4, game.levelControl.goldRecievedOnThisLevel);
        Assert.Equal("COIN_1 +9", Cell(game, 2, 1));
        Assert.Equal(3 + 6, goblin.bonus);
    }

    [Fact]
    public void ThreeCoinsInARowOrAColumnBecomeRubiesWorthThreeTimesAsMuch()
    {
        GameHost game = QuietBattle();
        int[,] coins = { { 0, 0 }, { 1, 0 }, { 2, 0 }, { 2, 1 }, { 2, 2 }, { 1, 2 } };
        for (int i = 0; i < 6; i++) TestGame.PutCard(game, coins[i, 0], coins[i, 1], Type.COIN, Sub.COIN_1, i + 1);
        long rubiesCreated = game.menuManager.gameAndCharacterData.achievementProgress[2];
        TestGame.Moves(game);
        // A column and a row sharing a corner: two threes, the corner turned once. The pair in
        // the last column stays.
        Assert.Equal(new[] { "RUBY +3", "RUBY +6", "RUBY +9", "RUBY +12", "RUBY +15", "COIN_1 +6" },
            Enumerable.Range(0, 6).Select(i => Cell(game, coins[i, 0], coins[i, 1])).ToArray());
        Assert.Equal(rubiesCreated + 6, game.menuManager.gameAndCharacterData.achievementProgress[2]);
    }

    [Fact]
    public void TheSpiderHidesEveryOtherStepSpikesFoldAndTheHealerMageHealsTheEnemiesBesideIt()
    {
        GameHost game = QuietBattle();
        CardData spider = TestGame.PutCard(game, 0, 2, Type.ENEMY, Sub.SPIDER, 5);
        TestGame.PutCard(game, 2, 0, Type.TRAP, Sub.FOLDING_SPIKES, 3);
        // Burning, the hidden spider's health still reads 0.
        spider.currentEffect = Effect.BURNING;
        spider.burningTimer = 2;
        TestGame.PutCard(game, 2, 1, Type.ENEMY, Sub.MAGE_HEALING_OTHERS, 5);
        TestGame.PutCard(game, 2, 2, Type.ENEMY, Sub.PIG, 4);
        string[][] cellsAfterEachStep =
        {
            new[] { "SPIDER hp 0", "FOLDING_SPIKES_OFF hp 0", "PIG hp 5", "MAGE_HEALING_OTHERS hp 5" },
            new[] { "SPIDER hp 5", "FOLDING_SPIKES hp 3", "PIG hp 6", "MAGE_HEALING_OTHERS hp 5" },
        };
        foreach (string[] cells in cellsAfterEachStep)
        {
            TestGame.Moves(game);
            Assert.Equal(cells, new[] { Cell(game, 0, 2), Cell(game, 2, 0), Cell(game, 2, 2), Cell(game, 2, 1) });
        }
    }
}
