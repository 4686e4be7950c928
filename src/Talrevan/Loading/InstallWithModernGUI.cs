/*
 * Shows one content package as a tile with child panels for download, update, progress, start and
 * error. The panels are switched so that at most one is visible for the current state. Start does
 * one of three things: it reattaches to an install already running for the same URL, verifies an
 * existing copy through the shared relevance manager, or shows the download panel. A download gets
 * an eTag from GetRemoteMd5, hands it to FileInstaller and polls progress each frame, and OnLoad
 * and OnError end the loop through shared flags. Running the package loads its load_scene bundle
 * asynchronously. A static request field allows only one such load at a time across all tiles.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Talrevan.Achievements;
using Talrevan.StateSystem;
using Talrevan.UI;
using Daltalia.DependencyInjection;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Talrevan.Loading
{
    public class InstallWithModernGUI : ClickableInject
    {
        public Image weaponPreview;
        public Text weaponNameText;

        public GameObject UpdateObject;

        public GameObject DownloadObject;

        public GameObject ProgressObject;

        public GameObject StartObject;

        public GameObject DisableObject;

        public GameObject ErrorObject;

        public GameObject panelProgress;

        public Image ProgressImage;
        public Text ProgressText;
        public Slider ProgressSlider;

        /// <summary>
        /// BundleID is used in three places: as the package folder name, as a segment of the server
        /// path, and as the id matched against relevance results.
        /// </summary>
        public string BundleID;

        private string BundleURL = string.Empty;

        [Inject]
        private readonly ScenesManager scenes = null;
        [Inject]
        private readonly RelevanceManager relevance = null;
        [Inject]
        private readonly UISettings uiSettings = null;
        [Inject]
        private readonly AchievementsSettingsManager achievementsSettingsManager;

        private FileInstaller loader;
        private GetRemoteMd5 md5Get;

        private bool isChecking;
        private bool isLoading;
        private bool isLoaded;
        /// <summary>
        /// Whether the local copy counts as current. AfterErrorClick uses it to choose between the
        /// start panel and the update panel.
        /// </summary>
        private bool isActual;
        private bool showError;

        private Button updateButton;
        private Button downloadButton;
        private Button playButton;
        private Button errorButton;

        private bool isHoldingPress;
        private Coroutine holdingToDelete;

        /// <summary>
        /// Seconds a press must be held before HoldingToDelete requests deletion.
        /// </summary>
        private float pressHoldDuration = 1.5f;

        private string savingPath;
        private string tempPath;

        /// <summary>
        /// Static, so every tile shares it. A non-null value means a load_scene bundle load has
        /// started, and OpenScene will not start another.
        /// </summary>
        private static AssetBundleCreateRequest requestLoadAB;

        protected override void Awake()
        {
            // A disabled component skips all setup, including base.Awake.
            if (!enabled)
            {
                return;
            }

            // Clearing the shared request lets a new scene load start once tiles are created
            // again.
            requestLoadAB = null;
            loader = new FileInstaller();
            md5Get = new GetRemoteMd5();
            // Builds savingPath and BundleURL and hides every panel. It must run before Start uses
            // those values.
            Initialize();
            // Buttons are looked up by object name among all children, including inactive ones. A
            // missing name leaves that action unwired. The update button goes through
            // RequestUpdate rather than starting a download directly.
            updateButton = FindButtonWithName("ButtonUpdate");
            if (updateButton != null)
            {
                updateButton.onClick.AddListener(RequestUpdate);
            }
            downloadButton = FindButtonWithName("ButtonDownload");
            if (downloadButton != null)
            {
                downloadButton.onClick.AddListener(UpdateClick);
            }
            playButton = FindButtonWithName("ButtonPlay");
            if (playButton != null)
            {
                playButton.onClick.AddListener(RunClick);
            }
            errorButton = FindButtonWithName("ButtonError");
            if (errorButton != null)
            {
                errorButton.onClick.AddListener(AfterErrorClick);
            }
            base.Awake();
        }

        private void InitAchievements()
        {
            WeaponProgress wData = achievementsSettingsManager.GetOrCreateWeaponData(weaponNameText.text);           
        }
        private void Initialize()
        {
            tempPath = Application.persistentDataPath;
            // The path is persistentDataPath, then ContentFolderName, then whatever
            // GetBundlesVersion returns for the current version, then BundleID, joined with "/".
            savingPath = tempPath + "/"+InstallMenu.ContentFolderName + "/" + VersionDescTools.GetBundlesVersion(VersionDesc.Data.version) + "/" + BundleID;
            HideAllObjects();
            AddBundleUrlPostfix();
        }
        private Button FindButtonWithName(string objName)
        {
            Button[] allButtons = GetComponentsInChildren<Button>(true);
            // FirstOrDefault returns null when no child has that name, and the first match when
            // several do.
            Button button = allButtons.FirstOrDefault(t => t.name == objName);
            return button;
        }
        public void StartHoldingPress()
        {
            isHoldingPress = true;
            holdingToDelete = StartCoroutine(HoldingToDelete());
        }
        public void StopHoldingPress()
        {
            isHoldingPress = false;
            if (holdingToDelete != null)
            {
                StopCoroutine(holdingToDelete);
            }
        }

        private IEnumerator HoldingToDelete()
        {
            yield return new WaitForSeconds(pressHoldDuration);
            // isHoldingPress is read again after the wait. A press released and not resumed before
            // the wait ends requests nothing.
            if (isHoldingPress)
            {
                RequestDelete();
             }
        }
        private void HideAllObjects()
        {
            UpdateObject.SetActive(false);
            DownloadObject.SetActive(false);
            ProgressObject.SetActive(false);
            StartObject.SetActive(false);
            DisableObject.SetActive(false);
            ErrorObject.SetActive(false);
        }
        private void AddBundleUrlPostfix()
        {
            // The URL is assigned, not appended, so calling this again gives the same value. It is
            // built from the host URL, the bundles version and BundleID, and ends in
            // /android/data.bin.
            BundleURL = HostInfoService.Instance.HostURL + "/" + VersionDescTools.GetBundlesVersion(VersionDesc.Data.version) + "/" + BundleID + "/android/data.bin";
        }
        private void Start()
        {
            // If the loader reports an install in progress for this URL, checking is skipped and
            // StartLoading attaches to that install.
            if (!loader.IsInstalling(BundleURL))
            {
                isChecking = true;
                if (DataHelper.CheckExistence(savingPath))
                {
                    CheckingUrl();
                }
                else
                {
                    StartCoroutine(CheckUrlIfNoAsset());
                }
            }
            else
            {
                isChecking = false;
                // Because isLoaded is set, a failed resumed install makes AfterErrorClick show the
                // update panel, since isActual is still false, rather than the download panel.
                isLoaded = true;
                StartCoroutine(StartLoading());
            }

            InitAchievements();
    }
	    private IEnumerator CheckUrlIfNoAsset()
        {
            // With no local folder, downloading is the only option. isLoaded stays false, so Run
            // and delete requests do nothing.
            DownloadObject.SetActive(true);
            isChecking = false;
            isLoaded = false;
            yield return null;
        }
        private void CheckingUrl()
        {
            // Subscribed before StartCheck, because a missing description file is reported during
            // that call.
            relevance.OnCheckFinish += CheckFinish;
            relevance.StartCheck(BundleURL, savingPath, BundleID);
        }
        private void CheckFinish(RelevanceResult result, string AssetId)
        {
            // Results for every package come through the shared manager, so only this tile's id is
            // handled.
            if (AssetId == BundleID)
            {
                relevance.OnCheckFinish -= CheckFinish;
                isChecking = false;
                // Every result here means a local folder exists, so isLoaded is always set. Error,
                // meaning the remote lookup failed, is handled like Okay so the existing copy can
                // still start. Fail shows the update panel.
                isLoaded = true;
                if (result == RelevanceResult.Okay)
                {
                    StartObject.SetActive(true);
                    isActual = true;
                }
                if (result == RelevanceResult.Fail)
                {
                    isActual = false;
                    UpdateObject.SetActive(true);
                }
                if (result == RelevanceResult.Error)
                {
                    StartObject.SetActive(true);
                    isActual = true;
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

            // Sent right after the download coroutine starts, with BundleID under the key
            // "download".
            UASendEvent.SendEvent("MainMenuEvent",
                    new Dictionary<string, object>() { { "download", BundleID } });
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
        /// <summary>
        /// Restores the panel that matches the state before the error: start if the copy is
        /// current, update if it is stale, and download if nothing is installed.
        /// </summary>
        public void AfterErrorClick()
        {
            HideAllObjects();
            if (isLoaded)
            {
                if (isActual)
                {
                    StartObject.SetActive(true);
                }
                else
                {
                    UpdateObject.SetActive(true);
                }
            }
            else
            {
                DownloadObject.SetActive(true);
            }
        }
        public void RequestUpdate()
        {
            // Update and delete requests are passed to MainMenuUIHelper together with this tile,
            // instead of acting directly.
            MainMenuUIHelper.Instance.UpdateClick(this);
        }
        public void RequestDelete()
        {
            if (uiSettings.UiLocked)
            {
                return;
            }
            
            if (isLoading || isChecking)
            {
                return;
            }
            // Only an installed package can be deleted.
            if (isLoaded)
            {
                MainMenuUIHelper.Instance.DeleteClick(this);
            }
        }
        private IEnumerator Deleting()
        {
            DeleteDirectory();
            yield return null;
            HideAllObjects();
            DownloadObject.SetActive(true);
            // Cleared so that Run and delete requests are ignored until a new download completes.
            isLoaded = false;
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

        /// <summary>
        /// prog is a 0..1 fraction. The slider follows it while the image fill runs the other way.
        /// For example, 0.25 gives slider 0.25 and fill 0.75.
        /// </summary>
        private void UpdateProgress(float prog)
        {
            ProgressText.text = InstallHelperGUI.ProgressTextFromFloat(prog);
            ProgressImage.fillAmount = 1f - prog;
            ProgressSlider.value = prog;
        }
        private IEnumerator StartLoading()
        {
            var progress = 0f;
            UpdateProgress(progress);
            // The progress panel is shown and isLoading is set before the first yield, so clicks
            // during the eTag lookup are rejected.
            HideAllObjects();
            ProgressObject.SetActive(true);
            isLoading = true;
            yield return null;
            int size;
            string eTag;
            md5Get.In(BundleURL, out size, out eTag);
            while (md5Get.UpdateProgress(out size, out eTag))
            {
                yield return null;
            }
            loader.Complete += OnLoad;
            loader.Error += OnError;
            loader.In(BundleURL, savingPath + "/.bin", savingPath, BundleID, BundleID,
                eTag, out progress);
            // The loop ends when OnLoad clears isLoading. OnError only sets showError, so the loop
            // itself shows the error panel and clears isLoading.
            while (isLoading)
            {
                if (showError)
                {
                    HideAllObjects();
                    ErrorObject.SetActive(true);
                    showError = false;
                    isLoading = false;
                    yield break;
                }

                loader.UpdateProgress(out progress);
                UpdateProgress(progress);
                yield return null;
            }
            // A finished download is current by definition. isActual is set so AfterErrorClick
            // chooses the start panel later.
            isActual = true;
            isLoading = false;
            HideAllObjects();
            StartObject.SetActive(true);
        }
        private void OpenScene()
        {
            if (requestLoadAB != null)
            {
                Debug.LogError("Logic error! We have already load AB!");
                return;
            }
            if (panelProgress != null)
            {
                panelProgress.SetActive(true);
            }
            // Loaded asynchronously so the progress panel stays visible while the bundle opens.
            // CheckAssetBundleLoaded polls the request each frame.
            requestLoadAB = AssetBundle.LoadFromFileAsync(savingPath + "/load_scene.ab");
            StartCoroutine(CheckAssetBundleLoaded(requestLoadAB));
        }

        private IEnumerator CheckAssetBundleLoaded(AssetBundleCreateRequest request)
        {
            while (!requestLoadAB.isDone)
            {
                yield return null;
            }

            AssetBundle loadingBundle = request.assetBundle;
            // A failed load hides the progress panel and clears the shared request, so another
            // attempt can start.
            if (loadingBundle == null)
            {
                if (panelProgress != null)
                {
                    panelProgress.SetActive(false);
                }
                requestLoadAB = null;
                yield break;
            }

            // The scenes manager unloads its previous loading bundle before storing this one, then
            // switches to the bundle's first scene.
            scenes.InitLoadingScene(loadingBundle);
            scenes.LoadLoadingScene();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            loader.Complete -= OnLoad;
            loader.Error -= OnError;
            // Clearing isLoading is what ends the wait loop in StartLoading.
            isLoaded = true;
            isLoading = false;
        }
        private void OnError(object sender, EventArgs e)
        {
            loader.Complete -= OnLoad;
            loader.Error -= OnError;
            showError = true;
        }
    }
}
