using UnityEngine;

/// <summary>
/// Grid geometry shared by the battle logic. Row 0 is the bottom row and UP is row + 1, the same
/// convention CardDimentions uses for positions and MovingOrder uses for directions.
/// </summary>
public class LogicHelperMethods : MonoBehaviour
{
    /// <summary>The directions of a card's four neighbours, clockwise from the top.</summary>
    public static readonly LevelControl.Direction[] neighbourDirections = { LevelControl.Direction.UP, LevelControl.Direction.RIGHT, LevelControl.Direction.DOWN, LevelControl.Direction.LEFT };

    LevelControl levelControl;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
    }

    /// <summary>
    /// The neighbour of the card in that direction, or null when the card is null, the direction is
    /// NULL or the neighbouring cell is off the grid. Arrow keys at the edge and the tutorial arrows
    /// rely on the null.
    /// </summary>
    public CardData GetCardInThisDirectionFromThisCard(CardData cardData, LevelControl.Direction direction)
    {
        if (cardData == null || direction == LevelControl.Direction.NULL)
        {
            return null;
        }
        if (!CanIMoveInThisDirectionFromThisCardWithoutGoingOutOfTheArrayBoundaries(cardData, direction))
        {
            return null;
        }
        return levelControl.logicData.cardsDataArray[cardData.row + GetRowStep(direction), cardData.column + GetColumnStep(direction)];
    }

    public bool CanIMoveInThisDirectionFromThisCardWithoutGoingOutOfTheArrayBoundaries(CardData cardData, LevelControl.Direction direction)
    {
        int row = cardData.row + GetRowStep(direction);
        int column = cardData.column + GetColumnStep(direction);
        return row >= 0 && row < levelControl.logicData.rowWidth && column >= 0 && column < levelControl.logicData.columnWidth;
    }

    public LevelControl.Direction GetTheOppositeDirection(LevelControl.Direction direction)
    {
        switch (direction)
        {
            case LevelControl.Direction.UP: return LevelControl.Direction.DOWN;
            case LevelControl.Direction.DOWN: return LevelControl.Direction.UP;
            case LevelControl.Direction.LEFT: return LevelControl.Direction.RIGHT;
            case LevelControl.Direction.RIGHT: return LevelControl.Direction.LEFT;
            default: return LevelControl.Direction.NULL;
        }
    }

    /// <summary>
    /// UP, RIGHT, DOWN, LEFT and back to UP. Rotating traps turn their facings with it.
    /// </summary>
    public LevelControl.Direction GetNewDirectionClockwise(LevelControl.Direction direction)
    {
        switch (direction)
        {
            case LevelControl.Direction.UP: return LevelControl.Direction.RIGHT;
            case LevelControl.Direction.RIGHT: return LevelControl.Direction.DOWN;
            case LevelControl.Direction.DOWN: return LevelControl.Direction.LEFT;
            case LevelControl.Direction.LEFT: return LevelControl.Direction.UP;
            default: return LevelControl.Direction.NULL;
        }
    }

    /// <summary>
    /// Unit vector in world axes (x along columns, y along rows) from the first card's cell to the
    /// second's; zero for the same cell.
    /// </summary>
    public Vector3 GetNormalVector3FromCard1ToCard2(CardData cardData1, CardData cardData2)
    {
        return new Vector3(cardData2.column - cardData1.column, cardData2.row - cardData1.row, 0f).normalized;
    }

    /// <summary>
    /// The direction from one card to an orthogonal neighbour, NULL when they are not neighbours.
    /// </summary>
    public LevelControl.Direction GetDirectionFromCard1ToCard2(CardData cardData1, CardData cardData2)
    {
        int rowDifference = cardData2.row - cardData1.row;
        int columnDifference = cardData2.column - cardData1.column;
        if (Mathf.Abs(rowDifference) + Mathf.Abs(columnDifference) != 1)
        {
            return LevelControl.Direction.NULL;
        }
        if (rowDifference == 1) { return LevelControl.Direction.UP; }
        if (rowDifference == -1) { return LevelControl.Direction.DOWN; }
        if (columnDifference == 1) { return LevelControl.Direction.RIGHT; }
        return LevelControl.Direction.LEFT;
    }

    /// <summary>
    /// A card taken out of the grid keeps its old row and column, so a queued or stale card is
    /// recognised by the cell no longer holding it.
    /// </summary>
    public bool IsThisCardStillOnTheBoard(CardData cardData)
    {
        CardData[,] cardsDataArray = levelControl.logicData.cardsDataArray;
        return cardData != null && cardData.row >= 0 && cardData.row < levelControl.logicData.rowWidth
            && cardData.column >= 0 && cardData.column < levelControl.logicData.columnWidth
            && cardsDataArray[cardData.row, cardData.column] == cardData;
    }

    public int GetRowStep(LevelControl.Direction direction)
    {
        if (direction == LevelControl.Direction.UP) { return 1; }
        if (direction == LevelControl.Direction.DOWN) { return -1; }
        return 0;
    }

    public int GetColumnStep(LevelControl.Direction direction)
    {
        if (direction == LevelControl.Direction.RIGHT) { return 1; }
        if (direction == LevelControl.Direction.LEFT) { return -1; }
        return 0;
    }
}
