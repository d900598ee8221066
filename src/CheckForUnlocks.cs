using UnityEngine;

/// <summary>
/// High scores and the unlocks they earn.
/// </summary>
public class CheckForUnlocks : MonoBehaviour
{
    public void CheckForUnlocksAndShowPanels(int level, int gold, int characterID)
    {
    }

    public void CheckUnlocksForAllDungeons()
    {
    }
}
