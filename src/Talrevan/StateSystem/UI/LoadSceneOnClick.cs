/*
 * Loads LevelToLoadName asynchronously on a click while the shared UI lock is off, at most once
 * per instance.
 */
using UnityEngine;
using System.Collections;
using Talrevan.UI;
using Daltalia.DependencyInjection;

namespace Talrevan.StateSystem.UI
{
	public class LoadSceneOnClick : MonoBehaviourInject
	{
		[Inject] private readonly UISettings settings;
		public string LevelToLoadName;
		private bool uiLocked = false;

		public void OnClick()
		{
			if (!uiLocked && !settings.UiLocked)
			{
				// Never reset, so later clicks are ignored.
				uiLocked = true;
				this.StartCoroutine(StartLoading());
			}
		}

		IEnumerator StartLoading()
		{
			var loading = LoadLevelHelper.LoadSceneAsync(LevelToLoadName);
			yield return null;
			// Scene activation is allowed one frame after the load starts.
			loading.allowSceneActivation = true;
		}
	}
}
