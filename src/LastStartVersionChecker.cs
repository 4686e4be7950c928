/*
 * Shows the about panel once per new app version. At Start it compares the stored last-start
 * version with VersionDesc.Data.version. If the stored value is missing or different, it activates
 * the panel and saves the current version.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;

public class LastStartVersionChecker : MonoBehaviourInject
{
    public GameObject aboutPanel;
    [Inject]
    readonly UserSettingsManager userSettingsManager;

    void Start()
    {
        var settings = userSettingsManager.GetSettings<Daltalia.LastStartVersionSettings>();

        string lastStartVersion = settings.version;

        // The condition reduces to "empty or different"; for example, a stored null shows the
        // panel, and a stored value equal to the current version does not.
        if (string.IsNullOrEmpty(lastStartVersion) || !string.IsNullOrEmpty(lastStartVersion) && lastStartVersion != VersionDesc.Data.version)
        {
            aboutPanel.SetActive(true);
            settings.version = VersionDesc.Data.version;
            settings.Save();
        }
    }
}
