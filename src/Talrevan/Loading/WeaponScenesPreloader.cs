/*
 * Loads a versioned content package at start-up: main.ab is read asynchronously from a path built
 * from the persistent data folder, InstallMenu.ContentFolderName, the bundles version and
 * SaveFolder, handed to the scenes manager, and then the menu scene is requested. One slider
 * covers both stages, with the bundle filling 0 to 0.8 and the scene load 0.8 to 1.
 * InitLoadedWebGL instead picks the first scene from flags in the page URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Talrevan.StateSystem;
using Daltalia.DependencyInjection;
using Daltalia.Localization;
using System;
using System.Linq;


namespace Talrevan.Loading
{
    public class WeaponScenesPreloader : BasicLoader
    {
        public string SaveFolder;

        public Slider ProgressSlider;
        public Text text;
        /// <summary>
        /// Static, so it survives scene loads; once the URL has been parsed, later calls return the
        /// menu scene directly.
        /// </summary>
        private static bool OnceLoaded = false;

        #region Privates

        private string tempPath;
        private string savingPath;
        private float fullSize;

        #endregion

        public string MenuSceneName;
        public string GameSceneName;
        public string InfoSceneName;

        private const string langId = "lang=";

        //Injection
        [Inject]
        private readonly ScenesManager scenes;

        [Inject]
        private readonly Localization localization;

        [Inject]
        private readonly GameSettings settings;

        protected override void Awake()
        {
            base.Awake();
            tempPath = Application.persistentDataPath;
            savingPath = tempPath + "/" + InstallMenu.ContentFolderName +"/"+VersionDescTools.GetBundlesVersion(VersionDesc.Data.version) + "/" + SaveFolder;
        }

        protected override void Load()
        {
            StartCoroutine(InitLoadedAssets());
        }

        string GetSceneNameFromUrl()
        {
            if (OnceLoaded)
                return MenuSceneName;
            string res = MenuSceneName;
            settings.WeaponMenuSceneName = MenuSceneName;
            // Plain substring checks run in order and later matches win, so a URL carrying both
            // startState=apply and startState=game opens the game scene.
            if (Application.absoluteURL.Contains("startState=apply"))
            {
                res = InfoSceneName;
            }
            if (Application.absoluteURL.Contains("startState=assm"))
            {
                settings.WeaponMenuSceneName = Application.loadedLevelName;
                settings.gamePlayType = GamePlayType.Assemble;
                res = GameSceneName;
            }

            if (Application.absoluteURL.Contains("startState=disassm"))
            {
                settings.WeaponMenuSceneName = Application.loadedLevelName;
                settings.gamePlayType = GamePlayType.Dissasemble;
                res = GameSceneName;
            }
            if (Application.absoluteURL.Contains("startState=game"))
            {
                settings.WeaponMenuSceneName = Application.loadedLevelName;
                settings.gamePlayType = GamePlayType.GameDissasemble;
                res = GameSceneName;
            }
            if (Application.absoluteURL.Contains(langId))
            {
                LanguageParse();
            }
            OnceLoaded = true;
            return res;
        }

        void LanguageParse()
        {
            int addrLength = Application.absoluteURL.Length;
            int indexLangStart = Application.absoluteURL.IndexOf(langId);
            int indexLangID = indexLangStart + langId.Length;
            // Takes the two characters after the first lang=, e.g. ?lang=de&x gives de; with fewer
            // than two characters left, Substring throws.
            string strLangId = Application.absoluteURL.Substring(indexLangID, 2);
            localization.SetCurrentLanguage(localization.GetLanguageNameByShortName(strLangId));
        }
        IEnumerator InitLoadedWebGL()
        {
            string sceneName = GetSceneNameFromUrl();
            SetProgress(true, 0);
            
            AsyncOperation loading = LoadLevelHelper.LoadSceneAsync(sceneName);
            while (!loading.isDone)
            {
                // Only the first-stage range is used, so on this path the bar never shows more
                // than 0.8.
                SetProgress(true, loading.progress);
                yield return null;
            }

        }
        IEnumerator InitLoadedAssets()
        {
            SetProgress(true, 0);
            AssetBundleCreateRequest mainBundleData = AssetBundle.LoadFromFileAsync(savingPath + "/" + "main" + ".ab");
            while(!mainBundleData.isDone)
            {
                SetProgress(true, mainBundleData.progress);
                yield return null;
            }
            yield return null;
            // init scene loader
            scenes.InitScenes(mainBundleData.assetBundle);
            yield return null;

            // Started as its own coroutine, so this one finishes without waiting on the menu load.
            StartCoroutine(OpenMenuScene());
        }
        /// <summary>
        /// Maps stage progress onto one bar: the first stage to 0..0.8, the second to 0.8..1; e.g.
        /// second-stage 0.5 gives 0.8 + 0.2 * 0.5 = 0.9.
        /// </summary>
        void SetProgress(bool isFirstHalf, float progress)
        {
            float realProgress;
            float firstHalf = .80f;
            if (isFirstHalf)
                realProgress = progress * firstHalf;
            else
                realProgress = firstHalf + (1 - firstHalf) * progress;
            ProgressSlider.value = realProgress;
            SetText(realProgress);
        }

        void SetText(float val)
        {
            if (text != null)
            {
                text.text = progressToText(val);
            }
        }

        private string progressToText(float val)
        {
            // Rounds to two decimals before scaling to a percentage.
            return "Загрузка: " + (System.Math.Round(val, 2) * 100).ToString() + "%";
        }
        IEnumerator OpenMenuScene()
        {
            SetProgress(false, 0);
            yield return null;

            scenes.LoadMenuScene();
            // Progress is shifted by 0.1 so the exit point of 0.9 would show as a full bar; e.g.
            // Progress 0.5 maps to 0.8 + 0.2 * 0.6 = 0.92. The bar is not updated after the loop
            // ends.
            while (scenes.Progress < 0.9f)
            {
                SetProgress(false, scenes.Progress+0.1f);
                yield return null;
            }
        }
    }
}
