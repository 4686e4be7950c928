/*
 * Drives the language picker. Start finds every LocalizationItem under panelLangs, including
 * inactive ones, subscribes to their change events, and selects the entry matching the current
 * language. Picking an entry copies its flag sprite onto buttonFlag and switches the injected
 * Localization. Localization's LanguageChanged event then stores the language name in
 * LocalizationSettings.
 */
using UnityEngine;
using UnityEngine.UI;
using Daltalia.Localization;
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;
using System.Linq;
using Daltalia;

public class GUILocalizationScript : MonoBehaviourInject {
    [Inject]
    private readonly Localization localization;

    [Inject]
    private readonly UserSettingsManager userSettingsManager;

    public Image buttonFlag;
    public GameObject panelLangs; // панел списка языков

    LocalizationItem[] items;

	// Use this for initialization
	void Start () {
        localization.LanguageChanged += SaveLanguageSettings;

        items = panelLangs.GetComponentsInChildren<LocalizationItem>(true);
        foreach (var item in items)
        {
            item.onChangeEvent += OnValueChanged;
        }

        SetLanguageInGUI(localization.CurrentLanguage.name);
	}

    private void SaveLanguageSettings()
    {
        LocalizationSettings localizationSettings = userSettingsManager.GetSettings<LocalizationSettings>();
        localizationSettings.lang = localization.CurrentLanguage.name;
        localizationSettings.Save();
    }

    void OnValueChanged(LocalizationItem item, bool var)
    {
        buttonFlag.sprite = item.flag.sprite;

        localization.SetCurrentLanguage(item.languageName);
    }

    void SetLanguageInGUI(string langName)
    {
        // Expects an item whose languageName exactly equals the current language name, compared
        // case-sensitively.
        var item = items.FirstOrDefault(iter => { return iter.languageName == langName; });
        item.GetComponent<Toggle>().isOn = true;

        OnValueChanged(item, true);
    }
}
