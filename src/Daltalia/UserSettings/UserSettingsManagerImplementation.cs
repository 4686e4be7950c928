/*
 * Hands out one settings object per key, loading it from a JSON file under ($persistent)/Settings
 * or creating a fresh one, and writes it back whenever its Save raises OnSave. Two dictionaries
 * link keys and objects both ways, because OnSave passes only the object. On application quit it
 * saves every cached object whose type carries SaveOnAppQuit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Daltalia.DependencyInjection;
using Directory = Daltalia.IO.Directory;
using File = Daltalia.IO.File;
using Path = Daltalia.IO.Path;

namespace Daltalia.UserSettings
{
    /// <summary>
    /// Основной класс, что имплементирует функции того что происходит с юзерскими настойками.
    /// </summary>
    public class UserSettingsManagerImplementation : UserSettingsManager
    {
        /// <summary>
        /// Все настройки, включая типизированные.
        /// </summary>
        readonly Dictionary<string, UserSettings> settingsDictionary = new Dictionary<string, UserSettings>();

        /// <summary>
        /// Необходим для того чтобы сохранить тэг нетипизированных настроек.
        /// </summary>
        readonly Dictionary<UserSettings, string> tagsDictionary = new Dictionary<UserSettings, string>();

        /// <summary>
        /// Создает или загружает класс с настройками
        /// </summary>
        /// <param name="settingsType">Тип создаваемого объекта.</param>
        /// <param name="tag">Тэг дополнительный, можно null</param>
        /// <returns></returns>
        public UserSettings GetSettings(Type settingsType, string tag)
        {
            // Example: type AudioSettings with tag "slot1" gives key "AudioSettings.slot1" and
            // file "($persistent)/Settings/AudioSettings.slot1.json"; a null or empty tag gives
            // just "AudioSettings".
            string key = settingsType.Name;

            if (!string.IsNullOrEmpty(tag))
                key += "." + tag;

            // A missing or unreadable file yields a new instance made through the type's
            // parameterless constructor.
            UserSettings result;

            // A cached object is returned as is, so OnSave is subscribed only once per object.
            if (settingsDictionary.TryGetValue(key, out result))
                return result;

            //Пытаемся загрузить настройки с диска
            result = LoadSettings(settingsType, key) ?? (UserSettings)Activator.CreateInstance(settingsType);

            //Подписываемся на возможность сохранения.
            result.OnSave += Save;

            // Both maps are filled together, so every object handed out has its key ready for
            // Save.
            tagsDictionary.Add(result, key);
            settingsDictionary.Add(key, result);

            return result;
        }

        public string GetStorePath(string metaTag)
        {
            // The folder is created on demand, so both loading and saving first make sure it
            // exists.
            if (!Directory.Exists("($persistent)/Settings/"))
                Directory.CreateDirectory("($persistent)/Settings/");

            return "($persistent)/Settings/" + metaTag + ".json";
        }

        [InjectMethod]
        void Inject(ApplicationEvents applicationEvents)
        {
            applicationEvents.ApplicationQuitHandlerRegister(OnApplicationQuitEvent);
        }

        void OnApplicationQuitEvent()
        {
            foreach (var settings in settingsDictionary)
            {
                UserSettings userSetting = settings.Value;
                // The attribute check includes base classes, so subclasses of a marked settings
                // type are saved too.
                if (userSetting.GetType().GetCustomAttributes(typeof(SaveOnAppQuit), true).Length > 0)
                    userSetting.Save();
            }
        }

        /// <summary>
        /// Загружает настройки из файла.
        /// </summary>
        /// <param name="settingsType">Тип создаваемого объекта.</param>
        /// <param name="metaTag">Тэг для класса</param>
        /// <returns></returns>
        UserSettings LoadSettings(Type settingsType, string metaTag)
        {
            // Any error while reading or parsing is logged and turned into null, which lets
            // GetSettings fall back to a fresh object.
            try
            {
                string fileName = GetStorePath(metaTag);
                if (!File.Exists(fileName))
                    return null;

                string txt = File.ReadAllText(fileName);
                UserSettings result = (UserSettings)Json.Deserialize(txt, settingsType);

                return result;
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("Fail to load '{0}' settings - {1}: {2}", settingsType.Name, e.GetType().Name, e.Message));
            }

            return null;
        }

        /// <summary>
        /// Сохраняет настройки в файл
        /// </summary>
        /// <param name="userSettings">Настройки для сохранения</param>
        void Save(UserSettings userSettings)
        {
            try
            {
                // Only objects handed out by GetSettings reach here, and each was recorded in
                // tagsDictionary at that point.
                string tag = tagsDictionary[userSettings];
                string txt = Json.Serialize(userSettings, true);

                // Replaces the whole file with the current state.
                File.WriteAllText(GetStorePath(tag), txt);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("Fail to save '{0}' settings - {1}: {2}", userSettings.GetType().Name, e.GetType().Name, e.Message));
            }
        }
    }
}
