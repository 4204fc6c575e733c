// Plain stand-in for the Google Play Games sign-in service. Sign-in succeeds for the player named by
// the environment variable PLAY_GAMES_USER and fails when it is unset; the best score of each board is kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public static PlayGamesPlatform Instance { get; private set; }
        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }
        public string userName { get; private set; } = "";

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance = new PlayGamesPlatform();
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            userName = Environment.GetEnvironmentVariable("PLAY_GAMES_USER") ?? "";
            authenticated = userName != "";
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("Google Play leaderboard " + board + ": " + (best.TryGetValue(board, out var s) ? userName + " " + s : "no scores"));
    }
}
