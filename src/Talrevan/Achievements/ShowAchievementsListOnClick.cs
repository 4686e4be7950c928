/*
 * Button that hides itself when AchievementsManager reports no sign-in, and otherwise opens the
 * achievements UI on click.
 */
using UnityEngine;
using Talrevan;
using Talrevan.StateSystem.UI;
using UnityEngine.SceneManagement;
using Talrevan.StateSystem;

namespace Talrevan.Achievements
{
	public class ShowAchievementsListOnClick : MonoBehaviour
	{
		void Start()
		{
			// Checked once at Start; signing in later does not show the button again.
			if(!AchievementsManager.isSignedIn)
			{
				gameObject.SetActive(false);
			}
		}

		public void OnClick ()
		{
			Debug.Log("showing achievements");
			AchievementsManager.ShowAchievementUI();
		}
	}
}
