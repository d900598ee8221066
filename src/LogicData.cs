/*
 * Holds the state of one round of the card grid game, including the grid of CardData, the
 * character card, difficulty, stage and coin multiplier, along with the round's gold and the
 * protections. SetDataForThisLevel resets everything and loads level numbers from LevelsData; it
 * must run before CreateCardDataArray, which sizes the grid from rowWidth. Each new card goes
 * through IncreaseNewCardsCounter, which compares a running card count with a cumulative threshold
 * and calls NewGameStage when it is reached. Gold gains are scaled by the current multiplier in
 * IncreaseGoldAndCallGoldAnimation.
 */
using UnityEngine;

[System.Serializable]
public class LogicData
{
    /// <summary>
    /// Sized by CreateCardDataArray to 3x3 or 4x4; it is null from SetDataForThisLevel until then.
    /// </summary>
    public CardData[,] cardsDataArray;
    public CardData characterCardData;
    public CardData lastCreatedCardData;

    public int IDcounter;
    private int totalDamageDealt;
    private int numberOfNewCards;
    public int gameStage;

    public float currentDifficulty;
    public float difficultyIncreaseStep;
    public int coinsMultiplier;
    public int maxMultiplier;
    public bool HPIncreaseCardShouldAppear;
    public int goldEarnedOnThisRound;
    private int gameLevel;
    /// <summary>
    /// A cumulative target, not a per-stage count: each stage adds its own threshold, so new cards
    /// are never reset between stages.
    /// </summary>
    private int totalNumberOfNewCardsToIncreaseStage;
    public int hurricaneRow;
    public bool newRoom;

    public bool characterHasBombProtextion;
    public bool characterHasFireProtextion;
    public bool characterHasGreenPoisonProtextion;

    public int rowWidth;
    public int columnWidth;
    
    public LogicData()
    {

    }

    public void SetDataForThisLevel(LevelsData levelsData, int level, CARDS.CardSubType characterSubType, LogicPowers logicPowers)
    {
        gameLevel = level;

        cardsDataArray = null;
        characterCardData = null;
        lastCreatedCardData = null;
        goldEarnedOnThisRound = 0;

        currentDifficulty = levelsData.GetStartingDifficultyBasedOnGameLevel(level);
        difficultyIncreaseStep = levelsData.GetDifficultyIncreaseStepBasedOnLevel(level);

        maxMultiplier = levelsData.GetMaxMultiplierBasedOnGameLevel(level);

        IDcounter = 0;
        gameStage = 1;
        HPIncreaseCardShouldAppear = false;
        totalDamageDealt = 0;
        numberOfNewCards = 0;
        coinsMultiplier = 1;
        totalNumberOfNewCardsToIncreaseStage = 0;
        hurricaneRow = 999;
        newRoom = false;

        // Each starting character grants at most one protection; any other subtype leaves all
        // three false.
        characterHasBombProtextion = characterSubType == CARDS.CardSubType.CHARACTER_VIKING ? true : false;
        characterHasFireProtextion = characterSubType == CARDS.CardSubType.CHARACTER_MAGE ? true : false;
        characterHasGreenPoisonProtextion = characterSubType == CARDS.CardSubType.CHARACTER_ROGUE ? true : false;
        AssignCharacterProtextionsAccordingToSelectedPowers(logicPowers);

        // Only level 6 plays on a 4x4 grid.
        if(level == 6)
        {
            rowWidth = 4;
            columnWidth = 4;
        }
        else
        {
            rowWidth = 3;
            columnWidth = 3;
        }
    }

    public void CreateCardDataArray()
    {
        // Only rowWidth is checked: any value other than 3, including the 0 left before
        // SetDataForThisLevel runs, produces a 4x4 grid.
        if(rowWidth == 3) 
        {
            cardsDataArray = new CardData[3, 3];
        }
        else
        {
            cardsDataArray = new CardData[4, 4];
        }
    }

    private void AssignCharacterProtextionsAccordingToSelectedPowers(LogicPowers logicPowers)
    {
    }

    private void InceraseTotalNumberOfCardsToInceraseDifficulty()
    {
        // Reads characterCardData, which SetDataForThisLevel sets to null, so the character card
        // must be assigned before the first new card is counted.
        totalNumberOfNewCardsToIncreaseStage += GetNumberOfNewCardsToInceraseStage(characterCardData.maxHealth, currentDifficulty);
    }

    private int GetNumberOfNewCardsToInceraseStage(int characterMaxHealth, float difficulty)
    {
        // The gap is a float compared with exact whole numbers. With whole starting difficulties
        // and a step of 2, it stays whole, but a fractional gap such as 4.5 fails every equality
        // test and ends at 26.
        if(characterMaxHealth - difficulty >= 6f)
        {
            return 1;
        }
        else if(characterMaxHealth - difficulty == 5f)
        {
            return 4;
        }
        else if(characterMaxHealth - difficulty == 4f)
        {
            return 7;
        }
        else if(characterMaxHealth - difficulty == 3f)
        {
            return 12;
        }
        else if(characterMaxHealth - difficulty == 2f)
        {
            return 14;
        }
        else if(characterMaxHealth - difficulty == 1f)
        {
            return 18;
        }
        else if(characterMaxHealth - difficulty == 0f)
        {
            return 27;
        }
        else if(characterMaxHealth - difficulty == -1f)
        {
            return 27;
        }
        else if(characterMaxHealth - difficulty == -2f)
        {
            return 27;
        }
        else if(characterMaxHealth - difficulty == -3f)
        {
            return 27;
        }
        else if(characterMaxHealth - difficulty == -4f)
        {
            return 26;
        }
        else if(characterMaxHealth - difficulty <= -5f)
        {
            return 26;
        }
        return 26;
    }

    public void IncreaseNewCardsCounter()
    {
        // The first threshold is added on the first card, once characterCardData exists, rather
        // than in SetDataForThisLevel.
        if(numberOfNewCards == 0)
        {
            InceraseTotalNumberOfCardsToInceraseDifficulty();
        }

        numberOfNewCards++;

        RecalculateCoinsMultiplierAndDifficulty();
    }

    private void RecalculateCoinsMultiplierAndDifficulty()
    {
        // Example: the threshold is 4 when max health is 10 and difficulty is 5. On the fourth
        // card, 4 <= 4, so the next threshold is added while the difficulty is still 5, making the
        // target 8. Then NewGameStage raises the difficulty to 7.
        if(totalNumberOfNewCardsToIncreaseStage <= numberOfNewCards)
        {
            InceraseTotalNumberOfCardsToInceraseDifficulty();
            NewGameStage();
        }
    }

    public void IncreaseTotalDamageDealtCounter(int damage)
    {
        totalDamageDealt += damage;
    }

    private void NewGameStage()
    {
        gameStage ++;
        coinsMultiplier ++;
        // The clamp keeps the multiplier at maxMultiplier once it gets there, while gameStage and
        // difficulty keep rising.
        if(coinsMultiplier > maxMultiplier)
        {
            coinsMultiplier = maxMultiplier;
        }
        currentDifficulty += difficultyIncreaseStep;
    }

    public void IncreaseGoldAndCallGoldAnimation(int plusGold, Graphics1 graphics, LevelControl levelControl)
    {
        // Each of the four totals gets the same scaled amount; for example, 3 gold at multiplier 2
        // adds 6 to each.
        goldEarnedOnThisRound += plusGold * coinsMultiplier;
        levelControl.goldRecievedOnThisLevel += plusGold * coinsMultiplier;

        graphics.GoldAnimation(coinsMultiplier);

        levelControl.menuManager.gameAndCharacterData.totalGoldEarned += plusGold * coinsMultiplier;
        levelControl.menuManager.gameAndCharacterData.totalGoldInPosession += plusGold * coinsMultiplier;
        // Runs after the totals change, so the check sees the new gold amounts.
        levelControl.achievements.CheckGold();
    }
}

/// <summary>
/// Holds the parameters for one card animation. cardData1, cardData2, row and textCode are set by
/// no constructor and keep null or 0 unless assigned directly.
/// </summary>
public class CardAnimationInstruction
{
    public CardGraphics.AnimationType animationType;
    public float delay;
    public LevelControl.Direction direction;
    public GameObject powerGameObject;
    public float particleTravelTime;
    public CardData cardData1;
    public CardData cardData2;
    public int row;
    public int textCode;

    /// <summary>
    /// Uses NULL for the animation type and the direction to mark them as unset.
    /// </summary>
    public CardAnimationInstruction()
    {
        animationType = CardGraphics.AnimationType.NULL;
        delay = 0f;
        direction = LevelControl.Direction.NULL;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType)
    {
        this.animationType = animationType;
        delay = 0f;
        direction = LevelControl.Direction.NULL;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay)
    {
        this.animationType = animationType;
        this.delay = delay;
        direction = LevelControl.Direction.NULL;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay, LevelControl.Direction direction)
    {
        this.animationType = animationType;
        this.delay = delay;
        this.direction = direction;
        particleTravelTime = 0f;
    }

    /// <summary>
    /// The only constructor that sets powerGameObject and particleTravelTime; the others leave
    /// powerGameObject null and the travel time 0.
    /// </summary>
    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay, GameObject powerGameObject, float particleTravelTime)
    {
        this.animationType = animationType;
        this.delay = delay;
        direction = LevelControl.Direction.NULL;
        this.powerGameObject = powerGameObject;
        this.particleTravelTime = particleTravelTime;
    }
}
