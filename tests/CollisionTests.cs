/*
 * Checks what a tapped card does to the hero in a battle: fights with and without a weapon, loot,
 * coins, weapons, healing, traps, chests, ore, the shuffle, hurricane and portal cards, refused
 * moves and the rules of particular heroes. Each test starts from Battle, whose emptied board
 * leaves the tapped card as the only cause of change. It places a card with StepOn or
 * TestGame.PutCard, taps it, and asserts on the hero's CardData, the grid and the menu objects.
 * AssertSettledBoard then checks that the logic grid, the cell lookup and the card objects on
 * screen agree once the move is over. Engine.log and Engine.exceptions are static, so a test that
 * reads sounds first installs its own log hook.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using T = CARDS.CardType;
using S = CARDS.CardSubType;

public class CollisionTests
{
    /// <summary>
    /// A battle whose cards, the hero's aside, are all empty cards, which do nothing between moves,
    /// so a move's outcome is the clash alone.
    /// </summary>
    static GameHost Battle(int characterID = 0) => TestGame.ClearBoard(TestGame.Battle(1, characterID));

    /// <summary>
    /// The hero's own card object; it stays the same across moves while its row and column follow
    /// it, so positions are read again after each move.
    /// </summary>
    static CardData Hero(GameHost game) => game.levelControl.logicData.characterCardData;

    /// <summary>
    /// Puts the card beside the hero (right, or left at the edge) and taps it. The move's new card
    /// is the max-health card (perhaps in a chest), which does nothing by itself either.
    /// </summary>
    static CardData StepOn(GameHost game, T type, S subType, int level)
    {
        CardData hero = Hero(game);
        // Set again before every tap, so the flag holds for this move whatever an earlier move
        // left in it.
        game.levelControl.logicData.HPIncreaseCardShouldAppear = true;
        // Columns run 0 to 2. A hero in column 0 or 1 gets the card on its right, one in column 2
        // on its left: from (1,1) the card goes to (1,2); once the hero has stepped there, the
        // next call puts its card at (1,1).
        int column = hero.column < 2 ? hero.column + 1 : hero.column - 1;
        CardData card = TestGame.PutCard(game, hero.row, column, type, subType, level);
        // Execute answers null when the input is taken, so a tap the game refuses fails here
        // instead of leaving an unchanged board for the caller's asserts.
        Assert.Null(game.Execute("tap " + hero.row + " " + column));
        // The placed object is returned even if the move turned it into something else, so callers
        // can read what it became or its own health.
        return card;
    }

    /// <summary>
    /// Called at the end of a test to check that the move has fully ended and left the board
    /// consistent.
    /// </summary>
    static void AssertSettledBoard(GameHost game)
    {
        LogicData logicData = game.levelControl.logicData;
        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);
        for (int row = 0; row < 3; row++)
            for (int column = 0; column < 3; column++)
            {
                CardData card = logicData.cardsDataArray[row, column];
                // Every card must carry the coordinates of the cell that holds it; a card shifted
                // in the array without its row and column updated fails here.
                Assert.Equal((row, column), (card.row, card.column));
                Assert.Same(card, game.CardAt(row, column));
            }
        // Nine objects for nine cells: an object left behind by a used-up card, or one not made
        // for a new card, changes the count.
        Assert.Equal(9, Graphics1.cardsGameObjectList.Count);
        // Exceptions raised inside the game are gathered here rather than thrown, so this is where
        // they fail the test.
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AnEnemyIsFoughtWithTheWeaponWhichWearsAndBreaksAndLeavesItsLootInPlace()
    {
        GameHost game = Battle();
        int health = Hero(game).health;
        CardData skeleton = TestGame.PutCard(game, 1, 2, T.ENEMY, S.SKELETON, 2);
        CardData pig = TestGame.PutCard(game, 1, 0, T.ENEMY, S.PIG, 5);
        // ProcessClickedCard starts the move without running it to its end, so the state can still
        // be read as MOVING.
        game.levelControl.ProcessClickedCard(skeleton);
        Assert.Equal(LevelControl.GameState.MOVING, game.levelControl.gameState);
        // The beaten skeleton has already turned into a coin in its own cell.
        Assert.Equal((S.COIN_1, 1, 2), (skeleton.cardSubType, skeleton.row, skeleton.column));
        // The blow falls on the weapon: health is unchanged, the sword is left at attack 1, and
        // the hero stays at (1,1) since a fight does not move it.
        Assert.Equal((health, S.SWORD2, 1, 1, 1), (Hero(game).health, Hero(game).weaponSubTypeInPosession, Hero(game).mainWeaponAttackValue, Hero(game).row, Hero(game).column));
        Assert.Equal(1, game.menuManager.gameAndCharacterData.achievementProgress[0]);

        // Tapped during the move, the pig is queued and fought once, when the move has settled.
        game.Execute("tap 1 0");
        Assert.Null(LevelControl.cardDataInQueToInteract);
        Assert.Same(skeleton, game.CardAt(1, 2));
        // The pig of 5 takes the weapon's last point of attack and is left at 4, still a pig; the
        // weapon then breaks.
        Assert.Equal((4, S.PIG), (pig.health, pig.cardSubType));
        // With the weapon broken the hero holds none at attack 0, and its health is still the
        // starting value.
        Assert.Equal((health, S.NULL, 0), (Hero(game).health, Hero(game).weaponSubTypeInPosession, Hero(game).mainWeaponAttackValue));
        Assert.False(game.menuManager.weaponCellGroup.activeSelf);
        AssertSettledBoard(game);
    }

    [Fact]
    public void WithoutAWeaponTheHeroLosesTheEnemysHealthAndTheEnemyDies()
    {
        GameHost game = Battle();
        // Selling the weapon first makes the hero fight bare-handed.
        Assert.Null(game.Execute("WeaponSellWeaponClicked"));
        int health = Hero(game).health;
        CardData skeleton = StepOn(game, T.ENEMY, S.SKELETON, 2);
        // Bare-handed, the hero loses the skeleton's 2 health, and the skeleton still dies,
        // turning into a coin.
        Assert.Equal((health - 2, T.COIN), (Hero(game).health, skeleton.cardType));
        // An enemy at 0 health (a spider drawn for a hero at 1) falls to the blow as well.
        CardData spider = TestGame.PutCard(game, 1, 2, T.ENEMY, S.SPIDER, 1);
        // Set after placing, so the spider's level of 1 does not decide its health.
        spider.health = 0;
        game.Execute("tap 1 2");
        Assert.Equal((health - 2, T.COIN), (Hero(game).health, spider.cardType));
        AssertSettledBoard(game);
    }

    [Fact]
    public void AHeroBroughtToZeroHealthReachesTheGameOverPanel()
    {
        GameHost game = Battle();
        game.Execute("WeaponSellWeaponClicked");
        // A pig levelled to the hero's whole health brings it to zero, which ends the game.
        StepOn(game, T.ENEMY, S.PIG, Hero(game).health);
        Assert.Equal(LevelControl.GameState.GAMEOVER, game.levelControl.gameState);
        // Which game-over panel shows is not fixed by this test, so either passes.
        Assert.True(game.menuManager.gameOverPanel.activeSelf || game.menuManager.gameOverWithScorePanel.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ACoinPaysTimesTheMultiplierAndTheHeroStepsOntoItsCellWithTheCardsBehindFollowing()
    {
        GameHost game = Battle();
        List<string> log = new List<string>();
        Engine.log = log.Add;
        LogicData logicData = game.levelControl.logicData;
        // With a multiplier of 2, a coin of 4 pays 4 × 2 = 8, both to this level's count and to
        // the gold held overall.
        logicData.coinsMultiplier = 2;
        long goldInPossession = game.menuManager.gameAndCharacterData.totalGoldInPosession;
        // The card behind the hero, on the side away from the coin, is expected to follow it one
        // cell.
        CardData behind = logicData.cardsDataArray[1, 0];
        StepOn(game, T.COIN, S.COIN_1, 4);
        Assert.Equal(8, game.levelControl.goldRecievedOnThisLevel);
        Assert.Equal(goldInPossession + 8, game.menuManager.gameAndCharacterData.totalGoldInPosession);
        Assert.Contains(log, line => line.StartsWith("[sound] Coin"));
        // The hero moved from (1,1) onto the coin's cell (1,2), the card from (1,0) followed into
        // (1,1), and the new card filled (1,0).
        Assert.Same(Hero(game), game.CardAt(1, 2));
        Assert.Same(behind, game.CardAt(1, 1));
        Assert.Same(logicData.lastCreatedCardData, game.CardAt(1, 0));
        AssertSettledBoard(game);

        // Against the wall behind, the cards come from the side: the one above slides down.
        CardData above = logicData.cardsDataArray[2, 2];
        // The coin goes on the hero's left, so the hero's back is at column 2, the edge of the
        // grid.
        TestGame.PutCard(game, 1, 1, T.COIN, S.COIN_1, 1);
        game.Execute("tap 1 1");
        // The hero ends at (1,1), the card from (2,2) fills its old cell (1,2), and the new card
        // is drawn into (2,2).
        Assert.Same(Hero(game), game.CardAt(1, 1));
        Assert.Same(above, game.CardAt(1, 2));
        Assert.Same(logicData.lastCreatedCardData, game.CardAt(2, 2));
        AssertSettledBoard(game);
    }

    [Fact]
    public void AWeaponOfTheHerosKindReplacesItsWeaponSoldAndOneOfAnotherKindIsSold()
    {
        GameHost game = Battle();
        // A sword of 5 is the hero's own kind: it is taken at attack 5, and the 3 gold is what the
        // replaced weapon sold for.
        StepOn(game, T.WEAPON, S.SWORD1, 5);
        Assert.Equal((S.SWORD1, 5, 3), (Hero(game).weaponSubTypeInPosession, Hero(game).mainWeaponAttackValue, game.levelControl.goldRecievedOnThisLevel));
        Assert.Contains("SWORD1 atk 5", game.Grid());
        // A fire wand is another kind for this hero: the sword is kept and the wand sells for its
        // 4, taking the level's gold from 3 to 7.
        StepOn(game, T.WEAPON, S.WAND_FIRE, 4);
        Assert.Equal((S.SWORD1, 5, 7), (Hero(game).weaponSubTypeInPosession, Hero(game).mainWeaponAttackValue, game.levelControl.goldRecievedOnThisLevel));
        Assert.True(game.menuManager.weaponCellGroup.activeSelf);
        AssertSettledBoard(game);
    }

    [Fact]
    public void HealthHealsUpToMaxHealthTheGradualKindOnTheNextStepsAndMaxHealthRises()
    {
        GameHost game = Battle();
        CardData hero = Hero(game);
        hero.health = 3;
        // A small health card of 4 heals 3 to 7.
        StepOn(game, T.HEALTH, S.HEALTH_SMALL, 4);
        Assert.Equal(7, hero.health);
        // A large card of 9 from 7 ends at maxHealth and never above it.
        StepOn(game, T.HEALTH, S.HEALTH_LARGE, 9);
        Assert.Equal(hero.maxHealth, hero.health);
        int maxHealth = hero.maxHealth;
        hero.health = 3;
        // The gradual card sets the HEALING effect but heals nothing on the move it is taken.
        StepOn(game, T.HEALTH, S.GRADUAL_HEALTH_INCREASE_SMALL, 4);
        Assert.Equal((CardData.CardCurrentEffect.HEALING, 3), (hero.currentEffect, hero.health));
        // An empty card makes one more step with nothing else in play: the first healing tick
        // takes 3 to 5.
        StepOn(game, T.RARE_BONUS, S.EMPTY, 1);
        Assert.Equal(5, hero.health);
        // A second one while healing keeps the effect showing.
        StepOn(game, T.HEALTH, S.GRADUAL_HEALTH_INCREASE_SMALL, 4);
        Assert.Contains("{HealingConstant}", game.Grid());
        StepOn(game, T.MAX_HEALTH_INCREASE, S.MAX_HEALTH_INCREASE, 1);
        Assert.Equal(maxHealth + 1, hero.maxHealth);
        AssertSettledBoard(game);
    }

    [Fact]
    public void TrapsHurtPoisonOrTakeHealthOrMaxHealthAndFoldedSpikesAndTheGoodBombDoNot()
    {
        GameHost game = Battle();
        CardData hero = Hero(game);
        (hero.health, hero.maxHealth) = (10, 10);
        // The bomb hurts by its own health as read from the card, not by the level passed in.
        CardData bomb = StepOn(game, T.TRAP, S.BOMB, 4);
        Assert.Equal(10 - bomb.health, hero.health);
        hero.health = 10;
        // The rotating cannon of level 2 takes 10 to 6; the good bomb after it leaves 6.
        StepOn(game, T.TRAP, S.ROTATING_CANNON_1, 2);
        Assert.Equal(6, hero.health);
        StepOn(game, T.TRAP, S.BOMB_GOOD, 4);
        Assert.Equal(6, hero.health);
        CardData spikes = game.levelControl.logicData.cardsDataArray[1, 1];
        // The spikes are set folded after being placed and before the tap; the hero then steps
        // onto their cell at (1,1) and keeps its 6.
        TestGame.PutCard(game, 1, 1, T.TRAP, S.FOLDING_SPIKES, 3).trapSpikesAreActive = false;
        game.Execute("tap 1 1");
        Assert.Equal((6, 1, 1), (hero.health, hero.row, hero.column));
        StepOn(game, T.TRAP, S.EVIL_POTION_TO_HALF_HP, 1);
        Assert.Equal(3, hero.health);
        // This potion lowers max health from 10 to 9 and leaves health at 3.
        StepOn(game, T.TRAP, S.EVIL_POTION_MINUS_MAX, 1);
        Assert.Equal((9, 3), (hero.maxHealth, hero.health));
        StepOn(game, T.TRAP, S.EVIL_POTION_TO_1_HP, 1);
        Assert.Equal(1, hero.health);
        CardData bottle = StepOn(game, T.TRAP, S.POISON_BOTTLE_BIG, 8);
        // Poison sets the timer from the bottle's own health and does not touch health yet, which
        // stays at 1.
        Assert.Equal((CardData.CardCurrentEffect.POISONED, bottle.health, 1), (hero.currentEffect, hero.poisonTimer, hero.health));
        AssertSettledBoard(game);
    }

    [Fact]
    public void AChestOpensInPlaceToTheCardItHolds()
    {
        GameHost game = Battle();
        // Placed by hand with its content set, so the chest's result is known in advance.
        CardData chest = TestGame.PutCard(game, 1, 2, T.CHEST, S.CHEST_GOOD, 1);
        (chest.nextCardTypeAfterOpeningChest, chest.nextCardSubTypeAfterOpeningChest, chest.bonus) = (T.COIN, S.COIN_1, 5);
        game.Execute("tap 1 2");
        // The chest opens in place: the same object now holds the coin with bonus 5, and the hero
        // stays at (1,1).
        Assert.Same(chest, game.CardAt(1, 2));
        Assert.Equal((T.COIN, S.COIN_1, 5), (chest.cardType, chest.cardSubType, chest.bonus));
        Assert.Equal((1, 1), (Hero(game).row, Hero(game).column));
        // Achievement progress entry 5 stands at 1 after this one opening.
        Assert.Equal(1, game.menuManager.gameAndCharacterData.achievementProgress[5]);
        AssertSettledBoard(game);
    }

    [Fact]
    public void OreIsMinedInPlaceRubiesAndSapphiresPayAndTheEmptyCardGivesNothing()
    {
        GameHost game = Battle();
        CardData ore = StepOn(game, T.RARE_BONUS, S.ORE, 4);
        // Ore of 4 pays 4 gold and stays in its cell as ore, with its bonus and stage both now 3.
        Assert.Equal((4, S.ORE, 3, 3), (game.levelControl.goldRecievedOnThisLevel, ore.cardSubType, ore.bonus, ore.oreStage));
        Assert.Same(ore, game.CardAt(1, 2));
        // The hero has not moved, so the ruby is put at (1,2) over the ore.
        CardData ruby = StepOn(game, T.RARE_BONUS, S.RUBY, 5);
        CardData sapphire = StepOn(game, T.RARE_BONUS, S.SAPPHIRE, 5);
        Assert.Equal(4 + ruby.bonus + sapphire.bonus, game.levelControl.goldRecievedOnThisLevel);
        CardData empty = StepOn(game, T.RARE_BONUS, S.EMPTY, 1);
        Assert.Equal(4 + ruby.bonus + sapphire.bonus, game.levelControl.goldRecievedOnThisLevel);
        // The empty card pays nothing, and the hero steps onto its cell.
        Assert.Equal((empty.row, empty.column), (Hero(game).row, Hero(game).column));
        AssertSettledBoard(game);
    }

    [Fact]
    public void TheShuffleMixesTheOtherCardsInPlace()
    {
        GameHost game = Battle();
        LogicData logicData = game.levelControl.logicData;
        for (int i = 0; i < 9; i++)
            if (i != 4) TestGame.PutCard(game, i / 3, i % 3, T.HEALTH, S.HEALTH_SMALL, 1 + i);
        // Cast walks the 3×3 array row by row, so index i is cell (i / 3, i % 3) as in the loop
        // above.
        CardData[] cards = logicData.cardsDataArray.Cast<CardData>().ToArray();
        int[] bonuses = cards.Select(card => card.bonus).ToArray();
        // The shuffle goes at index 5, cell (1,2), over the health card there, and the hero steps
        // onto it.
        StepOn(game, T.RARE_BONUS, S.SHUFFLE, 1);
        // The cards keep their objects: only the one new card is added.
        Assert.Equal(8, logicData.cardsDataArray.Cast<CardData>().Count(cards.Contains));
        List<int> left = logicData.cardsDataArray.Cast<CardData>().Where(card => card != Hero(game)).Select(card => card.bonus).ToList();
        // Each of the seven old bonuses, leaving out the hero's and the replaced card's, must be
        // found and removed once among the cards other than the hero, so none is lost or doubled.
        foreach (int bonus in bonuses.Where((bonus, i) => i != 4 && i != 5)) Assert.True(left.Remove(bonus));
        // At least one health card now holds another bonus than before, so values really moved
        // between cards.
        Assert.Contains(cards, card => card.cardType == T.HEALTH && card.bonus != bonuses[System.Array.IndexOf(cards, card)]);
        AssertSettledBoard(game);
    }

    [Fact]
    public void TheHurricaneBlowsAwayTheOtherCardsOfItsRow()
    {
        GameHost game = Battle();
        LogicData logicData = game.levelControl.logicData;
        // Left unfinished so the hurricane's row and the board can be read while it blows.
        game.levelControl.ProcessClickedCard(TestGame.PutCard(game, 1, 2, T.RARE_BONUS, S.HURRICANE, 1));
        Assert.Equal(1, logicData.hurricaneRow);
        // Columns 0 and 1 are checked in each row, as column 2 holds the hurricane card mid-move:
        // rows 0 and 2 keep their empty cards, while row 1 no longer holds any.
        for (int row = 0; row < 3; row++)
            for (int column = 0; column < 2; column++)
                Assert.Equal(row != 1, logicData.cardsDataArray[row, column].cardSubType == S.EMPTY);
        game.Settle();
        // Once the move ends the row is set to 999, outside the grid's rows 0 to 2.
        Assert.Equal(999, logicData.hurricaneRow);
        AssertSettledBoard(game);
    }

    [Fact]
    public void ThePortalTurnsEveryOtherCardIntoACardOfOneRoom()
    {
        GameHost game = Battle();
        LogicData logicData = game.levelControl.logicData;
        // Each array lists the subtypes one room may hold.
        S[][] rooms = {
            new[] { S.COIN_1, S.RUBY, S.ORE }, new[] { S.SNAKE, S.SNAKE_2, S.SNAKE_3, S.POISON_BOTTLE_SMALL },
            new[] { S.SKELETON, S.SKELETON_WITH_HORNS, S.SKELETON_2 },
            new[] { S.FOLDING_SPIKES, S.ROTATING_SPIKES_1, S.ROTATING_SPIKES_2_1, S.ROTATING_SPIKES_2_2, S.ROTATING_SPIKES_3, S.ROTATING_CANNON_1, S.ROTATING_CANNON_2_1, S.ROTATING_CANNON_2_2, S.ROTATING_CANNON_3 },
            new[] { S.BAT, S.BAT_WITH_BLUE_POTION, S.BAT_WITH_BOMB, S.BAT_WITH_HEALING, S.BAT_WITH_POISON_BOMB } };
        CardData portal = TestGame.PutCard(game, 1, 2, T.RARE_BONUS, S.PORTAL, 1);
        // Read before the move settles, when the cards of the room have not acted yet.
        game.levelControl.ProcessClickedCard(portal);
        Assert.True(logicData.newRoom);
        // A chest counts by the card it will open into.
        S[] subTypes = logicData.cardsDataArray.Cast<CardData>().Where(card => card != Hero(game))
            .Select(card => card.cardType == T.CHEST ? card.nextCardSubTypeAfterOpeningChest : card.cardSubType).ToArray();
        // Passes when one room contains every subtype read, so a board mixing two rooms fails.
        Assert.Contains(rooms, room => subTypes.All(room.Contains));
        game.Settle();
        Assert.False(logicData.newRoom);
        AssertSettledBoard(game);
    }

    [Fact]
    public void AMoveToANonNeighbourTheHeroAUsedUpCardOrOffTheGridIsRefused()
    {
        GameHost game = Battle();
        List<string> log = new List<string>();
        Engine.log = log.Add;
        // After the coin the hero stands at (1,2), at the right edge.
        CardData coin = StepOn(game, T.COIN, S.COIN_1, 1);
        // Three refused inputs: a cell not next to the hero, the hero's own cell, and a step right
        // off the grid.
        foreach (string input in new[] { "tap 0 0", "tap 1 2", "key right" }) game.Execute(input);
        // Back beside the cell the coin was used up in.
        StepOn(game, T.RARE_BONUS, S.EMPTY, 1);
        // The coin object, already used up, is clicked again directly.
        game.levelControl.ProcessClickedCard(coin);
        game.Settle();
        // Four wrong-move sounds: the three inputs above and the used-up coin.
        Assert.Equal(4, log.Count(line => line.StartsWith("[sound] WrongMove")));
        // The hero is at (1,1) from the empty card, and the level's gold is still the one coin's
        // 1.
        Assert.Equal((1, 1, 1), (Hero(game).row, Hero(game).column, game.levelControl.goldRecievedOnThisLevel));
        AssertSettledBoard(game);
    }

    [Theory]
    [InlineData(2, S.BOMB)]
    [InlineData(1, S.ROTATING_CANNON_1)]
    [InlineData(3, S.POISON_BOTTLE_BIG)]
    public void TheVikingsBombsTheMagesFireAndTheRoguesPoisonDoNotHurtThem(int characterID, S trap)
    {
        GameHost game = Battle(characterID);
        int health = Hero(game).health;
        // Each trap is placed at level 8 beside the hero it should spare.
        StepOn(game, T.TRAP, trap, 8);
        Assert.False(Hero(game).health < health || Hero(game).currentEffect == CardData.CardCurrentEffect.POISONED);
        AssertSettledBoard(game);
    }

    [Theory]
    [InlineData(1, S.WAND_ICE, true)]
    [InlineData(1, S.SWORD1, false)]
    public void TheMageTakesWandsAndSellsSwords(int characterID, S weapon, bool taken)
    {
        GameHost game = Battle(characterID);
        StepOn(game, T.WEAPON, weapon, 5);
        Assert.Equal(taken, Hero(game).weaponSubTypeInPosession == weapon);
        // The mage takes the wand, and the 3 gold is its old weapon's sale; a sword is sold
        // instead for its attack of 5.
        Assert.Equal(taken ? 3 : 5, game.levelControl.goldRecievedOnThisLevel);
    }

    [Fact]
    public void TheThiefWhoseBowBrokeTakesASwordAndStrikesWithIt()
    {
        GameHost game = Battle(6);
        // A pig of 9 breaks the thief's bow and leaves it without a weapon.
        StepOn(game, T.ENEMY, S.PIG, 9);
        Assert.Equal(S.NULL, Hero(game).weaponSubTypeInPosession);
        StepOn(game, T.WEAPON, S.SWORD1, 5);
        Assert.Equal(S.SWORD1, Hero(game).weaponSubTypeInPosession);
        StepOn(game, T.ENEMY, S.SKELETON, 2);
        Assert.Contains(Engine.SceneObjects(), go => go.name == "SlashSheetAnimationPrefab(Clone)");
        AssertSettledBoard(game);
    }

    [Theory]
    [InlineData(0, "SlashSheetAnimationPrefab(Clone)")]
    [InlineData(1, "FireFromWand(Clone)")]
    [InlineData(5, "MaceWhiteParticles(Clone)")]
    [InlineData(6, "ArrowHit(Clone)")]
    public void EachHeroStrikesWithItsWeaponsEffect(int characterID, string effect)
    {
        GameHost game = Battle(characterID);
        StepOn(game, T.ENEMY, S.SKELETON, 2);
        // The named effect object must be in the scene after the strike on the skeleton.
        Assert.Contains(Engine.SceneObjects(), go => go.name == effect);
        AssertSettledBoard(game);
    }

    [Fact]
    public void TheVampireHealsByEachBlowOfItsWeapon()
    {
        GameHost game = Battle(4);
        Hero(game).health = 3;
        StepOn(game, T.ENEMY, S.SKELETON, 2);
        // From 3, a blow on a skeleton of level 2 leaves the vampire at 4: one point healed and
        // none lost.
        Assert.Equal(4, Hero(game).health);
    }

    [Fact]
    public void TheCactusShootsASpikeBareHandedAndOpensItsEyesWhenItsHealthRunsLow()
    {
        GameHost game = Battle(5);
        (Hero(game).health, Hero(game).maxHealth) = (6, 6);
        // Selling the weapon makes the strike bare-handed, which is when the spike is shot.
        game.Execute("WeaponSellWeaponClicked");
        StepOn(game, T.ENEMY, S.SKELETON, 1);
        Assert.Contains(Engine.SceneObjects(), go => go.name == "CactusSpike(Clone)");
        // The hero's card object is found among all card objects by the CardData it shows.
        GameObject eyes = Graphics1.cardsGameObjectList.Single(card => card.GetComponent<CardGraphics>().thisCardData == Hero(game)).GetComponent<CardGraphics>().cactusEyesGameObject;
        Assert.False(eyes.activeSelf);
        StepOn(game, T.TRAP, S.ROTATING_SPIKES_1, 1);
        // The spikes take health to 3 of 6, and the eyes, hidden until now, open.
        Assert.Equal(3, Hero(game).health);
        Assert.True(eyes.activeSelf);
        AssertSettledBoard(game);
    }
}
