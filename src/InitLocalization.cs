/*
 * Picks the UI language once dependencies are injected. A language already saved in the user
 * settings wins. Otherwise the system language is used if the localization lists it, else English,
 * and that choice is written back to the settings so later launches take the saved branch.
 */
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Localization;
using Daltalia.UserSettings;

public class InitLocalization : MonoBehaviourInject {

    [Inject] private readonly Localization localization;
    [Inject] private readonly UserSettingsManager userSettingsManager;

    [AfterInject]
    private void AfterInject() {
        var lang = GetLocalizationSettings();

        if (string.IsNullOrEmpty(lang)) {
            var systemLanguage = Application.systemLanguage;
            var langName = systemLanguage.ToString();

            // The system language's enum name, for example "German", must match a listed name
            // exactly; any other value falls back to English.
            if (localization.GetLanguagesList().Contains(langName)) {
                localization.SetCurrentLanguage(langName);
            } else {
                localization.SetCurrentLanguage("English");
            }

            SaveLanguageSettings();
        } else {
            localization.SetCurrentLanguage(lang);
        }
    }

    private void SaveLanguageSettings() {
        var settings = userSettingsManager.GetSettings<Daltalia.LocalizationSettings>();
        // Saves the name the localization actually switched to, not the candidate string.
        settings.lang = localization.CurrentLanguage.name;
        settings.Save();
    }

    private string GetLocalizationSettings() {
        var settings = userSettingsManager.GetSettings<Daltalia.LocalizationSettings>();
        return settings.lang;
    }
}
