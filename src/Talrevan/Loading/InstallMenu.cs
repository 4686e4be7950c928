/*
 * Drives the content install screen for one bundle. On start it checks whether a cached copy
 * exists for the current bundles version; if so, it asks RelevanceManager whether that cache is
 * current. It then either opens the main menu scene from the cache or downloads the bundle. A
 * download first fetches the remote ETag, then runs FileInstaller while a coroutine polls it into
 * the slider and label. On failure it shows one of two retry panels, depending on whether a cache
 * exists; their buttons retry the download or open the cached copy.
 */
using System;
using Talrevan.Loading;
using Talrevan.StateSystem;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using Daltalia.Launcher;

namespace Talrevan.Loading
{
	public class InstallMenu : MonoBehaviourInject
	{
		public static string ContentFolderName = "3dcontent";

		private string BundleURL;
		public string BundleID;
		public Text text;
		public Slider ProgressSlider;

        private String savingPath;
		private String tempPath;

		[Inject]
		private readonly Talrevan.StateSystem.ScenesManager scenes;

		[Inject]
		private readonly RelevanceManager relevance;

		private FileInstaller loader;
		private GetRemoteMd5 md5Get;
		
		public GameObject NoInetNoCacheObj;
		public GameObject NoInetHasCacheObj;
			
		private bool isChecking;
		private bool isLoading;
		private bool hasCache;
        private bool showError;
        private bool isLoaded;
		private bool hasShownProgress;

        protected override void Awake()
        {
            base.Awake();
            tempPath = Application.persistentDataPath;
            // The result is persistentDataPath/3dcontent/<bundles version>/<BundleID>, so each
            // bundles version gets its own folder.
            savingPath =  tempPath + "/"+ContentFolderName+"/" + VersionDescTools.GetBundlesVersion(VersionDesc.Data.version) + "/" + BundleID;
			loader = new FileInstaller();
			md5Get = new GetRemoteMd5();
			RemoveAbsoleteAssets();
        }

		private void RemoveAbsoleteAssets()
		{
			// If the current version has no folder yet but the content folder exists, everything
			// under it belongs to other versions, and the whole tree is deleted.
			if (!System.IO.Directory.Exists(tempPath+ "/" + ContentFolderName + "/" + VersionDescTools.GetBundlesVersion(VersionDesc.Data.version))
				&& System.IO.Directory.Exists(tempPath + "/" + ContentFolderName))
			{
				System.IO.Directory.Delete(tempPath + "/" + ContentFolderName, true);
			}
		}
        
		private void AddBundleUrlPostfix()
        {
			BundleURL = HostInfoService.Instance.HostURL+"/" + VersionDescTools.GetBundlesVersion(VersionDesc.Data.version) + "/" + BundleID + "/android/data.bin";
		}
		
		private void Start()
		{
			ProgressSlider.value = 0f;
			AddBundleUrlPostfix();

			isChecking = true;
			if (DataHelper.CheckExistence(savingPath)) // Проверяем есть ли кеш для контравьюшек в Persistent Path 
			{
				CheckingUrl();
			}
			else
			{
				StartCoroutine(CheckUrlIfNoAsset());
			}
		}
		
		private System.Collections.IEnumerator CheckUrlIfNoAsset()
		{
			hasCache = false;
			isChecking = false; //Начинаем проверку url для скачки сразу, в случае отсутствия кеша
			StartCoroutine(StartLoading());
			yield return null;
		}
		
		private void CheckingUrl()
		{
			hasCache = true;
			relevance.OnCheckFinish += CheckFinish;
			relevance.StartCheck( BundleURL, savingPath, BundleID); //Проверяем id кеша в папке Persistent Path и сверяем его с id на сервере
        }
		
		private void CheckFinish(RelevanceResult result, string AssetId)
		{
			// Results for other asset ids are ignored, and the handler is removed only once its
			// own result arrives.
			if (AssetId == BundleID)
			{
				relevance.OnCheckFinish -= CheckFinish;
				isChecking = false;

				// Если есть подключение к интернету, нет обновленного контента, есть старый контент
				if (result == RelevanceResult.Okay)
				{
					OpenScene();
				}
				else
				{
					StartCoroutine(StartLoading());
				}
			}
		}
        
        public void UpdateClick()
        {
            if (isLoading ||isChecking)
            {
                return;
            }

            StartCoroutine(StartLoading());
        }
        
        private System.Collections.IEnumerator StartLoading()
		{
            float progress = 0.0f;
            yield return null;
			
			isLoading = true;
			
			int size = 0;
			string eTag = string.Empty;

			// The installer is started whether or not this ETag request succeeded.
			md5Get.In(BundleURL, out size, out eTag);
			
			while (md5Get.UpdateProgress(out size, out eTag))
			{
				yield return null;
			}

			// From here on, Opening stops writing scene progress into the slider, so the
			// download's bar is not overwritten.
			hasShownProgress = true;

			loader.Complete += OnLoad;
			loader.Error += OnError;
			loader.In(BundleURL,savingPath + "/.bin", savingPath, BundleID, BundleID, eTag, out progress);
			
			// Loops until OnLoad sets isLoaded. OnError sets showError instead, which ends this
			// coroutine and shows the retry panel.
			while (!isLoaded)
			{
				if (showError)
				{
					showError = false;
					StartCoroutine(UIRoutine());
					yield break;
				}
				loader.UpdateProgress(out progress);
				ProgressSlider.value = progress;
				text.text=progressToText(progress);
				yield return null;
			}

			isLoading = false;
			NoInetHasCacheObj.gameObject.SetActive(false);
			NoInetNoCacheObj.gameObject.SetActive(false);
			OpenScene();
        }

		private string progressToText(float progress)
		{
			// For example, 0.456 rounds to 0.46 and is shown as about 46 percent after the fixed
			// label.
			return "Загрузка: " + (Math.Round(progress, 2) * 100).ToString() + "%";
		}
		
		private void OpenScene()
		{
			StartCoroutine(Opening());
		}
		
		public void ClickTryAgain()
		{
			if (!isLoading)
			{
				NoInetHasCacheObj.SetActive(false);
				NoInetNoCacheObj.SetActive(false);
				// Setting isLoading here blocks a second click before the coroutine's first frame
				// passes.
				isLoading = true;
				StartCoroutine(StartLoading());
			}
		}

		public void ClickRunOld()
		{
			if (!isLoading)
			{
				NoInetHasCacheObj.SetActive(false);
				NoInetNoCacheObj.SetActive(false);
				isLoading = true;
				
				// Opens the cached bundle without downloading.
				StartCoroutine(Opening());
			}
		}

		private System.Collections.IEnumerator Opening()
		{
			// The main menu scene comes from menu.ab inside the bundle folder.
			AssetBundle mainMenu = AssetBundle.LoadFromFile(savingPath+"/menu.ab");
			scenes.InitMainMenuScene(mainMenu);
			scenes.LoadMainMenuScene();
			
            while(scenes.Progress < 1.0f)
            {
				if (!hasShownProgress)
				{
					// The 0.1 offset makes the bar start at 10 percent, so scene progress 0.5
					// shows as 0.6.
					ProgressSlider.value = scenes.Progress+0.1f;
					text.text=progressToText(scenes.Progress+0.1f);
				}
                
				yield return null;
            }
		}

		private void OnLoad(object sender, EventArgs e)
        {
			isLoading = false;
            // Both handlers are removed so that a later StartLoading, which adds them again, does
            // not receive duplicate callbacks.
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
		
		private System.Collections.IEnumerator UIRoutine()
		{
            // Waits one frame before showing the panel chosen by whether a cache existed.
            yield return null;
			if (hasCache)
			{
                NoInetHasCacheObj.SetActive(true);
			}
			else
			{
				NoInetNoCacheObj.SetActive(true);
			}
		}
	}
}
