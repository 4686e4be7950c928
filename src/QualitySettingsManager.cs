/*
 * Keeps the active quality preset and persists it through the injected user settings manager. Init
 * restores the saved preset, or picks one from system and graphics memory through
 * QualitySettingsMatrix when the saved value is Undefined. SetQuality skips a preset equal to the
 * current one; otherwise the CurrentPreset setter stores it, saves the settings and raises
 * qualityPresetChanged. Init must run after injection, since userSettingsManager is used without a
 * null check.
 */
using System;
using Daltalia;
using Daltalia.UserSettings;
using UnityEngine;

/// <summary>
/// Quality settings manager that keeps the current quality preset and stores it in the user settings.
/// </summary>
public class QualitySettingsManager
{
    [Daltalia.DependencyInjection.Inject]
    private readonly Daltalia.UserSettings.UserSettingsManager userSettingsManager;

    private static QualitySettingsManager instance = null;

    public QualitySettingsManager()
    {

    }

    /// <summary>
    /// Occurs when the quality preset is changed.
    /// </summary>
    public event Action<QualitySettingsMatrix.QualityPreset> qualityPresetChanged;

	[Daltalia.DependencyInjection.AfterInject]
	private void AfterInject()
	{
	}

    public void Init()
    {
        Daltalia.QualitySettings settings = userSettingsManager.GetSettings<Daltalia.QualitySettings>();
        if (settings.quality == QualitySettingsMatrix.QualityPreset.Undefined)
            SetQualityBySystemParams();
        else
            SetQuality(settings.quality);
    }

    QualitySettingsMatrix.QualityPreset currentPreset;

    /// <summary>
    /// Gets or sets the value of the current quality preset.
    /// </summary>
    /// <value>The current quality preset.</value>
    public QualitySettingsMatrix.QualityPreset CurrentPreset
    {
        get
        {
            return currentPreset;
        }
        set
        {
            currentPreset = value;

            Daltalia.QualitySettings qualitySettings = userSettingsManager.GetSettings<Daltalia.QualitySettings>();
            qualitySettings.quality = currentPreset;
            // Each assignment saves at once, before listeners are notified, so handlers see the
            // stored value.
            qualitySettings.Save();

            if (qualityPresetChanged != null)
                qualityPresetChanged(currentPreset);
        }
    }

    public string CurrentPresetName
    {
        get
        {
            return currentPreset.ToString();
        }
    }

    public string GetPresetName(QualitySettingsMatrix.QualityPreset preset)
    {
        return preset.ToString();
    }

    public void SetQuality(QualitySettingsMatrix.QualityPreset preset)
    {
        // Because this compares against the field, restoring a preset equal to the enum's default
        // value in Init neither saves nor raises the event.
        if (currentPreset == preset)
            return;

        CurrentPreset = preset;
    }

    public void SetQuality(string qualityName)
    {
        // Matching ignores case, an unknown name makes Enum.Parse throw ArgumentException, and a
        // numeric string is accepted as the underlying value.
        var val = (QualitySettingsMatrix.QualityPreset)Enum.Parse(typeof(QualitySettingsMatrix.QualityPreset), qualityName, true);
        SetQuality(val);
    }

    public void SetQualityBySystemParams()
    {
        // Unity reports both memory sizes in megabytes.
        QualitySettingsMatrix.QualityPreset currentQuality = QualitySettingsMatrix.Instance.GetQuality(SystemInfo.systemMemorySize, SystemInfo.graphicsMemorySize);
        SetQuality(currentQuality);
    }
}
