/*
 * Languages and the translation of tokens; LocalizationImpl reads them from ($builddata)/Localization.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.Localization
{
    public interface Localization
    {
        event Action LanguageChanged;

        Language CurrentLanguage { get; }

        bool SetCurrentLanguage(string lang);
        string GetLanguageNameByShortName(string shortName);
        IEnumerable<string> GetLanguagesList();
        string Localize(string techToken);
    }
}
