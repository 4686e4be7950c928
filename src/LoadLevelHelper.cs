/*
 * Sends every scene load through one helper that resets the dependency-injection lifetimes first,
 * covering sync and async, single and additive loads by name or by build index. Name-based loads
 * use SceneManager, as does the async single load by index; the additive async loads and the
 * synchronous index loads use the older Application.LoadLevel methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LoadLevelHelper
{
    /// <summary>
    /// Runs before the load request, so async loads reset when loading starts, and additive loads
    /// reset even though the current scene stays loaded.
    /// </summary>
    private static void BeforeLevelLoading()
    {
        // clear all singletons
        Daltalia.DependencyInjection.LifetimeExternalControll.Reset();
    }

    public static void LoadScene( string sceneName )
    {
        BeforeLevelLoading();

        SceneManager.LoadScene( sceneName );
    }

    public static void LoadSceneAdditive( string sceneName )
    {
        BeforeLevelLoading();

        SceneManager.LoadScene( sceneName, LoadSceneMode.Additive );
    }

    public static AsyncOperation LoadSceneAsync( string sceneName )
    {
        BeforeLevelLoading();

        return SceneManager.LoadSceneAsync( sceneName );
    }

    public static AsyncOperation LoadSceneAdditiveAsync( string sceneName )
    {
        BeforeLevelLoading();

        return Application.LoadLevelAdditiveAsync( sceneName );
    }

    public static AsyncOperation LoadSceneAsync( int levelIndex )
    {
        BeforeLevelLoading();

        return SceneManager.LoadSceneAsync( levelIndex );
    }

    public static AsyncOperation LoadSceneAdditiveAsync( int levelIndex )
    {
        BeforeLevelLoading();

        return Application.LoadLevelAdditiveAsync( levelIndex );
    }

    public static void LoadScene( int levelIndex )
    {
        BeforeLevelLoading();

        Application.LoadLevel( levelIndex );
    }

    public static void LoadSceneAdditive( int levelIndex )
    {
        BeforeLevelLoading();

        Application.LoadLevelAdditive( levelIndex );
    }
}
