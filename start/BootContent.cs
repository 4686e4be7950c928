// The content part of the boot scene "Loading_scene": MainInit, InitActions, InstallMenu with the text,
// slider and error panels (with their "try again" and "run old" buttons) that it references, and ExitAppOnBackButton.
using Talrevan;
using Talrevan.Init;
using Talrevan.Loading;
using Talrevan.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Start
{
  public static class BootContent
  {
    // The menu package's id on the content server (<host>/<version>/menu/android/data.bin).
    public const string MenuBundleID = "menu";

    static bool logging;

    public static void Build()
    {
      // The log shows where the boot flow goes: from the boot scene to the main menu scene of the menu package.
      if (!logging)
        SceneManager.sceneLoaded += (scene, mode) => Debug.Log("Scene loaded: " + scene.name);
      logging = true;

      // Downloads run in the background: frames follow real time so that they can finish within the frame limit.
      EngineHost.RealTimePacing = true;

      var root = new GameObject("Init");
      root.AddComponent<MainInit>();
      root.AddComponent<InitActions>();

      var canvas = new GameObject("Canvas");
      canvas.AddComponent<Canvas>();
      var menu = canvas.AddComponent<InstallMenu>();
      menu.BundleID = MenuBundleID;
      menu.text = Child(canvas, "Text").AddComponent<Text>();
      menu.ProgressSlider = Child(canvas, "Slider").AddComponent<Slider>();
      menu.NoInetNoCacheObj = Panel(canvas, "NoInetNoCache");
      Child(menu.NoInetNoCacheObj, "ButtonTryAgain").AddComponent<Button>().onClick.AddListener(menu.ClickTryAgain);
      menu.NoInetHasCacheObj = Panel(canvas, "NoInetHasCache");
      Child(menu.NoInetHasCacheObj, "ButtonTryAgain").AddComponent<Button>().onClick.AddListener(menu.ClickTryAgain);
      Child(menu.NoInetHasCacheObj, "ButtonRunOld").AddComponent<Button>().onClick.AddListener(menu.ClickRunOld);

      // The back button asks before quitting.
      var exit = canvas.AddComponent<ExitAppOnBackButton>();
      exit.ShowOnExitObj = Panel(canvas, "ExitConfirm");
      Child(exit.ShowOnExitObj, "ButtonYes").AddComponent<Button>().onClick.AddListener(exit.ConfirmExit);
      Child(exit.ShowOnExitObj, "ButtonNo").AddComponent<Button>().onClick.AddListener(exit.Return);
    }

    static GameObject Child(GameObject parent, string name)
    {
      var child = new GameObject(name);
      child.transform.SetParent(parent.transform, false);
      return child;
    }

    static GameObject Panel(GameObject parent, string name)
    {
      var panel = Child(parent, name);
      panel.SetActive(false);
      return panel;
    }
  }
}
