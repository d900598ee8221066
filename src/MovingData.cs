/*
 * Describes one move of up to three cards: for each slot, the card, where it stood and which way
 * it moves, plus newCardPos. MovingOrder fills it in. Unused slots keep a null card, zero
 * coordinates and Direction.NULL.
 */
using UnityEngine;

public class MovingData {

    public Vector2 newCardPos;
    public Vector2[] arrayOfCardsCoordinatesBeforeMovement;
    public LevelControl.Direction[] directionArray;
    public CardData[] cardsToMove;

    /// <summary>
    /// The arrays are always length 3, matching the loops that index 0 to 2.
    /// </summary>
    public MovingData() {
        arrayOfCardsCoordinatesBeforeMovement = new Vector2[3];
        directionArray = new LevelControl.Direction[3];
        cardsToMove = new CardData[3];
        NullifyData ();
    }

    private void NullifyData() {
        newCardPos = new Vector2 (0, 0);

        for (int i = 0; i < 3; i++) {
            arrayOfCardsCoordinatesBeforeMovement [i] = new Vector2 (0, 0);
            directionArray [i] = LevelControl.Direction.NULL;
            cardsToMove[i] = null;
        }
    }

    public void PrintCurrentDataForTesting() {
        MonoBehaviour.print ("newCardPos = " + newCardPos);

        for (int i = 0; i < 3; i++) {
            MonoBehaviour.print (i + ") card before movement = " + arrayOfCardsCoordinatesBeforeMovement [i]);
            MonoBehaviour.print (i + ") direction = " + directionArray [i]);
        }
    }
}
