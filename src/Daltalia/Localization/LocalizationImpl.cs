/*
 * Keeps a table of languages found as folders under LocalizationPath, loads each one's JSON
 * dictionary on demand, and turns tokens into text for a main and a sub language. A name maps to
 * null until LoadLanguage fills it, and a failed load stores an empty Language so the file is not
 * read again. Lookups try the selected language, then the one named in its reservLanguage, then
 * return the token unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.IO;
using Directory = Daltalia.IO.Directory;
using File = Daltalia.IO.File;
using Path = Daltalia.IO.Path;

namespace Daltalia.Localization
{
    public sealed class LocalizationImpl : Localization
    {
        public LocalizationImpl()
        {
            // Init(true) overwrites selectedLang through SetCurrentLanguage, so the earlier choice
            // is read first. With "German" chosen before and "English" as default, the new
            // instance ends on German; with nothing chosen before, the default stays.
            string curLang = selectedLang;
            Init(true);
            if (curLang != null)
                SetCurrentLanguage(curLang);
        }


        public event Action LanguageChanged;

        public string LocalizationPath
        {
            get { return "($builddata)/Localization/"; }
        }

        public Language CurrentSubLanguage
        {
            get { return curSubLanguage; }
        }

        public Language CurrentLanguage
        {
            get { return curLanguage; }
        }

        #region Локализация

        /// <summary>
        /// Begins with a slash because it is appended straight after a language folder name.
        /// </summary>
        private const string DictinaryName = "/mainDictionary.json";
        /// <summary>
        /// Shared by Localize and SubLocalize, so each missing token is warned about once per
        /// instance, whichever lookup misses it first.
        /// </summary>
        private readonly HashSet<string> skipWarning = new HashSet<string>();
        private Language curLanguage;
        private Language curSubLanguage;
        /// <summary>
        /// Keys are language names; a null value means known but not yet loaded.
        /// </summary>
        private Dictionary<string, Language> languages;

        public void Init(bool setDefaultLanguage)
        {
            if (languages != null)
                return;

            languages = new Dictionary<string, Language>();
            Directory.CreateDirectory(LocalizationPath);

            //строим список языков
            SearchLanguages();

            //set default language
            if (setDefaultLanguage)
            {
                // Languages are loaded one by one in dictionary order until the first one with
                // defaultLan is found. That language becomes both the main and the sub language,
                // and those after it stay unloaded.
                foreach (string language in GetLanguagesList())
                {
                    Language lang = LoadLanguage(language);

                    if (lang.defaultLan)
                    {
                        SetCurrentLanguage(lang.name);
                        SetCurrentSubLanguage(lang.name);
                        return;
                    }
                }
                Debug.LogWarning("No default language selected");
            }
        }

        public bool SetCurrentSubLanguage(string lang) //Смена языка
        {
            if (curSubLanguage != null && curSubLanguage.name == lang)
                return false;

            // TryGetValue writes straight into curSubLanguage, so an unknown name leaves it null,
            // and SubLocalize then returns tokens unchanged until a valid language is set.
            if (!languages.TryGetValue(lang, out curSubLanguage))
            {
                Debug.LogError(string.Format("Localization has no language \"{0}\"", lang));
                return false;
            }
            // A null value means the name is known but not loaded. The fallback language is loaded
            // in either case, since Init may have loaded the chosen language without it.
            if (curSubLanguage == null)
            {
                LoadLanguage(lang);
                curSubLanguage = languages[lang];
            }

            //загружаем резервный язык
            if (curSubLanguage.reservLanguage != null && languages.ContainsKey(curSubLanguage.reservLanguage))
                LoadLanguage(curSubLanguage.reservLanguage);

            if (LanguageChanged != null)
                LanguageChanged();

            return true;
        }

        public string GetLanguageNameByShortName(string shortName)
        {
            // Loads each language in turn: a language not loaded yet is still null in the table.
            var lang = GetLanguagesList().Select(LoadLanguage).FirstOrDefault(x => x.shortName == shortName);
            return lang != null ? lang.name : null;
        }

        public bool SetCurrentLanguage(string lang) //Смена языка
        {
            // Stored before any check, so even an unchanged or unknown name is remembered for the
            // next instance.
            selectedLang = lang;

            if (curLanguage != null && curLanguage.name == lang)
                return false;

            if (!languages.TryGetValue(lang, out curLanguage))
            {
                Debug.LogError(string.Format("Localization has no language \"{0}\"", lang));
                return false;
            }
            if (curLanguage == null)
            {
                LoadLanguage(lang);
                curLanguage = languages[lang];
            }

            //загружаем резервный язык
            if (curLanguage.reservLanguage != null && languages.ContainsKey(curLanguage.reservLanguage))
                LoadLanguage(curLanguage.reservLanguage);

            if (LanguageChanged != null)
                LanguageChanged();

            return true;
        }

        public void SetDefaultLanguage(string lang)
        {
            // Loads every language, marks only lang as default and rewrites every dictionary file.
            // A name not in the table leaves all flags false.
            foreach (var lanKeyValue in languages)
            {
                Language language = LoadLanguage(lanKeyValue.Key);
                language.defaultLan = (lanKeyValue.Key == lang);
                SaveLanguage(language);
            }
        }

        public IEnumerable<string> GetLanguagesList()
        {
            // Returns a copy, so Init can call LoadLanguage, which writes into languages, while
            // iterating.
            return languages.Select(lang => lang.Key).ToList();
        }

        public string Localize(string techToken)
        {
            if (techToken.Length == 0 || curLanguage == null)
                return techToken;

            string localizeStr;

            //текущий язык
            if (curLanguage.dictionary.TryGetValue(techToken, out localizeStr))
                return localizeStr;

            if (!skipWarning.Contains(techToken))
            {
                skipWarning.Add(techToken);
                Debug.LogWarning(string.Format("Token \"{0}\" has no localization in \"{1}\" language.", techToken, curLanguage.name));
            }

            // Example: if "ui.ok" is missing from the current language and its fallback lacks it
            // too, a warning is logged once and "ui.ok" itself is returned.
            if (!string.IsNullOrEmpty(curLanguage.reservLanguage))
            {
                //резервный язык
                Language reservLanguage;
                languages.TryGetValue(curLanguage.reservLanguage, out reservLanguage);
                // The fallback's entry is still null if it was never loaded, and the token then
                // falls through unchanged.
                if (reservLanguage != null && reservLanguage.dictionary.TryGetValue(techToken, out localizeStr))
                    return localizeStr;
            }

            return techToken;
        }

        public string SubLocalize(string techToken)
        {
            if (techToken.Length == 0 || curSubLanguage == null)
                return techToken;

            string localizeStr;

            //текущий язык
            if (curSubLanguage.dictionary.TryGetValue(techToken, out localizeStr))
                return localizeStr;

            if (!skipWarning.Contains(techToken))
            {
                skipWarning.Add(techToken);
                Debug.LogWarning(string.Format("Token \"{0}\" has no localization in \"{1}\" language.", techToken, curSubLanguage.name));
            }

            if (!string.IsNullOrEmpty(curSubLanguage.reservLanguage))
            {
                //резервный язык
                Language reservLanguage;
                languages.TryGetValue(curSubLanguage.reservLanguage, out reservLanguage);
                if (reservLanguage != null && reservLanguage.dictionary.TryGetValue(techToken, out localizeStr))
                    return localizeStr;
            }

            return techToken;
        }

        public bool CanLocalize(string techToken)
        {
            // Same lookup as Localize but without warnings, reporting only whether a text exists.
            if (techToken.Length == 0 || curLanguage == null)
                return false;

            //текущий язык
            if (curLanguage.dictionary.ContainsKey(techToken))
                return true;

            if (!string.IsNullOrEmpty(curLanguage.reservLanguage))
            {
                //резервный язык
                Language reservLanguage;
                languages.TryGetValue(curLanguage.reservLanguage, out reservLanguage);
                if (reservLanguage != null && reservLanguage.dictionary.ContainsKey(techToken))
                    return true;
            }

            return false;
        }

        public void AddLanguage(string name, string shortName)
        {
            // Empty or already listed names are rejected. A new language starts with an empty
            // dictionary and is written to disk at once, which also creates its folder.
            if (name.Length == 0 || languages.ContainsKey(name))
            {
                Debug.LogError(string.Format("Can't create language with name \"{0}\"", name));
                return;
            }

            var lang = new Language
            {
                name = name,
                shortName = shortName,
                dictionary = new Dictionary<string, string>()
            };

            languages[name] = lang;

            SaveLanguage(lang);
        }

        public void RemoveLanguage(string name)
        {
            languages.Remove(name);
            Directory.Delete(LocalizationPath + name, true);
        }

        public Language LoadLanguage(string lang)
        {
            // The indexer needs lang to be a key already, added by SearchLanguages or AddLanguage.
            // A loaded language is returned without reading the file again.
            if (languages[lang] != null)
                return languages[lang];

            string langFileName = LocalizationPath + lang + DictinaryName;
            try
            {
                var fileStream = File.ReadAllText(langFileName);
                languages[lang] = Json.Deserialize<Language>(fileStream);
            }
            catch (Exception e)
            {
                // Any read or parse failure stores a Language with only its name, so lookups in it
                // miss and the file is not read again.
                Debug.LogError(string.Format("Can't load language \"{0}\" from file \"{1}\""
                    + "\r\nException: {2} Message: {3}\r\n{4}", lang, langFileName, e.GetType().Name, e.Message, e.StackTrace));
                var language = new Language { name = lang };
                languages[lang] = language;
            }

            return languages[lang];
        }

        public static void SaveLanguageImpl(Language lang, string fileName)
        {
            var json = Json.Serialize(lang, true);
            // A UTF8Encoding built with no arguments writes no byte order mark.
            File.WriteAllText(fileName, json, new UTF8Encoding());
        }

        public void SaveLanguage(Language lang)
        {
            Directory.CreateDirectory(LocalizationPath + lang.name);
            SaveLanguageImpl(lang, LocalizationPath + lang.name + DictinaryName);
        }

        private void SearchLanguages()
        {
            foreach (string dir in Directory.GetDirectories(LocalizationPath))
            {
                // The folder's last path part becomes the language name, and only folders holding
                // mainDictionary.json count. Names already in the table keep their loaded value.
                string name = Path.GetFileNameWithoutExtension(dir);

                if (languages.ContainsKey(name))
                    continue;

                if (File.Exists(dir + DictinaryName))
                    languages[name] = null;
            }
        }

        #endregion

        static string selectedLang = null;
    }

    public class LocalizationModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<Localization, LocalizationImpl>(new LifetimeExternalControll());
        }
        
    }
}
