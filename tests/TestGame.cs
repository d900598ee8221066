using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a data folder of its own.
/// </summary>
public static class TestGame
{
    /// <summary>A first launch on an empty data folder: the game opens dungeon 1 with the tutorial.</summary>
    public static GameHost FirstLaunch(int seed = 1)
    {
        string folder = Path.Combine(Path.GetTempPath(), "cardgame-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        UnityEngine.Random.InitState(seed);
        Engine.log = null;
        return new GameHost();
    }

    /// <summary>The game launched again on the same data folder.</summary>
    public static GameHost Relaunch()
    {
        return new GameHost();
    }
}
