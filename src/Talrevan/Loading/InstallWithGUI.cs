/*
 * Drives one content package's menu entry. On start it looks for the package folder. If the folder
 * exists, it asks the shared relevance manager whether the local copy matches the server; if not,
 * it offers a download. The Run, Update and Delete buttons are then enabled to match. Update gets
 * an eTag from GetRemoteMd5, passes it to FileInstaller and polls progress each frame until OnLoad
 * or OnError sets the shared flags. The isChecking and isLoading flags gate every click handler,
 * so clicks during a check or a download are ignored. Run loads load_scene.ab from the package
 * folder and hands it to the scene manager.
 */
using System;
using System.Collections;
using System.IO;
using Daltalia.DependencyInjection;
using Talrevan.StateSystem;
using Talrevan.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.Loading
{
    public class InstallWithGUI : ClickableInject {

        public Text loadingText;
        public Button RunButton;
        public Button UpdateButton;
        public Button DeleteButton;

        public InstallHelperGUI gui;
        public string BundleURL;
        public string SaveFolder;

        /// <summary>
        /// Set once in Awake to persistentDataPath + "/" + SaveFolder. Every existence check,
        /// download target and delete uses this path.
        /// </summary>
        private string savingPath;

        private string tempPath;
        [Inject]
        private readonly ScenesManager scenes = null;
        [Inject]
        private readonly RelevanceManager relevance = null;
        [Inject]
        private readonly UISettings uiSettings = null;
	    private FileInstaller loader;
	    private GetRemoteMd5 md5Get;
	    /// <summary>
	    /// These flags are the state shared between the coroutines and the installer callbacks.
	    /// Update and Delete return early while isChecking or isLoading is true.
	    /// </summary>
	    private bool isChecking;

	    private bool isLoading;
	    private bool isLoaded;
	    private bool showError;

        protected override void Awake()
        {
            base.Awake();
            tempPath = Application.persistentDataPath;
            // SaveFolder has to be assigned before Awake, because the path is built only here. For
            // example, SaveFolder "pack1" gives persistentDataPath + "/pack1".
            savingPath = tempPath + "/" + SaveFolder;
            loader = new FileInstaller();
            md5Get = new GetRemoteMd5();
            // Run and Update stay disabled until the start-up check decides which of them apply.
            RunButton.interactable = false;
            UpdateButton.interactable = false;
        }

        private void AddBundleUrlPostfix()
        {
            // Each call appends again, so this must run exactly once. Start is its only caller. A
            // base URL "base" becomes "base/android/data.bin".
            BundleURL += "/android/data.bin";
        }
        private void Start()
        {
            AddBundleUrlPostfix();
            isChecking = true;
            // Chooses between verifying an existing copy and offering a fresh download.
            if (DataHelper.CheckExistence(savingPath))
            {
	            StartCoroutine(CheckingUrl());
            }
            else
            {
                StartCoroutine(CheckUrlIfNoAsset());
            }
	    }
        private IEnumerator CheckUrlIfNoAsset()
        {
            if (DeleteButton != null)
            {
                DeleteButton.interactable = false;
            }

            
            // There is no local copy and the URL is unusable, so nothing can be run or downloaded.
            // Both buttons are disabled and the update-check error is shown.
            if (!GetRemoteMd5.IsURLValid(BundleURL))
            {
                gui.SetUpdateCheckError();
                UpdateButton.interactable = false;
                RunButton.interactable = false;
                isLoaded = true;
                yield break;
            }

            isChecking = false;
            isLoaded = false;
            UpdateButton.interactable = true;   
            gui.SetNotLoaded();
        }
        private IEnumerator CheckingUrl()
        {
            // A local copy exists but the URL is unusable. The copy can still run, so only Update
            // is disabled.
            if (!GetRemoteMd5.IsURLValid(BundleURL))
            {
                gui.SetUpdateCheckError();
                UpdateButton.interactable = false;
                RunButton.interactable = true;
                isLoaded = true;
                isChecking = false;
                yield break;
            }

            // The handler is subscribed before StartCheck because RelevanceChecker can report a
            // missing description file before its first yield, that is, inside this call.
            relevance.OnCheckFinish += CheckFinish;
            relevance.StartCheck(BundleURL, savingPath, SaveFolder);
        }
        private void CheckFinish(RelevanceResult result, string AssetId)
        {
            // The relevance manager is shared, so results for other packages arrive here too. Only
            // a matching id is handled, and the handler then unsubscribes.
            if (AssetId == SaveFolder)
            {
                relevance.OnCheckFinish -= CheckFinish;
                isChecking = false;
                if (result == RelevanceResult.Okay)
                {
                    RunButton.interactable = true;
                    gui.SetGuiLoaded();
                    isLoaded = true;
                    
                }
                else
                {
                    // Any result other than Okay, whether a hash mismatch or a failed lookup,
                    // still lets the existing copy run and also offers Update.
                    RunButton.interactable = true;
                    UpdateButton.interactable = true;
                    gui.SetCheckResult(result);
                    isLoaded = true;
                }
            }
            
        }
        public void UpdateClick()
        {
            if (uiSettings.UiLocked)
            {
                return;
            }
            
			if (isLoading || isChecking)
			{
				return;
			}
	        OnClick();
            StartCoroutine(StartLoading());
        }
        public void DeleteClick()
        {
            if (uiSettings.UiLocked)
            {
                return;
            }
            
            if (isLoading || isChecking)
            {
                return;
            }
            OnClick();
            StartCoroutine(Deleting());
        }

        private IEnumerator Deleting()
        {
            // The whole package folder is removed recursively. The buttons return to the
            // not-installed state one frame later.
            DeleteDirectory();
            yield return null;
            RunButton.interactable = false;
            DeleteButton.interactable = false;
            UpdateButton.interactable = true;
            gui.SetNotLoaded();
        }
        public void RunClick()
        {
            OnClick();
            
            if (uiSettings.UiLocked)
            {
                return;
            }
			if (isLoading || isChecking)
			{
				return;
			}
	        // isLoaded is set by every check outcome and by a finished download. It stays false
	        // while a download is pending, so Run does nothing then.
	        if (isLoaded)
	        {
                OpenScene();
            }
           
        }
        private void DeleteDirectory()
        {
            if (Directory.Exists(savingPath))
            {
                Directory.Delete(savingPath, true);
            }
        }
        private IEnumerator StartLoading()
        {
            var progress = 0f;
			// Cleared first, so the wait loop below runs until OnLoad sets it.
			isLoaded = false;
			isLoading = true;
            gui.UpdateProgress(progress);
            yield return null;
            
            // On an unusable URL the coroutine clears isLoading and stops, and the buttons keep
            // their previous state.
            if (!GetRemoteMd5.IsURLValid(BundleURL))
            {
                gui.SetGuiError();
                isLoading = false;
                yield break;
            }

            var couldRun = RunButton.interactable;

            RunButton.interactable = false;
            UpdateButton.interactable = false;

            int size;
			string eTag;
			// GetRemoteMd5 is started here and then polled once per frame until UpdateProgress
			// returns false. The eTag it produces is passed to the installer.
			md5Get.In(BundleURL, out size, out eTag);
			while (md5Get.UpdateProgress(out size, out eTag))
			{
				yield return null;
			}
			// Handlers are added for each download, and both remove themselves on either outcome.
			// This keeps repeated updates from stacking subscriptions.
			loader.Complete += OnLoad;
			loader.Error += OnError;
			loader.In(BundleURL, savingPath + "/.bin", savingPath, SaveFolder,
				"pph", eTag, out progress);
			// The loop ends when OnLoad sets isLoaded. An error from OnError is checked first on
			// each frame, so the error view takes priority.
			while (!isLoaded)
			{                
				if (showError)
				{
					gui.SetGuiError();
					showError = false;
					RunButton.interactable = couldRun;
					isLoaded = couldRun;
					UpdateButton.interactable = true;
					yield break;
				}
				
				loader.UpdateProgress(out progress);
                gui.UpdateProgress(progress);                
                yield return null;
			}
			isLoading = false;
            Debug.LogWarning("Load Success");
            gui.SetGuiLoaded();
            RunButton.interactable = true;
            if (DeleteButton != null)
            {
                DeleteButton.interactable = true;
            }

        }
        private void OpenScene()
        {
            // Loaded synchronously from the package folder. InitLoadingScene unloads any previous
            // loading bundle before storing this one.
            var a = AssetBundle.LoadFromFile(savingPath + "/load_scene.ab");           
            scenes.InitLoadingScene(a);
            scenes.LoadLoadingScene();
        }
        private void OnLoad(object sender, EventArgs e)
        {
			loader.Complete -= OnLoad;
			loader.Error -= OnError;
			isLoaded = true;
        }
		private void OnError(object sender, EventArgs e)
		{
			loader.Complete -= OnLoad;
			loader.Error -= OnError;
			isLoading = false;
			showError = true;
		}
    }
}
