/*
 * Starts loading NextSceneName at start and keeps the new scene from activating for at least 1.5
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Talrevan.Loading
{
    public class SimpleAsyncLoader : BasicLoader
    {
        public string NextSceneName;
        private float minWaitDelay = 1.5f; // secs

        protected override void Load()
        {
            StartCoroutine(StartLoading());
        }
        
        IEnumerator StartLoading()
        {
            AsyncOperation loading = LoadLevelHelper.LoadSceneAsync(NextSceneName);
            loading.allowSceneActivation = false;
            // If loading is still running when the delay ends, activation waits for it to finish.
            yield return new WaitForSeconds(minWaitDelay);

            loading.allowSceneActivation = true;
        }
    }
}
