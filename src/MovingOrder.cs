/*
 * Plans a move on the card grid when the main card at mainPos heads toward emptyPos. It picks a
 * direction, collects the main card and up to two cards trailing it, and records where each stands
 * and which way it shifts. Card lookups and direction turns go through LogicHelperMethods, and
 * card data comes from LevelControl.logicData; both components are fetched from the same
 * GameObject in Awake. The result is a MovingData whose newCardPos is the old cell of the last
 * follower.
 */
using UnityEngine;

public class MovingOrder : MonoBehaviour {

    private LogicHelperMethods logicHelperMethods;
    private LevelControl levelControl;

    private void Awake() {
        logicHelperMethods = GetComponent<LogicHelperMethods> ();
        levelControl = GetComponent<LevelControl> ();
    }
    public MovingData CreateMovingDataBasedOnCharacterPosAndOtherCardPos(Vector2 mainPos, Vector2 emptyPos) {

        //глобальная задача - переместить карты так, чтобы главный перс на ту клетку, которую он нажал
        MovingData movingData = new MovingData ();

        // The Vector2 x carries the row and y carries the column. The casts truncate any fraction.
        int mainRow = (int) mainPos.x;
        int mainColumn = (int) mainPos.y;
        int emptyRow = (int) emptyPos.x;
        int emptyColumn = (int) emptyPos.y;


        //определяем главное направление
        LevelControl.Direction mainDirection = LevelControl.Direction.NULL;
        LevelControl.Direction oppositeDirection;

        // The checks run in sequence and later matches overwrite earlier ones, so a column
        // difference beats a row difference. For example, main (2,1) and empty (1,3) first give
        // DOWN, then RIGHT. Identical positions leave NULL.
        if (mainRow > emptyRow) {
            mainDirection = LevelControl.Direction.DOWN;
        }
        if (mainRow < emptyRow) {
            mainDirection = LevelControl.Direction.UP;
        }
        if (mainColumn > emptyColumn) {
            mainDirection = LevelControl.Direction.LEFT;
        }
        if (mainColumn < emptyColumn) {
            mainDirection = LevelControl.Direction.RIGHT;
        }

        movingData.cardsToMove [0] = levelControl.logicData.cardsDataArray [(int)mainPos.x, (int)mainPos.y];
        movingData.arrayOfCardsCoordinatesBeforeMovement [0] = mainPos;
        movingData.directionArray [0] = mainDirection;

        oppositeDirection = logicHelperMethods.GetTheOppositeDirection (mainDirection);

        // Card 1 is whatever card lies from card 0 in the direction opposite the move, and card 2
        // lies beyond card 1 the same way. Both are given mainDirection too, so the chain moves
        // with the main card.
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove [0], oppositeDirection) != null) {
            movingData.cardsToMove [1] = logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove [0], oppositeDirection);
            movingData.arrayOfCardsCoordinatesBeforeMovement [1] = new Vector2 (movingData.cardsToMove[1].row, movingData.cardsToMove[1].column);
            movingData.directionArray [1] = mainDirection;
        }

        if (logicHelperMethods.GetCardInThisDirectionFromThisCard (movingData.cardsToMove [1], oppositeDirection) != null) {
            movingData.cardsToMove [2] = logicHelperMethods.GetCardInThisDirectionFromThisCard (movingData.cardsToMove [1], oppositeDirection);
            movingData.arrayOfCardsCoordinatesBeforeMovement [2] = new Vector2 (movingData.cardsToMove[2].row, movingData.cardsToMove[2].column);
            movingData.directionArray [2] = mainDirection;
        }

        // When there is no card behind the main one, followers are sought sideways.
        // replaceDirection becomes the opposite of the clockwise turn of mainDirection. Followers
        // are searched in the opposite of replaceDirection and given replaceDirection as their
        // move.
        if (movingData.cardsToMove [1] == null) {
            
            LevelControl.Direction replaceDirection = logicHelperMethods.GetNewDirectionClockwise (mainDirection);//устанавливаем направление, перпендикулярное(по направлению движения часовой стрелки) главному
            replaceDirection = logicHelperMethods.GetTheOppositeDirection(replaceDirection);//чтобы найти вторую свободную клетку, берём противомположное перпендикулярное направление
            oppositeDirection = logicHelperMethods.GetTheOppositeDirection (replaceDirection);

            print ("oppositeDirection 1 = " + oppositeDirection);
            print ("movingData.cardsToMove[0].row = " + movingData.cardsToMove [0].row);
            print ("can I ? " + logicHelperMethods.CanIMoveInThisDirectionFromThisCardWithoutGoingOutOfTheArrayBoundaries (movingData.cardsToMove [0], oppositeDirection) );

            // If that sideways search would leave the grid, both directions flip so the followers
            // come from the other side of card 0.
            if (!logicHelperMethods.CanIMoveInThisDirectionFromThisCardWithoutGoingOutOfTheArrayBoundaries (movingData.cardsToMove [0], oppositeDirection)) {
                //если стоим около стены и не можем пойти в противоположную от потенциально основного направления
                replaceDirection = logicHelperMethods.GetTheOppositeDirection (replaceDirection);//идём в выбранное направление (чтоб основное способно прижаться к той самой стене) и находим другую(вторую) свободную клетку для переноса
                oppositeDirection = logicHelperMethods.GetTheOppositeDirection(replaceDirection);

                print ("oppositeDirection 2 = " + oppositeDirection);
            }

            if (logicHelperMethods.GetCardInThisDirectionFromThisCard (movingData.cardsToMove [0], oppositeDirection) != null) {
                movingData.cardsToMove [1] = logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove [0], oppositeDirection);
                movingData.arrayOfCardsCoordinatesBeforeMovement [1] = new Vector2 (movingData.cardsToMove[1].row, movingData.cardsToMove[1].column);
                movingData.directionArray [1] = replaceDirection;
            }

            if (logicHelperMethods.GetCardInThisDirectionFromThisCard(movingData.cardsToMove [1], oppositeDirection) != null) {
                movingData.cardsToMove [2] = logicHelperMethods.GetCardInThisDirectionFromThisCard (movingData.cardsToMove [1], oppositeDirection);
                movingData.arrayOfCardsCoordinatesBeforeMovement [2] = new Vector2 (movingData.cardsToMove[2].row, movingData.cardsToMove[2].column);
                movingData.directionArray [2] = replaceDirection;
            }

        }

        // newCardPos is the old position of the farthest follower found: card 2 if there is one,
        // otherwise card 1.
        if (movingData.cardsToMove [2] != null) {            
            movingData.newCardPos = new Vector2 (movingData.cardsToMove [2].row, movingData.cardsToMove [2].column);
        } else {
            movingData.newCardPos = new Vector2 (movingData.cardsToMove [1].row, movingData.cardsToMove [1].column);
        }



        return movingData;
    }
}
