using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Three coins in a row or column turn into rubies.
/// </summary>
public class LogicCheckForThreeCoinsInARow : MonoBehaviour
{
    LevelControl levelControl;
    Graphics1 graphics;
    Achievements achievements;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        graphics = GetComponent<Graphics1>();
        achievements = GetComponent<Achievements>();
    }

    /// <summary>
    /// Every coin in a run of three or more, along a row or a column, becomes a ruby in place; a
    /// coin in two runs (an L or a cross) turns once. Achievements count each three coins of a run
    /// once. At the start of a level the card objects do not exist yet, and they show the rubies
    /// when they appear.
    /// </summary>
    public void CheckForThreeCoinsInARow()
    {
        LogicData logicData = levelControl.logicData;
        HashSet<CardData> coinsInLines = new HashSet<CardData>();
        int numberOfThrees = 0;
        for (int row = 0; row < logicData.rowWidth; row++)
        {
            CardData[] line = new CardData[logicData.columnWidth];
            for (int column = 0; column < logicData.columnWidth; column++)
            {
                line[column] = logicData.cardsDataArray[row, column];
            }
            numberOfThrees += FindCoinsInLinesOfThree(line, coinsInLines);
        }
        for (int column = 0; column < logicData.columnWidth; column++)
        {
            CardData[] line = new CardData[logicData.rowWidth];
            for (int row = 0; row < logicData.rowWidth; row++)
            {
                line[row] = logicData.cardsDataArray[row, column];
            }
            numberOfThrees += FindCoinsInLinesOfThree(line, coinsInLines);
        }

        foreach (CardData coinCardData in coinsInLines)
        {
            coinCardData.cardType = CARDS.CardType.RARE_BONUS;
            coinCardData.cardSubType = CARDS.CardSubType.RUBY;
            // A ruby turned back into a coin is worth a third of its value (CARDS.ChangeCardDataOnReborn),
            // so a coin turned into a ruby is worth three times its value.
            coinCardData.bonus *= 3;
            graphics.ExecuteCardAnimationForThisCardData(coinCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE));
            graphics.ExecuteCardAnimationForThisCardData(coinCardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, 0.2f));
        }
        for (int i = 0; i < numberOfThrees; i++)
        {
            achievements.RubiesCreated();
        }
    }

    /// <summary>
    /// Adds the coins of each run of three or more in the line, and returns how many threes the
    /// runs hold.
    /// </summary>
    int FindCoinsInLinesOfThree(CardData[] line, HashSet<CardData> coinsInLines)
    {
        int numberOfThrees = 0;
        int runLength = 0;
        for (int i = 0; i <= line.Length; i++)
        {
            if (i < line.Length && line[i].cardType == CARDS.CardType.COIN)
            {
                runLength++;
                continue;
            }
            if (runLength >= 3)
            {
                numberOfThrees += runLength / 3;
                for (int j = i - runLength; j < i; j++)
                {
                    coinsInLines.Add(line[j]);
                }
            }
            runLength = 0;
        }
        return numberOfThrees;
    }
}
