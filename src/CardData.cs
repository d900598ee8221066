/*
 * Holds the state of one grid card as plain serializable fields: what the card is, where it sits,
 * its health and attack numbers, effect timers, trap directions, chest contents and per-type
 * counters. A new instance has default field values and a null trapDirectionsList until
 * InstantiateEmpty sets the starting values. CopyValuesFromCardData1ToCardData2 overwrites an
 * already set-up second instance field by field, and FillRotatingTrapDirectionsDataForThisCard
 * appends the directions that a rotating trap's subtype implies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CardData
{
    public int ID;
    public int cardLevel;
    public CARDS.CardType cardType;
    public CARDS.CardSubType cardSubType;
    public CARDS.CardSubType weaponSubTypeInPosession;
    public int row;
    public int column;
    public int thisCardAgeInSteps;
    public int cardRotationInDegrees;
    public int health;
    public int maxHealth;
    public int bonus;
    public int mainWeaponAttackValue;
    public bool cardDied;
    public int poisonTimer;
    public bool wasPoisonedOnThisStep;
    public bool spiderIsHidden;
    public int healingTimer;
    public enum CardCurrentEffect
    {
        NULL, BURNING, HEALING, POISONED
    }
    public CardCurrentEffect currentEffect;
    public bool startedHealingOverTimeOnThisStep;
    public bool startedBurningOnThisStep;
    public int burningTimer;
    public int bombTimer;
    public bool trapSpikesAreActive;
    /// <summary>
    /// Directions a rotating trap points in; the copy method adds the entries one by one into the
    /// target's own list, so the target never receives a reference to the source list.
    /// </summary>
    public List<LevelControl.Direction> trapDirectionsList;
    public CARDS.CardType nextCardTypeAfterOpeningChest;
    public CARDS.CardSubType nextCardSubTypeAfterOpeningChest;
    public int oreStage;
    public CARDS.MaterialType material;
    public int goblinNumberOfSuccessfulRoberies;
    public int goblinsGold;

    /// <summary>
    /// Leaves every field at its type default, so InstantiateEmpty has to run before the card is
    /// used, above all before anything touches trapDirectionsList.
    /// </summary>
    public CardData()
    {

    }

    /// <summary>
    /// Resets the card to a blank NULL card. Most fields go to zero, NULL or false, but the poison
    /// and healing timers start at 3, the bomb timer at 5 and the ore stage at 4, and trap spikes
    /// start active, so a card later given a type begins with those values. A new empty
    /// trapDirectionsList replaces any earlier list instead of clearing it.
    /// </summary>
    public void InstantiateEmpty()
    {
        ID = 0;
        cardLevel = 0;
        row = 0;
        column = 0;
        cardRotationInDegrees = 0;
        thisCardAgeInSteps = 0;
        cardType = CARDS.CardType.NULL;
        cardSubType = CARDS.CardSubType.NULL;
        weaponSubTypeInPosession = CARDS.CardSubType.NULL;
        health = 0;
        maxHealth = 0;
        bonus = 0;
        mainWeaponAttackValue = 0;
        cardDied = false;
        poisonTimer = 3;
        wasPoisonedOnThisStep = false;
        healingTimer = 3;
        currentEffect = CardCurrentEffect.NULL;
        startedHealingOverTimeOnThisStep = false;
        startedBurningOnThisStep = false;
        burningTimer = 0;
        bombTimer = 5;
        trapSpikesAreActive = true;
        trapDirectionsList = new List<LevelControl.Direction>();
        nextCardTypeAfterOpeningChest = CARDS.CardType.NULL;
        nextCardSubTypeAfterOpeningChest = CARDS.CardSubType.NULL;
        spiderIsHidden = false;
        oreStage = 4;
        material = CARDS.MaterialType.NULL;
        goblinNumberOfSuccessfulRoberies = 0;
        goblinsGold = 0;
}


    /// <summary>
    /// Writes the listed fields of cardData1 into the existing cardData2 object, so anything
    /// already holding cardData2 sees the new values. cardData2 needs a non-null
    /// trapDirectionsList, for example from InstantiateEmpty, because that list is cleared and
    /// refilled in place.
    /// </summary>
    public static void CopyValuesFromCardData1ToCardData2(CardData cardData1, CardData cardData2)
    {
        cardData2.ID = cardData1.ID;
        cardData2.cardLevel = cardData1.cardLevel;
        cardData2.cardType = cardData1.cardType;
        cardData2.cardSubType = cardData1.cardSubType;
        cardData2.weaponSubTypeInPosession = cardData1.weaponSubTypeInPosession;
        cardData2.row = cardData1.row;
        cardData2.column = cardData1.column;
        cardData2.cardRotationInDegrees = cardData1.cardRotationInDegrees;
        cardData2.health = cardData1.health;
        cardData2.maxHealth = cardData1.maxHealth;
        cardData2.bonus = cardData1.bonus;
        cardData2.burningTimer = cardData1.burningTimer;
        cardData2.mainWeaponAttackValue = cardData1.mainWeaponAttackValue;
        cardData2.poisonTimer = cardData1.poisonTimer;
        cardData2.currentEffect = cardData1.currentEffect;
        cardData2.wasPoisonedOnThisStep = cardData1.wasPoisonedOnThisStep;
        cardData2.healingTimer = cardData1.healingTimer;
        cardData2.startedHealingOverTimeOnThisStep = cardData1.startedHealingOverTimeOnThisStep;
        cardData2.bombTimer = cardData1.bombTimer;
        cardData2.trapSpikesAreActive = cardData1.trapSpikesAreActive; 
        // Clearing first stops the target's earlier directions from surviving the copy.
        cardData2.trapDirectionsList.Clear();
        foreach (LevelControl.Direction direction in cardData1.trapDirectionsList){
            cardData2.trapDirectionsList.Add(direction);
        }
        cardData2.nextCardTypeAfterOpeningChest = cardData1.nextCardTypeAfterOpeningChest;
        cardData2.nextCardSubTypeAfterOpeningChest = cardData1.nextCardSubTypeAfterOpeningChest;
        cardData2.spiderIsHidden = cardData1.spiderIsHidden;
        cardData2.oreStage = cardData1.oreStage;
        cardData2.material = cardData1.material;
        cardData2.thisCardAgeInSteps = cardData1.thisCardAgeInSteps;
        cardData2.goblinNumberOfSuccessfulRoberies = cardData1.goblinNumberOfSuccessfulRoberies;
        cardData2.goblinsGold = cardData1.goblinsGold;
}
    /// <summary>
    /// Appends directions without clearing first. Variant _1 adds UP, _2_1 adds the opposite pair
    /// UP and DOWN, _2_2 adds the adjacent pair UP and RIGHT, and _3 adds UP, RIGHT and DOWN, for
    /// both spikes and cannons. Any other subtype leaves the list unchanged, and a second call on
    /// the same card doubles the entries.
    /// </summary>
    public void FillRotatingTrapDirectionsDataForThisCard()
    {
        switch (cardSubType)
        {
            case CARDS.CardSubType.ROTATING_SPIKES_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                break;
            case CARDS.CardSubType.ROTATING_SPIKES_2_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;
            case CARDS.CardSubType.ROTATING_SPIKES_2_2:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                break;
            case CARDS.CardSubType.ROTATING_SPIKES_3:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;
            case CARDS.CardSubType.ROTATING_CANNON_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                break;
            case CARDS.CardSubType.ROTATING_CANNON_2_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;
            case CARDS.CardSubType.ROTATING_CANNON_2_2:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                break;
            case CARDS.CardSubType.ROTATING_CANNON_3:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;
        }
    }
}
