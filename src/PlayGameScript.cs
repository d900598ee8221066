/*
 * Sets up Google Play Games sign-in and leaderboards for the menu and game-over screens, caching
 * score data and player names and announcing results through events. Reporting a game-over score
 * runs ReportScore, GetTestScoreData, CheckIfPlayStoreProfileIsHidden, GetScoresForGameOver,
 * GetGameOverNames and FillCorrectNameArray in that order through callbacks. The leaderboard
 * screen runs GetLeaderboardScores, GetTopLeaderboardData, GetTopLeaderboardNames and
 * FillCorrectNameArray. Failed requests are retried immediately for as long as the matching
 * MenuManager panel stays active.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Analytics;

//google
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;



public class PlayGameScript : MonoBehaviour {

	public string playerName;
	public bool isPlayerSignedIn;
	private MenuManager menuManager;
	public GooglePlayGames.BasicApi.LeaderboardScoreData gameOverLeaderboardData;
	public GooglePlayGames.BasicApi.LeaderboardScoreData leaderboardTop15Data;
	public GooglePlayGames.BasicApi.LeaderboardScoreData leaderboardPlayerCentered5Data;
	public string[] gameOverNames;
	public string[] leaderboardTopNames;
	public event Action loginSucessfull;
	public event Action loginFailed;
	public event Action downloadingGameOverLeaderboardDataSuccessful;
	public event Action downloadingLeaderboardDataSuccessful;
	public event Action loadingGameOverDataFailedBecauseOfHiddenAccount;
	
	/// <summary>
	/// Builds a Play Games configuration with saved games enabled and activates the platform, which
	/// makes it Social.Active for the casts in CloudSaveLoad and the Social calls here. This must
	/// happen before SignIn.
	/// </summary>
	void Awake()
	{
		isPlayerSignedIn = false;
		menuManager = GetComponent<MenuManager>();
		//we should evoke this thing only ones in the menu as it is initializes our login
		print("trying to inst");
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
		.EnableSavedGames()
		.Build(); 
		PlayGamesPlatform.DebugLogEnabled = true; 
		PlayGamesPlatform.InitializeInstance(config); 
		PlayGamesPlatform.Activate();
		
	}

	/// <summary>
	/// The callback fires the login events before setting isPlayerSignedIn, so a listener that
	/// reads the flag during the event still sees its old value. An exception thrown while starting
	/// authentication is reported as loginFailed.
	/// </summary>
	public void SignIn()
	{
		//hack to avoid freeze if message was not shown!!!
		try 
		{
        	Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                print("authentication successful 1");
                playerName = Social.localUser.userName;
                loginSucessfull();
                isPlayerSignedIn = true;
				Analytics.CustomEvent("loginSuccess");
            }
            else
            {
                print(" authentication failed");
                loginFailed();
                isPlayerSignedIn = false;
				Analytics.CustomEvent("loginFailed");
            }
        });
		}
		catch (Exception e)
		{
			print("error during sign in = " + e);
			loginFailed();
		}
		
	}

	#region Leaderboards_Methods
	public void GameOverSendDataToLeaderboardAndGetResults(int score, int dungeon)
	{
        ReportScore(score, dungeon);
    }
	
	// Report Score Events
    private void ReportScore(int score, int dungeon)
	{
		string leaderboardID = GetLeaderboardID(dungeon);
		Social.ReportScore(score, leaderboardID, (bool success) =>
		{
            // A failed report is sent again at once and keeps repeating while the game-over panel
            // is showing; once the panel is hidden, the chain ends with no event.
            if (success) 
			{
				GetTestScoreData(dungeon);	

            }
			else
			{
				if (menuManager.gameOverWithScorePanel.activeSelf)
				{
					ReportScore(score, dungeon);		
				}
			}
			
        });
		
	}

	void GetTestScoreData(int dungeon)
	{
		//checks if probile is hidden or not first and reports score only if profile is not hidden
		string leaderboardID = GetLeaderboardID(dungeon);

		// Asks for one player-centered all-time score; the check that follows uses it to tell
		// whether the player's own entry is visible.
		PlayGamesPlatform.Instance.LoadScores(leaderboardID, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public,
		LeaderboardTimeSpan.AllTime, (data) =>
		{

			if (data.Status == ResponseStatus.Success)
			{
				CheckIfPlayStoreProfileIsHidden(dungeon, data);
			}
			else
			{
				if (menuManager.gameOverWithScorePanel.activeSelf)
				{
					GetTestScoreData(dungeon);		
				}
			}
		});
	}

	/// <summary>
	/// The profile counts as visible only when the first returned score belongs to the player. An
	/// empty score list counts as hidden, and null data ends the chain with no event.
	/// </summary>
	void CheckIfPlayStoreProfileIsHidden(int dungeon, LeaderboardScoreData data)
	{
		if (data != null)
		{
			if (data.Scores.Length > 0)
			{
				if (data.Scores[0].userID == data.PlayerScore.userID)
				{
					Analytics.CustomEvent("AccountNotHidden");
					GetScoresForGameOver(dungeon);
				}
				else
				{
					Analytics.CustomEvent("AccountHidden");
					loadingGameOverDataFailedBecauseOfHiddenAccount();
				}
			}
			else
			{
				Analytics.CustomEvent("AccountHidden");
				loadingGameOverDataFailedBecauseOfHiddenAccount();
			}
		}
	}

    void GetScoresForGameOver(int dungeon)
	{
		string leaderboardID = GetLeaderboardID(dungeon);
		
        // Loads up to five weekly scores around the player and keeps them in
        // gameOverLeaderboardData.
        PlayGamesPlatform.Instance.LoadScores(leaderboardID, LeaderboardStart.PlayerCentered, 5, LeaderboardCollection.Public,
		LeaderboardTimeSpan.Weekly, (data) =>
        {
			
            if (data.Status == ResponseStatus.Success)
			{
				gameOverLeaderboardData = data;
				GetGameOverNames();


			}
			else
			{
				if (menuManager.gameOverWithScorePanel.activeSelf)
				{
					GetScoresForGameOver(dungeon);		
				}
			}
        });
	}

	/// <summary>
	/// Clears both name arrays, collects the user id of each score in order, and resolves them all
	/// to names in one request. Each name lands in gameOverNames at the same index as its score.
	/// </summary>
	void GetGameOverNames()
	{
		ClearNameArrays();

				string[] gameOverUserIDs = new string[gameOverLeaderboardData.Scores.Length];
				//Get IDs from all scores
				for (int iterat = 0; iterat < gameOverLeaderboardData.Scores.Length; iterat++)
				{
					gameOverUserIDs[iterat] = gameOverLeaderboardData.Scores[iterat].userID;
				}

				//get names from all IDs
				Social.LoadUsers(gameOverUserIDs, (users) =>
				{
					FillCorrectNameArray(gameOverUserIDs, users, gameOverNames);
					downloadingGameOverLeaderboardDataSuccessful();
				});
	}

	/// <summary>
	/// Places each returned profile's name at the index of its id in idArray, so names line up with
	/// scores whatever order the profiles arrive in. With duplicate ids the last index wins. An id
	/// that is not found leaves the index at 0, and indexes past nameArray's length are skipped.
	/// </summary>
	void FillCorrectNameArray(string[] idArray, IUserProfile[] userArray, string[] nameArray)
	{
				if (userArray.Length > 0)
				{
					foreach (IUserProfile user in userArray)
					{
						string id = user.id;

						int matchingIndex = 0;

						for (int i = 0; i<idArray.Length; i++)
						{
							if (idArray[i]==id)
							{
								matchingIndex = i;
								
							}
						}

						if (matchingIndex < nameArray.Length)
						{
							nameArray[matchingIndex] = user.userName;
						}
					}
				}
	}


    /// <summary>
    /// Any period value other than 1 selects the daily board.
    /// </summary>
    public void GetLeaderboardScores(int dungeon, int zeroForDayANd1ForWeek)
	{
		string leaderboardID = GetLeaderboardID(dungeon);
		GetTopLeaderboardData(leaderboardID, zeroForDayANd1ForWeek);
        
	}

	void SendZeroDataToLeaderboard(int dungeon)
	{
	}


	void GetTopLeaderboardData(string leaderboardID, int zeroForDayANd1ForWeek)
	{
		print("getting top leaderboard data");
		LeaderboardTimeSpan period = LeaderboardTimeSpan.Daily;
		if (zeroForDayANd1ForWeek == 1)
		{
			period = LeaderboardTimeSpan.Weekly;
		}
		// Loads the top fifteen scores for the period; retries run while the leaderboard screen is
		// active.
		PlayGamesPlatform.Instance.LoadScores(leaderboardID, LeaderboardStart.TopScores, 15, LeaderboardCollection.Public,
		period, (data) =>
        {
            if (data.Status == ResponseStatus.Success)
			{
				leaderboardTop15Data = data;
				print("recieved top scores");
				Analytics.CustomEvent("getTopScoresSuccessful");
				print("leaderboardTop15Data.Scores.Length = " + leaderboardTop15Data.Scores.Length);
				GetTopLeaderboardNames();
			}
			else
			{
				if (menuManager.leaderboardScreen.activeSelf)
				{
					GetTopLeaderboardData(leaderboardID, zeroForDayANd1ForWeek);		
				}
			}
        });
	}

	void GetTopLeaderboardNames()
	{
		ClearNameArrays();
				print("starting to load user names");
				string[] leaderboardTopUserIDs = new string[leaderboardTop15Data.Scores.Length];
				//Get IDs from all scores
				for (int iterat = 0; iterat < leaderboardTop15Data.Scores.Length; iterat++)
				{
					leaderboardTopUserIDs[iterat] = leaderboardTop15Data.Scores[iterat].userID;
				}

				//get names from all IDs
				Social.LoadUsers(leaderboardTopUserIDs, (users) =>
				{
					FillCorrectNameArray(leaderboardTopUserIDs, users, leaderboardTopNames);
					print("user names loaded, sending signal about it");
                	downloadingLeaderboardDataSuccessful();
				});
	}

	/// <summary>
	/// Replaces both arrays with fresh ones of 5 and 15 empty strings, so loading either list also
	/// wipes the names of the other.
	/// </summary>
	void ClearNameArrays()
	{
		gameOverNames = new string[5];
		leaderboardTopNames = new string[15];
		print("clearing name arrays");
		for (int i = 0; i<5; i++)
		{
			gameOverNames[i] = string.Empty;
		}
		for (int i = 0; i<15; i++)
		{
			leaderboardTopNames[i] = string.Empty;
		}
		print("nameArrayCleared");

	}

		//google play leaderboards ID сheck
		string GetLeaderboardID(int dungeonNumber)
		{
			// Maps dungeons 1 to 6 to their leaderboard ids; any other number yields an empty id.
			string leaderboardID = "";
			switch (dungeonNumber)
			{
				case 1:
				leaderboardID = "LEADERBOARD_ID_DUNGEON_1";
				break;
				case 2:
				leaderboardID = "LEADERBOARD_ID_DUNGEON_2";
				break;
				case 3:
				leaderboardID = "LEADERBOARD_ID_DUNGEON_3";
				break;
				case 4:
				leaderboardID = "LEADERBOARD_ID_DUNGEON_4";
				break;
				case 5:
				leaderboardID = "LEADERBOARD_ID_DUNGEON_5";
				break;
				case 6:
				leaderboardID = "LEADERBOARD_ID_DUNGEON_6";
				break;
			}

			return leaderboardID;
		}
	#endregion

	
	/// <summary>
	/// Signs out of Play Games and clears the flag; no event is raised.
	/// </summary>
	public void SignOut () {
        PlayGamesPlatform.Instance.SignOut ();
        isPlayerSignedIn = false;
    }
}
