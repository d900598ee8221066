using UnityEngine;

/// <summary>
/// MenuManager asks this every frame while a loading panel is visible, so it only reads the
/// engine's cached reachability and never waits on the network.
/// </summary>
public static class TestForInternet
{
    public static bool IsInternetReachable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
