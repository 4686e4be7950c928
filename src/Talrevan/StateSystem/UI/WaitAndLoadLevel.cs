/*
 * Loads LevelToLoadName at Start but holds activation for at least minWaitDelay seconds.
 */
using UnityEngine;
using System.Collections;

namespace Talrevan.StateSystem.UI
{
	public class WaitAndLoadLevel : MonoBehaviour
	{
		public string LevelToLoadName;
		public float minWaitDelay = 2f;
		
		void Start()
		{
			this.StartCoroutine(StartLoading());
		}

		IEnumerator StartLoading ()
		{
			var loading = LoadLevelHelper.LoadSceneAsync(LevelToLoadName);
			// Held off so the current scene stays shown for the whole delay, 2 seconds by default.
			loading.allowSceneActivation = false;

			yield return new WaitForSeconds(minWaitDelay);

			loading.allowSceneActivation = true;
		}
	}
}
