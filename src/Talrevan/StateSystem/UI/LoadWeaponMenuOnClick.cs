/*
 * Returns from a weapon scene to the menu scene that LoadWeaponSceneOnClick stored, at most once
 * per instance.
 */
using UnityEngine;
using System.Collections;
using Talrevan.UI;
using Talrevan.StateSystem;
using Daltalia.DependencyInjection;

namespace Talrevan.StateSystem.UI
{
	public class LoadWeaponMenuOnClick : MonoBehaviourInject
	{
		[Inject] private readonly UISettings settings;
		[Inject] private readonly GameSettings GameSettings;
		private bool uiLocked = false;

		public void OnClick()
		{
			// Only the local lock is checked here; the shared UI lock is not.
			if (!uiLocked)
			{
				uiLocked = true;
				this.StartCoroutine(StartLoading());
			}
		}

		IEnumerator StartLoading()
		{
			string levelToLoad = GameSettings.WeaponMenuSceneName;
			// Clears the shared lock before leaving, so the next scene starts with input open.
			settings.UiLocked = false;

			// With no stored name, Loading_scene is loaded instead.
			if (string.IsNullOrEmpty(levelToLoad))
			{
				levelToLoad = "Loading_scene";
			}

			var loading = LoadLevelHelper.LoadSceneAsync(levelToLoad);
			yield return null;
			loading.allowSceneActivation = true;
		}
	}
}
