using UnityEngine;

/// <summary>
/// Creates the cards of the board: the starting board of a level and the one new card after a move.
/// </summary>
public class LogicNewCard : MonoBehaviour
{
    public virtual void PopulateCardsDataArray()
    {
    }
}
