// A stand-in for the Google Play Games plug-in: no service is contacted; the player is signed out unless a test sets an
// account, and what the game reports (achievements unlocked, scores posted, the room asked for) is kept to be read back.
using System;
using System.Collections.Generic;
using System.Globalization;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform instance;

        static PlayGamesPlatform()
        {
            EngineHost.Resetting += () => { Account = null; if (instance != null) instance.Clear(); };
        }

        private PlayGamesPlatform()
        {
            RealTime = new RealTimeClient(this);
        }

        public static bool DebugLogEnabled { get; set; }

        // Host side (tests only): the account on the device that Authenticate signs in; null: none, sign-in fails.
        public static string Account { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
                instance = new PlayGamesPlatform();
        }

        // Makes this platform the one behind UnityEngine.Social.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public RealTimeClient RealTime { get; private set; }

        // What the game has told the service, for the tests to read.
        public readonly List<string> UnlockedAchievements = new List<string>();
        public readonly List<KeyValuePair<string, long>> PostedScores = new List<KeyValuePair<string, long>>();
        public int AchievementsUIShown { get; private set; }
        public string LeaderboardUIShown { get; private set; }

        private string SignedInAccount { get; set; }

        public ILocalUser localUser { get { return this; } }

        public bool authenticated { get { return SignedInAccount != null; } }

        public void Authenticate(Action<bool> callback)
        {
            SignedInAccount = Account;
            if (callback != null)
                callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated && progress >= 100.0 && !UnlockedAchievements.Contains(achievementID))
                UnlockedAchievements.Add(achievementID);
            if (callback != null)
                callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
                PostedScores.Add(new KeyValuePair<string, long>(board, score));
            if (callback != null)
                callback(authenticated);
        }

        public void ShowAchievementsUI()
        {
            if (authenticated)
                AchievementsUIShown++;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (authenticated)
                LeaderboardUIShown = leaderboardId;
        }

        // The player's score on a board is the last one posted there; no data while signed out or with no score.
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            PlayGamesScore score = null;
            if (authenticated)
                foreach (KeyValuePair<string, long> posted in PostedScores)
                    if (posted.Key == leaderboardId)
                        score = new PlayGamesScore(posted.Value);
            callback(new LeaderboardScoreData(score));
        }

        private void Clear()
        {
            SignedInAccount = null;
            UnlockedAchievements.Clear();
            PostedScores.Clear();
            AchievementsUIShown = 0;
            LeaderboardUIShown = null;
            RealTime.Room = null;
        }
    }

    public class PlayGamesScore : IScore
    {
        public PlayGamesScore(long value)
        {
            this.value = value;
        }

        public long value { get; private set; }
        public string formattedValue { get { return value.ToString(CultureInfo.InvariantCulture); } }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }
    public enum LeaderboardCollection { Public = 1, Social = 2 }
    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }

    public class LeaderboardScoreData
    {
        public LeaderboardScoreData(IScore playerScore)
        {
            PlayerScore = playerScore;
        }

        public IScore PlayerScore { get; private set; }
        public bool Valid { get { return PlayerScore != null; } }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    // The game names this namespace only.
    public enum SavedGameRequestStatus { Success = 1 }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    // Parameter types only, in the game.
    public class Participant { }

    public class Invitation { }

    // A quick-game room the game asked for; it waits for opponents, as no other player is ever found here.
    public class Room
    {
        public uint MinOpponents;
        public uint MaxOpponents;
        public uint Variant;
        public RealTimeMultiplayerListener Listener;
        public bool WaitingRoomShown;
    }

    public class RealTimeClient
    {
        private readonly PlayGamesPlatform platform;

        internal RealTimeClient(PlayGamesPlatform platform) { this.platform = platform; }

        public Room Room { get; internal set; }

        // Signed out the room fails at once; signed in it is set up and waits, reporting its first progress.
        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
        {
            if (!platform.authenticated)
            {
                listener.OnRoomConnected(false);
                return;
            }
            Room = new Room { MinOpponents = minOpponents, MaxOpponents = maxOpponents, Variant = variant, Listener = listener };
            listener.OnRoomSetupProgress(0f);
        }

        public void ShowWaitingRoomUI()
        {
            if (Room != null)
                Room.WaitingRoomShown = true;
        }
    }
}
