// Part of the stand-in for the Unity engine: Social hands calls to the active platform; the default one is signed out
// (authentication and reports fail) until a platform such as the Play Games stand-in is made active.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string formattedValue { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class SignedOut : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }
            /// <summary>
            /// Sign-in is refused at once with false, and authenticated stays false. Unity's
            /// default local platform accepts Authenticate instead, passing true and marking the
            /// user as authenticated.
            /// </summary>
            public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
            public void ShowAchievementsUI() { }
        }

        static ISocialPlatform active;

        public static ISocialPlatform Active { get { return active ?? (active = new SignedOut()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}
