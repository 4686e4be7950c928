/*
 * Holds up to three scene asset bundles (main, loading and main menu) and loads scenes from them.
 * Coroutine work is delegated to a ScenesManagerBehaviour on a GameObject that survives scene
 * loads. Each Init method unloads the bundle it replaces with Unload(true) before storing the new
 * one, so one bundle per role is kept. Scene names come from the file name of a bundle's scene
 * path.
 */
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Talrevan.StateSystem
{
    public class ScenesManagerImpletementation : ScenesManager
    {
        public AssetBundle loadingBundle { get; set; }

        public AssetBundle mainBundle { get; set; }
        public AssetBundle MainMenuBundle { get; set; }

        public float Progress
        {
            // Reads the behaviour's last reported operation progress. The setter ignores its
            // value.
            get { return behaviour.OperationProgress; }
            set { }
        }
        
        private ScenesManagerBehaviour behaviour;

        public ScenesManagerImpletementation()
        {
            InitBehaviour();
        }

        private void InitBehaviour()
        {
            var _gameobject = new GameObject();
            _gameobject.name = "ScenesManager";
            Object.DontDestroyOnLoad(_gameobject);
            behaviour = _gameobject.AddComponent<ScenesManagerBehaviour>();
            // Init gives the behaviour a reference back to this manager, so its coroutines can
            // read the bundles.
            behaviour.Init(this);
        }

        public void InitScenes(AssetBundle MainBundle)
        {
            // The replaced bundle is unloaded together with any objects loaded from it.
            if (mainBundle != null)
            {
                mainBundle.Unload(true);
            }
            mainBundle = MainBundle;
        }
        public void InitLoadingScene(AssetBundle l)
        {
            if (loadingBundle != null)
            {
                loadingBundle.Unload(true);
            }
            loadingBundle = l;
        }

        public void InitMainMenuScene(AssetBundle m)
        {
            if (MainMenuBundle != null)
            {
                MainMenuBundle.Unload(true);
            }
            MainMenuBundle = m;
        }

        public void LoadMenuScene()
        {
            if (mainBundle == null)
            {
                Debug.LogError("no main bundle loaded");
                // With no main bundle, this falls back to LoadMain. LoadMain loads the main menu
                // bundle's scene, or Loading_scene when that bundle is also missing.
                behaviour.LoadMain();
            }
            else
            {
                behaviour.LoadMenuAsync();
            }
        }

        public void LoadMainMenuScene()
        {
            if (MainMenuBundle == null)
            {
                Debug.LogError("no main menu scene loaded!");
                return;
            }
            else
            {
                behaviour.LoadMainMenuAsync();
            }
        }

        public void LoadMainMenuSceneWithoutActivation()
        {
            if (MainMenuBundle == null)
            {
                Debug.LogWarning("no main menu scene loaded!");
                // Without a main menu bundle, this loads the Loading_scene scene directly, with
                // activation allowed.
                LoadLevelHelper.LoadScene("Loading_scene");
            }
            else
            {
                behaviour.LoadMainMenuAsyncWithoutActivation();
            }
        }

        public void AllowActivate()
        {
            behaviour.AllowActivate();
        }

        public void LoadLoadingScene()
        {
            if (loadingBundle == null)
            {
                Debug.LogError("no loading scene loaded!");
                return;
            }
            else
            {
                // For example, a first scene path of Assets/Scenes/Intro.unity gives Intro. The
                // bundle must contain at least one scene.
                LoadLevelHelper.LoadScene(Path.GetFileNameWithoutExtension(loadingBundle.GetAllScenePaths()[0]));
            }
        }

        public void UnloadScenes()
        {
            if (mainBundle != null)
            {
                mainBundle.Unload(true);
            }
            
            // The main menu bundle is left loaded here.
            if (loadingBundle != null)
            {
                loadingBundle.Unload(true);
            }
        }

        public void LoadMainMenuAndUnloadAsset()
        {
            behaviour.LoadMain();
        }
    }
}
