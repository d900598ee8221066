using UnityEngine;

/// <summary>
/// The per-step changes of every card after a move.
/// </summary>
public class LogicCardChangesAfterMovement : MonoBehaviour
{
    public void ChangeAllCardsDataAfterMovementIsFinished(ref float waitTime)
    {
    }
}
