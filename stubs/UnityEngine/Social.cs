/*
 * Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): a local
 * player who signs in at once; reports print their id and value and succeed.
 */
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Passes each static social call to the platform that Active holds, a Local one by default. In
    /// Local, sign-in always succeeds, reports only print their id and value before calling back
    /// with true, and SignOut clears the sign-in.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active = new Local();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();
    }

    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("signed in");
            callback(true);
        }
    }

    public class Local : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("achievement " + achievementID + " " + progress);
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("score " + board + " " + score);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("achievements opened");
        }

        public void SignOut()
        {
            user.authenticated = false;
            Console.WriteLine("signed out");
        }
    }
}
