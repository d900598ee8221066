/*
 * Rolls a random room kind and, for that room, the card type, subtype and level of a card to
 * spawn. The type roll comes first because the snake and treasure subtype branches read it. Levels
 * are derived from the character's health and the difficulty held in LevelControl.logicData. CARDS
 * and LevelControl are both fetched from the same GameObject in Awake, and the subtype and level
 * methods depend on them.
 */
using UnityEngine;

public class LogicNewRoom : MonoBehaviour {
    private CARDS cards;
    private LevelControl levelControl;

    private void Awake() {
        cards = GetComponent<CARDS> ();
        levelControl = GetComponent<LevelControl> ();
    }
    /// <summary>
    /// Integer Random.Range excludes the maximum, so this yields 0 to 4 for the five Rooms values.
    /// The cast relies on the enum staying numbered from 0 without gaps.
    /// </summary>
    public Rooms GetRandomRoom() {
        return (Rooms)Random.Range (0, System.Enum.GetValues (typeof(Rooms)).Length);
    }
    /// <summary>
    /// Returns a fixed code per room. Rooms without a case share the treasure room's code.
    /// </summary>
    public int GetRoomTranslationCode(Rooms room) {
        switch (room) {
        case Rooms.TRAP_ROOM:
            return 1179;
        case Rooms.SNAKE_ROOM:
            return 1177;
        case Rooms.SKELETON_ROOM:
            return 1178;
        case Rooms.TREASURE_ROOM:
            return 1180;
        case Rooms.BATS_ROOM:
            return 1181;
        default:
            return 1180;
        }
    }
    /// <summary>
    /// Treasure rooms give COIN when Random.value is below 0.65, otherwise RARE_BONUS. Snake rooms
    /// give ENEMY below 0.85, otherwise TRAP. Trap, skeleton and bat rooms are fixed.
    /// </summary>
    public CARDS.CardType GetRoomRandomCardType(Rooms room) {
        switch (room) {
        case Rooms.TRAP_ROOM:                
                return CARDS.CardType.TRAP;
        case Rooms.SNAKE_ROOM:
            if (Random.value < 0.85) {
                return CARDS.CardType.ENEMY;
            }

            return CARDS.CardType.TRAP;
        case Rooms.SKELETON_ROOM:
                    return CARDS.CardType.ENEMY;
        case Rooms.TREASURE_ROOM:           
            
            if (Random.value < 0.65) {
                return CARDS.CardType.COIN;
            }

            return CARDS.CardType.RARE_BONUS;
        case Rooms.BATS_ROOM:
                    return CARDS.CardType.ENEMY;
        default:
            return CARDS.CardType.NULL;
        }
    }
    /// <summary>
    /// Trap, skeleton and bat rooms ignore the type argument. Trap rooms pick a uniformly random
    /// entry from listOfAllRotatingTraps 55% of the time, otherwise FOLDING_SPIKES. An empty list
    /// would make index 0 out of range.
    /// </summary>
    public CARDS.CardSubType GetRoomRandomCardSubTypeBasedOnType(Rooms room, CARDS.CardType type) {
        switch (room) {
        case Rooms.TRAP_ROOM:
            
            if (Random.value < 0.55f) {
                return cards.listOfAllRotatingTraps [Random.Range (0, cards.listOfAllRotatingTraps.Count)];    
            }

            return CARDS.CardSubType.FOLDING_SPIKES;

        case Rooms.SNAKE_ROOM:

                    if (type == CARDS.CardType.ENEMY) {

                        // Two separate draws give SNAKE a chance of 0.45, SNAKE_2 0.55 × 0.85 =
                        // 0.4675, and SNAKE_3 the remaining 0.0825. The skeleton branch uses the
                        // same split.
                        if (Random.value < 0.45) {
                            return CARDS.CardSubType.SNAKE;
                        } else if (Random.value < 0.85) {
                            return CARDS.CardSubType.SNAKE_2;
                        } else {
                            return CARDS.CardSubType.SNAKE_3;
                        }

                    } else {
                        return CARDS.CardSubType.POISON_BOTTLE_SMALL;
                    }
                   
        case Rooms.SKELETON_ROOM:

                    if (Random.value < 0.45) {
                        return CARDS.CardSubType.SKELETON;
                    } else if (Random.value < 0.85) {
                        return CARDS.CardSubType.SKELETON_WITH_HORNS;
                    } else {
                        return CARDS.CardSubType.SKELETON_2;
                    }

        case Rooms.TREASURE_ROOM:

                    // Any type other than COIN, including RARE_BONUS, goes to the RUBY/ORE split
                    // at 70/30.
                    if (type == CARDS.CardType.COIN) {
                        return CARDS.CardSubType.COIN_1;
                    } else {
                        if (Random.value < 0.7) {
                            return CARDS.CardSubType.RUBY;
                        } else {
                            return CARDS.CardSubType.ORE;
                        }
                    }
        case Rooms.BATS_ROOM:
            return cards.listOfAllBats [Random.Range (0, cards.listOfAllBats.Count)];

        default:
            print ("error: should have returned type");
            return CARDS.CardSubType.NULL;            
        }
    }
    /// <summary>
    /// Levels scale with the character's current health and the difficulty, and the int cast
    /// truncates fractions. With health 10 and difficulty 3: ROTATING_CANNON_2_1 gives 13 / 4.0 =
    /// 3.25 → 3, SNAKE gives 6, SNAKE_3 gives 40 and ROTATING_CANNON_1 gives 1.
    /// </summary>
    public int GetCardLevelBasedOnSubtype(CARDS.CardSubType subType) {
        int characterHealth = levelControl.logicData.characterCardData.health;
        int difficultyLevel = (int)levelControl.logicData.currentDifficulty;

        switch (subType) {
        case CARDS.CardSubType.ROTATING_CANNON_1:
            return (int)(difficultyLevel / 2.0f);

        case CARDS.CardSubType.ROTATING_CANNON_2_1:
            return (int)((characterHealth + difficultyLevel) / 4.0f);

        case CARDS.CardSubType.ROTATING_CANNON_2_2:
            return (int)((characterHealth + difficultyLevel) / 4.0f);

        case CARDS.CardSubType.ROTATING_CANNON_3:
            return (int)(characterHealth / 4.0f);

        case CARDS.CardSubType.ROTATING_SPIKES_1:
            return (int)(difficultyLevel / 2.0f);

        case CARDS.CardSubType.ROTATING_SPIKES_2_1:
            return (int)((characterHealth + difficultyLevel) / 4.0f);

        case CARDS.CardSubType.ROTATING_SPIKES_2_2:
            return (int)((characterHealth + difficultyLevel) / 4.0f);

        case CARDS.CardSubType.ROTATING_SPIKES_3:
            return (int)(characterHealth / 4.0f);

        case CARDS.CardSubType.FOLDING_SPIKES:
            return (int)((characterHealth + difficultyLevel) / 4.0f);
                    
        case CARDS.CardSubType.POISON_BOTTLE_SMALL:
            return (int)(characterHealth / 2.6f);

        case CARDS.CardSubType.SNAKE:
            return (int)(characterHealth / 1.5f);

        case CARDS.CardSubType.SNAKE_2:
            return (int)(characterHealth * 1.5f);

        case CARDS.CardSubType.SNAKE_3:
            return (int)(characterHealth * 4.0f);
                
        case CARDS.CardSubType.SKELETON:
            // Integer Random.Range excludes the upper bound, so SKELETON gets 1 or 2 and
            // SKELETON_WITH_HORNS gets 2, 3 or 4, regardless of health.
            return Random.Range (1, 3);

        case CARDS.CardSubType.SKELETON_2:
            return (int)(characterHealth * 1.2f);

        case CARDS.CardSubType.SKELETON_WITH_HORNS:
            return Random.Range (2, 5);
                    
        case CARDS.CardSubType.COIN_1:
            return (int)(characterHealth /2.0f);

        case CARDS.CardSubType.RUBY:
            return (int)(characterHealth / 2.0f);

        case CARDS.CardSubType.ORE:
            return (int)(characterHealth / 2.0f);

                
                
        default:
            // Subtypes without a case get a flat level of 5.
            return 5;
        }
    }    

    /// <summary>
    /// Member order sets the integers GetRandomRoom casts from, so inserting or reordering members
    /// changes which number maps to which room.
    /// </summary>
    public enum Rooms {
        TREASURE_ROOM,
        SNAKE_ROOM,
        SKELETON_ROOM,
        TRAP_ROOM,
        BATS_ROOM
    };
}
