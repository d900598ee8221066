/*
 * Holds the card catalogue for a card game: the enums for card types, subtypes and materials, the
 * lists that group subtypes by kind, and a table of the card-level range for each subtype. It also
 * holds the rules that set a card's health, bonus and material and that turn a card into its next
 * form. Awake takes the LevelControl, Graphics1 and LevelsData components from the same
 * GameObject, and FillConnections must run before any lookup because it builds every list and the
 * per-level table. That table maps each card level from 1 to 99 to the subtypes that LevelsData
 * allows for the game level and whose range covers that card level.
 * FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel draws from the table and steps down
 * a level whenever a level has nothing of the wanted type.
 * PopulateHealthAndBonusDependingOnTypeAndSubtype sets the stats on a card, and
 * ChangeCardDataOnReborn rewrites a CardData in place when the card is replaced, sometimes asking
 * Graphics1 to play an animation.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// The public List fields are assigned new instances in Initialize, so any values put into them in
/// the Unity inspector are replaced once FillConnections runs.
/// </summary>
public class CARDS : MonoBehaviour {
    /// <summary>
    /// The top-level category that the stat rules and the lookup switch on. CHARACTER, CHEST and
    /// NULL have no health or bonus branch in PopulateHealthAndBonusDependingOnTypeAndSubtype and
    /// no case in the lookup switch, so a lookup for them steps down to level 0 and returns
    /// CardSubType.NULL.
    /// </summary>
    public enum CardType { 
        NULL, CHARACTER, ENEMY, HEALTH, WEAPON, TRAP, MAX_HEALTH_INCREASE, COIN, RARE_BONUS, CHEST }
    /// <summary>
    /// Set to FIRE or ICE only by PopulateHealthAndBonusDependingOnTypeAndSubtype, for FIRE_1,
    /// ICE_1 and some weapons. NULL is the value that both stat methods write as a reset.
    /// </summary>
    public enum MaterialType
    {
        FIRE, ICE, NULL
    }
    /// <summary>
    /// A subtype is what a card concretely is. Its kind comes from the lists built in Initialize,
    /// and its spawn window comes from GetcardLevelRange. Several subtypes, such as
    /// MUSHROOM_WITHOUT_HAT and SKELETON_ZOMBIE, are also the forms that ChangeCardDataOnReborn
    /// produces.
    /// </summary>
    public enum CardSubType {
        NULL,
        CHARACTER_KNIGHT, CHARACTER_MAGE, CHARACTER_VIKING, CHARACTER_ROGUE, CHARACTER_VAMPIRE, CHARACTER_CACTUS, CHARACTER_THIEF, CHARACTER_BLACKSMITH, CHARACTER_ALCHEMIST,
        SKELETON, SKELETON_2, SKELETON_ZOMBIE, SKELETON_WITH_HORNS, BAT, BAT_WITH_HEALING, BAT_WITH_BOMB, BAT_WITH_BLUE_POTION, BAT_WITH_POISON_BOMB, PIG, MUSHROOM, MUSHROOM_WITHOUT_HAT, BLUE_MONSTER, HEADCRAB, 
        MAGE_HEALING_OTHERS, MAGE_HEALING_SELF, SNAKE, SNAKE_2, SNAKE_3,
        SPIDER, STORM_BIG, ZOMBIE_WITH_HEADCRAB, ZOMBIE_WITHOUT_HEADCRAB, ZOMBIE_WITH_MASK, ZOMBIE_WITHOUT_MASK, ZOMBIE_BIG_AND_DECAYING, KNIGHT_GREY, FLY, MOUTH, JELLYFISH, PHOENIX,
        TREE, TREE2, ICE_1, FIRE_1,
        CACTUS, CRYING_MAN, SMALL_ONE, SCAR_ZOMBIE, MOUSE, GOBLIN, CTHULHU, MOUTH_CORROSION, NARROW_MOUTH, KNIGHT_WITH_THE_SHIELD, OCTOSPHERE, PHOENIX_EGG, NINJA,
        HEALTH_SMALL, HEALTH_LARGE, GRADUAL_HEALTH_INCREASE_SMALL, GRADUAL_HEALTH_INCREASE_LARGE,
        SWORD1, SWORD2, SWORD_POISONED, SWORD_POISONED_2, SWORD_HEALING, SWORD_VAMPIRE, WAND_FIRE, WAND_ICE, WAND_POISONED, WAND_HEALING, MACE_1, THROWING_KNIFE, 
        THROWING_KNIFE_POISONED, BOW_1, SHIELD,
        BOMB, BOMB_GOOD, BOMB_POISON, DYNAMITE, FOLDING_SPIKES,
        ROTATING_SPIKES_1, ROTATING_SPIKES_2_1, ROTATING_SPIKES_2_2, ROTATING_SPIKES_3, ROTATING_CANNON_1, ROTATING_CANNON_2_1, ROTATING_CANNON_2_2, ROTATING_CANNON_3,
        POISON_BOTTLE_SMALL, POISON_BOTTLE_BIG,
        EVIL_POTION_TO_1_HP, EVIL_POTION_MINUS_MAX, EVIL_POTION_TO_HALF_HP, MAX_HEALTH_INCREASE,
        COIN_1,
        SHUFFLE, ORE, RUBY, SAPPHIRE, EMPTY, HURRICANE, PORTAL,
        CHEST_GOOD, CHEST_BAD

    }
    /// <summary>
    /// Same order as IDs 0 to 8 in GetCharacterSubTypeBasedOnID, which also follows the enum order.
    /// </summary>
    public List<CardSubType> charactersList;
    public List<CardSubType> enemiesList;
    public List<CardSubType> healthList;
    /// <summary>
    /// The WEAPON lookup intersects the level table with this list. It holds every entry of the
    /// sword, wand, mace, throwing-knife, bow and shield lists.
    /// </summary>
    public List<CardSubType> weaponList;
    public List<CardSubType> SwordList;
    public List<CardSubType> MaceList;
    /// <summary>
    /// PopulateHealthAndBonusDependingOnTypeAndSubtype tests this list to give the random bomb
    /// health. Its four entries, including DYNAMITE and BOMB_GOOD, also appear in trapList, so they
    /// come out of TRAP lookups.
    /// </summary>
    public List<CardSubType> BombsList;
    public List<CardSubType> ThrowingKnivesList;
    public List<CardSubType> BowList;
    public List<CardSubType> ShieldList;
    public List<CardSubType> WandList;
    /// <summary>
    /// The TRAP lookup intersects with this list. It covers the bombs, the folding and rotating
    /// spikes, the rotating cannons, the poison bottles and the evil potions.
    /// </summary>
    public List<CardSubType> trapList;
    public List<CardSubType> hpIncreaseList;
    public List<CardSubType> coinList;
    public List<CardSubType> rareBonusList;
    /// <summary>
    /// The rotating list covers both spikes and cannons; the fire list below holds only the four
    /// cannon subtypes.
    /// </summary>
    public List<CardSubType> listOfAllRotatingTraps;
    public List<CardSubType> listOfAllFireTraps;
    public List<CardSubType> listOfAllContainers;
    
    public List<CardSubType> listOfAllBats;
    /// <summary>
    /// The snake health rule in PopulateHealthAndBonusDependingOnTypeAndSubtype tests this list.
    /// </summary>
    public List<CardSubType> listOfSnakes;

    /// <summary>
    /// Indexed by card level. Slots 1 to 99 each get a list in
    /// CreateListsOfAvailableSubTypesByCardLevels and slot 0 stays null, so a lookup index must be
    /// from 1 to 99.
    /// </summary>
    public List<CardSubType>[] availableSubTypesOfThisCardLevel;
    /// <summary>
    /// All three are fetched in Awake. levelsData is needed to build the level table, and
    /// levelControl and graphics are used by the stat and reborn rules.
    /// </summary>
    LevelControl levelControl;
    Graphics1 graphics;
    LevelsData levelsData;

    /// <summary>
    /// Fixed mapping from a character to its first weapon. VIKING, BLACKSMITH and any subtype not
    /// listed, including NULL and non-character subtypes, all fall through to SWORD1.
    /// </summary>
    public CardSubType GetStartingWeaponBasedOnCharacter(CardSubType characterSubType)
    {
        if(characterSubType == CardSubType.CHARACTER_KNIGHT)
        {
            return CardSubType.SWORD2;
        }
        else if (characterSubType == CardSubType.CHARACTER_MAGE)
        {
            return CardSubType.WAND_FIRE;
        }
        else if (characterSubType == CardSubType.CHARACTER_VIKING)
        {
            return CardSubType.SWORD1;
        }
        else if (characterSubType == CardSubType.CHARACTER_ROGUE)
        {
            return CardSubType.SWORD_POISONED;
        }
        else if (characterSubType == CardSubType.CHARACTER_THIEF)
        {
            return CardSubType.BOW_1;
        }
        else if (characterSubType == CardSubType.CHARACTER_VAMPIRE)
        {
            return CardSubType.SWORD_VAMPIRE;
        }
        else if (characterSubType == CardSubType.CHARACTER_CACTUS)
        {
            return CardSubType.MACE_1;
        }
        else if (characterSubType == CardSubType.CHARACTER_BLACKSMITH)
        {
            return CardSubType.SWORD1;
        }
        else if (characterSubType == CardSubType.CHARACTER_ALCHEMIST)
        {
            return CardSubType.SWORD_POISONED_2;
        }
        else return CardSubType.SWORD1;
    }

    /// <summary>
    /// GetComponent only searches this GameObject, so LevelControl, Graphics1 and LevelsData must
    /// sit on the same object as this component. Otherwise the matching field stays empty and the
    /// first method that uses it fails.
    /// </summary>
    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        graphics = GetComponent<Graphics1>();
        levelsData = GetComponent<LevelsData>();
       
    }

    /// <summary>
    /// Public entry point that rebuilds every list and the level table for the given game level. It
    /// must run after Awake, since building the table reads levelsData.
    /// </summary>
    public void FillConnections(int level)
    {
        Initialize(level);

    }

    /// <summary>
    /// Each call creates fresh list objects, so code that kept a reference to an earlier list keeps
    /// seeing the old contents. The level table is built last, from the game level passed in.
    /// </summary>
    void Initialize(int level)
    {
        // COIN lookups can only ever return COIN_1.
        coinList = new List<CardSubType>() { CardSubType.COIN_1 };

        // RARE_BONUS lookups draw from these seven. Their bonus values are then set in
        // PopulateHealthAndBonusDependingOnTypeAndSubtype, where RUBY and SAPPHIRE get a random
        // bonus and EMPTY gets 0.
        rareBonusList = new List<CardSubType>() { CardSubType.SHUFFLE , CardSubType.ORE , CardSubType.RUBY ,
        CardSubType.SAPPHIRE , CardSubType.EMPTY , CardSubType.HURRICANE , CardSubType.PORTAL };

        trapList = new List<CardSubType>() { CardSubType.BOMB , CardSubType.DYNAMITE,
        CardSubType.BOMB_GOOD, CardSubType.BOMB_POISON , CardSubType.FOLDING_SPIKES,
                CardSubType.ROTATING_SPIKES_1,CardSubType.ROTATING_SPIKES_2_1,CardSubType.ROTATING_SPIKES_2_2,CardSubType.ROTATING_SPIKES_3,
                CardSubType.ROTATING_CANNON_1,CardSubType.ROTATING_CANNON_2_1,CardSubType.ROTATING_CANNON_2_2,CardSubType.ROTATING_CANNON_3,
        CardSubType.POISON_BOTTLE_SMALL, CardSubType.POISON_BOTTLE_BIG,
        CardSubType.EVIL_POTION_TO_1_HP,
        CardSubType.EVIL_POTION_TO_HALF_HP,
        CardSubType.EVIL_POTION_MINUS_MAX };

        // The only MAX_HEALTH_INCREASE subtype, and
        // PopulateHealthAndBonusDependingOnTypeAndSubtype gives it a fixed bonus of 1.
        hpIncreaseList = new List<CardSubType>() { CardSubType.MAX_HEALTH_INCREASE };
        WandList = new List<CardSubType>() {  CardSubType.WAND_FIRE, CardSubType.WAND_ICE, CardSubType.WAND_POISONED, CardSubType.WAND_HEALING };
        SwordList = new List<CardSubType>() { CardSubType.SWORD1, CardSubType.SWORD2, CardSubType.SWORD_POISONED, CardSubType.SWORD_POISONED_2, CardSubType.SWORD_HEALING, CardSubType.SWORD_VAMPIRE };
        MaceList = new List<CardSubType>() { CardSubType.MACE_1 };
        BombsList = new List<CardSubType>() { CardSubType.BOMB, CardSubType.BOMB_GOOD, CardSubType.BOMB_POISON, CardSubType.DYNAMITE };
        ThrowingKnivesList = new List<CardSubType>() { CardSubType.THROWING_KNIFE, CardSubType.THROWING_KNIFE_POISONED };
        BowList = new List<CardSubType>() { CardSubType.BOW_1 };
        ShieldList = new List<CardSubType>() { CardSubType.SHIELD };
        // Union of the six weapon-family lists above, in a different order. The order only affects
        // which index a random pick lands on, not which subtypes can be drawn.
        weaponList = new List<CardSubType>() {CardSubType.SWORD1, CardSubType.SWORD2, CardSubType.SWORD_POISONED, CardSubType.SWORD_POISONED_2, CardSubType.SWORD_HEALING, CardSubType.SWORD_VAMPIRE,   
            CardSubType.WAND_FIRE,CardSubType.WAND_POISONED, CardSubType.WAND_HEALING, CardSubType.WAND_ICE,
          CardSubType.MACE_1  , CardSubType.THROWING_KNIFE,  CardSubType.THROWING_KNIFE_POISONED, CardSubType.BOW_1, CardSubType.SHIELD};
        healthList = new List<CardSubType>() { CardSubType.HEALTH_SMALL, CardSubType.HEALTH_LARGE, CardSubType.GRADUAL_HEALTH_INCREASE_SMALL, CardSubType.GRADUAL_HEALTH_INCREASE_LARGE };
        // Holds every enemy subtype from SKELETON to NINJA in the enum, including forms that
        // ChangeCardDataOnReborn produces. Those forms can therefore also be drawn directly
        // wherever their level range allows.
        enemiesList = new List<CardSubType>() {   CardSubType.SKELETON,    CardSubType.SKELETON_2, CardSubType.SKELETON_ZOMBIE, CardSubType.SKELETON_WITH_HORNS,
                CardSubType.BAT,      CardSubType.BAT_WITH_HEALING,  CardSubType.BAT_WITH_BLUE_POTION, CardSubType.BAT_WITH_POISON_BOMB, CardSubType.BAT_WITH_BOMB,
            CardSubType.PIG,      CardSubType.MUSHROOM, CardSubType.MUSHROOM_WITHOUT_HAT,  CardSubType.BLUE_MONSTER,      CardSubType.HEADCRAB,  CardSubType.MAGE_HEALING_OTHERS,  CardSubType.MAGE_HEALING_SELF,
            CardSubType.SNAKE,        CardSubType.SNAKE_2,   CardSubType.SNAKE_3,                CardSubType.SPIDER,
                                  CardSubType.STORM_BIG,      CardSubType.ZOMBIE_WITH_HEADCRAB,  CardSubType.ZOMBIE_WITHOUT_HEADCRAB,
        CardSubType.ZOMBIE_WITH_MASK,  CardSubType.ZOMBIE_WITHOUT_MASK,  CardSubType.ZOMBIE_BIG_AND_DECAYING,  CardSubType.KNIGHT_GREY,
        CardSubType.FLY, CardSubType.MOUTH , CardSubType.JELLYFISH , CardSubType.PHOENIX,
        CardSubType.TREE, CardSubType.TREE2, CardSubType.ICE_1, CardSubType.FIRE_1 ,
        CardSubType.CACTUS, CardSubType.CRYING_MAN, CardSubType.SMALL_ONE, CardSubType.SCAR_ZOMBIE,
        CardSubType.MOUSE, CardSubType.MOUTH_CORROSION, CardSubType.GOBLIN, CardSubType.CTHULHU, CardSubType.NARROW_MOUTH,
            CardSubType.KNIGHT_WITH_THE_SHIELD, CardSubType.OCTOSPHERE, CardSubType.PHOENIX_EGG, CardSubType.NINJA};
        // The order here matches the numbering in GetCharacterSubTypeBasedOnID, so index i in this
        // list equals the subtype returned for ID i.
        charactersList = new List<CardSubType>() { CardSubType.CHARACTER_KNIGHT, CardSubType.CHARACTER_MAGE, CardSubType.CHARACTER_VIKING, CardSubType.CHARACTER_ROGUE, CardSubType.CHARACTER_VAMPIRE
        , CardSubType.CHARACTER_CACTUS, CardSubType.CHARACTER_THIEF, CardSubType.CHARACTER_BLACKSMITH, CardSubType.CHARACTER_ALCHEMIST};

        listOfAllRotatingTraps = new List<CardSubType>() { CardSubType.ROTATING_SPIKES_1, CardSubType.ROTATING_SPIKES_2_1, CardSubType.ROTATING_SPIKES_2_2, CardSubType.ROTATING_SPIKES_3, CardSubType.ROTATING_CANNON_1, CardSubType.ROTATING_CANNON_2_1, CardSubType.ROTATING_CANNON_2_2, CardSubType.ROTATING_CANNON_3 };

        listOfAllFireTraps = new List<CardSubType>() { CardSubType.ROTATING_CANNON_1, CardSubType.ROTATING_CANNON_2_1, CardSubType.ROTATING_CANNON_2_2, CardSubType.ROTATING_CANNON_3 };


        // The two chest subtypes. ChangeCardDataOnReborn replaces them with whatever was stored in
        // the card's next-type fields.
        listOfAllContainers = new List<CardSubType>() { CardSubType.CHEST_GOOD, CardSubType.CHEST_BAD };

        // The five bat enemies. Three of them (with bomb, with poison bomb, with blue potion) turn
        // into a trap or a health card in ChangeCardDataOnReborn, and the healing bat also turns
        // into a health card.
        listOfAllBats = new List<CardSubType>() { CardSubType.BAT, CardSubType.BAT_WITH_BLUE_POTION, CardSubType.BAT_WITH_BOMB, CardSubType.BAT_WITH_HEALING, CardSubType.BAT_WITH_POISON_BOMB };
        listOfSnakes = new List<CardSubType>() { CardSubType.SNAKE, CardSubType.SNAKE_2, CardSubType.SNAKE_3 };
        //тут мы пользуемся массивом availableSubTypesOfThisCardLevel нужно чтобы в нем находились списки доступных
        //на этом уровне сабтайпов для того состояния (максимального уровня карт в игре)
        //что мы сейчас разберем, для каждого конкретного такого состояния
        //те по листам будут хранится отдельно значения для каждого состояния
        availableSubTypesOfThisCardLevel = new List<CardSubType>[100];
        // Runs after the array is allocated, because it writes into slots 1 to 99.
        CreateListsOfAvailableSubTypesByCardLevels(level);
      
    }

    /// <summary>
    /// Maps a numeric character ID to a character subtype. Any ID outside 0 to 8 prints an error
    /// and falls back to CHARACTER_KNIGHT, so callers always get a usable character.
    /// </summary>
    public CardSubType GetCharacterSubTypeBasedOnID(int ID)
    {
        switch (ID)
        {
            // Being written first does not change matching: the default case is only taken when no
            // case label equals the ID.
            default:
                print("ERROR: invalide character id");
                return CardSubType.CHARACTER_KNIGHT;

            case 0:
                return CardSubType.CHARACTER_KNIGHT;

            case 1:
                return CardSubType.CHARACTER_MAGE;

            case 2:
                return CardSubType.CHARACTER_VIKING;

            case 3:
                return CardSubType.CHARACTER_ROGUE;

            case 4:
                return CardSubType.CHARACTER_VAMPIRE;
         
            case 5:
                return CardSubType.CHARACTER_CACTUS;

            case 6:
                return CardSubType.CHARACTER_THIEF;

            case 7:
                return CardSubType.CHARACTER_BLACKSMITH;

            case 8:
                return CardSubType.CHARACTER_ALCHEMIST;
        }
    }

    /// <summary>
    /// Sets health, bonus and material from cardType, cardSubType and cardLevel. Enemies and traps
    /// get health, while health, weapon, max-health, coin and rare-bonus cards get bonus. Any field
    /// a branch does not write keeps its earlier value; for example, an enemy's bonus is never
    /// touched. Some enemy rules also set a constant effect and timers or ask Graphics1 for an
    /// animation.
    /// </summary>
    public void PopulateHealthAndBonusDependingOnTypeAndSubtype(CardData card)//called on board populate and on enemy autoreborn
    {
        // Reset first so that a card coming back through this method keeps no old material. Only
        // the FIRE_1, ICE_1 and weapon branches below set a new one.
        card.material = MaterialType.NULL;

        if (card.cardType == CardType.ENEMY)
        {
            // One third of the level, rounded down, with a floor of 1. For example, level 7 gives
            // 2 and level 2 gives 1.
            if (listOfSnakes.Contains( card.cardSubType))
            {
                card.health = Math.Max((int)(card.cardLevel / 3f),1);
            }

            else if (card.cardSubType == CardSubType.SPIDER)
            {
                // Grows with level but is capped below the player character's current health. For
                // example, level 10 gives 14, but with a character at 9 health it gives 8. A
                // character at 1 health makes the result 0.
                card.health = Math.Min((int)(card.cardLevel * 1.4f), levelControl.logicData.characterCardData.health-1);
            }

            else if (card.cardSubType == CardSubType.PHOENIX_EGG)
            {
                card.health = UnityEngine.Random.Range(1,3);//1 or 2
            }

            else if (card.cardSubType == CardSubType.ZOMBIE_BIG_AND_DECAYING)
            {
                // Twice the level. It also starts a poison effect with a timer of 999, which is
                // large enough that it does not wear off during normal play.
                card.health = card.cardLevel * 2;
                card.currentEffect = CardData.CardCurrentEffect.POISONED;
                card.poisonTimer = 999;
            }

            else if(card.cardSubType == CardSubType.FIRE_1)
            {
                // Fire and ice elementals take a material as well as health equal to their level.
                card.material = MaterialType.FIRE;
                card.health = card.cardLevel;
            }

            else if (card.cardSubType == CardSubType.PHOENIX)
            {
                card.health = card.cardLevel;
            }

            else if (card.cardSubType == CardSubType.KNIGHT_WITH_THE_SHIELD)
            {
                // 1.2 times the level, truncated. Level 11 gives 13.2, which becomes 13.
                card.health = (int)(card.cardLevel * 1.2f);
            }

            else if (card.cardSubType == CardSubType.OCTOSPHERE)
            {
                // Always 13, whatever the card level.
                card.health = 13;
            }

            else if (card.cardSubType == CardSubType.ICE_1)
            {
                card.material = MaterialType.ICE;
                card.health = card.cardLevel;
            }

            else if (card.cardSubType == CardSubType.BAT_WITH_BLUE_POTION)
            {
                // 1.4 times the level, truncated. Level 5 gives 7.
                card.health = (int)(card.cardLevel * 1.4f);
            }

            else if (card.cardSubType == CardSubType.MAGE_HEALING_SELF)
            {
                // Starts at 1 health with a maximum equal to the level, and runs a healing effect
                // with a 999 timer. The startedHealingOverTimeOnThisStep flag is set in the same
                // step. The animation call comes after these fields are set and receives the same
                // CardData, to show the constant healing effect.
                card.maxHealth = card.cardLevel;
                card.health = 1;
                card.currentEffect = CardData.CardCurrentEffect.HEALING;
                card.startedHealingOverTimeOnThisStep = true;
                card.healingTimer = 999;
                
                graphics.ExecuteCardAnimationForThisCardData(card, new CardAnimationInstruction(CardGraphics.AnimationType.SWITCH_TO_HEALING_CONSTANT_EFFECT));
            }
            else
            {
                // Any enemy without its own rule, for example SKELETON or GOBLIN, gets health
                // equal to its card level.
                card.health = card.cardLevel;
            }
        }

        // For traps the health field holds the trap's value. Each trap subtype is matched by only
        // one branch below.
        if (card.cardType == CardType.TRAP)
        {
            if (card.cardSubType == CardSubType.POISON_BOTTLE_BIG || card.cardSubType == CardSubType.POISON_BOTTLE_SMALL)
            {
                // A quarter of the level, rounded down, with a minimum of 1. Level 9 gives 2 and
                // level 3 gives 1.
                card.health = Mathf.Max((int)(card.cardLevel / 4f), 1);
            }

            else if(BombsList.Contains( card.cardSubType))
            {
                // Unity's int Random.Range excludes its maximum. While currentDifficulty / 1.5 is
                // below 6, the upper bound stays at 5, so bomb health is always 4. At difficulty
                // 12 the bound is 8, so health is 4 to 7. This rule covers all four BombsList
                // subtypes and ignores cardLevel.
                card.health = UnityEngine.Random.Range(4, Mathf.Max(5, (int)(levelControl.logicData.currentDifficulty / 1.5f)));
            }

            else if(card.cardSubType ==  CardSubType.EVIL_POTION_TO_1_HP)
            {
                // The three evil potions all get a fixed health of 1.
                card.health = 1;
            }

            else if (card.cardSubType == CardSubType.EVIL_POTION_TO_HALF_HP)
            {
                card.health = 1;
            }

            else if (card.cardSubType == CardSubType.EVIL_POTION_MINUS_MAX)
            {
                card.health = 1;
            }

            else if (card.cardSubType == CardSubType.ROTATING_SPIKES_1)
            {
                // Only the first rotating-spikes and first rotating-cannon subtypes are doubled.
                // The other rotating traps and FOLDING_SPIKES fall to the default of health equal
                // to level.
                card.health = card.cardLevel*2;
            }

            else if (card.cardSubType == CardSubType.ROTATING_CANNON_1)
            {
                card.health = card.cardLevel * 2;
            }

            else
            {
                card.health = card.cardLevel;
            }
        }

        // For health cards the effect size is stored in bonus.
        if (card.cardType == CardType.HEALTH)
        {
            if (card.cardSubType == CardSubType.GRADUAL_HEALTH_INCREASE_SMALL || card.cardSubType == CardSubType.GRADUAL_HEALTH_INCREASE_LARGE)
            {
                // The gradual kinds get half the level, rounded down, with a minimum of 1. Level 7
                // gives 3. Instant heals get the full level.
                card.bonus = Mathf.Max((int)(card.cardLevel / 2f),    1);
            }
            else
            {
                card.bonus = card.cardLevel;
            }
        }

        // Only the subtypes listed below get a material. WAND_POISONED, WAND_HEALING, BOW_1 and
        // SHIELD keep the NULL set at the top of the method.
        if (card.cardType == CardType.WEAPON)
        {
            if(card.cardSubType == CardSubType.WAND_FIRE)
            {
                card.material = MaterialType.FIRE;
            }

            else if (card.cardSubType == CardSubType.WAND_ICE)
            {
                card.material = MaterialType.ICE;
            }

            else if (card.cardSubType == CardSubType.SWORD1)
            {
                card.material = MaterialType.ICE;
            } 


            else if (card.cardSubType == CardSubType.SWORD2)
            {
                card.material = MaterialType.FIRE;
            }

            else if (card.cardSubType == CardSubType.SWORD_POISONED)
            {
                card.material = MaterialType.ICE;
            }

            else if (card.cardSubType == CardSubType.SWORD_POISONED_2)
            {
                card.material = MaterialType.ICE;
            }

            else if(card.cardSubType == CardSubType.SWORD_HEALING)
            {
                card.material = MaterialType.ICE;
            }
            
            else if (card.cardSubType == CardSubType.SWORD_VAMPIRE)
            {
                card.material = MaterialType.ICE;
            }

            else if(card.cardSubType == CardSubType.MACE_1)
            {
                card.material = MaterialType.ICE;
            }

            else if (card.cardSubType == CardSubType.THROWING_KNIFE)
            {
                card.material = MaterialType.ICE;
            }

            else if (card.cardSubType == CardSubType.THROWING_KNIFE_POISONED)
            {
                card.material = MaterialType.ICE;
            }

            // Runs for every weapon subtype after its material is chosen.
            card.bonus = card.cardLevel;
        }

        if (card.cardType == CardType.MAX_HEALTH_INCREASE)
        {
            // A max-health card always gives +1, whatever its level.
            card.bonus = 1;
        }

        if (card.cardType == CardType.COIN)
        {
            card.bonus = card.cardLevel;
        }

        if (card.cardType == CardType.RARE_BONUS)
        {
            if (card.cardSubType == CardSubType.RUBY || card.cardSubType == CardSubType.SAPPHIRE)
            {
                // The upper bound is excluded and truncated. Level 5 gives Range(5, 8), so 5 to 7.
                // At level 1 both bounds are 1, and Unity returns the minimum when the bounds are
                // equal.
                card.bonus = UnityEngine.Random.Range(card.cardLevel, (int)(card.cardLevel * 1.6f));
            }

            else if (card.cardSubType == CardSubType.EMPTY)
            {
                // EMPTY carries no value. SHUFFLE, ORE, HURRICANE and PORTAL fall through to bonus
                // equal to level.
                card.bonus = 0;
            }

            else
            {
                card.bonus = card.cardLevel;
            }
        }
    }

   

    /// <summary>
    /// Picks a random subtype of the given type that is available at cardLevel. When none is, it
    /// lowers cardLevel by one and tries again. Because cardLevel is passed by ref, the caller ends
    /// up with the level where a subtype was found, or 0 when nothing was found. cardLevel must not
    /// be above 99, the last slot of the table. Callers normally pass 0 for recursionCounter.
    /// </summary>
    public CardSubType FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel
        (CardType cardType, ref int cardLevel, int recursionCounter)
    {
        // Both checks end the search: level 0 maps to the empty slot 0 of the table, and the
        // counter stops the search after 100 tries.
        if (cardLevel > 0 && recursionCounter < 100)
        {
            // This list already holds only subtypes that the game level allows and whose range
            // covers this card level.
            var list = availableSubTypesOfThisCardLevel[cardLevel];
            var sublist = new List<CardSubType>() ;
            sublist.Clear();

            // Types without a case (CHARACTER, CHEST, NULL) leave the sublist empty, so the search
            // steps all the way down and returns NULL.
            switch (cardType)
            {
                case CardType.ENEMY:
                    sublist = IntersectLists(list, enemiesList);
                    break;
                case CardType.TRAP:
                    sublist = IntersectLists(list, trapList);
                    break;
                case CardType.HEALTH:
                    sublist = IntersectLists(list, healthList);
                    break;
                case CardType.WEAPON:
                    sublist = IntersectLists(list, weaponList);
                    break;
                case CardType.MAX_HEALTH_INCREASE:
                    sublist = IntersectLists(list, hpIncreaseList);
                    break;
                case CardType.COIN:
                    sublist = IntersectLists(list, coinList);
                    break;
                case CardType.RARE_BONUS:
                    sublist = IntersectLists(list, rareBonusList);
                    break;
            }

            if (sublist.Count > 0)
            {
                // The int overload of Random.Range excludes its maximum, so every index from 0 to
                // Count - 1 can be drawn with equal chance.
                return sublist[UnityEngine.Random.Range(0, sublist.Count)];
            }

            else
            {
                // For example, a TRAP lookup at level 20 whose table holds only enemies and
                // DYNAMITE there would still return DYNAMITE (range 1 to 22). A lookup with no
                // match at 20 tries 19, 18 and so on until it finds a match.
                cardLevel-=1;
                return FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel(cardType, ref cardLevel, recursionCounter + 1);
            }
        }

        else
        {
            // Reached when cardLevel is at most 0 or the counter hits 100. The caller gets
            // CardSubType.NULL, and cardLevel is left at whatever value it had reached.
            return CardSubType.NULL;
        }
    }

    /// <summary>
    /// Fills slots 1 to 99 of availableSubTypesOfThisCardLevel. Each slot gets the subtypes from
    /// LevelsData for this game level whose level range covers that slot's index. For example, if
    /// LevelsData allows SKELETON (1 to 3), BAT (2 to 6) and SKELETON_2 (13 and up), slot 2 holds
    /// SKELETON and BAT, slot 13 holds SKELETON_2, and slots 7 to 12 hold none of the three.
    /// </summary>
    public void CreateListsOfAvailableSubTypesByCardLevels(int level)
    {
        
        for (var i = 1; i < 100; i++)
        {
            availableSubTypesOfThisCardLevel[i] = new List<CardSubType>();
            // The available set is asked for again on each of the 99 passes rather than once
            // before the loop.
            var wholeAvailableList = levelsData.GetAnArrayOfAvailableCardSubtypesForThisLevel(level);

            foreach (var subtype in wholeAvailableList) 
            {  
                // A subtype that has no case in GetcardLevelRange gets the range 0 to 0 and an
                // error print on every pass. Because the loop starts at 1, such a subtype is never
                // placed in any slot.
                if(IsThisLevelInCardSubTypeLevelRange(subtype,i))
                availableSubTypesOfThisCardLevel[i].Add(subtype);
            }
        }
    }

    /// <summary>
    /// Both ends are inclusive. SKELETON has the range 1 to 3, so it matches levels 1, 2 and 3 but
    /// not 4.
    /// </summary>
    public bool IsThisLevelInCardSubTypeLevelRange(CardSubType cardSubType, int cardLevel)
    {
        var levelRange = GetcardLevelRange(cardSubType);

        if (cardLevel >= levelRange.x && cardLevel <= levelRange.y)
            return true; 
        else
            return false;
    }

    /// <summary>
    /// A per-subtype chance between 0 and 1 linked to the good chest. Any subtype not listed
    /// returns 0. RUBY, SAPPHIRE and SHIELD return 1.
    /// </summary>
    public float GetProbabilityOfTurningThisCardIntoGoodChest(CardSubType cardSubType)
    {
            switch (cardSubType)
            {
                case CardSubType.MAX_HEALTH_INCREASE:
                    return 0.25f;
                case CardSubType.HEALTH_LARGE:
                    return 0.2f;
                case CardSubType.HEALTH_SMALL:
                    return 0.1f;
                case CardSubType.GRADUAL_HEALTH_INCREASE_LARGE:
                    return 0.5f;
                case CardSubType.GRADUAL_HEALTH_INCREASE_SMALL:
                    return 0.2f;
                case CardSubType.SWORD1:
                    return 0.1f;
                case CardSubType.SWORD2:
                    return 0.1f;
                case CardSubType.WAND_FIRE:
                    return 0.1f;
                case CardSubType.WAND_POISONED:
                    return 0.3f;
                case CardSubType.WAND_ICE:
                    return 0.1f;
                case CardSubType.COIN_1:
                    return 0.5f;
                case CardSubType.RUBY:
                    return 1.0f;
                case CardSubType.SAPPHIRE:
                    return 1.0f;
                case CardSubType.SHIELD:
                    return 1.0f;
                default:
                    return 0.0f;
            }
    }

    /// <summary>
    /// The matching chance for the bad chest. Any subtype not listed returns 0, and the evil
    /// potions to 1 HP and minus-max return 1.
    /// </summary>
    public float GetProbabilityOfTurningThisCardIntoBadChest(CardSubType cardSubType)
    {
            switch (cardSubType)
            {
                case CardSubType.BOMB:
                    return 0.4f;
                case CardSubType.BOMB_POISON:
                    return 0.4f;
                case CardSubType.SKELETON:
                    return 0.1f;
                case CardSubType.BAT:
                    return 0.2f;
                case CardSubType.POISON_BOTTLE_BIG:
                    return 0.6f;
                case CardSubType.POISON_BOTTLE_SMALL:
                    return 0.2f;
                case CardSubType.SHUFFLE:
                    return 0.7f;
                case CardSubType.SMALL_ONE:
                    return 0.3f;
                case CardSubType.EVIL_POTION_TO_1_HP:
                    return 1.0f;
                case CardSubType.EVIL_POTION_MINUS_MAX:
                    return 1.0f;
                default:
                    return 0.0f;
            }
    }

    /// <summary>
    /// The range is stored as a Vector2 with x as the lowest and y as the highest card level, both
    /// inclusive. The level table only has slots up to 99, so any y of 99 or more, such as 999999,
    /// just means the subtype stays available from x upward.
    /// </summary>
    public Vector2 GetcardLevelRange(CardSubType cardSubType)//возвращает уровень выпадения карт
    {
        switch (cardSubType)
            {
                case CardSubType.SKELETON:
                    return new Vector2(1, 3);
                case CardSubType.SKELETON_2:
                    // SKELETON_2 only appears from card level 13. Below that, enemy lookups have
                    // to step down to other subtypes.
                    return new Vector2(13, 999999);
                case CardSubType.SKELETON_ZOMBIE:
                    return new Vector2(1, 3);
                case CardSubType.SKELETON_WITH_HORNS:
                    return new Vector2(10, 9999999);
                case CardSubType.PHOENIX_EGG:
                    // PHOENIX_EGG has one of the narrowest windows: only card levels 5 and 6.
                    return new Vector2(5, 6);
                case CardSubType.NINJA:
                    return new Vector2(5,15);
                case CardSubType.BAT:
                    return new Vector2(2, 6);
                case CardSubType.BAT_WITH_HEALING:
                    return new Vector2(3, 10);
                case CardSubType.BAT_WITH_BLUE_POTION:
                    return new Vector2(5, 12);
                case CardSubType.BAT_WITH_BOMB:
                    return new Vector2(3, 4);
                case CardSubType.BAT_WITH_POISON_BOMB:
                    return new Vector2(3, 4);
                case CardSubType.PIG:
                    return new Vector2(3, 7);
                case CardSubType.MUSHROOM:
                    return new Vector2(3, 10);
                case CardSubType.MUSHROOM_WITHOUT_HAT:
                    return new Vector2(2, 6);
                case CardSubType.BLUE_MONSTER:
                    return new Vector2(14, 999999);
                case CardSubType.HEADCRAB:
                    return new Vector2(2, 6);
                case CardSubType.MAGE_HEALING_OTHERS:
                    return new Vector2(5, 7);
                case CardSubType.MAGE_HEALING_SELF:
                    return new Vector2(5, 14);
                case CardSubType.SNAKE:
                    return new Vector2(5, 10);
                case CardSubType.SNAKE_2:
                    return new Vector2(10, 15);
                case CardSubType.SNAKE_3:
                    return new Vector2(15, 9999999);
                case CardSubType.SPIDER:
                    return new Vector2(5, 15);
                case CardSubType.STORM_BIG:
                    return new Vector2(3, 13);
                case CardSubType.ZOMBIE_WITH_HEADCRAB:
                    return new Vector2(7, 999999);
                case CardSubType.ZOMBIE_WITHOUT_HEADCRAB:
                    return new Vector2(3, 7);
                case CardSubType.ZOMBIE_WITH_MASK:
                    return new Vector2(7, 999999);
                case CardSubType.ZOMBIE_WITHOUT_MASK:
                    return new Vector2(4, 8);
                case CardSubType.ZOMBIE_BIG_AND_DECAYING:
                    return new Vector2(14, 18);
                case CardSubType.KNIGHT_GREY:
                    return new Vector2(7, 8);
                case CardSubType.FIRE_1:
                    return new Vector2(3, 15);
                case CardSubType.ICE_1:
                    return new Vector2(3, 15);
                case CardSubType.CRYING_MAN:
                    return new Vector2(6, 10);
                case CardSubType.CACTUS:
                    return new Vector2(1, 5);
                case CardSubType.MOUSE:
                    return new Vector2(4, 7);
                case CardSubType.FLY:
                    return new Vector2(1, 5);
                case CardSubType.MOUTH:
                    return new Vector2(10, 99999);
                case CardSubType.MOUTH_CORROSION:
                    return new Vector2(7, 18);
                case CardSubType.NARROW_MOUTH:
                    return new Vector2(1, 5);
                case CardSubType.KNIGHT_WITH_THE_SHIELD:
                    return new Vector2(11, 99999);
                case CardSubType.OCTOSPHERE:
                    return new Vector2(11, 15);
                case CardSubType.JELLYFISH:
                    return new Vector2(5, 10);
                case CardSubType.PHOENIX:
                    return new Vector2(4, 10);
                case CardSubType.TREE:
                    return new Vector2(3, 15);
                case CardSubType.TREE2:
                    return new Vector2(12, 999999);
                case CardSubType.SMALL_ONE:
                    return new Vector2(4, 12);
                case CardSubType.SCAR_ZOMBIE:
                    return new Vector2(4, 12);
                case CardSubType.CTHULHU:
                    return new Vector2(5, 20);
                case CardSubType.GOBLIN:
                    return new Vector2(1, 5);
                case CardSubType.BOMB:
                    return new Vector2(4, 12);
                case CardSubType.BOMB_POISON:
                    return new Vector2(4, 8);
                case CardSubType.BOMB_GOOD:
                    return new Vector2(6, 15);
                case CardSubType.DYNAMITE:
                    // DYNAMITE spans levels 1 to 22, so it is the trap most likely to still be
                    // available when a lookup steps a long way down.
                    return new Vector2(1, 22);
                case CardSubType.FOLDING_SPIKES:
                    return new Vector2(3, 10);
                case CardSubType.ROTATING_SPIKES_1:
                    return new Vector2(1, 12);
                case CardSubType.ROTATING_SPIKES_2_1:
                    return new Vector2(1, 12);
                case CardSubType.ROTATING_SPIKES_2_2:
                    return new Vector2(1, 12);
                case CardSubType.ROTATING_SPIKES_3:
                    return new Vector2(1, 12);
                case CardSubType.ROTATING_CANNON_1:
                    return new Vector2(1, 9999999);
                case CardSubType.ROTATING_CANNON_2_1:
                    return new Vector2(1, 9999999);
                case CardSubType.ROTATING_CANNON_2_2:
                    return new Vector2(1, 9999999);
                case CardSubType.ROTATING_CANNON_3:
                    return new Vector2(1, 12);
                case CardSubType.POISON_BOTTLE_SMALL:
                    return new Vector2(1, 6);
                case CardSubType.POISON_BOTTLE_BIG:
                    return new Vector2(7, 15);
                case CardSubType.EVIL_POTION_TO_1_HP:
                    return new Vector2(1, 999999);
                case CardSubType.EVIL_POTION_TO_HALF_HP:
                    return new Vector2(1, 999999);
                case CardSubType.EVIL_POTION_MINUS_MAX:
                    return new Vector2(15, 999999);
                case CardSubType.HEALTH_SMALL:
                    return new Vector2(1, 10);
                case CardSubType.HEALTH_LARGE:
                    return new Vector2(7, 9999999);
                case CardSubType.GRADUAL_HEALTH_INCREASE_SMALL:
                    return new Vector2(1, 10);
                case CardSubType.GRADUAL_HEALTH_INCREASE_LARGE:
                    return new Vector2(10, 9999999);
                case CardSubType.SWORD1:
                    return new Vector2(1, 8);
                case CardSubType.SWORD2:
                    return new Vector2(9, 9999999);
                case CardSubType.SWORD_POISONED:
                    return new Vector2(1, 9999999);
                case CardSubType.SWORD_POISONED_2:
                    return new Vector2(1, 9999999);
                case CardSubType.SWORD_HEALING:
                    return new Vector2(1, 9999999);
                case CardSubType.SWORD_VAMPIRE:
                    return new Vector2(1, 9999999);
                case CardSubType.MACE_1:
                    return new Vector2(1, 9999999);
                case CardSubType.THROWING_KNIFE:
                    return new Vector2(1, 9999999);
                case CardSubType.THROWING_KNIFE_POISONED:
                    return new Vector2(1, 9999999);
                case CardSubType.BOW_1:
                    return new Vector2(1, 9999999);
                case CardSubType.SHIELD:
                    return new Vector2(1, 9999999);
                case CardSubType.WAND_FIRE:
                    return new Vector2(1, 999999);
                case CardSubType.WAND_ICE:
                    return new Vector2(1, 999999);
                case CardSubType.WAND_POISONED:
                    return new Vector2(1, 999999);
                case CardSubType.COIN_1:
                    // COIN_1 is available at every table level, so a COIN lookup at any level from
                    // 1 to 99 returns COIN_1 on its first try.
                    return new Vector2(1, 100000000);
                case CardSubType.SHUFFLE:
                    return new Vector2(1, 9999999);
                case CardSubType.HURRICANE:
                    return new Vector2(1, 9999999);
                case CardSubType.PORTAL:
                    return new Vector2(1, 9999999);
                case CardSubType.ORE:
                    return new Vector2(1, 9999999);
                case CardSubType.MAX_HEALTH_INCREASE:
                    return new Vector2(1, 9999999);
                case CardSubType.RUBY:
                    return new Vector2(1, 9999999);
                case CardSubType.SAPPHIRE:
                    return new Vector2(1, 9999999);
                case CardSubType.EMPTY:
                    return new Vector2(1, 200);

                default:
                    // Reached for NULL, the characters, the chests and WAND_HEALING. The range 0
                    // to 0 keeps them out of every table slot from 1 to 99.
                    print("ERROR: wrong input to method, subtype provided: " + cardSubType);
                    return new Vector2(0f, 0f);
            }   
    }

    /// <summary>
    /// A per-subtype float value, 1 by default. SHUFFLE is listed with 1, the same as the default,
    /// and the other cases range from 0.8 to 1.3.
    /// </summary>
    public float GetCardMainSpriteSize(CardSubType subType)
    {
        switch (subType)
        {
            case CardSubType.BLUE_MONSTER:
                return 0.8f;
            case CardSubType.OCTOSPHERE:
                return 0.8f;
            case CardSubType.SHUFFLE:
                return 1f;
            case CardSubType.MOUTH:
                return 1.2f;
            case CardSubType.MOUTH_CORROSION:
                return 1.2f;
            case CardSubType.PHOENIX:
                return 0.85f;
            case CardSubType.MAX_HEALTH_INCREASE:
                return 1.2f;
            case CardSubType.JELLYFISH:
                return 0.9f;
            case CardSubType.CHARACTER_KNIGHT:
                return 1.1f;
            case CardSubType.CHARACTER_CACTUS:
                return 1.1f;
            case CardSubType.CHARACTER_THIEF:
                return 1.1f;
            case CardSubType.CHARACTER_BLACKSMITH:
                return 1.1f;
            case CardSubType.CHARACTER_ALCHEMIST:
                return 1.1f;
            case CardSubType.EVIL_POTION_TO_1_HP:
                return 1.3f;
            case CardSubType.EVIL_POTION_MINUS_MAX:
                return 1.3f;
            case CardSubType.PORTAL:
                return 1.1f;
            default:
                return 1f;

        }
    }
    

    /// <summary>
    /// Returns the items of list1 that also appear in list2, keeping list1's order and any repeats
    /// it has. list1 must not be null, which is why the lookup never reads slot 0 of the table.
    /// </summary>
    public List<CardSubType> IntersectLists(List<CardSubType> list1, List<CardSubType> list2)
    {
        var newList = new List<CardSubType>();
        newList.Clear();

        foreach (var item in list1)
        {
            // This is a linear Contains for each item, so the cost grows with the product of the
            // two list lengths.
            if (list2.Contains(item))
            {
                newList.Add(item);
            }
        }

        return newList;
    }


    //called when player turns chest and a new card is used to replace the old one
    public void ChangeCardDataOnReborn(CardData cardData)
    {
        // Turns a card into its next form. The age counter goes back to 0 and any constant effect
        // is cleared first, then the old subtype picks the new type, subtype and stats. Cases that
        // only set health or only set bonus leave the other field as it was. Subtypes without a
        // case turn into a coin through the default case.
        cardData.thisCardAgeInSteps=0;

        // The animation call only happens when an effect was actually active, so a card with no
        // effect does not trigger it.
        if (cardData.currentEffect != CardData.CardCurrentEffect.NULL)
        {
            cardData.currentEffect = CardData.CardCurrentEffect.NULL;

            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
        }

        switch (cardData.cardSubType)
        {
            // Both chest kinds behave the same: the stored next type and subtype become the card's
            // identity, and the stored slots are reset to NULL. Health and bonus are left
            // unchanged.
            case CardSubType.CHEST_GOOD:
                cardData.cardType = cardData.nextCardTypeAfterOpeningChest;
                cardData.cardSubType= cardData.nextCardSubTypeAfterOpeningChest;
                cardData.nextCardTypeAfterOpeningChest = CardType.NULL;
                cardData.nextCardSubTypeAfterOpeningChest = CardSubType.NULL;

                break;

            case CardSubType.CHEST_BAD:
                cardData.cardType = cardData.nextCardTypeAfterOpeningChest;
                cardData.cardSubType = cardData.nextCardSubTypeAfterOpeningChest;
                cardData.nextCardTypeAfterOpeningChest = CardType.NULL;
                cardData.nextCardSubTypeAfterOpeningChest = CardSubType.NULL;

                break;

            // The healing bat becomes a small instant health card with bonus equal to its level.
            case CardSubType.BAT_WITH_HEALING:
                cardData.cardType = CardType.HEALTH;
                cardData.cardSubType = CardSubType.HEALTH_SMALL;
                cardData.bonus = cardData.cardLevel;
                break;

            // Becomes a big poison bottle whose health is the card level, capped at 7.
            case CardSubType.OCTOSPHERE:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.POISON_BOTTLE_BIG;
                cardData.health = Mathf.Min(7, cardData.cardLevel);
                break;

            // The blue-potion bat becomes a small gradual heal with bonus equal to the full level.
            // The halving rule in PopulateHealthAndBonusDependingOnTypeAndSubtype is not applied
            // here.
            case CardSubType.BAT_WITH_BLUE_POTION:
                cardData.cardType = CardType.HEALTH;
                cardData.cardSubType = CardSubType.GRADUAL_HEALTH_INCREASE_SMALL;
                cardData.bonus = cardData.cardLevel;
                break;

            // The bomb bats leave behind a bomb or poison bomb whose health equals the card level.
            // The difficulty-based bomb health is not used here.
            case CardSubType.BAT_WITH_BOMB:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.BOMB;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.BAT_WITH_POISON_BOMB:
                cardData.cardType = CardType.TRAP;
                cardData.cardSubType = CardSubType.BOMB_POISON;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.MUSHROOM:
                // The maximum is excluded, so level 5 gives a new level of 1 to 3. At level 2 both
                // bounds are 1, which gives 1.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel - 1);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.MUSHROOM_WITHOUT_HAT;
                cardData.health = cardData.cardLevel;
                break;

            // The shield knight leaves a SHIELD weapon with a fixed bonus of 1.
            case CardSubType.KNIGHT_WITH_THE_SHIELD:
                cardData.cardType = CardType.WEAPON;
                cardData.cardSubType = CardSubType.SHIELD;
                cardData.bonus = 1;
                break;

            case CardSubType.PHOENIX:
                // The card keeps its PHOENIX subtype and comes back with 1 health, so the next
                // time it goes through this method it hits this case again. The animation is sent
                // 0.3f with the PHOENIX_EFFECT instruction.
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.PHOENIX_EFFECT, 0.3f));
                cardData.health = 1;
                break;

            case CardSubType.ZOMBIE_WITH_HEADCRAB:
                // The new level is below half the old one. Level 10 gives Range(1, 5), so 1 to 4.
                // At levels 2 and 3 half rounds down to 1, so the result is 1.
                cardData.cardLevel = UnityEngine.Random.Range(1, (int)(cardData.cardLevel/2f));
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.ZOMBIE_WITHOUT_HEADCRAB;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.ZOMBIE_WITHOUT_HEADCRAB:
                // Second step of a chain: the zombie with headcrab becomes the zombie without,
                // which becomes SKELETON_ZOMBIE. Each step roughly halves the level again.
                cardData.cardLevel = UnityEngine.Random.Range(1, (int)(cardData.cardLevel / 2f));
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON_ZOMBIE;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.SKELETON_WITH_HORNS:
                // The horned skeleton becomes a plain skeleton below its old level. Level 10 gives
                // 1 to 9.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.SKELETON;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.PHOENIX_EGG:
                // The egg hatches into a PHOENIX with a lower level and 2.5 times that level as
                // health, truncated. A new level of 3 gives 7 health.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.PHOENIX;
                cardData.health = (int)(cardData.cardLevel*2.5f);
                break;

            case CardSubType.ZOMBIE_WITH_MASK:
                // Level 8 gives a new level of 1 to 6 for the maskless zombie.
                cardData.cardLevel = UnityEngine.Random.Range(1, cardData.cardLevel - 1);
                cardData.cardType = CardType.ENEMY;
                cardData.cardSubType = CardSubType.ZOMBIE_WITHOUT_MASK;
                cardData.health = cardData.cardLevel;
                break;

            case CardSubType.COIN_1:
                cardData.material = MaterialType.NULL;
                // A coin stays a coin with a smaller random value. Bonus 6 gives Range(1, 5), so 1
                // to 4. A bonus of 2 or less gives 1.
                cardData.bonus=  UnityEngine.Random.Range(1, Mathf.Max(1, cardData.bonus - 1));
                break;

            case CardSubType.RUBY:
                cardData.material = MaterialType.NULL;
                // A gem turns into a coin worth a third of its bonus, rounded down, with a minimum
                // of 1. Bonus 7 gives 2.
                cardData.bonus = Mathf.Max(1,(int)(cardData.bonus / 3f));
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN_1;
                break;

            case CardSubType.SAPPHIRE:
                cardData.material = MaterialType.NULL;
                cardData.bonus = Mathf.Max(1, (int)(cardData.bonus / 3f));                
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN_1;
                break;

            // All three snakes drop a coin worth half the snake's level, rounded down, with a
            // minimum of 1. Level 11 gives 5.
            case CardSubType.SNAKE:
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN_1;
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 2f));
                
                break;

            case CardSubType.SNAKE_2:
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN_1;
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 2f));
               
                break;

            case CardSubType.SNAKE_3:
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN_1;
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 2f));
               
                break;

            // The four rotating cannons leave an EMPTY rare bonus worth 0. The rotating spikes
            // have no case here, so they turn into coins through the default case.
            case CardSubType.ROTATING_CANNON_1:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.ROTATING_CANNON_2_1:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.ROTATING_CANNON_2_2:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.ROTATING_CANNON_3:
                cardData.cardType = CardType.RARE_BONUS;
                cardData.cardSubType = CardSubType.EMPTY;
                cardData.bonus = 0;
                break;

            case CardSubType.GOBLIN:
                // A goblin with three or more successful robberies drops a RUBY instead of a coin.
                // Both results carry the same bonus formula below.
                if (cardData.goblinNumberOfSuccessfulRoberies >= 3)
                {
                    cardData.cardType = CardType.RARE_BONUS;
                    cardData.cardSubType = CardSubType.RUBY;
                }
                else
                {
                    cardData.cardType = CardType.COIN;
                    cardData.cardSubType = CardSubType.COIN_1;
                }
                cardData.mainWeaponAttackValue = 0;
                cardData.health = 0;
                // The bonus is the level (at least 1) plus the gold the goblin is holding. Level 4
                // with 6 gold gives 10. Unlike the default case, material is not reset here.
                cardData.bonus = Mathf.Max(1, cardData.cardLevel) + cardData.goblinsGold;
                break;

            //с этими действительно ничего не происходит
            case CardSubType.EMPTY:
                break;

            case CardSubType.SHUFFLE:
                break;

            case CardSubType.HURRICANE:
                break;

            case CardSubType.PORTAL:
                break;

            case CardSubType.ORE:
                // Ore is worked down in stages, losing one level each time, and turns into a coin
                // once its stage reaches 1. Stage 3 at level 5 goes to level 4 stage 2, then level
                // 3 stage 1, and then the default case gives a coin worth 3 / 1.065, truncated to
                // 2.
                if (cardData.oreStage > 1)
                {
                    cardData.cardLevel = Mathf.Max(1, cardData.cardLevel - 1);
                    cardData.bonus = cardData.cardLevel;
                    cardData.oreStage -= 1;
                    break;
                }
                // Jumps to the default case so that ore at its last stage gets the same coin
                // conversion as any other unlisted subtype.
                goto default;

            default:
                // Every subtype not listed above, including plain enemies, traps other than the
                // cannons, weapons, health cards, MAX_HEALTH_INCREASE and the characters, becomes
                // a coin. Weapon attack and health are cleared.
                cardData.material = MaterialType.NULL;
                cardData.cardType = CardType.COIN;
                cardData.cardSubType = CardSubType.COIN_1;
                cardData.mainWeaponAttackValue = 0;
                cardData.health = 0;
                // Dividing by 1.065 makes the coin slightly less than the level. Level 10 gives
                // 9.39, truncated to 9. Level 1 gives 0, which the minimum raises to 1.
                cardData.bonus = Mathf.Max(1, (int)(cardData.cardLevel / 1.065f));
                break;
        }
    }
}
