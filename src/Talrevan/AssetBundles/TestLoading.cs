/*
 * Runs the same download-and-instantiate sequence as a coroutine started by StartLoading. Before
 * loading, it logs every asset name the bundle holds, which shows whether AssetName matches one of
 * them.
 */
using System.Collections;
using UnityEngine;

namespace Talrevan.AssetBundles
{
    public class TestLoading : MonoBehaviour
    {
        public string BundleURL;
        public string AssetName;
        public int version;
        private bool isLoading;

        public void StartLoading()
        {
            StartCoroutine(DownloadAndCache());
        }

        private IEnumerator DownloadAndCache()
        {
            // The loop yields one frame at a time until the cache system is ready.
            while (!Caching.ready)
            {
                yield return null;
            }

            // version decides whether the cached bundle is reused or downloaded again.
            using(WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version))
            {
                yield return www;

                if(www.error != null)
                {
                    Debug.LogError(www.error);
                    yield break;
                }
                else
                {
                    Debug.LogWarning("Loaded");
                }

                AssetBundle bundle = www.assetBundle;

                string[] str = bundle.GetAllAssetNames();

                foreach(string s in str)
                {
                    Debug.LogWarning(s);
                }

                AssetBundleRequest request = bundle.LoadAssetAsync(AssetName, typeof(GameObject));
                yield return request;

                GameObject wpPrefab = request.asset as GameObject;
                Instantiate(wpPrefab);
                // Passing false unloads the bundle but keeps the loaded prefab and its instance.
                bundle.Unload(false);
            }
        }
    }
}
