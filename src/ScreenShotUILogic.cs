/*
 * Runs a screenshot flow in steps. OnClick hides UI, sends Signal, then shows the screenshot panel
 * and, with PauseGame, pauses time. OnShareClick or OnBackClick later restores the hidden UI and unloads the
 * current menu. Objects in ToHide stay hidden while the panel is open. Objects in ToHideAndRestore
 * are hidden only around the signal. In the editor, sharing finishes right away; on other
 * platforms it waits for the app to resume from pause, which catchUnPause tracks.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

public class ScreenShotUILogic : MonoBehaviourInject {
    public GameObject ScreenShotPanel;
    public GameObject[] ToHide;
    public GameObject[] ToHideAndRestore;
    public SendUScriptSignal Signal;
    public bool PauseGame;
    bool catchUnPause = false;

    [Inject]
    readonly Talrevan.Achievements.AchievementsSettingsManager achievementsSettingsManager;

    public void OnClick()
    {
        StartCoroutine(Screening());
    }

    System.Collections.IEnumerator Screening()
    {
        foreach (var hide in ToHide)
        {
            hide.SetActive(false);
        }
        foreach (var hideRestore in ToHideAndRestore)
        {
            hideRestore.SetActive(false);
        }
        // Waits one frame so the deactivations take effect before Signal is sent.
        yield return null;
        Signal.SendSignal();
        // Uses a real-time wait, so it still elapses if Time.timeScale is already 0.
        yield return new WaitForSecondsRealtime(0.25f);
        ScreenShotPanel.SetActive(true);
        
        foreach (var hideRestore in ToHideAndRestore)
        {
            hideRestore.SetActive(true);
        }
        // Pause does not store the current scale; a later ReturnOldTimeScale reapplies the value
        // last passed to SetTimeScale.
        if (PauseGame)
        {
            Talrevan.TimeScaleManager.Pause();
        }
    }

    public void OnShareClick()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            StartCoroutine(WaitAndHide());
        }
        else
        {
            // The hide is deferred until OnApplicationPause reports that the app has resumed.
            catchUnPause = true;
        }
    }

    System.Collections.IEnumerator WaitAndHide()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        ScreenShotPanel.SetActive(false);
        foreach (var hide in ToHide)
        {
            hide.SetActive(true);
        }
        if (PauseGame)
        {
            Talrevan.TimeScaleManager.ReturnOldTimeScale();
        }
		
		achievementsSettingsManager.MadeSharing();
        Talrevan.UI.MenuHandler.Instance.UnLoadMenu();
	}
	
	/// <summary>
	/// Unity calls this with true when the app pauses and false when it resumes; only a resume
	/// after OnShareClick triggers the hide.
	/// </summary>
	void OnApplicationPause(bool pause)
    {
        if (! pause && catchUnPause)
        {
            // Cleared first so that later resumes do not repeat the hide and the sharing record.
            catchUnPause = false;
            StartCoroutine(WaitAndHide());
        }
    }

    /// <summary>
    /// Unlike WaitAndHide, always restores time and does not record sharing; ToHideAndRestore
    /// objects were already reactivated by Screening.
    /// </summary>
    public void OnBackClick()
    {
        foreach (var hide in ToHide)
        {
            hide.SetActive(true);
        }
        ScreenShotPanel.SetActive(false);
        Talrevan.TimeScaleManager.ReturnOldTimeScale();
        Talrevan.UI.MenuHandler.Instance.UnLoadMenu();
    }
}
