// Stand-in for GooglePlayGames (Google Play Games plugin 0.9/0.10): the player is never signed in (unless a test sets signInSucceeds),
// achievement reports are kept in `reported`, every report answers false.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { Success = 0, SignInRequired = 4 }
    public enum Gravity { TOP }
    public class LeaderboardScoreData { }

    public class PlayerStats
    {
        public int DaysSinceLastPlayed { get; }
        public bool HasDaysSinceLastPlayed() => DaysSinceLastPlayed > 0;
    }

    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder RequestIdToken() => this;
            public Builder RequestServerAuthCode(bool forceRefresh) => this;
            public PlayGamesClientConfiguration Build() => default;
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        internal static bool signInSucceeds;
        public void Authenticate(Action<bool> callback) => callback?.Invoke(signInSucceeds);
        /// <summary>
        /// Always reports SignInRequired with empty stats here, even after a successful sign-in;
        /// the plugin returns the player's stats when signed in.
        /// </summary>
        public void GetStats(Action<CommonStatusCodes, PlayerStats> callback) => callback?.Invoke(CommonStatusCodes.SignInRequired, new PlayerStats());
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public ILocalUser localUser => user;
        public string GetUserId() => "0";
        public void SetGravityForPopups(Gravity gravity) { }
        // Every achievement call as "progress:<id>:<percent>" or "increment:<id>:<steps>".
        internal static readonly System.Collections.Generic.List<string> reported = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Nothing is sent to Play Games here and the callback always gets false; the plugin
        /// reports to the server and passes its result.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) { reported.Add("increment:" + achievementID + ":" + steps); callback?.Invoke(false); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { reported.Add("progress:" + achievementID + ":" + progress); callback?.Invoke(false); }
        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        /// <summary>
        /// Shows nothing here; the plugin opens the Play Games achievements screen.
        /// </summary>
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void ShowLeaderboardUI(string leaderboardId) { }
    }
}
