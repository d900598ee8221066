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
}
