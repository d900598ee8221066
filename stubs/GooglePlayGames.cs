// Stand-in for the Google Play Games plug-in (sign-in, leaderboards and saved games). The service
// is not rebuilt: a local player signs in, and what the game gives the service is kept in files
// under Application.persistentDataPath so it can be read back. Answers arrive on the next frame,
// as a network service's would. Settings (environment variables):
//   GAME_PLAYER_NAME     the signed-in player's name (default: Player)
//   GAME_SIGN_IN_FAILS   1 makes sign-in fail (so does GAME_OFFLINE=1)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// Records nothing in this stub, and the saved-game client is always there; the plug-in
            /// offers saved games only when this was called before Build.
            /// </summary>
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum ResponseStatus { Success, NotAuthorized, InternalError }
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public, Social }
    public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

    public class LeaderboardScoreData
    {
        public ResponseStatus Status { get; internal set; }
        public IScore[] Scores { get; internal set; }
        public IScore PlayerScore { get; internal set; }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success, AuthenticationError, BadInputError }
    public enum SelectUIStatus { SavedGameSelected, UserClosedUI, AuthenticationError }
    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
    }

    public class SavedGameMetadataUpdate
    {
        public string description;
        public TimeSpan playedTime;

        public class Builder
        {
            public string mNewDescription;
            public TimeSpan mNewPlayedTime;
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { description = mNewDescription, playedTime = mNewPlayedTime }; }
        }
    }

    public interface ISavedGameClient
    {
        void ShowSelectSavedGameUI(string title, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        /// <summary>
        /// Setting this has no effect in this stub, whereas in the plug-in it turns on the
        /// plug-in's debug logging.
        /// </summary>
        public static bool DebugLogEnabled;
        readonly LocalPlayer player = new LocalPlayer();
        readonly SavedGames savedGames;

        PlayGamesPlatform() { savedGames = new SavedGames(player); }

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        /// <summary>
        /// The configuration is ignored here, while the plug-in builds its client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        internal static void ClearForNewRun()
        {
            instance = null;
            Social.Active = null;
        }

        public ILocalUser localUser { get { return player; } }

        public ISavedGameClient SavedGame { get { return savedGames; } }

        public void SignOut() { player.authenticated = false; }

        static string LeaderboardFile(string board)
        {
            string folder = Path.Combine(Application.persistentDataPath, "leaderboards");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, board + ".txt");
        }

        /// <summary>Each score is kept with its time, the player's id and name.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool accepted = player.authenticated;
            if (accepted)
            {
                File.AppendAllText(LeaderboardFile(board), DateTime.UtcNow.Ticks + "\t" + player.id + "\t" + player.userName + "\t" + score + "\n");
            }
            Engine.Schedule(0, null, () => callback(accepted));
        }

        /// <summary>Each player's best score of the period, sorted with ranks; the top or a window around the player.</summary>
        public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            LeaderboardScoreData data = new LeaderboardScoreData { Status = ResponseStatus.NotAuthorized, Scores = new IScore[0] };
            if (player.authenticated)
            {
                DateTime since = timeSpan == LeaderboardTimeSpan.Daily ? DateTime.UtcNow.AddDays(-1)
                    : timeSpan == LeaderboardTimeSpan.Weekly ? DateTime.UtcNow.AddDays(-7) : DateTime.MinValue;
                List<Score> best = ReadEntries(board)
                    .Where(e => e.time >= since)
                    .GroupBy(e => e.userID)
                    .Select(g => g.OrderByDescending(e => e.value).ThenBy(e => e.time).First())
                    .OrderByDescending(e => e.value).ThenBy(e => e.time).ToList();
                for (int i = 0; i < best.Count; i++) best[i].rank = i + 1;
                int playerIndex = best.FindIndex(e => e.userID == player.id);
                int first = 0;
                if (start == LeaderboardStart.PlayerCentered && playerIndex >= 0)
                {
                    first = Math.Max(0, Math.Min(playerIndex - rowCount / 2, best.Count - rowCount));
                }
                data.Status = ResponseStatus.Success;
                data.Scores = best.Skip(first).Take(rowCount).ToArray();
                data.PlayerScore = playerIndex >= 0 ? best[playerIndex] : new Score { userID = player.id };
            }
            Engine.Schedule(0, null, () => callback(data));
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            Dictionary<string, string> names = new Dictionary<string, string> { [player.id] = player.userName };
            string folder = Path.Combine(Application.persistentDataPath, "leaderboards");
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.txt"))
                {
                    foreach (Score e in ReadEntries(Path.GetFileNameWithoutExtension(file))) names[e.userID] = e.userName;
                }
            }
            IUserProfile[] profiles = userIDs.Where(names.ContainsKey).Select(id => (IUserProfile)new Profile(id, names[id])).ToArray();
            Engine.Schedule(0, null, () => callback(profiles));
        }

        static List<Score> ReadEntries(string board)
        {
            List<Score> entries = new List<Score>();
            string file = LeaderboardFile(board);
            if (!File.Exists(file)) return entries;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 4 && long.TryParse(parts[0], out long ticks) && long.TryParse(parts[3], out long value))
                {
                    entries.Add(new Score { time = new DateTime(ticks, DateTimeKind.Utc), userID = parts[1], userName = parts[2], value = value });
                }
            }
            return entries;
        }

        class Score : IScore
        {
            public DateTime time;
            public string userName;
            public string userID { get; set; }
            public long value { get; set; }
            public int rank { get; set; }
        }

        class Profile : IUserProfile
        {
            public Profile(string id, string userName) { this.id = id; this.userName = userName; }
            public string id { get; }
            public string userName { get; }
        }

        class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return Environment.GetEnvironmentVariable("GAME_PLAYER_NAME") ?? "Player"; } }
            public string id { get { return "local:" + userName; } }

            public void Authenticate(Action<bool> callback)
            {
                bool fails = Environment.GetEnvironmentVariable("GAME_SIGN_IN_FAILS") == "1"
                    || Application.internetReachability == NetworkReachability.NotReachable;
                authenticated = !fails;
                Engine.Schedule(0, null, () => callback(!fails));
            }
        }

        /// <summary>The committed bytes and played time of each save, per player, in files; the newest is the one selected.</summary>
        class SavedGames : ISavedGameClient
        {
            readonly LocalPlayer player;
            public SavedGames(LocalPlayer player) { this.player = player; }

            string Folder()
            {
                string folder = Path.Combine(Application.persistentDataPath, "cloud", player.userName);
                Directory.CreateDirectory(folder);
                return folder;
            }

            Metadata Describe(string filename)
            {
                string descriptionFile = Path.Combine(Folder(), filename + ".description");
                return new Metadata(filename, File.Exists(descriptionFile) ? File.ReadAllText(descriptionFile) : "");
            }

            /// <summary>
            /// No dialog is shown here: title, maxDisplayedSavedGames and both show flags are
            /// ignored, and with no save on file the callback gets UserClosedUI, as if the player
            /// had closed the plug-in's picker.
            /// </summary>
            public void ShowSelectSavedGameUI(string title, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
            {
                SelectUIStatus status = SelectUIStatus.AuthenticationError;
                ISavedGameMetadata selected = null;
                if (player.authenticated)
                {
                    string newest = Directory.GetFiles(Folder(), "*.save").OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
                    status = newest == null ? SelectUIStatus.UserClosedUI : SelectUIStatus.SavedGameSelected;
                    if (newest != null) selected = Describe(Path.GetFileNameWithoutExtension(newest));
                }
                Engine.Schedule(0, null, () => callback(status, selected));
            }

            /// <summary>
            /// Source and resolutionStrategy are ignored in this stub, since only one local copy of
            /// each save exists and no conflict can arise, unlike the plug-in, which resolves
            /// diverging cloud copies.
            /// </summary>
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                bool signedIn = player.authenticated;
                ISavedGameMetadata opened = signedIn ? Describe(filename) : null;
                Engine.Schedule(0, null, () => callback(signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, opened));
            }

            /// <summary>
            /// The played time is written to its own file, but Describe never reads it back, so the
            /// metadata passed to the callback holds only the filename and description, while the
            /// plug-in's metadata also carries the total played time.
            /// </summary>
            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                SavedGameRequestStatus status = SavedGameRequestStatus.AuthenticationError;
                ISavedGameMetadata written = null;
                if (player.authenticated)
                {
                    File.WriteAllBytes(Path.Combine(Folder(), metadata.Filename + ".save"), updatedBinaryData);
                    File.WriteAllText(Path.Combine(Folder(), metadata.Filename + ".description"), updateForMetadata.description ?? "");
                    File.WriteAllText(Path.Combine(Folder(), metadata.Filename + ".playedTime"), updateForMetadata.playedTime.ToString());
                    status = SavedGameRequestStatus.Success;
                    written = Describe(metadata.Filename);
                }
                Engine.Schedule(0, null, () => callback(status, written));
            }

            /// <summary>A save never written reads back empty, as a newly opened one does.</summary>
            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                SavedGameRequestStatus status = player.authenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
                string file = Path.Combine(Folder(), metadata.Filename + ".save");
                byte[] data = status == SavedGameRequestStatus.Success && File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                Engine.Schedule(0, null, () => completedCallback(status, data));
            }
        }

        class Metadata : ISavedGameMetadata
        {
            public Metadata(string filename, string description) { Filename = filename; Description = description; }
            public string Filename { get; }
            public string Description { get; }
        }
    }
}
