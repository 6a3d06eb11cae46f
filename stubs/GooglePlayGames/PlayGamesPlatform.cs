// Stand-in for the Google Play Games sign-in and games services (not the plug-in's code): a local
// player, named after the OS user, signs in; leaderboards and achievements print what they were
// given; turn-based matches are kept in memory, this device playing both sides.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
        internal static PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance; }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ITurnBasedMultiplayerClient TurnBased { get; } = new TurnBasedClient();

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("Google Play: signed out");
        }

        public string GetToken()
        {
            return user.authenticated ? Guid.NewGuid().ToString("N") : null;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Google Play: ReportScore " + score + " to " + board);
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Google Play: ShowLeaderboardUI");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Google Play: ShowLeaderboardUI " + leaderboardId);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Google Play: ShowAchievementsUI");
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public string userName
        {
            get { return authenticated ? Environment.UserName : string.Empty; }
        }

        /// <summary>
        /// Signs in in the next frame, as the answer comes back from the service.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Engine.Later(() =>
            {
                authenticated = true;
                callback(true);
            });
        }
    }
}
