using UnityEngine;

/// <summary>
/// Three coins in a row or column turn into rubies.
/// </summary>
public class LogicCheckForThreeCoinsInARow : MonoBehaviour
{
    public void CheckForThreeCoinsInARow()
    {
    }
}
