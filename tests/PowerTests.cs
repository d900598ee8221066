/*
 * These xUnit tests drive a game host with text commands to set up a battle with chosen powers,
 * then check what those powers do to the board, the hero and the top panel's power icons.
 * BattleWithPowers quits the first battle, opens the powers screen and deselects power 0. It then
 * writes unlock flags and levels into the shared data, selects each requested power, and starts
 * dungeon 1. Icons, Icon, RechargeText and Pulses read each PowerData component and its first two
 * children. Each test clears the board, places cards, counts moves, and ends by checking that
 * Engine.exceptions stayed empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests
{
    /// <summary>
    /// A battle in dungeon 1 after choosing these powers on the powers screen (the healing power,
    /// selected from the start, is put back first). Powers are unlocked and levelled in the data,
    /// as gold and scores would do.
    /// </summary>
    static GameHost BattleWithPowers(params (int id, int level)[] selectedPowers)
    {
        // The data object is kept so the loop below can unlock and level powers directly, before
        // each one is selected on the screen.
        GameHost game = TestGame.Battle();
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        // The back button and the quit panel's yes lead out of the running battle, so that the
        // powers screen can be opened from the main menu.
        game.Execute("BackButtonInBattleModePressed");
        game.Execute("BattleQuitPanelYes");
        game.Execute("MainMenuPowersClicked");
        // Select is asserted to return null here and in the loop, so a refused selection fails the
        // test during setup rather than later in the battle.
        game.Execute("MakeThisPowerActive 0");
        Assert.Null(game.Execute("PowersSelectButtonPressed"));
        foreach ((int id, int level) in selectedPowers)
        {
            // The unlock flag and level are set before the power is made active, so the screen
            // selects it at the requested level.
            data.thisPowerUnlocked[id] = true;
            data.powersLevels[id] = level;
            game.Execute("MakeThisPowerActive " + id);
            Assert.Null(game.Execute("PowersSelectButtonPressed"));
        }
        // Escape closes the powers screen before dungeon 1 starts, so the new battle is built from
        // the selection made above.
        game.Execute("key escape");
        TestGame.PlayDungeon(game, 1);
        return game;
    }

    static PowerData[] Icons(GameHost game)
    {
        Transform panel = game.menuManager.battleTopPanelWithGoldAndPowers.transform;
        // Children without a PowerData component are skipped, so the array holds only power icons,
        // in the panel's child order; tests index icons by this order.
        return Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).GetComponent<PowerData>()).Where(p => p != null).ToArray();
    }

    static PowerData Icon(GameHost game, int powerID)
    {
        // Single throws when the power has no icon or more than one, so each lookup also checks
        // that the power appears exactly once.
        return Icons(game).Single(p => p.powerID == powerID);
    }

    static string RechargeText(PowerData powerData)
    {
        // The second child of an icon is taken to hold the TextMesh that counts moves left until
        // the power fires.
        return powerData.transform.GetChild(1).GetComponent<TextMesh>().text;
    }

    static bool Pulses(PowerData powerData)
    {
        // The first child of an icon is active while that power waits for the player to pick a
        // target.
        return powerData.transform.GetChild(0).gameObject.activeSelf;
    }

    [Fact]
    public void SelectedPowersShowAsIconsAndFireAfterTheirRecharge()
    {
        GameHost game = BattleWithPowers((0, 1), (1, 1), (2, 1));
        PowerData[] icons = Icons(game);
        // The first battle's healing icon is gone.
        Assert.Equal(new[] { 0, 1, 2 }, icons.Select(p => p.powerID));
        Assert.Equal(3, game.levelControl.logicPowers.numberOfSelectedPowers);
        // The damage-to-all-enemies icon starts at 15 moves. The first test's board dump shows it
        // under its own name with that count.
        Assert.Contains("PowerIcon(Clone) [DAMAGE_TO_ALL_ENEMIES]\n      RechargeText \"15\"", game.Screen().Replace("\r", ""));

        TestGame.ClearBoard(game);
        CardData hero = game.levelControl.logicData.characterCardData;
        // Hero health is set to 3 so that the later +2 heal is not cut off by the maximum of 10.
        hero.health = 3;
        for (int i = 0; i < 8; i++) TestGame.TapACardPutBelowTheHero(game);
        // After 8 moves, power 2 shows 1 move left. So at level 1 its recharge is 9, and the ninth
        // move fires it.
        Assert.Equal("1", RechargeText(icons[2]));
        int attack = hero.mainWeaponAttackValue;
        TestGame.TapACardPutBelowTheHero(game);
        Assert.Contains("atk " + (attack + 1), game.Grid());
        // Once power 2 fires, the hero's attack rises by 1 and its counter resets to 9. On the
        // tenth move, power 0 heals 2 and resets to 10.
        Assert.Equal("9", RechargeText(icons[2]));
        int health = hero.health;
        TestGame.TapACardPutBelowTheHero(game);
        Assert.Contains("CHARACTER_KNIGHT_0 hp " + (health + 2) + "/10", game.Grid());
        Assert.Equal("10", RechargeText(icons[0]));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void MeteorHitsEveryEnemyAndHealingStopsAtMaxHealth()
    {
        GameHost game = BattleWithPowers((0, 1), (1, 1));
        TestGame.ClearBoard(game);
        CardData weak = TestGame.PutCard(game, 0, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 2);
        CardData strong = TestGame.PutCard(game, 2, 2, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 5);
        CardData hero = game.levelControl.logicData.characterCardData;
        hero.health = 9;
        // Healing fires on the tenth move and adds 2, but health stops at 10 instead of reaching
        // 11.
        TestGame.Moves(game, 10);
        Assert.Equal(10, hero.health);
        // The fifteenth move fires the meteor for 2 damage. The 2 hp skeleton turns into a coin,
        // and the 5 hp one drops to 3.
        TestGame.Moves(game, 5);
        Assert.Equal(CARDS.CardType.COIN, weak.cardType);
        Assert.Equal(3, strong.health);
        Assert.Contains("| SKELETON hp 3 |", game.Grid());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void WithNoPowerSelectedTheBattleHasNoIconsAndMovesGoOn()
    {
        GameHost game = BattleWithPowers();
        Assert.Empty(Icons(game));
        Assert.Equal(0, game.levelControl.logicPowers.numberOfSelectedPowers);
        TestGame.Moves(game, 2);
        // With no power selected there is nothing to wait on, so after two moves the game is back
        // in WAITING.
        Assert.Equal(LevelControl.GameState.WAITING, game.levelControl.gameState);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void FastRechargeIsPassiveAndShortensTheOthersRecharge()
    {
        GameHost game = BattleWithPowers((0, 1), (3, 2));
        // At level 2, power 3 cuts power 0's recharge from 10 (seen in the first test) to 8.
        Assert.Equal(8, Icon(game, 0).rechargeTime);
        Assert.Equal("8", RechargeText(Icon(game, 0)));
        // The passive power shows no count, and its timer stays at 999 while power 0 fires on move
        // 8 and heals the hero from 1 to 3.
        Assert.Equal("", RechargeText(Icon(game, 3)));
        TestGame.ClearBoard(game);
        CardData hero = game.levelControl.logicData.characterCardData;
        hero.health = 1;
        TestGame.Moves(game, 8);
        Assert.Equal(3, hero.health);
        Assert.Equal(999, Icon(game, 3).currentRechargeTimer);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void BonusBoostRaisesHealthWeaponAndCoinCardsAndAWeaponBoostWithoutAWeaponIsSpent()
    {
        GameHost game = BattleWithPowers((2, 1), (4, 3));
        TestGame.ClearBoard(game);
        CardData potion = TestGame.PutCard(game, 0, 0, CARDS.CardType.HEALTH, CARDS.CardSubType.HEALTH_SMALL, 2);
        CardData sword = TestGame.PutCard(game, 0, 2, CARDS.CardType.WEAPON, CARDS.CardSubType.SWORD1, 4);
        CardData coin = TestGame.PutCard(game, 2, 0, CARDS.CardType.COIN, CARDS.CardSubType.COIN_1, 5);
        CardData enemy = TestGame.PutCard(game, 2, 2, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 4);
        CardData hero = game.levelControl.logicData.characterCardData;
        // The hero is stripped of any weapon, so that power 2's weapon boost has nothing to raise.
        hero.mainWeaponAttackValue = 0;
        hero.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
        TestGame.Moves(game, 10);
        // Power 4 at level 3 adds 3 to the potion (2 to 5), the sword (4 to 7) and the coin (5 to
        // 8), but nothing to the enemy.
        Assert.Equal(new[] { 5, 7, 8, 0 }, new[] { potion.bonus, sword.bonus, coin.bonus, enemy.bonus });
        Assert.Equal(4, enemy.health);
        Assert.Contains("| HEALTH_SMALL +5 |", game.Grid());
        Assert.Equal(0, hero.mainWeaponAttackValue);
        Assert.Equal(CARDS.CardSubType.NULL, hero.weaponSubTypeInPosession);
        // Power 2 reset to 9 on the ninth move, so 8 after ten moves shows that it fired and was
        // spent although the hero's attack stayed 0.
        Assert.Equal(8, Icon(game, 2).currentRechargeTimer);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SwordAndWandGiveTheHeroThatWeaponAndTheOldOneIsSold()
    {
        GameHost game = BattleWithPowers((6, 4), (7, 1));
        TestGame.ClearBoard(game);
        CardData hero = game.levelControl.logicData.characterCardData;
        // After 11 moves the sword power hands over SWORD1 with attack 5, and the hero's previous
        // weapon sells for 3 gold.
        TestGame.Moves(game, 11);
        Assert.Equal(CARDS.CardSubType.SWORD1, hero.weaponSubTypeInPosession);
        Assert.Equal(5, hero.mainWeaponAttackValue);
        Assert.Equal(3, game.levelControl.goldRecievedOnThisLevel);
        // One move later the wand replaces the sword. The sword sells for 5 more gold, for 8 in
        // all, and the hero takes on the wand's fire material.
        TestGame.Moves(game, 1);
        Assert.Equal(CARDS.CardSubType.WAND_FIRE, hero.weaponSubTypeInPosession);
        Assert.Equal(3, hero.mainWeaponAttackValue);
        Assert.Equal(CARDS.MaterialType.FIRE, hero.material);
        Assert.Equal(8, game.levelControl.goldRecievedOnThisLevel);
        Assert.Contains("/10 WAND_FIRE atk 3", game.Grid());
        // The menu's weapon cell sprite is updated to the wand as well as the board.
        Assert.Equal("WAND_FIRE", game.menuManager.weaponCellSprite.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PotionBlastWaitsForALongPressOnAPotionAndHurtsTheEnemiesNextToIt()
    {
        GameHost game = BattleWithPowers((5, 1));
        TestGame.ClearBoard(game);
        CardData potion = TestGame.PutCard(game, 0, 1, CARDS.CardType.TRAP, CARDS.CardSubType.POISON_BOTTLE_SMALL, 4);
        CardData left = TestGame.PutCard(game, 0, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 5);
        CardData right = TestGame.PutCard(game, 0, 2, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 2);
        CardData far = TestGame.PutCard(game, 2, 2, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 5);
        PowerData icon = Icon(game, 5);
        int heroHealth = game.levelControl.logicData.characterCardData.health;
        // Power 5 at level 1 is armed by the fourteenth move, not the thirteenth. While armed, its
        // icon pulses and the level waits for a potion.
        TestGame.Moves(game, 13);
        Assert.Equal(LevelControl.PowerState.NULL, game.levelControl.powerState);
        TestGame.Moves(game, 1);
        Assert.Equal(LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE, game.levelControl.powerState);
        Assert.True(Pulses(icon));
        // A waiting power does not count on, and a card that is no potion is no target.
        TestGame.Moves(game, 1);
        // The skeleton at 2 2 is no potion, so holding it neither uses the power nor harms the
        // skeleton.
        game.Execute("hold 2 2");
        Assert.Equal(0, icon.currentRechargeTimer);
        Assert.Equal(5, far.health);

        // The info button hides the top panel and shows the hint for the waiting power.
        game.Execute("BattlePowerInfoButtonClicked");
        Assert.False(game.menuManager.battleTopPanelWithGoldAndPowers.activeSelf);
        Assert.Equal("Press and hold a potion\nto blow it up.", game.menuManager.battlePowerEffectText.GetComponent<TextMesh>().text);
        Assert.True(game.menuManager.battlePowerEffectText.activeSelf);

        // Blowing up the potion at 0 1 deals 3 damage to each card beside it. The 5 hp skeleton
        // drops to 2, the 2 hp one becomes a coin, the far one is untouched, and the potion itself
        // becomes a coin.
        game.Execute("hold 0 1");
        Assert.Equal(new[] { 2, 5 }, new[] { left.health, far.health });
        Assert.Equal(CARDS.CardType.COIN, right.cardType);
        Assert.Equal(CARDS.CardType.COIN, potion.cardType);
        Assert.Equal(heroHealth, game.levelControl.logicData.characterCardData.health);
        Assert.Equal(LevelControl.PowerState.NULL, game.levelControl.powerState);
        Assert.True(game.menuManager.battleTopPanelWithGoldAndPowers.activeSelf);
        Assert.False(Pulses(icon));
        // Once used, the icon stops pulsing, the panel returns and the count restarts at 14.
        Assert.Equal("14", RechargeText(icon));
        Assert.Contains("| SKELETON hp 2 | COIN_1", game.Grid());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SwitchPlacesSwapsTheHeroWithTheLongPressedCardInPlace()
    {
        GameHost game = BattleWithPowers((8, 5));
        TestGame.ClearBoard(game);
        CardData skeleton = TestGame.PutCard(game, 0, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON, 4);
        CardData hero = game.levelControl.logicData.characterCardData;
        TestGame.Moves(game, 16);
        Assert.Equal(LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP, game.levelControl.powerState);
        // The hero stands at 1 1, so holding its own cell is no swap target and the power keeps
        // waiting.
        game.Execute("hold 1 1");
        Assert.Equal(LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP, game.levelControl.powerState);

        // The two card objects keep their cells and trade contents. The object at 0 0 becomes the
        // character and is now the hero data, while the old hero object at 1 1 becomes a skeleton
        // with 4 hp.
        game.Execute("hold 0 0");
        CardData newHero = game.CardAt(0, 0);
        Assert.Same(skeleton, newHero);
        Assert.Same(newHero, game.levelControl.logicData.characterCardData);
        Assert.Equal(CARDS.CardType.CHARACTER, newHero.cardType);
        Assert.Equal((0, 0), (newHero.row, newHero.column));
        Assert.Equal(CARDS.CardSubType.SKELETON, game.CardAt(1, 1).cardSubType);
        Assert.Equal((1, 1), (hero.row, hero.column));
        Assert.Contains("row 0: | CHARACTER_KNIGHT_0 hp ", game.Grid());
        Assert.Contains("| SKELETON hp 4 |", game.Grid());
        Assert.Equal(LevelControl.PowerState.NULL, game.levelControl.powerState);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void OnlyOnePowerWaitsAtATimeAndTheOtherIsArmedAfterIt()
    {
        GameHost game = BattleWithPowers((5, 1), (8, 5));
        TestGame.ClearBoard(game);
        TestGame.PutCard(game, 2, 2, CARDS.CardType.HEALTH, CARDS.CardSubType.HEALTH_SMALL, 2);
        // After 16 moves the potion power is waiting. The swap power's timer is at 0, but it does
        // not pulse while another power holds the wait.
        TestGame.Moves(game, 16);
        Assert.Equal(LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE, game.levelControl.powerState);
        Assert.Equal(0, Icon(game, 8).currentRechargeTimer);
        Assert.False(Pulses(Icon(game, 8)));
        // A HEALTH_SMALL card counts as a potion for the blast, so holding it uses the power and
        // clears the wait.
        game.Execute("hold 2 2");
        Assert.Equal(LevelControl.PowerState.NULL, game.levelControl.powerState);
        // On the next move the swap power is armed in turn, and only its icon pulses.
        TestGame.Moves(game, 1);
        Assert.Equal(LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP, game.levelControl.powerState);
        Assert.True(Pulses(Icon(game, 8)));
        Assert.False(Pulses(Icon(game, 5)));
        Assert.Empty(Engine.exceptions);
    }
}
