/*
 * Tracks per-weapon progress and a share counter in the stored AchievementsSettings and unlocks
 * achievements when conditions are met. Each Complete method marks one flag on a weapon's entry,
 * found or created by GetOrCreateWeaponData, saves the settings, and then scans all recorded
 * weapons; the matching achievement is unlocked only when more than one weapon is recorded and
 * every one has that flag. MadeSharing counts shares and unlocks its achievement on reaching five.
 * Unlocking goes through AchievementsManager with the constant ids below.
 */
using UnityEngine;
using uScript.Attributes;
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;

namespace Talrevan.Achievements
{
    public class AchievementsSettingsManager
    {
        [Inject]
        private readonly UserSettingsManager userSettingsManager;

        /// <summary>
        /// Ids passed to AchievementsManager.UnlockAchievement by the private Unlock methods at the
        /// end of the class.
        /// </summary>
        private const string MuseumFriendAchievementId = "ACHIEVEMENT_ID_MUSEUM_FRIEND";
        private const string DissasembledAllAchievementId = "ACHIEVEMENT_ID_DISASSEMBLED_ALL";
        private const string AssasembledAllAchievementId = "ACHIEVEMENT_ID_ASSEMBLED_ALL";
        private const string UsedAllModesAchievementId = "ACHIEVEMENT_ID_USED_ALL_MODES";
        private const string NoHintsAchievementId = "ACHIEVEMENT_ID_NO_HINTS";
        private const string NoHintsNoMissClicksAchievementId = "ACHIEVEMENT_ID_NO_HINTS_NO_MISS_CLICKS";

        [AfterInject]
        private void AfterInject()
        {
        }

        public void MadeSharing ()
        {
            AchievementsSettings settings = userSettingsManager.GetSettings<AchievementsSettings>();
            int sharingCount = settings.saveData.ShareCount;

            // Counts only up to 5: from 0 to 4 the count is bumped and saved, e.g. a stored 4
            // becomes 5.
            if(sharingCount <= 4)
            {
                sharingCount = sharingCount + 1;
                settings.saveData.ShareCount = sharingCount;

                settings.Save();
            }
            
            // Checked outside the increment, so once the stored count is 5 every later call also
            // reaches the unlock call.
            if(sharingCount == 5)
            {     
                UnlockShareAchivement();    
            }
        }

        public void CompleteNoHint (string name)
        {
            // The flag is set on the entry returned here, then the settings fetched below are
            // saved.
            WeaponProgress data = GetOrCreateWeaponData(name);
            data.GameModeNoHint = true;

            AchievementsSettings settings = userSettingsManager.GetSettings<AchievementsSettings>();
            settings.Save();

            // With zero or one recorded weapon the scan is skipped and nothing unlocks, even if
            // that weapon is flagged.
            if(settings.saveData.WeaponProgressData.Count > 1)
            {
                foreach(WeaponProgress pair in settings.saveData.WeaponProgressData)
                {
                    if(!pair.GameModeNoHint)
                    {
                        // Any weapon still lacking the flag ends the check without unlocking.
                        return;
                    }
                }

                UnlockNoHintAchivement();
            } 
        }

        /// <summary>
        /// Same steps as CompleteNoHint, for the no-hint, no-miss flag and its achievement.
        /// </summary>
        public void CompleteNoHintNoMissClicks (string name)
        {
            WeaponProgress data = GetOrCreateWeaponData (name);
            data.GameModeNoHintNoMisses = true;
        
            AchievementsSettings settings = userSettingsManager.GetSettings<AchievementsSettings>();
            settings.Save();

            if(settings.saveData.WeaponProgressData.Count > 1)
            {
                foreach(WeaponProgress pair in settings.saveData.WeaponProgressData)
                {
                    if(!pair.GameModeNoHintNoMisses)
                    {
                        return;
                    }
                }

                UnlockNoHintNoMissed();
            }            

        }

        /// <summary>
        /// Same steps as CompleteNoHint, for the disassembled flag and its achievement.
        /// </summary>
        public void CompleteDissaseble (string name)
        {  
            WeaponProgress data = GetOrCreateWeaponData(name);
            data.HasDissasembled = true;

            AchievementsSettings settings = userSettingsManager.GetSettings<AchievementsSettings>();
            settings.Save();

            if(settings.saveData.WeaponProgressData.Count > 1)
            {
                foreach(WeaponProgress pair in settings.saveData.WeaponProgressData)
                {
                    if(!pair.HasDissasembled)
                    {
                        return;
                    }
                }
                UnlockDissasembledAllAchievement();
            }
        }
        
        /// <summary>
        /// Same steps as CompleteNoHint, for the assembled flag and its achievement.
        /// </summary>
        public void CompleteAssaseble (string name)
        {
            WeaponProgress data = GetOrCreateWeaponData(name);
            data.HasAssembled = true;

            AchievementsSettings settings = userSettingsManager.GetSettings<AchievementsSettings>();
            settings.Save();

            if(settings.saveData.WeaponProgressData.Count > 1)
            {
                foreach(WeaponProgress pair in settings.saveData.WeaponProgressData)
                {
                    if(!pair.HasAssembled)
                    {
                        return;
                    }
                }
                UnlockAssembledAllAchievement();
            }
        }

        /// <summary>
        /// Same steps as CompleteNoHint, for the used-in-all-modes flag and its achievement.
        /// </summary>
        public void CompleteAllModes (string name)
        {
            WeaponProgress data = GetOrCreateWeaponData(name);
            data.UsedInAllModes = true;

            AchievementsSettings settings = userSettingsManager.GetSettings<AchievementsSettings>();
            settings.Save();

            if(settings.saveData.WeaponProgressData.Count > 1)
            {
                foreach(WeaponProgress pair in settings.saveData.WeaponProgressData)
                {
                    if(!pair.UsedInAllModes)
                    {
                        return;
                    }
                }
                UnlockUsedInAllModesAchievement();
            }
        }
        
        public WeaponProgress GetOrCreateWeaponData (string name)
        {
            AchievementsSettings settings = userSettingsManager.GetSettings<AchievementsSettings>();

            // Matches on WeaponName with ordinary string equality, so the lookup is
            // case-sensitive.
            WeaponProgress data = settings.saveData.WeaponProgressData.Find(x => x.WeaponName == name);   

            // A new entry starts with the WeaponProgress defaults and is added to the list but not
            // saved here; it is stored when a caller saves the settings.
            if (data == null)
            {
                Debug.Log("weapon not found. Creating one");
                data = new WeaponProgress();
                data.WeaponName = name;
                settings.saveData.WeaponProgressData.Add(data);
            }

            return data;
        }

        private void UnlockShareAchivement()
        {
            AchievementsManager.UnlockAchievement(MuseumFriendAchievementId);
        }        

        private void UnlockNoHintAchivement()
        {
            AchievementsManager.UnlockAchievement(NoHintsAchievementId);
        }

        private void UnlockDissasembledAllAchievement()
        {   
            AchievementsManager.UnlockAchievement(DissasembledAllAchievementId);
        }
        
        private void UnlockNoHintNoMissed()
        {   
            AchievementsManager.UnlockAchievement(NoHintsNoMissClicksAchievementId);
        }
        
        private void UnlockUsedInAllModesAchievement()
        {
            AchievementsManager.UnlockAchievement(UsedAllModesAchievementId);
        }

        private void UnlockAssembledAllAchievement()
        {
            AchievementsManager.UnlockAchievement(AssasembledAllAchievementId);
        }
    }
}
