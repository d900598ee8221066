/*
 * Tests drive the menus through the sign-in, leaderboard, cloud-save and ad services by pressing
 * named buttons with game.Execute, then read the shown TextMesh texts and panel flags. Each test
 * starts from TestGame.MainMenu on a fresh data folder, and TestGame.Relaunch reopens that same
 * folder to check what persists. Other players are faked by setting GAME_PLAYER_NAME around
 * service calls, and failures by setting GAME_SIGN_IN_FAILS or GAME_OFFLINE for a single press.
 * Each Execute returns null when the press was accepted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// Reads the label of a shown object; the object must carry a TextMesh.
    /// </summary>
    static string Text(GameObject go)
    {
        return go.GetComponent<TextMesh>().text;
    }

    /// <summary>Runs the action as the player of that name, as another phone would.</summary>
    static void As(string playerName, Action action)
    {
        // The variable is cleared in finally, so a failing assertion inside the action still
        // leaves later code signed in as the default player.
        Environment.SetEnvironmentVariable("GAME_PLAYER_NAME", playerName);
        try { action(); }
        finally { Environment.SetEnvironmentVariable("GAME_PLAYER_NAME", null); }
    }

    /// <summary>
    /// Each named player signs in and posts one score to that board, with a Settle after each call
    /// so its callback has run before the next player switches in.
    /// </summary>
    static void ReportScores(GameHost game, string board, params (string name, long score)[] scores)
    {
        foreach ((string name, long score) in scores)
        {
            As(name, () =>
            {
                Social.localUser.Authenticate(success => { });
                game.Settle();
                Social.ReportScore(score, board, success => { });
                game.Settle();
            });
        }
        // Outside As the name variable is cleared, so this signs back in as the default player,
        // the one listed as "Player" in the expected rows.
        Social.localUser.Authenticate(success => { });
        game.Settle();
    }

    static string[] Rows(GameHost game, int count)
    {
        MenuManager menu = game.menuManager;
        // A count of 5 reads the game-over table and any other count reads the 15-row leaderboard
        // screen.
        GameObject[] ranks = count == 5 ? menu.gameOverRankings : menu.gameOverRankings15;
        GameObject[] names = count == 5 ? menu.gameOverNames : menu.gameOverNames15;
        GameObject[] scores = count == 5 ? menu.gameOverScores : menu.gameOverScores15;
        // Each row joins rank, name and score with spaces, e.g. "#1", "A", "900" gives "#1 A 900";
        // an empty row reads "  ".
        return Enumerable.Range(0, count).Select(i => Text(ranks[i]) + " " + Text(names[i]) + " " + Text(scores[i])).ToArray();
    }

    [Fact]
    public void SignInShowsTheNameSignOutClearsItAndTheNextLaunchSignsInBySelf()
    {
        GameHost game = TestGame.MainMenu();
        As("Ann", () =>
        {
            game.Execute("PlaySignInPressed");
            Assert.Equal("Ann", Text(game.menuManager.signInNameText));

            // The lambda assigns the captured game, so later lines act on the relaunched one,
            // which reads the data folder the first launch wrote.
            game = TestGame.Relaunch();
            Assert.True(game.menuManager.playGame.isPlayerSignedIn);
            Assert.Equal("Ann", Text(game.menuManager.signInNameText));

            game.Execute("PlaySignInPressed");
            // When already signed in, the sign-in press leads to the sign-out button, which must
            // accept the press.
            Assert.Null(game.Execute("MainMenuSignOutButtonPressed"));
            Assert.Equal("Sign in", Text(game.menuManager.signInNameText));
            game = TestGame.Relaunch();
            Assert.False(game.menuManager.playGame.isPlayerSignedIn);
        });
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AFailedSignInShowsTheFailedPanelWithTheNoConnectionLineOnlyOffline()
    {
        GameHost game = TestGame.MainMenu();
        // Each setting is set for one press only, and the panel is closed before the next pass.
        foreach (string setting in new[] { "GAME_SIGN_IN_FAILS", "GAME_OFFLINE" })
        {
            Environment.SetEnvironmentVariable(setting, "1");
            try { game.Execute("PlaySignInPressed"); }
            finally { Environment.SetEnvironmentVariable(setting, null); }
            Assert.True(game.menuManager.failedToLogInPanel.activeSelf);
            // The no-connection line must show only for GAME_OFFLINE, not for a plain sign-in
            // failure.
            Assert.Equal(setting == "GAME_OFFLINE", game.menuManager.failedToLogInNoInternetText.activeSelf);
            Assert.Equal("Sign in", Text(game.menuManager.signInNameText));
            Assert.True(game.menuManager.signInNameText.activeSelf);
            game.Execute("FailedToLogInClosePanel");
        }
        // After both failures the relaunch must find no signed-in player saved.
        game = TestGame.Relaunch();
        Assert.False(game.menuManager.playGame.isPlayerSignedIn);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void GameOverInDungeon3SendsTheScoreAndShowsItRankedAmongTheOtherPlayers()
    {
        // Index 2 is dungeon 3, since the unlock arrays count from 0.
        GameHost game = TestGame.MainMenu(data => data.thisDungeonUnlocked[2] = true);
        game.Execute("PlaySignInPressed");
        ReportScores(game, "LEADERBOARD_ID_DUNGEON_3", ("A", 900), ("B", 300));
        TestGame.PlayDungeon(game, 3);
        TestGame.GameOver(game, 500);
        Assert.True(game.menuManager.LeaderboardPanel.activeSelf);
        Assert.False(game.menuManager.SendingScorePanel.activeSelf);
        Assert.Equal("Dungeon 3", Text(game.menuManager.gameOverLeaderboardDungeonText));
        // 500 ranks between A's 900 and B's 300; the fourth row is blank because the board holds
        // only three scores.
        Assert.Equal(new[] { "#1 A 900", "#2 Player 500", "#3 B 300", "  " }, Rows(game, 5).Take(4));
        // The player's own row, second here, must be drawn in another colour than the first row.
        Assert.NotEqual(game.menuManager.gameOverNames[0].GetComponent<TextMesh>().color.r, game.menuManager.gameOverNames[1].GetComponent<TextMesh>().color.r);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void GameOverSignedOutShowsTheLogInPanelAndSigningInThereSendsTheScore()
    {
        GameHost game = TestGame.MainMenu(data => data.thisDungeonUnlocked[4] = true);
        TestGame.PlayDungeon(game, 5);
        TestGame.GameOver(game, 1234);
        // A signed-out game over offers the log-in panel instead of the leaderboard, and signing
        // in there must send the pending 1234.
        Assert.True(game.menuManager.LogInPanel.activeSelf);
        Assert.False(game.menuManager.LeaderboardPanel.activeSelf);
        game.Execute("TryToSignInToGoogle");
        Assert.True(game.menuManager.LeaderboardPanel.activeSelf);
        Assert.Equal("#1 Player 1234", Rows(game, 5)[0]);
        Assert.Equal("  ", Rows(game, 5)[1]);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheLeaderboardScreenAsksToLogInThenShowsTheTopScoresAndLightsThePeriodChosen()
    {
        GameHost game = TestGame.MainMenu();
        game.Execute("PlaySignInPressed");
        ReportScores(game, "LEADERBOARD_ID_DUNGEON_4", ("A", 900), ("B", 100));
        game.Execute("PlaySignInPressed");
        // Scores are posted while signed in, then the player signs out, so the leaderboard button
        // must first ask for a log-in.
        game.Execute("MainMenuSignOutButtonPressed");
        game.Execute("MainMenuPlayButtonPressed");
        game.Execute("Dungeon4LeaderboardButton");
        Assert.True(game.menuManager.leaderboardLoginPanel.activeSelf);

        game.Execute("TryToSignInToGoogle");
        Assert.False(game.menuManager.leaderboardLoadingPanel.activeSelf);
        Assert.Equal("Dungeon 4", Text(game.menuManager.leaderboardDungeonText));
        // The leaderboard screen uses the 15-row table; two scores leave the third row blank.
        Assert.Equal(new[] { "#1 A 900", "#2 B 100", "  " }, Rows(game, 15).Take(3));
        game.Execute("LeaderboardDailyButtonPressed");
        Assert.True(game.menuManager.leaderboardDailyButton.GetComponent<SpriteRenderer>().enabled);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PreferencesSaveToTheCloudAndALoadBringsTheSavedProgressBack()
    {
        GameHost game = TestGame.MainMenu();
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        game.Execute("MainMenuPreferencesButtonClicked");
        game.Execute("PreferencesClickedOnSaveButton");
        // Saving while signed out shows the log-in request instead of saving.
        Assert.True(game.menuManager.preferencesLogInToSaveOrLoadPanel.activeSelf);
        game.Execute("preferencesLogInToSaveOrLoadPanelOKClicked");

        game.Execute("PlaySignInPressed");
        // SaveData stores 777 locally before the cloud save, so the cloud copy holds 777.
        data.totalGoldInPosession = 777;
        data.SaveData();
        // The save's played time is the game's played seconds, 1 h 2 min 5 s here.
        data.totalDaysPlayed = 3725;
        game.Execute("PreferencesClickedOnSaveButton");
        Assert.Equal("Game saved to the cloud.", Text(game.menuManager.preferencesSuccessOrFailureText));
        Assert.Equal("01:02:05", File.ReadAllText(Path.Combine(Application.persistentDataPath, "cloud", "Player", "GameSave.playedTime")));
        game.Execute("PreferencesCloseSaveOrLoadMessagePanel");

        // These changes are not saved, so the load must overwrite both and not merge with them.
        data.totalGoldInPosession = 5;
        data.thisDungeonUnlocked[3] = true;
        game.Execute("PreferencesClickOnSaveOrLoadButton");
        // The message carries the line break its wrapping put in.
        Assert.Equal("Game loaded from the\ncloud.", Text(game.menuManager.preferencesSuccessOrFailureText));
        Assert.Equal(777, data.totalGoldInPosession);
        Assert.False(data.thisDungeonUnlocked[3]);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ACloudSaveThatCannotBeReadShowsTheLoadFailure()
    {
        GameHost game = TestGame.MainMenu();
        game.Execute("MainMenuPreferencesButtonClicked");
        game.Execute("PlaySignInPressed");
        game.Execute("PreferencesClickedOnSaveButton");
        // The save file is overwritten with text that does not parse, so the next load must fail.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "cloud", "Player", "GameSave.save"), "not a save");
        game.menuManager.gameAndCharacterData.totalGoldInPosession = 5;
        game.Execute("PreferencesClickOnSaveOrLoadButton");
        Assert.Equal("Could not load the game.\nPlease try again later.", Text(game.menuManager.preferencesSuccessOrFailureText));
        // A failed load must leave the local data as it was.
        Assert.Equal(5, game.menuManager.gameAndCharacterData.totalGoldInPosession);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PastTenThousandLifetimeGoldTheMainMenuSavesToTheCloud()
    {
        GameHost game = TestGame.MainMenu();
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        game.Execute("PlaySignInPressed");
        data.totalGoldEarned = 10001;
        data.totalGoldInPosession = 4321;
        // No save button is pressed; going to the dungeon screen and back to the main menu, with
        // lifetime gold above 10000, must write the cloud save.
        game.Execute("MainMenuPlayButtonPressed");
        game.Execute("DungeonClickOnBackButton");
        data.totalGoldInPosession = 0;
        game.Execute("MainMenuPreferencesButtonClicked");
        // This button loads, so getting 4321 back proves the main menu saved it.
        game.Execute("PreferencesClickOnSaveOrLoadButton");
        Assert.Equal(4321, data.totalGoldInPosession);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PastEightHundredFiftyLifetimeGoldGameOverOffersAnAdThatPaysTheShownReward()
    {
        GameHost game = TestGame.MainMenu();
        GameAndCharacterData data = game.menuManager.gameAndCharacterData;
        // One above the 850 lifetime gold the ad offer needs.
        data.totalGoldEarned = 851;
        TestGame.PlayDungeon(game, 1);
        TestGame.GameOver(game, 437);
        Assert.True(game.menuManager.adsPanel.activeSelf);
        Assert.True(game.menuManager.adsOfferGroup.activeSelf);
        // With 437 gold this run the offer shows 400, and the same 400 must be paid below.
        Assert.Equal("400", Text(game.menuManager.adsGoldText));
        long gold = data.totalGoldInPosession;
        Assert.Null(game.Execute("adsButtonShowClicked"));
        Assert.Equal(gold + 400, data.totalGoldInPosession);
        Assert.True(game.menuManager.adsThankYouGroup.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void OfflineTheAdFailsAndTheAdsPanelShowsItsError()
    {
        GameHost game = TestGame.MainMenu();
        game.menuManager.gameAndCharacterData.totalGoldEarned = 851;
        TestGame.PlayDungeon(game, 1);
        TestGame.GameOver(game, 437);
        // Offline is set only for the ad press; the error group must then appear in the screen
        // dump.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        try { Assert.Null(game.Execute("adsButtonShowClicked")); }
        finally { Environment.SetEnvironmentVariable("GAME_OFFLINE", null); }
        Assert.Contains("adsErrorGroup", game.Screen());
    }
}
