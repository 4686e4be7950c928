/*
 * Runs the scene-loading coroutines for ScenesManagerImpletementation, which creates this
 * component on a persistent GameObject and calls Init before any load. It reads the manager's
 * bundles to pick scene names. It keeps the main menu load's async operation so activation can be
 * granted later, and publishes progress in OperationProgress.
 */
using System;
using System.Collections;
using System.IO;
using Talrevan.Loading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Talrevan.StateSystem
{
    public class ScenesManagerBehaviour : MonoBehaviour
    {
        public float OperationProgress = 0;

        private ScenesManager manager;

        /// <summary>
        /// Only LoadingMain stores its operation here, so AllowActivate affects only a main menu
        /// load.
        /// </summary>
        private AsyncOperation currentOperation;
        
        public ScenesManagerBehaviour()
        {
        }

        public void Init(ScenesManager m)
        {
            manager = m;
        }

        public void LoadMenuAsync()
        {
            StartCoroutine(LoadingMenuScene());
        }

        public void LoadMainMenuAsync()
        {
            StartCoroutine(LoadingMain());
        }

        public void LoadMainMenuAsyncWithoutActivation()
        {
            StartCoroutine(LoadingMain(false));
        }

        public void AllowActivate()
        {
            if (currentOperation != null)
            {
                // Releasing a load that was started with activation off lets it finish and switch
                // scenes.
                currentOperation.allowSceneActivation = true;
            }
        }

        public void LoadMain()
        {
            StartCoroutine(NewLoadingMain());
        }
        
        private IEnumerator NewLoadingMain()
        {
            if (manager.MainMenuBundle == null)
            {
                LoadLevelHelper.LoadScene("Loading_scene");
            }
            else
            {
                LoadLevelHelper.LoadScene(Path.GetFileNameWithoutExtension(manager.MainMenuBundle.GetAllScenePaths()[0]));
            }
            // Two frames are waited so the scene switch takes effect before the main and loading
            // bundles are unloaded.
            yield return null;
            yield return null; 
            manager.UnloadScenes();
        }

        private IEnumerator LoadingMain(bool isActive = true)
        {
            // MainMenuBundle must be set. The manager checks it before starting this coroutine.
            currentOperation = LoadLevelHelper.LoadSceneAsync(Path.GetFileNameWithoutExtension(manager.MainMenuBundle.GetAllScenePaths()[0]));
            // With activation off, Unity holds progress at 0.9 and isDone stays false until
            // AllowActivate, so this loop keeps running until then.
            currentOperation.allowSceneActivation = isActive;
            while (!currentOperation.isDone)
            {
                OperationProgress = currentOperation.progress;
                yield return null;
            }
        }

        private IEnumerator LoadingMenuScene()
        {
            var scenes = manager.mainBundle.GetAllScenePaths();
            var menuName = string.Empty;
            foreach (var item in scenes)
            {
                // If several scene names contain "Menu", the last one wins. If none does, the name
                // stays empty.
                if (Path.GetFileNameWithoutExtension(item).Contains("Menu"))
                {
                    menuName = Path.GetFileNameWithoutExtension(item);
                }
            }
            var operation = LoadLevelHelper.LoadSceneAsync(menuName);
            
            while (!operation.isDone)
            {
                OperationProgress = operation.progress;
                // The manager's Progress setter ignores this value. Callers see OperationProgress
                // through its getter.
                manager.Progress = operation.progress;
                yield return null;
            }
        }
    }
}
