// Stand-in for the Google Play Games sign-in service (not its code): a local user who signs in when asked,
// achievement progress kept per id, and UI calls that log what they would show.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        readonly LocalUser user = new LocalUser();

        // The progress reported for each achievement id.
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance { get; private set; }

        public ILocalUser localUser { get { return user; } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public void SignOut() { user.authenticated = false; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) this.progress[achievementID] = progress;
            callback(user.authenticated);
        }

        public void ShowAchievementsUI() { Debug.Log("[PlayGames] showing the achievements"); }

        public void ShowLeaderboardUI() { Debug.Log("[PlayGames] showing the leaderboards"); }
    }
}
