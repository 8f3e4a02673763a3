// Stand-in for the Google Play Games plug-in (sign-in and leaderboard service): the user signs in when asked, and each board keeps its best score.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        /// <summary>
        /// The plug-in's sign-in may fail or be cancelled and calls back later. Here it succeeds at
        /// once.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("Play Games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best.TryGetValue(board, out long top);
            best[board] = Math.Max(top, score);
            Console.WriteLine("Play Games: score " + score + " reported to " + board);
            callback(true);
        }

        /// <summary>
        /// This prints the stored best instead of opening the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            best.TryGetValue(board, out long top);
            Console.WriteLine("Play Games: leaderboard " + board + ", best " + top);
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer { }
