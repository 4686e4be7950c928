/*
 * Shows named help screens by activating their HelpElement objects. It records the names already
 * shown in HelpSettings.helpScreensStarted, so first-run help appears only once. Awake publishes
 * the instance as the static Instance that HelpClick uses, and Start offers the default help.
 * Subclasses override DefaultHelpName to pick the screen.
 */
using UnityEngine;
using System.Linq;
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;

public class HelpStarter : MonoBehaviourInject
{
    public string defaultHelpName;

    public static HelpStarter Instance;

    public HelpWindow[] helpWindows;

    string currentHelpName = string.Empty;

    protected virtual string DefaultHelpName
    {
        get { return defaultHelpName; }
    }

    [Inject]
    readonly Daltalia.UserSettings.UserSettingsManager userSettingsManager;

    protected override void Awake()
    {
        // The most recent HelpStarter to run Awake replaces Instance.
        Instance = this;
        base.Awake();
    }

    protected virtual void Start()
    {
        HelpFirstActivate();
    }

    public void HelpFirstActivate()
    {
        HelpFirstActivate(DefaultHelpName);
    }

    public void HelpFirstActivate(string helpName)
    {
        var settings = userSettingsManager.GetSettings<Daltalia.HelpSettings>();
        string[] settingsHelp = settings.helpScreensStarted;
        // Shows the screen and then records it, so a second call with the same name does nothing;
        // for example, with {"a"} stored, "b" is shown and the list becomes {"a","b"}.
        if (!IsHelpShowed(settingsHelp, helpName))
        {
            ShowHelpScreen(helpName);
            SaveSettings(helpName);
        }
    }

    public void ShowDefaultHelp()
    {
        // Shows the screen regardless of settings and records nothing.
        ShowHelpScreen(DefaultHelpName);
    }

    bool IsHelpShowed(string[] settingsHelp, string helpName)
    {
        // A null or empty list means no help has been shown yet.
        if (settingsHelp == null || settingsHelp.Length == 0)
        {
            return false;
        }

        if (settingsHelp.ToList().Exists((i) => { return i == helpName; }))
        {
            return true;
        }
        return false;
    }

    public void ShowHelpScreen(string helpName)
    {
        // Uses the first window whose name matches; an unknown name does nothing.
        HelpWindow elements = helpWindows.FirstOrDefault((i) => { return i.name == helpName; });
        if (elements == null)
        {
            return;
        }

        foreach (var element in elements.elements)
        {
            element.gameObject.SetActive(true);
        }
    }

    public void CloseHelpScreens()
    {
        // Closes windows by name, so when two windows share a name, only the first one is
        // deactivated.
        foreach (var item in helpWindows)
        {
            CloseHelpScreen(item.name);
        }
    }

    void CloseHelpScreen(string helpName)
    {
        HelpWindow elements = helpWindows.FirstOrDefault((i) => { return i.name == helpName; });
        if (elements == null)
        {
            return;
        }

        foreach (var element in elements.elements)
        {
            element.gameObject.SetActive(false);
        }
    }

    void SaveSettings(string helpName)
    {
        Daltalia.HelpSettings settings = userSettingsManager.GetSettings<Daltalia.HelpSettings>();
        var helpsStarted = (settings.helpScreensStarted ?? new string[0]).ToList();
        helpsStarted.Add(helpName);
        settings.helpScreensStarted = helpsStarted.ToArray();
        // Save runs on every new record, after the name is appended to the array.
        settings.Save();
    }
}
