using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selected powers in battle. Each selected power is an icon in the battle's top panel whose
/// PowerData counts the moves left until it is charged. A charged power fires by itself once the
/// move has settled, except the potion explosion and the switch of places, which wait for the
/// player to long-press their target.
/// </summary>
public class LogicPowers : MonoBehaviour
{
    public int numberOfSelectedPowers;


    LevelControl levelControl;
    MenuManager menuManager;
    POWERS powers;
    Graphics1 graphics;

    // The icons of this battle, in the order of their slots, and the pulsing outline of each.
    List<PowerData> selectedPowers = new List<PowerData>();
    List<GameObject> pulsingOutlines = new List<GameObject>();

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        menuManager = GetComponent<MenuManager>();
        powers = GetComponent<POWERS>();
        graphics = GetComponent<Graphics1>();
    }

    /// <summary>
    /// Runs at every level start and restart, so the icons of the previous battle are removed
    /// first. Every power starts the battle uncharged. The selection is read again here because
    /// only the main menu fills threePowersSelected, and the first launch goes to battle without it.
    /// </summary>
    public void StartGameFieldData()
    {
        foreach (PowerData oldPowerData in selectedPowers)
        {
            Destroy(oldPowerData.gameObject);
        }
        selectedPowers.Clear();
        pulsingOutlines.Clear();

        GameAndCharacterData gameAndCharacterData = levelControl.gameAndCharacterData;
        gameAndCharacterData.FillThreeSelectedPowersArray();
        GameObject powerIconPrefab = Resources.Load<GameObject>("Prefabs/Powers/PowerIcon");
        Transform topPanelTransform = menuManager.battleTopPanelWithGoldAndPowers.GetComponent<Transform>();
        numberOfSelectedPowers = 0;
        foreach (int powerID in gameAndCharacterData.threePowersSelected)
        {
            // An empty slot holds 999.
            if (powerID >= 20)
            {
                continue;
            }
            // Icons are 0.44 apart from x = -1.52; MenuManager puts the info button in the next place.
            Vector3 position = new Vector3(-1.52f + numberOfSelectedPowers * 0.44f, 2.44f, 0f);
            GameObject powerIcon = Instantiate(powerIconPrefab, position, Quaternion.identity, topPanelTransform);
            powerIcon.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(powerID);
            PowerData powerData = powerIcon.GetComponent<PowerData>();
            powerData.powerID = powerID;
            powerData.powerLevel = gameAndCharacterData.powersLevels[powerID];
            powerData.rechargeTime = powers.GetRechargeTimeByIDAndLevel(powerID, powerData.powerLevel);
            powerData.powerStrength = powers.GetPowerStrengthByIDAndLevel(powerID, powerData.powerLevel);
            selectedPowers.Add(powerData);
            // The icon's first child is its pulsing outline, shown only while its power waits, and
            // the second its recharge text. The battle screen may still be hidden here, so the
            // children are taken by place rather than searched among the active ones.
            GameObject pulsingOutline = powerIcon.GetComponent<Transform>().GetChild(0).gameObject;
            pulsingOutline.SetActive(false);
            pulsingOutlines.Add(pulsingOutline);
            numberOfSelectedPowers++;
        }

        // Fast recharge (3) never fires: it takes its strength in moves off the others' recharge,
        // never below one move.
        PowerData fastRechargePowerData = GetSelectedPower(3);
        foreach (PowerData powerData in selectedPowers)
        {
            if (fastRechargePowerData != null && powers.IsPowerActive(powerData.powerID))
            {
                powerData.rechargeTime = Mathf.Max(1, powerData.rechargeTime - fastRechargePowerData.powerStrength);
            }
            powerData.currentRechargeTimer = powerData.rechargeTime;
            ShowRechargeTimer(powerData);
        }
    }

    /// <summary>
    /// Runs once per move. Each active power's timer counts down, and a power whose timer reaches
    /// zero fires and recharges. The two powers that need a target are armed instead and keep
    /// their timer at zero until the player uses them. Only one of them can wait at a time, so the
    /// other stays charged and is armed on a later move. animationTime becomes the seconds the
    /// effects take.
    /// </summary>
    public void ActivatePowersIfTimersAreZero(ref float animationTime)
    {
        foreach (PowerData powerData in selectedPowers)
        {
            if (!powers.IsPowerActive(powerData.powerID))
            {
                continue;
            }
            if (powerData.currentRechargeTimer > 0)
            {
                powerData.currentRechargeTimer--;
            }
            if (powerData.currentRechargeTimer == 0)
            {
                // The potion explosion (5) and the switch of places (8).
                if (powerData.powerID == 5 || powerData.powerID == 8)
                {
                    if (levelControl.powerState == LevelControl.PowerState.NULL)
                    {
                        ArmPowerThatWaitsForPlayer(powerData.powerID);
                    }
                }
                else
                {
                    animationTime = Mathf.Max(animationTime, FirePower(powerData));
                    powerData.currentRechargeTimer = powerData.rechargeTime;
                }
            }
            ShowRechargeTimer(powerData);
        }
    }

    /// <summary>
    /// The effect of a power that fires by itself, by its ID in POWERS. Returns the seconds its
    /// animations take: a power's particle flies from its icon to the card it acts on in 0.5 s,
    /// and the card's numbers change when it arrives.
    /// </summary>
    float FirePower(PowerData powerData)
    {
        LogicData logicData = levelControl.logicData;
        CardData characterCardData = logicData.characterCardData;
        switch (powerData.powerID)
        {
            case 0: // health
                SendPowerParticleToCard(CardGraphics.AnimationType.HEALTH_POWER, characterCardData, powerData);
                levelControl.logicCollision.HealCharacter(powerData.powerStrength, 0.5f);
                return 0.5f;

            case 1: // damage to all enemies
                foreach (CardData cardData in logicData.cardsDataArray)
                {
                    if (cardData.cardType == CARDS.CardType.ENEMY)
                    {
                        SendPowerParticleToCard(CardGraphics.AnimationType.DAMAGE_POWER, cardData, powerData);
                        levelControl.logicCollision.DamageCard(cardData, powerData.powerStrength, 0.5f);
                    }
                }
                // An enemy that dies is redrawn as its loot 0.2 s after the hit.
                return 0.7f;

            case 2: // weapon buff
                // A hero without a weapon has nothing to make stronger, and the charge is spent.
                if (characterCardData.mainWeaponAttackValue > 0 && characterCardData.weaponSubTypeInPosession != CARDS.CardSubType.NULL)
                {
                    characterCardData.mainWeaponAttackValue += powerData.powerStrength;
                    SendPowerParticleToCard(CardGraphics.AnimationType.WEAPON_BUFF_POWER, characterCardData, powerData);
                    graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_INCREASE, 0.5f));
                }
                return 0.5f;

            case 4: // all bonuses increase
                // The bonus cards are the kinds whose card shows a bonus: health, weapons and coins.
                foreach (CardData cardData in logicData.cardsDataArray)
                {
                    if (cardData.cardType == CARDS.CardType.HEALTH || cardData.cardType == CARDS.CardType.WEAPON || cardData.cardType == CARDS.CardType.COIN)
                    {
                        cardData.bonus += powerData.powerStrength;
                        SendPowerParticleToCard(CardGraphics.AnimationType.BONUS_BUFF_POWER, cardData, powerData);
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_INCREASE, 0.5f));
                    }
                }
                return 0.5f;

            case 6: // sword
                GiveCharacterThisWeapon(CARDS.CardSubType.SWORD1, powerData);
                return 0.5f;

            case 7: // wand
                GiveCharacterThisWeapon(CARDS.CardSubType.WAND_FIRE, powerData);
                return 0.5f;

            default:
                print("ERROR: power " + powerData.powerID + " does not fire by itself");
                return 0f;
        }
    }

    /// <summary>
    /// The hero gets a weapon made as a weapon card of the power's strength would be, so its
    /// attack and element follow the weapon's kind. The weapon it held is sold first, so it is not
    /// lost for nothing.
    /// </summary>
    void GiveCharacterThisWeapon(CARDS.CardSubType weaponSubType, PowerData powerData)
    {
        CardData characterCardData = levelControl.logicData.characterCardData;
        if (characterCardData.mainWeaponAttackValue > 0)
        {
            levelControl.SellCharacterWeaponWithoutSpecialWEaponEffects();
        }
        CardData weaponCardData = levelControl.logicNewCard.CreateWeaponCardData(weaponSubType, powerData.powerStrength);
        characterCardData.weaponSubTypeInPosession = weaponSubType;
        characterCardData.mainWeaponAttackValue = weaponCardData.bonus;
        characterCardData.material = weaponCardData.material;
        SendPowerParticleToCard(CardGraphics.AnimationType.WEAPON_BUFF_POWER, characterCardData, powerData);
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON, 0.5f));
    }

    void SendPowerParticleToCard(CardGraphics.AnimationType particleType, CardData cardData, PowerData powerData)
    {
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(particleType, 0f, powerData.gameObject, 0.5f));
    }

    /// <summary>
    /// The power waits for the player's long press. MenuManager pulses its icon, or shows its
    /// instruction once the info button asks for it.
    /// </summary>
    void ArmPowerThatWaitsForPlayer(int powerID)
    {
        // The potion explosion; the other is the switch of places.
        if (powerID == 5)
        {
            levelControl.powerState = LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE;
        }
        else
        {
            levelControl.powerState = LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP;
        }
        menuManager.ShowPowersMessageOrGoldAndPowers();
    }

    /// <summary>
    /// LevelControl has checked that the card is a potion. It bursts and hurts the enemies next to
    /// it by the power's strength; the hero and the other cards are spared. The potion is left as
    /// its loot, a coin.
    /// </summary>
    public void PotionCardClickedToExplode(CardData cardData)
    {
        PowerData powerData = GetSelectedPower(5);
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.BOMB_EXPLOSION));
        foreach (LevelControl.Direction direction in LogicHelperMethods.neighbourDirections)
        {
            CardData neighbourCardData = levelControl.logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, direction);
            if (neighbourCardData != null && neighbourCardData.cardType == CARDS.CardType.ENEMY)
            {
                levelControl.logicCollision.DamageCard(neighbourCardData, powerData.powerStrength, 0.2f);
            }
        }
        levelControl.logicCollision.TurnCardIntoLoot(cardData, 0.2f);
        RechargePowerThatWaitedForPlayer(powerData);
    }

    /// <summary>
    /// The hero and the chosen card change places. Card objects cannot move to any cell, so the two
    /// cards' contents are swapped in place and each keeps its cell. Pressing the hero itself does
    /// nothing and the power keeps waiting.
    /// </summary>
    public void CardClickedToTeleport(CardData cardData)
    {
        LogicData logicData = levelControl.logicData;
        CardData characterCardData = logicData.characterCardData;
        if (cardData == characterCardData)
        {
            return;
        }
        int characterRow = characterCardData.row;
        int characterColumn = characterCardData.column;
        int cardRow = cardData.row;
        int cardColumn = cardData.column;
        CardData temporaryCardData = new CardData();
        temporaryCardData.InstantiateEmpty();
        CardData.CopyValuesFromCardData1ToCardData2(cardData, temporaryCardData);
        CardData.CopyValuesFromCardData1ToCardData2(characterCardData, cardData);
        CardData.CopyValuesFromCardData1ToCardData2(temporaryCardData, characterCardData);
        // The copy takes the cell along with the rest, so each card gets its own cell back.
        cardData.row = cardRow;
        cardData.column = cardColumn;
        characterCardData.row = characterRow;
        characterCardData.column = characterColumn;
        logicData.characterCardData = cardData;

        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE));
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS));
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE));
        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS));
        RechargePowerThatWaitedForPlayer(GetSelectedPower(8));
    }

    void RechargePowerThatWaitedForPlayer(PowerData powerData)
    {
        powerData.currentRechargeTimer = powerData.rechargeTime;
        ShowRechargeTimer(powerData);
        levelControl.powerState = LevelControl.PowerState.NULL;
        // With no power waiting, this shows the top panel again and clears the outlines.
        menuManager.powerTextShouldBeShown = false;
        menuManager.ShowPowersMessageOrGoldAndPowers();
    }

    PowerData GetSelectedPower(int powerID)
    {
        foreach (PowerData powerData in selectedPowers)
        {
            if (powerData.powerID == powerID)
            {
                return powerData;
            }
        }
        return null;
    }

    /// <summary>
    /// A charging power shows the moves it still needs; a passive or charged one shows none.
    /// </summary>
    void ShowRechargeTimer(PowerData powerData)
    {
        TextMesh rechargeText = powerData.GetComponent<Transform>().GetChild(1).GetComponent<TextMesh>();
        if (powers.IsPowerActive(powerData.powerID) && powerData.currentRechargeTimer > 0)
        {
            rechargeText.text = powerData.currentRechargeTimer.ToString();
        }
        else
        {
            rechargeText.text = string.Empty;
        }
    }

    /// <summary>
    /// Called on every tap and at game over, also when no battle has made icons yet.
    /// </summary>
    public void TurnOffAllPulsingSprites()
    {
        foreach (GameObject pulsingOutline in pulsingOutlines)
        {
            pulsingOutline.SetActive(false);
        }
    }

    public void DrawPulsingOutlineForPendingPower(int powerID)
    {
        for (int i = 0; i < selectedPowers.Count; i++)
        {
            if (selectedPowers[i].powerID == powerID)
            {
                pulsingOutlines[i].SetActive(true);
            }
        }
    }
}
