/*
 * Supplies the per-level tuning tables for levels 1 to 6: the coin multiplier cap, the starting
 * difficulty, the starting weapon strength, the difficulty step per stage and the card subtypes a
 * level may use. Each lookup is a switch on the level number with a fallback for other values, and
 * no state is kept between calls. LogicData.SetDataForThisLevel reads the multiplier cap, starting
 * difficulty and step when a level starts. NewGameStage then raises difficulty by the step and
 * caps the coin multiplier at that table's value. Levels outside 1 to 6 get fallback numbers, or
 * null for the subtype list.
 */
using UnityEngine;

/// <summary>
/// Has no fields, so the component only serves as a handle for the instance lookups; the weapon
/// strength lookup is static and needs no instance.
/// </summary>
public class LevelsData : MonoBehaviour
{
    /// <summary>
    /// Gives the highest value the coin multiplier may reach on a level; NewGameStage raises the
    /// multiplier by one per stage and clamps it to this value.
    /// </summary>
    public int GetMaxMultiplierBasedOnGameLevel(int gameLevel)
    {
        switch (gameLevel)
        {
            case 1:
                // With a cap of 1, the multiplier stays at 1 through every stage, so coins are
                // never multiplied on level 1.
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                // On level 4 the multiplier goes 1, 2, 3, 4 over the first three stage increases
                // and then stays at 4.
                return 4;
            case 5:
                return 4;
            case 6:
                // Level 6 caps lower than levels 4 and 5, so its multiplier stops at 3 after two
                // stage increases.
                return 3;
            default:
                // Any other level, including 0, negatives and values above 6, gets the same cap as
                // level 1.
                return 1;
        }
    }

    /// <summary>
    /// Gives the value LogicData starts currentDifficulty at; the stage thresholds compare it with
    /// the character's max health, so a higher start means more new cards per stage.
    /// </summary>
    public int GetStartingDifficultyBasedOnGameLevel(int gameLevel)
    {
        switch (gameLevel)
        {
            case 1:
                // With a max health of 10, level 1 starts 5 below it, so
                // GetNumberOfNewCardsToInceraseStage returns 4 cards per stage at first.
                return 5;
            case 2:
                return 8;
            case 3:
                return 14;
            case 4:
                return 17;
            case 5:
                // Levels 5 and 6 share the same start, so any difference in their pace comes from
                // the other tables.
                return 18;
            case 6:
                return 18;
            default:
                // For an unknown level, max health minus 999 is far below -5, so every stage
                // threshold comes out as 26 new cards.
                return 999;
        }
    }

    /// <summary>
    /// Static lookup of a starting weapon strength per level; it rises from 3 to 12 and stays at 12
    /// for levels 4 to 6.
    /// </summary>
    public static int GetStartingWeaponStrengthBasedOnGameLevel(int gameLevel)
    {
        switch (gameLevel)
        {
            case 1:
                return 3;
            case 2:
                return 7;
            case 3:
                return 10;
            case 4:
                return 12;
            case 5:
                return 12;
            case 6:
                return 12;
            default:
                // Unknown levels fall back to 1, which is below the level 1 value.
                return 1;
        }
    }

    /// <summary>
    /// Gives the amount NewGameStage adds to currentDifficulty at each stage; for example, level 1
    /// goes 5, 7, 9 over its first two stage increases.
    /// </summary>
    public float GetDifficultyIncreaseStepBasedOnLevel(int gameLevel)
    {
        switch (gameLevel)
        {
            case 1:
                // The level 1 case returns the same 2f as the fallback below, so every level
                // currently gets a step of 2; a level that needs its own step needs its own case.
                return 2f;
        }

        // Reached by every level other than 1, including values outside 1 to 6.
        return 2f;
    }

    /// <summary>
    /// Builds a new array on every call, so a caller may change the result without touching later
    /// results; levels outside 1 to 6 get null, so callers must check for it.
    /// </summary>
    public CARDS.CardSubType[] GetAnArrayOfAvailableCardSubtypesForThisLevel(int gameLevel)
    {
        switch (gameLevel)
        {
            case 1:
                // Level 1 offers 30 subtypes and is the base that the later lists build on.
                return new CARDS.CardSubType[]
                {
                    CARDS.CardSubType.SKELETON,
                    CARDS.CardSubType.BAT_WITH_HEALING,
                    CARDS.CardSubType.PIG,
                    CARDS.CardSubType.MUSHROOM,
                    CARDS.CardSubType.BLUE_MONSTER,
                    CARDS.CardSubType.SPIDER,
                    CARDS.CardSubType.ZOMBIE_WITH_MASK,
                    CARDS.CardSubType.FLY,
                    CARDS.CardSubType.JELLYFISH,
                    CARDS.CardSubType.TREE,
                    CARDS.CardSubType.CACTUS,
                    CARDS.CardSubType.GOBLIN,
                    CARDS.CardSubType.CTHULHU,
                    CARDS.CardSubType.HEALTH_SMALL,
                    CARDS.CardSubType.HEALTH_LARGE,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                    CARDS.CardSubType.SWORD1,
                    CARDS.CardSubType.SWORD2,
                    CARDS.CardSubType.WAND_FIRE,
                    CARDS.CardSubType.WAND_ICE,
                    CARDS.CardSubType.BOMB,
                    CARDS.CardSubType.ROTATING_CANNON_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_2,
                    CARDS.CardSubType.POISON_BOTTLE_SMALL,
                    CARDS.CardSubType.POISON_BOTTLE_BIG,
                    CARDS.CardSubType.COIN_1,
                    CARDS.CardSubType.SHUFFLE,
                    CARDS.CardSubType.ORE
                };

            case 2:
                // Level 2 keeps all 30 subtypes from level 1 and adds 16, among them SKELETON_2,
                // BAT_WITH_BOMB, HEADCRAB, SNAKE, STORM_BIG, FIRE_1, ICE_1, DYNAMITE, the
                // ROTATING_SPIKES entries and ROTATING_CANNON_3, for 46 in total.
                return new CARDS.CardSubType[]
                {
                    CARDS.CardSubType.SKELETON,
                    CARDS.CardSubType.SKELETON_2,
                    CARDS.CardSubType.BAT_WITH_HEALING,
                    CARDS.CardSubType.BAT_WITH_BOMB,
                    CARDS.CardSubType.PIG,
                    CARDS.CardSubType.MUSHROOM,
                    CARDS.CardSubType.BLUE_MONSTER,
                    CARDS.CardSubType.HEADCRAB,
                    CARDS.CardSubType.MAGE_HEALING_SELF,
                    CARDS.CardSubType.SNAKE,
                    CARDS.CardSubType.SPIDER,
                    CARDS.CardSubType.STORM_BIG,
                    CARDS.CardSubType.ZOMBIE_WITH_MASK,
                    CARDS.CardSubType.FLY,
                    CARDS.CardSubType.JELLYFISH,
                    CARDS.CardSubType.TREE,
                    CARDS.CardSubType.FIRE_1,
                    CARDS.CardSubType.ICE_1,
                    CARDS.CardSubType.CACTUS,
                    CARDS.CardSubType.SMALL_ONE,
                    CARDS.CardSubType.SCAR_ZOMBIE,
                    CARDS.CardSubType.MOUSE,
                    CARDS.CardSubType.GOBLIN,
                    CARDS.CardSubType.CTHULHU,
                    CARDS.CardSubType.HEALTH_SMALL,
                    CARDS.CardSubType.HEALTH_LARGE,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                    CARDS.CardSubType.SWORD1,
                    CARDS.CardSubType.SWORD2,
                    CARDS.CardSubType.WAND_FIRE,
                    CARDS.CardSubType.WAND_ICE,
                    CARDS.CardSubType.BOMB,
                    CARDS.CardSubType.DYNAMITE,
                    CARDS.CardSubType.ROTATING_SPIKES_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_2,
                    CARDS.CardSubType.ROTATING_CANNON_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_2,
                    CARDS.CardSubType.ROTATING_CANNON_3,
                    CARDS.CardSubType.POISON_BOTTLE_SMALL,
                    CARDS.CardSubType.POISON_BOTTLE_BIG,
                    CARDS.CardSubType.COIN_1,
                    CARDS.CardSubType.SHUFFLE,
                    CARDS.CardSubType.ORE
                };

            case 3:
                // Level 3 keeps all 46 subtypes from level 2 and adds six: MAGE_HEALING_OTHERS,
                // ZOMBIE_BIG_AND_DECAYING, MOUTH, TREE2, CRYING_MAN and EVIL_POTION_TO_1_HP, for
                // 52.
                return new CARDS.CardSubType[]
                {
                    CARDS.CardSubType.SKELETON,
                    CARDS.CardSubType.SKELETON_2,
                    CARDS.CardSubType.BAT_WITH_HEALING,
                    CARDS.CardSubType.BAT_WITH_BOMB,
                    CARDS.CardSubType.PIG,
                    CARDS.CardSubType.MUSHROOM,
                    CARDS.CardSubType.BLUE_MONSTER,
                    CARDS.CardSubType.HEADCRAB,
                    CARDS.CardSubType.MAGE_HEALING_OTHERS,
                    CARDS.CardSubType.MAGE_HEALING_SELF,
                    CARDS.CardSubType.SNAKE,
                    CARDS.CardSubType.SPIDER,
                    CARDS.CardSubType.STORM_BIG,
                    CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                    CARDS.CardSubType.ZOMBIE_WITH_MASK,
                    CARDS.CardSubType.FLY,
                    CARDS.CardSubType.MOUTH,
                    CARDS.CardSubType.JELLYFISH,
                    CARDS.CardSubType.TREE,
                    CARDS.CardSubType.TREE2,
                    CARDS.CardSubType.FIRE_1,
                    CARDS.CardSubType.ICE_1,
                    CARDS.CardSubType.CRYING_MAN,
                    CARDS.CardSubType.CACTUS,
                    CARDS.CardSubType.SMALL_ONE,
                    CARDS.CardSubType.SCAR_ZOMBIE,
                    CARDS.CardSubType.MOUSE,
                    CARDS.CardSubType.GOBLIN,
                    CARDS.CardSubType.CTHULHU,
                    CARDS.CardSubType.HEALTH_SMALL,
                    CARDS.CardSubType.HEALTH_LARGE,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                    CARDS.CardSubType.SWORD1,
                    CARDS.CardSubType.SWORD2,
                    CARDS.CardSubType.WAND_FIRE,
                    CARDS.CardSubType.WAND_ICE,
                    CARDS.CardSubType.BOMB,
                    CARDS.CardSubType.DYNAMITE,
                    CARDS.CardSubType.ROTATING_SPIKES_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_2,
                    CARDS.CardSubType.ROTATING_CANNON_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_2,
                    CARDS.CardSubType.ROTATING_CANNON_3,
                    CARDS.CardSubType.POISON_BOTTLE_SMALL,
                    CARDS.CardSubType.POISON_BOTTLE_BIG,
                    CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                    CARDS.CardSubType.COIN_1,
                    CARDS.CardSubType.SHUFFLE,
                    CARDS.CardSubType.ORE
                };

            case 4:
                // Level 4 is the first list that drops entries: SKELETON, STORM_BIG and MOUTH are
                // gone. It adds 13, such as NARROW_MOUTH, the headcrab zombies, KNIGHT_GREY,
                // MOUTH_CORROSION, PHOENIX with PHOENIX_EGG, NINJA, FOLDING_SPIKES,
                // ROTATING_SPIKES_3 and two more evil potions, for 62.
                return new CARDS.CardSubType[]
                {
                    CARDS.CardSubType.SKELETON_2,
                    CARDS.CardSubType.BAT_WITH_HEALING,
                    CARDS.CardSubType.BAT_WITH_BOMB,
                    CARDS.CardSubType.PIG,
                    CARDS.CardSubType.MUSHROOM,
                    CARDS.CardSubType.BLUE_MONSTER,
                    CARDS.CardSubType.HEADCRAB,
                    CARDS.CardSubType.MAGE_HEALING_OTHERS,
                    CARDS.CardSubType.MAGE_HEALING_SELF,
                    CARDS.CardSubType.SNAKE,
                    CARDS.CardSubType.SPIDER,
                    CARDS.CardSubType.NARROW_MOUTH,
                    CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                    CARDS.CardSubType.ZOMBIE_WITH_HEADCRAB,
                    CARDS.CardSubType.ZOMBIE_WITHOUT_HEADCRAB,
                    CARDS.CardSubType.ZOMBIE_WITH_MASK,
                    CARDS.CardSubType.KNIGHT_GREY,
                    CARDS.CardSubType.FLY,
                    CARDS.CardSubType.MOUTH_CORROSION,
                    CARDS.CardSubType.JELLYFISH,
                    CARDS.CardSubType.PHOENIX,
                    CARDS.CardSubType.PHOENIX_EGG,
                    CARDS.CardSubType.TREE,
                    CARDS.CardSubType.TREE2,
                    CARDS.CardSubType.FIRE_1,
                    CARDS.CardSubType.ICE_1,
                    CARDS.CardSubType.CRYING_MAN,
                    CARDS.CardSubType.CACTUS,
                    CARDS.CardSubType.SMALL_ONE,
                    CARDS.CardSubType.SCAR_ZOMBIE,
                    CARDS.CardSubType.MOUSE,
                    CARDS.CardSubType.GOBLIN,
                    CARDS.CardSubType.CTHULHU,
                    CARDS.CardSubType.SKELETON_ZOMBIE,
                    CARDS.CardSubType.NINJA,
                    CARDS.CardSubType.HEALTH_SMALL,
                    CARDS.CardSubType.HEALTH_LARGE,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                    CARDS.CardSubType.SWORD1,
                    CARDS.CardSubType.SWORD2,
                    CARDS.CardSubType.WAND_FIRE,
                    CARDS.CardSubType.WAND_ICE,
                    CARDS.CardSubType.BOMB,
                    CARDS.CardSubType.DYNAMITE,
                    CARDS.CardSubType.FOLDING_SPIKES,
                    CARDS.CardSubType.ROTATING_SPIKES_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_2,
                    CARDS.CardSubType.ROTATING_SPIKES_3,
                    CARDS.CardSubType.ROTATING_CANNON_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_2,
                    CARDS.CardSubType.ROTATING_CANNON_3,
                    CARDS.CardSubType.POISON_BOTTLE_SMALL,
                    CARDS.CardSubType.POISON_BOTTLE_BIG,
                    CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                    CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                    CARDS.CardSubType.EVIL_POTION_MINUS_MAX,
                    CARDS.CardSubType.COIN_1,
                    CARDS.CardSubType.SHUFFLE,
                    CARDS.CardSubType.ORE
                };

            case 5:
                // Level 5 removes eight level 4 entries: BAT_WITH_HEALING, BLUE_MONSTER,
                // KNIGHT_GREY, CRYING_MAN, BOMB, DYNAMITE, EVIL_POTION_MINUS_MAX and SHUFFLE. It
                // adds seven: BAT_WITH_BLUE_POTION, KNIGHT_WITH_THE_SHIELD, OCTOSPHERE,
                // BOMB_POISON, BOMB_GOOD, HURRICANE and PORTAL, giving 61.
                return new CARDS.CardSubType[]
                {
                    CARDS.CardSubType.SKELETON_2,
                    CARDS.CardSubType.BAT_WITH_BLUE_POTION,
                    CARDS.CardSubType.BAT_WITH_BOMB,
                    CARDS.CardSubType.PIG,
                    CARDS.CardSubType.MUSHROOM,
                    CARDS.CardSubType.HEADCRAB,
                    CARDS.CardSubType.MAGE_HEALING_OTHERS,
                    CARDS.CardSubType.MAGE_HEALING_SELF,
                    CARDS.CardSubType.SNAKE,
                    CARDS.CardSubType.SPIDER,
                    CARDS.CardSubType.NARROW_MOUTH,
                    CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                    CARDS.CardSubType.ZOMBIE_WITH_HEADCRAB,
                    CARDS.CardSubType.ZOMBIE_WITHOUT_HEADCRAB,
                    CARDS.CardSubType.ZOMBIE_WITH_MASK,
                    CARDS.CardSubType.KNIGHT_WITH_THE_SHIELD,
                    CARDS.CardSubType.OCTOSPHERE,
                    CARDS.CardSubType.FLY,
                    CARDS.CardSubType.MOUTH_CORROSION,
                    CARDS.CardSubType.JELLYFISH,
                    CARDS.CardSubType.PHOENIX,
                    CARDS.CardSubType.PHOENIX_EGG,
                    CARDS.CardSubType.TREE,
                    CARDS.CardSubType.TREE2,
                    CARDS.CardSubType.FIRE_1,
                    CARDS.CardSubType.ICE_1,
                    CARDS.CardSubType.CACTUS,
                    CARDS.CardSubType.SMALL_ONE,
                    CARDS.CardSubType.SCAR_ZOMBIE,
                    CARDS.CardSubType.MOUSE,
                    CARDS.CardSubType.GOBLIN,
                    CARDS.CardSubType.CTHULHU,
                    CARDS.CardSubType.SKELETON_ZOMBIE,
                    CARDS.CardSubType.NINJA,
                    CARDS.CardSubType.HEALTH_SMALL,
                    CARDS.CardSubType.HEALTH_LARGE,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                    CARDS.CardSubType.SWORD1,
                    CARDS.CardSubType.SWORD2,
                    CARDS.CardSubType.WAND_FIRE,
                    CARDS.CardSubType.WAND_ICE,
                    CARDS.CardSubType.BOMB_POISON,
                    CARDS.CardSubType.BOMB_GOOD,
                    CARDS.CardSubType.FOLDING_SPIKES,
                    CARDS.CardSubType.ROTATING_SPIKES_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_2,
                    CARDS.CardSubType.ROTATING_SPIKES_3,
                    CARDS.CardSubType.ROTATING_CANNON_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_2,
                    CARDS.CardSubType.ROTATING_CANNON_3,
                    CARDS.CardSubType.POISON_BOTTLE_SMALL,
                    CARDS.CardSubType.POISON_BOTTLE_BIG,
                    CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                    CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                    CARDS.CardSubType.COIN_1,
                    CARDS.CardSubType.HURRICANE,
                    CARDS.CardSubType.PORTAL,
                    CARDS.CardSubType.ORE
                };
            
            case 6:
                // Level 6 lists the same 61 subtypes in the same order as level 5, but as a
                // separate literal, so editing one level's list does not change the other.
                return new CARDS.CardSubType[]
                {
                    CARDS.CardSubType.SKELETON_2,
                    CARDS.CardSubType.BAT_WITH_BLUE_POTION,
                    CARDS.CardSubType.BAT_WITH_BOMB,
                    CARDS.CardSubType.PIG,
                    CARDS.CardSubType.MUSHROOM,
                    CARDS.CardSubType.HEADCRAB,
                    CARDS.CardSubType.MAGE_HEALING_OTHERS,
                    CARDS.CardSubType.MAGE_HEALING_SELF,
                    CARDS.CardSubType.SNAKE,
                    CARDS.CardSubType.SPIDER,
                    CARDS.CardSubType.NARROW_MOUTH,
                    CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                    CARDS.CardSubType.ZOMBIE_WITH_HEADCRAB,
                    CARDS.CardSubType.ZOMBIE_WITHOUT_HEADCRAB,
                    CARDS.CardSubType.ZOMBIE_WITH_MASK,
                    CARDS.CardSubType.KNIGHT_WITH_THE_SHIELD,
                    CARDS.CardSubType.OCTOSPHERE,
                    CARDS.CardSubType.FLY,
                    CARDS.CardSubType.MOUTH_CORROSION,
                    CARDS.CardSubType.JELLYFISH,
                    CARDS.CardSubType.PHOENIX,
                    CARDS.CardSubType.PHOENIX_EGG,
                    CARDS.CardSubType.TREE,
                    CARDS.CardSubType.TREE2,
                    CARDS.CardSubType.FIRE_1,
                    CARDS.CardSubType.ICE_1,
                    CARDS.CardSubType.CACTUS,
                    CARDS.CardSubType.SMALL_ONE,
                    CARDS.CardSubType.SCAR_ZOMBIE,
                    CARDS.CardSubType.MOUSE,
                    CARDS.CardSubType.GOBLIN,
                    CARDS.CardSubType.CTHULHU,
                    CARDS.CardSubType.SKELETON_ZOMBIE,
                    CARDS.CardSubType.NINJA,
                    CARDS.CardSubType.HEALTH_SMALL,
                    CARDS.CardSubType.HEALTH_LARGE,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                    CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                    CARDS.CardSubType.SWORD1,
                    CARDS.CardSubType.SWORD2,
                    CARDS.CardSubType.WAND_FIRE,
                    CARDS.CardSubType.WAND_ICE,
                    CARDS.CardSubType.BOMB_POISON,
                    CARDS.CardSubType.BOMB_GOOD,
                    CARDS.CardSubType.FOLDING_SPIKES,
                    CARDS.CardSubType.ROTATING_SPIKES_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_1,
                    CARDS.CardSubType.ROTATING_SPIKES_2_2,
                    CARDS.CardSubType.ROTATING_SPIKES_3,
                    CARDS.CardSubType.ROTATING_CANNON_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_1,
                    CARDS.CardSubType.ROTATING_CANNON_2_2,
                    CARDS.CardSubType.ROTATING_CANNON_3,
                    CARDS.CardSubType.POISON_BOTTLE_SMALL,
                    CARDS.CardSubType.POISON_BOTTLE_BIG,
                    CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                    CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                    CARDS.CardSubType.COIN_1,
                    CARDS.CardSubType.HURRICANE,
                    CARDS.CardSubType.PORTAL,
                    CARDS.CardSubType.ORE
                };
        }
        // Only reached for levels without a case; callers that index or loop over the result will
        // fail on this null.
        return null;
    }
}
