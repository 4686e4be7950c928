/*
 * Loads and unloads the Settings scene additively and locks the shared UI settings while it is
 * open. Unlike the in-game menu, time keeps running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Daltalia.DependencyInjection;

namespace Talrevan.UI
{
	public class SettingsHandler : MonoBehaviourInject
	{
		public static SettingsHandler Instance;

		private static string MenuLevelName = "Settings";
		
		private bool isLoaded;

		[Inject]
		private readonly UISettings settings;

		protected override void Awake()
		{
			base.Awake();

			Instance = this;
		}

		public void LoadSettings()
		{
			// The flag makes repeated loads or unloads do nothing, so UiLocked and the scene stay
			// in step.
			if (!isLoaded)
			{
				this.settings.UiLocked = true;
				isLoaded = true;
				LoadLevelHelper.LoadSceneAdditive(MenuLevelName);
			}
		}

		public void UnLoadSettings()
		{
			if (isLoaded)
			{
				this.settings.UiLocked = false;
				isLoaded = false;
				SceneManager.UnloadScene(MenuLevelName);
			}
		}

		public void SwitchSettings()
		{
			if (isLoaded)
				UnLoadSettings();
			else
				LoadSettings();
		}
	}
}
