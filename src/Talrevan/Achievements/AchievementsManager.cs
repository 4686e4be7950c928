/*
 * Holds the serializable achievement progress types and a static wrapper over Unity's Social API
 * and the Google Play Games platform. Every service call except isSignedIn and
 * IsPlayServicesAvailable is gated by IsEnabled. Init configures and activates Play Games once,
 * and SignIn runs Init on demand before authenticating. Per-weapon progress flags and a share
 * count live in AchievementSaveData, which AchievementsSettings carries as a UserSettings subtype.
 */
using System;
using System.Collections.Generic;
using Daltalia.UserSettings;
using UnityEngine;

namespace Talrevan.Achievements
{
    [Serializable]
    public class AchievementSaveData
    {
        public int ShareCount;
        /// <summary>
        /// One WeaponProgress entry per weapon, keyed by its WeaponName string.
        /// </summary>
        public List<WeaponProgress> WeaponProgressData = new List<WeaponProgress>();
    }

    [Serializable]
    public class WeaponProgress
    {
        public string WeaponName = string.Empty;
        public bool UsedInAllModes = false;
        public bool HasDissasembled = false;
        public bool HasAssembled = false;
        public bool GameModeNoHint = false;
        public bool GameModeNoHintNoMisses = false;
    }
       
    public static class AchievementsManager
    {
        static bool isInited = false;

        /// <summary>
        /// While this is false, every gated call below returns without contacting any service.
        /// </summary>
        static bool IsEnabled = true;

        public static void Init()
        {

            // Runs at most once; Activate makes PlayGamesPlatform the implementation behind
            // Unity's Social API, which is why later calls go through Social.
            if (IsEnabled && !isInited)
            {
                // Create client configuration
                GooglePlayGames.BasicApi.PlayGamesClientConfiguration config;
                config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();

                GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

                // Disable debugging output
                GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;

                // Initialize and activate the platform
                GooglePlayGames.PlayGamesPlatform.Activate();
                
                isInited = true;
            }

        }

        public static void OnInvitationReceived(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept)
        {

        }

        public static bool isSignedIn
        {
            get
            {
                // In the Unity editor the player always counts as signed in, so screens that check
                // this can be exercised without the service.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    return true;

                return Social.localUser.authenticated;
            }
        }


        /// <summary>
        ///  Authentication is required for all subsequent calls into the game services API.
        ///  A typical thing to do in a game is to authenticate at startup and then, 
        ///  when the player brings up the list of leaderboards, then call ShowLeaderboardUI.
        /// </summary>
        public static void SignIn()
        {
            if (IsEnabled)
            {
                if (!isInited)
                    Init();

                // The callback ignores the result; success shows up later through
                // Social.localUser.authenticated.
                Social.localUser.Authenticate((bool success) =>
                {

                });
            }
        }



        public static bool IsPlayServicesAvailable()
        {
            // Asks Android's GoogleApiAvailability, through JNI, about the current Unity activity;
            // a result of 0 is ConnectionResult.SUCCESS, meaning Play Services can be used.
            using (AndroidJavaClass googleApi = new AndroidJavaClass("com.google.android.gms.common.GoogleApiAvailability"))
            using (AndroidJavaObject instance = googleApi.CallStatic<AndroidJavaObject>("getInstance"))
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                int result = instance.Call<int>("isGooglePlayServicesAvailable", currentActivity);
                return result == 0;
            }
        }


        public static void UnlockTestAchievement()
        {
            UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
        }

        public static void UnlockAchievement(string AchievementName)
        {
            if (IsEnabled && Social.localUser.authenticated)
            {
                // Progress 100.0 marks the achievement as fully unlocked, and nothing is reported
                // unless the local user is authenticated.
                Social.ReportProgress(AchievementName, 100.0, (bool success) =>
                {
                    // handle success or failure

                });
            }
        }

        public static void ShowAchievementUI()
        {
            if (IsEnabled)
            {
                Social.ShowAchievementsUI();
            }
        }

        public static void ShowLeaderBoardUI(string leaderBoardId)             
        {
            if (IsEnabled)
            {
                // Goes to PlayGamesPlatform directly instead of Social so that a single board can
                // be shown by its id.
                GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
            }
        }

        public static void PostValueToLeaderBoard(long score, string boardId)
        {
            if (IsEnabled)
            {
                // Unlike UnlockAchievement, this does not check authentication first, and the
                // callback's result is ignored.
                Social.ReportScore(score, boardId, (bool success) =>
				{
					// handle success or failure
				});
            }
        }

	}

    public class AchievementsSettings : UserSettings
    {
        public AchievementSaveData saveData = new AchievementSaveData();
    }
}
