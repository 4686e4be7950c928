/*
 * Returns to the main menu through ScenesManager.LoadMainMenuAndUnloadAsset. It is triggered by
 * Escape or by a click while neither lock is set.
 */
using UnityEngine;
using System.Collections;
using Talrevan.StateSystem.UI;
using Talrevan.UI;
using UnityEngine.SceneManagement;
using Daltalia.DependencyInjection;

namespace Talrevan.StateSystem.UI
{
	public class LoadMainMenuAndReleaseMemory : ClickableInject
	{
		[Inject] private readonly UISettings settings;
		[Inject] private readonly ScenesManager scenes;
		/// <summary>
		/// Set on the first trigger and never cleared, so only one load starts.
		/// </summary>
		private bool uiLocked = false;
		string MenuName =  "Menu_scene";

		void Update()
		{
			// The Escape path skips base.OnClick.
			if(Input.GetKeyDown(KeyCode.Escape) && !uiLocked && !settings.UiLocked)
			{
				uiLocked = true;
				this.StartCoroutine(StartLoading());
			}
		}

		public override void OnClick()
		{
			if(!uiLocked && !settings.UiLocked)
			{
				base.OnClick();
				uiLocked = true;
				this.StartCoroutine(StartLoading());
			}
		}

		IEnumerator StartLoading()
		{
			// The load starts one frame after the trigger.
			yield return null;
			scenes.LoadMainMenuAndUnloadAsset();
		}
	}
}
