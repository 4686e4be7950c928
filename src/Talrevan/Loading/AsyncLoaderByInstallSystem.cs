/*
 * Makes sure an installed content package exists under the persistent data path, then loads its
 * main asset bundle and opens the menu scene. Load first checks the folder against desc.xml,
 * comparing each listed file's MD5; if that passes it opens directly, otherwise it deletes the
 * folder and runs the installer, widening a progress bar until the installer's Complete event sets
 * isLoaded. Both paths finish with InitLoadedAssets and then OpenMenuScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Talrevan.StateSystem;
using System.IO;
using Daltalia.DependencyInjection;

namespace Talrevan.Loading
{
    public class AsyncLoaderByInstallSystem : BasicLoader
    {
        public string NextSceneName;
        public string SaveFolder;
        public RectTransform Rect;

        public string BundleURL;

        #region Injections

        [Inject]
        private readonly ScenesManager scenes;

        #endregion

        private string loadUrl = string.Empty;

        FileInstaller loader;
        bool isLoaded = false;

        bool isUnpacking = false;

        string tempPath;
        string savingPath;

        protected override void Awake()
        {
            base.Awake();

            tempPath = Application.persistentDataPath;
            // Built once in Awake from SaveFolder, so the folder name must be set before this
            // object wakes.
            savingPath = tempPath + "/" + SaveFolder;

            loader = new FileInstaller();
        }

        protected override void Load()
        {
            if(!isLoaded && !isUnpacking)
            {
                CheckIfLoadOrExists();
            }
        }

        private void CheckIfLoadOrExists()
        {
            if (!CheckExistence())
            {
                // Clears partial or stale content before the installer writes into the folder.
                if (Directory.Exists(savingPath))
                    Directory.Delete(savingPath, true);
                StartCoroutine(StartLoading());
            }
            else
                StartCoroutine(StartOpening());

        }

        IEnumerator StartOpening()
        {
            yield return StartCoroutine(InitLoadedAssets());
            yield return StartCoroutine(OpenMenuScene());
        }

        IEnumerator StartLoading()
        {
            // Full width is 1.1 times the bar's starting width: a 200-wide bar drops to 0 and
            // would reach 220 at progress 1.
            float fullSize = Rect.sizeDelta.x * 1.1f;
            Rect.sizeDelta = new Vector2(0, Rect.sizeDelta.y);
            yield return null;

            loader.Complete += OnLoad;
            float progress;
            loader.In(BundleURL, savingPath+"/.bin", savingPath, SaveFolder, "pph", string.Empty, out progress);

            // Polled each frame until OnLoad sets isLoaded from the installer's Complete event.
            while (!isLoaded)
            {
                loader.UpdateProgress(out progress);
                Rect.sizeDelta = new Vector2(fullSize * progress, Rect.sizeDelta.y);
                yield return null;
            }

            Debug.LogWarning("Load Success");

            isUnpacking = false;

            yield return StartCoroutine(InitLoadedAssets());
            yield return StartCoroutine(OpenMenuScene());
        }
        bool CheckExistence()
        {
            // A single missing or altered file fails the whole check and forces a full reinstall.
            if (Directory.Exists(savingPath) && File.Exists(savingPath + "/desc.xml"))
            {
                DistributiveDesc desc = DistributiveDesc.Load(savingPath + "/desc.xml");
                foreach(DistributiveDesc.FileDesc d in desc.Data)
                {
                    if(File.Exists(savingPath+"/"+d.name))
                    {
                        string curr  = MD5Hash.GetMD5Hash(savingPath + "/" + d.name);
                        if (curr != d.md5)
                            return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        IEnumerator InitLoadedAssets()
        {
            yield return null;
            // Loaded synchronously; the scenes manager gets the bundle before the menu scene is
            // requested.
            AssetBundle mainBundle = AssetBundle.LoadFromFile(savingPath + "/" + "main" + ".ab");
            // init scene loader
            scenes.InitScenes(mainBundle);
        }
        IEnumerator OpenMenuScene()
        {
            yield return null;
            scenes.LoadMenuScene();
        }
        void OnLoad(object sender, System.EventArgs e)
        {
            // Unsubscribes first so the handler runs once per subscription.
            loader.Complete -= OnLoad;
            isLoaded = true;
        }
    }
}
