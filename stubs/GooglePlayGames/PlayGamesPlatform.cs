/*
 * Stand-in for the Google Play Games plugin: the platform (sign-in, leaderboard, achievements) and
 * its client configuration. Nothing reaches Google: the signed-in player comes from the settings
 * file (google.id, google.userName), sign-in fails offline or without google.id, and every answer
 * arrives on a later frame.
 */
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>
        /// The configuration is ignored, unlike the plugin, which applies it to the client it
        /// builds; only a fresh platform with a signed-out user is made.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Only a log line is written; the plugin opens the native leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            Engine.Log("Play Games: leaderboard " + leaderboardId + " shown");
        }

        public void ShowAchievementsUI()
        {
            Engine.Log("Play Games: achievements shown");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = CanSend();
            Engine.Log("Play Games: score " + score + (ok ? " reported to " : " not reported to ") + board);
            Engine.Post(() => callback?.Invoke(ok));
        }

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            bool ok = CanSend();
            Engine.Log("Play Games: achievement " + achievementId + (ok ? " incremented by " : " not incremented by ") + steps);
            Engine.Post(() => callback?.Invoke(ok));
        }

        public void SignOut()
        {
            user.SignOut();
            Engine.Log("Play Games: signed out");
        }

        bool CanSend()
        {
            return user.authenticated && Application.internetReachability != NetworkReachability.NotReachable;
        }

        internal static void ResetStub()
        {
            instance = null;
            DebugLogEnabled = false;
        }
    }

    /// <summary>The Play Games player of this device, filled in from the settings on sign-in.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        public string id { get; private set; }

        public string userName { get; private set; }

        public Texture2D image { get; private set; }

        public bool authenticated { get; private set; }

        /// <summary>
        /// Success needs only network reachability and a google.id setting, with no Google account
        /// involved; the avatar is a new 96-by-96 texture.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            string googleId = Engine.Setting("google.id");
            bool ok = Application.internetReachability != NetworkReachability.NotReachable && googleId != null;
            Engine.Post(() =>
            {
                if (ok)
                {
                    id = googleId;
                    userName = Engine.Setting("google.userName") ?? googleId;
                    image = new Texture2D(96, 96);
                    authenticated = true;
                }
                callback?.Invoke(ok);
            });
        }

        internal void SignOut()
        {
            id = null;
            userName = null;
            image = null;
            authenticated = false;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
