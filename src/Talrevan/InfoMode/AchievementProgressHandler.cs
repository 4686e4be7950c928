/*
 * Bridges gameplay events for one weapon to the achievement and leaderboard services, using the
 * WeaponName and LeaderBoardId set on the component. Whichever instance woke last becomes
 * Instance. Four flags record that the player fired, reloaded, slowed and used X-ray, and each
 * setter acts only the first time it is called. Once all four are set, CompleteAllModes is
 * reported for the weapon.
 */
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Talrevan.InfoMode
{
    public class AchievementProgressHandler : MonoBehaviourInject
    {
        public string WeaponName;
        public string LeaderBoardId;

        [Inject] readonly Achievements.AchievementsSettingsManager achievementsSettingsManager;
        [Inject] readonly Achievements.LeaderBoardsManager leaderBoardsManager;
        
        public static AchievementProgressHandler Instance;

        /// <summary>
        /// Kept only in memory, so every new instance starts with all four flags false.
        /// </summary>
        bool hasFired;
        bool hasReloaded;
        bool hasXRayed;
        bool hasSlowed;

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
        }

        public void CompleteDissaseble()
        {
            achievementsSettingsManager.CompleteDissaseble( WeaponName );
        }

        public void CompeteAssemble()
        {
            achievementsSettingsManager.CompleteAssaseble(WeaponName);
        }

        public void CompeteNoHint()
        {
            achievementsSettingsManager.CompleteNoHint(WeaponName);
        }

        
        public void CompeteNoHintNoMissClicks()
        {
            achievementsSettingsManager.CompleteNoHintNoMissClicks(WeaponName);
        }
   

        public void PostResult(long value)
        {
            // The value is scaled by 1000 before submitting, e.g. 42 is posted as 42000.
            var realValue = value * 1000;

            leaderBoardsManager.SubmitValue( realValue, LeaderBoardId);
        }

        public void HasFired()
        {
            if(!hasFired )
            {
                hasFired = true;
                CheckForAchievement();
            }
        }

        public void HasReloaded()
        {
            if (!hasReloaded)
            {
                hasReloaded = true;
                CheckForAchievement();
            }
        }

        public void HasSlowed()
        {
            if (!hasSlowed)
            {
                hasSlowed = true;
                CheckForAchievement();
            }
        }

        public void HasXRays()
        {
            if(!hasXRayed )
            {
                hasXRayed = true;
                CheckForAchievement();
            }
        }

        /// <summary>
        /// Runs only right after a flag first turns true, so CompleteAllModes is reported once per
        /// instance, on whichever of the four events comes last.
        /// </summary>
        private void CheckForAchievement()
        {
            if (hasSlowed && hasReloaded && hasFired && hasXRayed)
            {
                achievementsSettingsManager.CompleteAllModes(WeaponName);
            }
        }
    }
}
