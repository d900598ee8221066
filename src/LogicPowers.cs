using UnityEngine;

/// <summary>
/// The selected powers in battle.
/// </summary>
public class LogicPowers : MonoBehaviour
{
    public int numberOfSelectedPowers;

    public void StartGameFieldData()
    {
    }

    public void ActivatePowersIfTimersAreZero(ref float animationTime)
    {
    }

    public void PotionCardClickedToExplode(CardData cardData)
    {
    }

    public void CardClickedToTeleport(CardData cardData)
    {
    }

    public void TurnOffAllPulsingSprites()
    {
    }

    public void DrawPulsingOutlineForPendingPower(int powerID)
    {
    }
}
