/*
 * Unlocks the achievement named in the inspector field when its object starts.
 */
using UnityEngine;


namespace Talrevan.Achievements
{
	public class UnlockAchievementOnStart : MonoBehaviour
	{	
		public string AchievementName = string.Empty;

		private void Start ()
		{
			AchievementsManager.UnlockAchievement (AchievementName);
		}
	}
}
