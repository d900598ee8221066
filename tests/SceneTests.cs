using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void FirstLaunchOpensTheFirstBattleWithTheHeroOnA3x3Grid()
    {
        GameHost game = TestGame.FirstLaunch();
        Assert.True(game.menuManager.battleScreen.activeSelf);
        Assert.Equal(9, Graphics1.cardsGameObjectList.Count);
        CardData hero = game.CardAt(1, 1);
        Assert.Equal(CARDS.CardType.CHARACTER, hero.cardType);
        Assert.Same(game.levelControl.logicData.characterCardData, hero);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ABattleStartedFromTheDungeonScreenRunsInThatDungeon()
    {
        GameHost game = TestGame.Battle(6, 2);
        Assert.Equal(16, Graphics1.cardsGameObjectList.Count);
        Assert.Equal(CARDS.CardSubType.CHARACTER_VIKING, game.levelControl.logicData.characterCardData.cardSubType);
        Assert.Empty(Engine.exceptions);
    }
}
