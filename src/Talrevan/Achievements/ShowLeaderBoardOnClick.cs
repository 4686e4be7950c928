/*
 * Button that hides itself when AchievementsManager reports no sign-in, and otherwise opens the
 * leaderboard named by LeaderBoardId.
 */
using UnityEngine;
using Talrevan;
using Talrevan.StateSystem.UI;
using UnityEngine.SceneManagement;
using Talrevan.StateSystem;

namespace Talrevan.Achievements
{
	public class ShowLeaderBoardOnClick : MonoBehaviour
	{
		public string LeaderBoardId;

		void Start()
		{
			// Sign-in is checked only at Start.
			if(!AchievementsManager.isSignedIn)
			{
				gameObject.SetActive(false);
			}
		}

		public void OnClick ()
		{
			AchievementsManager.ShowLeaderBoardUI(LeaderBoardId);	
		}
	}
}
