using UnityEngine;

/// <summary>
/// Creates the cards of the board: the whole starting board of a level, and the one new card that
/// fills the cell freed by a move. The rules are shared by both grid sizes (LogicNewCard_3_3 and
/// LogicNewCard_4_4).
/// </summary>
public class LogicNewCard : MonoBehaviour
{
    protected LevelControl levelControl;
    protected CARDS cards;
    LogicNewRoom logicNewRoom;

    /// <summary>
    /// The stage seen when the last card was made. A new stage since then brings the max-health
    /// card, so the hero's health can keep up with the rising difficulty.
    /// </summary>
    int gameStageAtLastNewCard;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        cards = GetComponent<CARDS>();
        logicNewRoom = GetComponent<LogicNewRoom>();
    }

    /// <summary>
    /// The hero is created first: a spider's health and a room card's level are read from the
    /// hero's health while the other cards are made. Every other cell then gets a card. The
    /// starting cards do not count as new cards, so they do not move the stage on. The hero starts
    /// at row 1, column 1: the centre of the 3x3 grid, and on the 4x4 grid, which has no centre,
    /// the lower-left of the four middle cells, where a move can go in every direction.
    /// </summary>
    public void PopulateCardsDataArray()
    {
        LogicData logicData = levelControl.logicData;
        logicData.characterCardData = CreateCharacterCardData(1, 1);
        gameStageAtLastNewCard = logicData.gameStage;
        for (int row = 0; row < logicData.rowWidth; row++)
        {
            for (int column = 0; column < logicData.columnWidth; column++)
            {
                if (logicData.cardsDataArray[row, column] == null)
                {
                    // Left on a card that gets an object at the start, so FinishClashing never
                    // spawns an object for a missing card.
                    logicData.lastCreatedCardData = CreateCardDataForThisCell(row, column);
                }
            }
        }
    }

    /// <summary>
    /// The one new card after a move, at the cell the move freed. It becomes lastCreatedCardData,
    /// whose object LevelControl.FinishClashing spawns, and counts toward the next stage.
    /// </summary>
    public CardData CreateNewCardAtThisPosition(int row, int column)
    {
        LogicData logicData = levelControl.logicData;
        if (logicData.gameStage > gameStageAtLastNewCard)
        {
            logicData.HPIncreaseCardShouldAppear = true;
            gameStageAtLastNewCard = logicData.gameStage;
        }
        CardData cardData = CreateCardDataForThisCell(row, column);
        logicData.lastCreatedCardData = cardData;
        logicData.IncreaseNewCardsCounter();
        return cardData;
    }

    /// <summary>
    /// Turns the card, in place, into a card of the room the portal opened. The same CardData
    /// object stays in its cell, so the card object on the board keeps showing it after a redraw.
    /// </summary>
    public void ChangeThisCardDataToARoomCard(CardData cardData, LogicNewRoom.Rooms room)
    {
        EmptyThisCardDataInPlace(cardData);
        cardData.cardType = logicNewRoom.GetRoomRandomCardType(room);
        cardData.cardSubType = logicNewRoom.GetRoomRandomCardSubTypeBasedOnType(room, cardData.cardType);
        // A trap room hands out traps of any type, so the type follows the subtype drawn.
        cardData.cardType = GetCardTypeOfThisSubType(cardData.cardSubType);
        cardData.cardLevel = Mathf.Max(1, logicNewRoom.GetCardLevelBasedOnSubtype(cardData.cardSubType));
        FinishCardData(cardData);
    }

    /// <summary>
    /// Turns the card, in place, into a new card as a move would make one (the hurricane blows
    /// the cards of its row away). It keeps its object, cell and ID, and is not counted as a new
    /// card.
    /// </summary>
    public void ChangeThisCardDataToANewCard(CardData cardData)
    {
        EmptyThisCardDataInPlace(cardData);
        ChooseTypeSubTypeAndLevel(cardData);
        FinishCardData(cardData);
    }

    /// <summary>
    /// A blank card that keeps its cell and ID, so the card object on the board goes on showing it.
    /// InstantiateEmpty starts the age again at 0; the card is new and acts from the next step on.
    /// </summary>
    void EmptyThisCardDataInPlace(CardData cardData)
    {
        int row = cardData.row;
        int column = cardData.column;
        int ID = cardData.ID;
        cardData.InstantiateEmpty();
        cardData.ID = ID;
        cardData.row = row;
        cardData.column = column;
    }

    CardData CreateCharacterCardData(int row, int column)
    {
        GameAndCharacterData gameAndCharacterData = levelControl.gameAndCharacterData;
        int characterID = gameAndCharacterData.characterSelected;
        CardData characterCardData = CreateEmptyCardDataInThisCell(row, column);
        characterCardData.cardType = CARDS.CardType.CHARACTER;
        characterCardData.cardSubType = cards.GetCharacterSubTypeBasedOnID(characterID);
        characterCardData.cardLevel = gameAndCharacterData.characterLevels[characterID];
        characterCardData.weaponSubTypeInPosession = cards.GetStartingWeaponBasedOnCharacter(characterCardData.cardSubType);
        characterCardData.mainWeaponAttackValue = LevelsData.GetStartingWeaponStrengthBasedOnGameLevel(levelControl.currentLevel);
        characterCardData.material = CreateWeaponCardData(characterCardData.weaponSubTypeInPosession, 0).material;
        // The same health the character screen shows: base health plus one per level.
        characterCardData.maxHealth = gameAndCharacterData.characterREALBaseHealth[characterID] + gameAndCharacterData.characterLevels[characterID];
        characterCardData.health = characterCardData.maxHealth;
        return characterCardData;
    }

    /// <summary>
    /// A weapon card of this subtype and level, made as a card on the board would be, so its
    /// attack and material follow the weapon's kind. It is not put on the board.
    /// </summary>
    public CardData CreateWeaponCardData(CARDS.CardSubType weaponSubType, int cardLevel)
    {
        CardData weapon = new CardData();
        weapon.InstantiateEmpty();
        weapon.cardType = CARDS.CardType.WEAPON;
        weapon.cardSubType = weaponSubType;
        weapon.cardLevel = cardLevel;
        cards.PopulateHealthAndBonusDependingOnTypeAndSubtype(weapon);
        return weapon;
    }

    CardData CreateEmptyCardDataInThisCell(int row, int column)
    {
        LogicData logicData = levelControl.logicData;
        CardData cardData = new CardData();
        cardData.InstantiateEmpty();
        cardData.ID = logicData.IDcounter;
        logicData.IDcounter++;
        cardData.row = row;
        cardData.column = column;
        logicData.cardsDataArray[row, column] = cardData;
        return cardData;
    }

    CardData CreateCardDataForThisCell(int row, int column)
    {
        CardData cardData = CreateEmptyCardDataInThisCell(row, column);
        ChooseTypeSubTypeAndLevel(cardData);
        FinishCardData(cardData);
        return cardData;
    }

    void ChooseTypeSubTypeAndLevel(CardData cardData)
    {
        LogicData logicData = levelControl.logicData;
        if (logicData.HPIncreaseCardShouldAppear)
        {
            // No level's card list holds this card, so it is made directly rather than drawn.
            logicData.HPIncreaseCardShouldAppear = false;
            cardData.cardType = CARDS.CardType.MAX_HEALTH_INCREASE;
            cardData.cardSubType = CARDS.CardSubType.MAX_HEALTH_INCREASE;
            cardData.cardLevel = 1;
        }
        else
        {
            cardData.cardType = ChooseCardType(GetFieldStateData());
            int cardLevel = ChooseCardLevel();
            cardData.cardSubType = cards.FindAvailableRandomSubTypeOfChosenTypeClosestToThisCardLevel(cardData.cardType, ref cardLevel, 0);
            if (cardData.cardSubType == CARDS.CardSubType.NULL)
            {
                // COIN_1 is allowed at every level, so a type with nothing that fits becomes a coin.
                cardData.cardType = CARDS.CardType.COIN;
                cardData.cardSubType = CARDS.CardSubType.COIN_1;
                cardLevel = ChooseCardLevel();
            }
            cardData.cardLevel = cardLevel;
        }
    }

    /// <summary>
    /// Health and bonus from the level, the trap's facings (added once only, since the fill
    /// appends), then perhaps a chest around it. The chest is put on last, so the card inside
    /// keeps its health and bonus for when it is opened.
    /// </summary>
    void FinishCardData(CardData cardData)
    {
        cards.PopulateHealthAndBonusDependingOnTypeAndSubtype(cardData);
        if (cards.listOfAllRotatingTraps.Contains(cardData.cardSubType))
        {
            cardData.FillRotatingTrapDirectionsDataForThisCard();
        }
        CARDS.CardSubType chestSubType = CARDS.CardSubType.NULL;
        if (Random.value < cards.GetProbabilityOfTurningThisCardIntoGoodChest(cardData.cardSubType))
        {
            chestSubType = CARDS.CardSubType.CHEST_GOOD;
        }
        else if (Random.value < cards.GetProbabilityOfTurningThisCardIntoBadChest(cardData.cardSubType))
        {
            chestSubType = CARDS.CardSubType.CHEST_BAD;
        }
        if (chestSubType != CARDS.CardSubType.NULL)
        {
            cardData.nextCardTypeAfterOpeningChest = cardData.cardType;
            cardData.nextCardSubTypeAfterOpeningChest = cardData.cardSubType;
            cardData.cardType = CARDS.CardType.CHEST;
            cardData.cardSubType = chestSubType;
        }
    }

    /// <summary>
    /// A count of what is on the board, to steer the next card: the hero's needs and how crowded
    /// the board is with enemies. An enemy is hard with more than two thirds of the hero's health,
    /// and a boss with more than all of it.
    /// </summary>
    public FieldStateData GetFieldStateData()
    {
        LogicData logicData = levelControl.logicData;
        FieldStateData fieldStateData = new FieldStateData();
        fieldStateData.NullifyData();
        CardData characterCardData = logicData.characterCardData;
        fieldStateData.characterHealth = characterCardData.health;
        fieldStateData.maxCharacterHealth = characterCardData.maxHealth;
        foreach (CardData cardData in logicData.cardsDataArray)
        {
            if (cardData == null)
            {
                continue;
            }
            switch (cardData.cardType)
            {
                case CARDS.CardType.HEALTH:
                    fieldStateData.numberOfHealthsOnTheMap++;
                    break;
                case CARDS.CardType.WEAPON:
                    fieldStateData.numberOfWeaponsOnTheMap++;
                    break;
                case CARDS.CardType.TRAP:
                    fieldStateData.numberOfTraps++;
                    break;
                case CARDS.CardType.ENEMY:
                    fieldStateData.numberOfEnemiesTotal++;
                    if (cardData.health > characterCardData.health) { fieldStateData.numberOfBossEnemies++; }
                    else if (cardData.health * 3 > characterCardData.health * 2) { fieldStateData.numberOfHardEnemies++; }
                    break;
            }
        }
        return fieldStateData;
    }

    /// <summary>
    /// A weighted draw. Enemies are the most common card. A hero without a weapon, with none on
    /// the board, is more likely to get one, and so is a hurt hero with no health on the board to
    /// get health. A board already full of enemies, or with hard ones, gets fewer new enemies.
    /// </summary>
    CARDS.CardType ChooseCardType(FieldStateData fieldStateData)
    {
        LogicData logicData = levelControl.logicData;
        int cells = logicData.rowWidth * logicData.columnWidth;
        float enemy = 30f;
        float coin = 25f;
        float health = 15f;
        float weapon = 12f;
        float trap = 10f;
        float rareBonus = 5f;
        if (logicData.characterCardData.mainWeaponAttackValue <= 0 && fieldStateData.numberOfWeaponsOnTheMap == 0)
        {
            weapon += 20f;
        }
        if (fieldStateData.characterHealth * 2 <= fieldStateData.maxCharacterHealth && fieldStateData.numberOfHealthsOnTheMap == 0)
        {
            health += 20f;
        }
        if (fieldStateData.numberOfEnemiesTotal * 2 >= cells || fieldStateData.numberOfHardEnemies + fieldStateData.numberOfBossEnemies >= 2)
        {
            enemy /= 2f;
        }
        if (fieldStateData.numberOfTraps * 4 >= cells)
        {
            trap /= 2f;
        }
        float draw = Random.Range(0f, enemy + coin + health + weapon + trap + rareBonus);
        if ((draw -= enemy) < 0f) { return CARDS.CardType.ENEMY; }
        if ((draw -= coin) < 0f) { return CARDS.CardType.COIN; }
        if ((draw -= health) < 0f) { return CARDS.CardType.HEALTH; }
        if ((draw -= weapon) < 0f) { return CARDS.CardType.WEAPON; }
        if ((draw -= trap) < 0f) { return CARDS.CardType.TRAP; }
        return CARDS.CardType.RARE_BONUS;
    }

    /// <summary>
    /// Any level from 1 up to the difficulty, which is on the same scale as the hero's health and
    /// rises with each stage, so every card the dungeon lists can come up there.
    /// </summary>
    int ChooseCardLevel()
    {
        return Random.Range(1, Mathf.Max(1, (int)levelControl.logicData.currentDifficulty) + 1);
    }

    CARDS.CardType GetCardTypeOfThisSubType(CARDS.CardSubType cardSubType)
    {
        if (cards.enemiesList.Contains(cardSubType)) { return CARDS.CardType.ENEMY; }
        if (cards.trapList.Contains(cardSubType)) { return CARDS.CardType.TRAP; }
        if (cards.healthList.Contains(cardSubType)) { return CARDS.CardType.HEALTH; }
        if (cards.weaponList.Contains(cardSubType)) { return CARDS.CardType.WEAPON; }
        if (cards.coinList.Contains(cardSubType)) { return CARDS.CardType.COIN; }
        if (cards.rareBonusList.Contains(cardSubType)) { return CARDS.CardType.RARE_BONUS; }
        return CARDS.CardType.NULL;
    }
}
