/*
 * Fetches an asset bundle from BundleURL, through Unity's cache when possible, widening a progress
 * bar as it downloads, then loads the bundle's third scene by its file name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;


namespace Talrevan.Loading
{
    public class AsyncLoaderFromAssetBundle : BasicLoader
    {
        public string NextSceneName;
        public RectTransform Rect;

        public string BundleURL;

        protected override void Load()
        {
            StartCoroutine(StartLoading());
        }
        
        IEnumerator StartLoading()
        {
            // Full width is 1.1 times the starting width, and the bar starts again from zero.
            float fullSize = Rect.sizeDelta.x * 1.1f;
            Rect.sizeDelta = new Vector2(0, Rect.sizeDelta.y);
            yield return null;

            // LoadFromCacheOrDownload needs the cache to be ready, so this waits frame by frame.
            while (!Caching.ready)
                yield return null;

            using (WWW www = WWW.LoadFromCacheOrDownload(BundleURL, 0))
            {
                while (!www.isDone)
                {
                    Rect.sizeDelta = new Vector2(fullSize * www.progress, Rect.sizeDelta.y);
                    yield return null;
                }

                // Wait for download to complete
                yield return www;
                // An error is logged and the coroutine stops, leaving the current scene in place.
                if (www.error != null)
                {
                    Debug.LogError(www.error);
                    yield break;
                }

                Debug.LogWarning("Loaded");

                // Load and retrieve the AssetBundle
                AssetBundle bundle = www.assetBundle;

                // The load below uses index 2, so the bundle must list at least three scenes.
                string[] scenes = bundle.GetAllScenePaths();
                foreach (var sc in scenes)
                    Debug.LogWarning(sc);
                // Load the scene from the AssetBundle.
                LoadLevelHelper.LoadScene(Path.GetFileNameWithoutExtension(scenes[2]));
                
            }
        }
    }
}
