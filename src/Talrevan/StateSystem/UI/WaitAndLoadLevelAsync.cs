/*
 * Loads LevelToLoadName at Start behind a progress bar and label, then activates it once
 * minWaitDelay seconds have passed since Start. The bar advances a fixed step per frame and does
 * not read the load's own progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Talrevan.StateSystem.UI
{
	public class WaitAndLoadLevelAsync : MonoBehaviour
	{
		public string LevelToLoadName;
		public RectTransform Rect;
		public Text ProgressText;
		public float minWaitDelay = 2f;
		
		void Start()
		{
			this.StartCoroutine(StartLoading());
		}

		IEnumerator StartLoading ()
		{
			var time = Time.time;
			// The bar's starting width, enlarged by 10%, is the full width, and the bar is then
			// shrunk to zero. For example, 200 becomes 220, so at progress 0.9 the bar is 198
			// wide.
			var fullSize = Rect.sizeDelta.x * 1.1f;
			Rect.sizeDelta = new Vector2(0, Rect.sizeDelta.y);
			if (ProgressText != null)
			{
				ProgressText.text = progressToText(0);
			}

			// The empty bar is shown for one frame before the load begins.
			yield return null;

			var isLoading = true;
			var loading = LoadLevelHelper.LoadSceneAsync(LevelToLoadName);
			loading.allowSceneActivation = false;
			float progress = 0f;
			while (isLoading)
			{
				// Adds 0.01 each frame and stops at 0.9, about 90 frames.
				progress += 0.01f;

				yield return null;
				Rect.sizeDelta = new Vector2(fullSize * progress, Rect.sizeDelta.y);
				if (ProgressText != null)
				{
					ProgressText.text = progressToText(progress);
				}
				if (progress >= (0.9f))
				{
					isLoading = false;
				}
			}
			
			// Time already spent on the bar counts towards minWaitDelay; if the bar took longer,
			// the wait is zero or less.
			var waitTime = minWaitDelay - (Time.time - time);
			yield return new WaitForSeconds(waitTime);

			loading.allowSceneActivation = true;
		}

		string progressToText (float progress)
		{
			// Adds 9 points to the rounded progress, so 0 shows about 9% and 0.9 about 99%.
			return "Загрузка: " + (((System.Math.Round(progress,2) + 0.09) * 100)).ToString() + "%";
		}
	}
}
