/*
 * Stand-in for the Google Play Games plugin (namespace GooglePlayGames) and the Play services types
 * the scripts name (Com.Google.Android.Gms): a plain local sign-in, no server.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            System.Console.WriteLine("leaderboard opened " + leaderboardId);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public class PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
