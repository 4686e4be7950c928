/*
 * Opens and closes the in-game menu scene additively, pausing time and locking the UI while it is
 * open. Escape toggles it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Talrevan.UI
{
	using Daltalia.DependencyInjection;

	public class MenuHandler : ClickableInject
	{
		public static MenuHandler Instance;
		private static string MenuLevelName = "IngameMenu";        
		private bool isMenuLoaded;

		[Inject]
		private readonly UISettings uiSettings;

		protected override void Awake()
		{
			base.Awake();

			Instance = this;
		}

		/// <summary>
		/// Restores the time scale, so destroying this object while the menu is open does not leave
		/// the game paused.
		/// </summary>
		void OnDestroy()
		{
			TimeScaleManager.ReturnOldTimeScale();
		}


		public void LoadMenu()
		{
			// The flag stops repeated calls from pausing twice or loading the scene twice.
			if (!isMenuLoaded)
			{
				TimeScaleManager.Pause();

				isMenuLoaded = true;
				this.uiSettings.UiLocked = true;

				LoadLevelHelper.LoadSceneAdditive(MenuLevelName);
			}
		}

		public void UnLoadMenu()
		{
			if (isMenuLoaded)
			{
				isMenuLoaded = false;

				SceneManager.UnloadScene(MenuLevelName);
				this.uiSettings.UiLocked = false;

				TimeScaleManager.ReturnOldTimeScale();
			}
		}

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (!isMenuLoaded)
				{
					LoadMenu();
				}

				else
				{
					UnLoadMenu();
				}
			}
		}
	}
}
