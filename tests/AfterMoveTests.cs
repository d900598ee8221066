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
    /// <summary>The end of a move, as the clash reaches it.</summary>
    static void Step(GameHost game, int steps = 1)
    {
        for (int i = 0; i < steps; i++)
        {
            game.levelControl.gameState = LevelControl.GameState.MOVING;
            game.levelControl.DoAfterCollisionLogicDoesItsThingAndAllMovementStops();
            game.Settle();
        }
    }

    /// <summary>A battle whose cards around the hero do nothing by themselves.</summary>
    static GameHost QuietBattle(int characterID = 0)
    {
        GameHost game = TestGame.Battle(1, characterID);
        for (int row = 0; row < 3; row++)
            for (int column = 0; column < 3; column++)
                if (row != 1 || column != 1) TestGame.PutCard(game, row, column, Type.HEALTH, Sub.HEALTH_SMALL, 1);
        return game;
    }

    static CardData Hero(GameHost game) { return game.levelControl.logicData.characterCardData; }

    static string Cell(GameHost game, int row, int column)
    {
        return game.Grid().Split('\n')[2 - row].Split('|')[column + 1].Trim();
    }

    [Fact]
    public void AfterAMoveTheGridShowsBombsCountingTheSpiderHidingTheGoblinStealingAndTheCannonFiring()
    {
        GameHost game = QuietBattle();
        TestGame.PutCard(game, 0, 0, Type.TRAP, Sub.BOMB, 5);
        TestGame.PutCard(game, 0, 2, Type.ENEMY, Sub.SPIDER, 5);
        TestGame.PutCard(game, 2, 1, Type.ENEMY, Sub.GOBLIN, 2);
        TestGame.PutCard(game, 0, 1, Type.TRAP, Sub.ROTATING_CANNON_1, 1);
        game.levelControl.logicData.IncreaseGoldAndCallGoldAnimation(5, game.gameManager.GetComponent<Graphics1>(), game.levelControl);
        Assert.Equal("BOMB_5 hp 4 .....", Cell(game, 0, 0));

        Step(game);

        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);
        Assert.Equal("BOMB_4 hp 4 ....", Cell(game, 0, 0));
        Assert.Equal("SPIDER hp 0", Cell(game, 0, 2));
        Assert.Equal("GOBLIN_2 hp 2", Cell(game, 2, 1));
        Assert.Contains("gold 3 (x1)", game.Screen());
        Assert.StartsWith("CHARACTER_KNIGHT_0 hp 8/10", Cell(game, 1, 1));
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
            Step(game);
            Assert.Equal(healths, new[] { poisoned.health, decaying.health, burning.health, hero.health });
        }
        Assert.Equal(Effect.NULL, poisoned.currentEffect);
        Assert.Equal(Effect.NULL, burning.currentEffect);
        Assert.Equal(Effect.NULL, hero.currentEffect);
        Assert.Equal(Effect.POISONED, decaying.currentEffect);
        Assert.Equal(3, poisoned.poisonTimer);

        hero.health = 1;
        hero.currentEffect = Effect.POISONED;
        Step(game);
        Assert.Equal(LevelControl.GameState.GAMEOVER, game.levelControl.gameState);
        Assert.Empty(Engine.exceptions);
    }
}
