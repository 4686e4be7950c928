/*
 * Restarts the current scene: it unloads the menu through MenuHandler, moves the gameplay mode on
 * and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Talrevan.StateSystem;
using Talrevan.StateSystem.UI;
using Daltalia.DependencyInjection;

namespace Talrevan.UI
{
	public class RestartOnClick : MonoBehaviourInject
	{
		[Inject] private readonly GameSettings Settings;

		public void OnClick()
		{
			Restart();
		}

		void Restart ()
		{
			MenuHandler.Instance.UnLoadMenu();
			// Sequential checks apply at most one change. Demo modes go back to normal,
			// GameAssemble becomes GameDissasemble, and any other mode is kept.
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
			// No UI lock is checked before reloading.
			LoadLevelHelper.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
