/*
 * Contract for the game's scene handling: three Init methods that take AssetBundles, parameterless
 * Load and Unload methods, and bundle and Progress properties that can be read and set.
 */
using UnityEngine;

namespace Talrevan.StateSystem
{
    public interface ScenesManager
    {
        AssetBundle mainBundle { get; set; }
        AssetBundle MainMenuBundle { get; set; }
        float Progress { get; set; }

        void InitScenes(AssetBundle MainBundle);
        void InitLoadingScene(AssetBundle l);
        void InitMainMenuScene(AssetBundle m);
        void LoadMenuScene();
        void LoadMainMenuScene();
        void LoadLoadingScene();
        void UnloadScenes();
        void LoadMainMenuAndUnloadAsset();
    }
}
