/*
 * End-of-game panel. When shown, it displays and reports the game time, then lets the player
 * replay the scene or return to the weapon menu.
 */
using UnityEngine;
using Talrevan.StateSystem.UI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Talrevan.StateSystem;
using System.Collections.Generic;
using Daltalia.DependencyInjection;

namespace Talrevan.UI
{
	public class GameFinishedUI : ClickableInject
	{
		public Text TimerText;
		[Inject] private readonly GameSettings Settings;

		void OnEnable ()
		{
			TimerText.text = GameTimer.floatToNiceTimer();

			// The event key is the weapon id and its value is the raw timer.
			UASendEvent.SendEvent("WeaponGameFinishTime", new Dictionary<string, object>(){{UAWeaponID.Instance.id, GameTimer.timer}});
		}

		public void RepeatClick()
		{
			// Both click handlers call base.OnClick before acting.
			base.OnClick();
			Restart();
		}

		public void ExitToMenuClick()
		{
			base.OnClick();
			LoadMenu();
		}

		void LoadMenu ()
		{
			string levelName = Settings.WeaponMenuSceneName;
			if (string.IsNullOrEmpty(levelName))
			{
				// Same fallback as LoadWeaponMenuOnClick when no menu scene was stored.
				levelName = "Loading_scene";
			}
			LoadLevelHelper.LoadScene(levelName);
		}

		void Restart ()
		{
			// The checks run in order, so at most one applies. Demo modes return to their normal
			// mode, GameAssemble moves on to GameDissasemble, and other modes reload unchanged.
			if (Settings.gamePlayType == GamePlayType.DemoAssemble)
			{
				Settings.gamePlayType = GamePlayType.Assemble;
			}
			if (Settings.gamePlayType == GamePlayType.DemoDissasemble)
			{
				Settings.gamePlayType = GamePlayType.Dissasemble;
			}
			if (Settings.gamePlayType == GamePlayType.GameAssemble)
			{
				Settings.gamePlayType = GamePlayType.GameDissasemble;
			}
			LoadLevelHelper.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
