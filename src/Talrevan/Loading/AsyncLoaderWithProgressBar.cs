/*
 * Loads NextSceneName asynchronously with activation held back, showing progress on a slider and
 * optional text, and allows activation once progress reaches 0.9.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Talrevan.Loading
{
    public class AsyncLoaderWithProgressBar : BasicLoader
    {
        public string NextSceneName;
        public Slider ProgressSlider;
        public Text ProgressText;

        private float minWaitDelay = 1.5f; // secs

        protected override void Load()
        {
            StartCoroutine(StartLoading());
        }

        IEnumerator StartLoading()
        {
            ProgressSlider.value = 0;
            if (ProgressText != null)
            {
                ProgressText.text = progressToText(0);
            }

            yield return null;

            bool isProgress = true;
            AsyncOperation loading = LoadLevelHelper.LoadSceneAsync(NextSceneName);
            // While activation is held, Unity reports progress only up to 0.9, so 0.9 is treated
            // as loaded.
            loading.allowSceneActivation = false;
            float progress = 0;
            while (isProgress)
            {
                progress = loading.progress;

                // Progress is read before the frame wait and shown after it, so the display trails
                // by one frame.
                yield return null;

                ProgressSlider.value = progress;
                if (ProgressText != null)
                {
                    ProgressText.text = progressToText(progress);
                }
                if (progress >= 0.9f)
                    isProgress = false;
            }
            loading.allowSceneActivation = true;
        }

        private string progressToText(float progress)
        {
            // Shows the raw fraction times 100 after the label, e.g. progress 0.9 is shown as 90.
            return "Загрузка: " + (progress * 100f).ToString() + "%";
        }
    }
}
