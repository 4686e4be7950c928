/*
 * Drives the localization service through a container: loading the default language, translating
 * marked keys, switching language with a change event, choosing the startup language from the
 * saved setting or the system language, and re-translating uGUI texts and a flag-based language
 * picker. Each test stores the service in a field that Dispose uses to restore English. Dispose
 * then clears the saved settings file, the lifetime handlers and the engine host, so no test sees
 * another's language.
 */
using System;
using Daltalia;
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Loc = Daltalia.Localization.Localization;

namespace Game.Tests.Localization
{
    public class LocalizationTests : IDisposable
    {
        /// <summary>
        /// Every test assigns this, because Dispose calls it without a check.
        /// </summary>
        Loc localization;

        /// <summary>
        /// xUnit builds a new instance for each test, so the language tables are copied into
        /// ($builddata) before each one.
        /// </summary>
        public LocalizationTests() { BuildDataFolder.Fill(); }

        public void Dispose()
        {
            localization.SetCurrentLanguage("English");   // the choice outlives the instance
            if (Daltalia.IO.File.Exists("($persistent)/Settings/LocalizationSettings.json"))
                Daltalia.IO.File.Delete("($persistent)/Settings/LocalizationSettings.json");
            LifetimeExternalControll.Reset();   // as a level load does: drops the handlers of destroyed objects
            EngineHost.Reset();
        }

        [Fact]
        public void LoadsTheDefaultLanguageLocalizesAndSwitches()
        {
            var container = new UnityContainer();
            container.Init();
            localization = (Loc) container.Resolve(typeof(Loc));
            Assert.Equal("English", localization.CurrentLanguage.name);
            Assert.Equal("Loading", localization.Localize("##loading"));

            int changed = 0;
            localization.LanguageChanged += () => changed++;
            // The short name is first mapped to the full language name, and the handler must fire
            // exactly once for the switch.
            Assert.True(localization.SetCurrentLanguage(localization.GetLanguageNameByShortName("ru")));
            Assert.Equal(1, changed);
            Assert.Equal("Загрузка", localization.Localize("##loading"));
            // Expected in English even while Russian is current.
            Assert.Equal("Exit", localization.Localize("##exit"));
            // A key found in no table comes back as the key itself, here and again after the
            // fallback names a language that has no table.
            Assert.Equal("##missing", localization.Localize("##missing"));

            localization.CurrentLanguage.reservLanguage = "German";   // a fallback that is not in the table
            Assert.Equal("##missing", localization.Localize("##missing"));
        }

        [Fact]
        public void InitLocalizationPicksTheSavedLanguageElseTheSystemOne()
        {
            // Resolved from the root container; settings.lang is set before each InitLocalization
            // is added and emptied at the end, so the shared setting does not leak into later
            // tests.
            var container = RootContext.GetContainer();
            var settings = ((UserSettingsManager) container.Resolve(typeof(UserSettingsManager))).GetSettings<LocalizationSettings>();
            localization = (Loc) container.Resolve(typeof(Loc));

            settings.lang = "Russian";
            new GameObject("saved").AddComponent<InitLocalization>();
            Assert.Equal("Russian", localization.CurrentLanguage.name);

            settings.lang = "";
            EngineHost.SetSystemLanguage(SystemLanguage.German);   // no such folder: English
            new GameObject("fallback").AddComponent<InitLocalization>();
            Assert.Equal("English", localization.CurrentLanguage.name);

            settings.lang = "";
            EngineHost.SetSystemLanguage(SystemLanguage.Russian);
            new GameObject("system").AddComponent<InitLocalization>();
            Assert.Equal("Russian", localization.CurrentLanguage.name);
            // Picking the system language also stores it as the saved choice.
            Assert.Equal("Russian", settings.lang);
            settings.lang = "";
        }
    

        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            // Passing false keeps the child's local position, rotation and scale instead of
            // preserving its world placement.
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void uGUILocalizationReplacesMarkedTextsAndFollowsTheLanguage()
        {
            localization = (Loc) RootContext.GetContainer().Resolve(typeof(Loc));
            var menu = new GameObject("menu");
            var title = Child<Text>(menu, "title");
            title.text = "##loading";
            var plain = Child<Text>(menu, "plain");
            plain.text = "Menu";
            menu.AddComponent<uGUILocalization>();
            EngineHost.RunFrames(2);
            // Only texts that start with ## are replaced; "Menu" stays as written.
            Assert.Equal("Loading", title.text);
            Assert.Equal("Menu", plain.text);

            localization.SetCurrentLanguage("Russian");
            // No frame runs between the switch and this check, so the text follows the language
            // change at once.
            Assert.Equal("Загрузка", title.text);
        }

        [Fact]
        public void GUILocalizationScriptSwitchesTheLanguageAndSavesIt()
        {
            var container = RootContext.GetContainer();
            var settings = ((UserSettingsManager) container.Resolve(typeof(UserSettingsManager))).GetSettings<LocalizationSettings>();
            localization = (Loc) container.Resolve(typeof(Loc));
            var panel = new GameObject("langs");
            LocalizationItem english = null, russian = null;
            foreach (var name in new[] { "English", "Russian" })
            {
                var item = Child<LocalizationItem>(panel, name);
                item.gameObject.AddComponent<Toggle>();
                item.languageName = name;
                item.flag = item.gameObject.AddComponent<Image>();
                // Each flag gets its own sprite, so Assert.Same can tell which language the button
                // shows.
                item.flag.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
                if (english == null) english = item; else russian = item;
            }
            var picker = new GameObject("picker").AddComponent<GUILocalizationScript>();
            picker.panelLangs = panel;
            picker.buttonFlag = picker.gameObject.AddComponent<Image>();
            EngineHost.RunFrames(2);
            // After start-up the toggle of the current language, English, is on, and the picker
            // button shows its flag.
            Assert.True(english.GetComponent<Toggle>().isOn);
            Assert.Same(english.flag.sprite, picker.buttonFlag.sprite);

            // Turning a toggle on switches the language, saves it and swaps the button's flag, all
            // without running a frame.
            russian.GetComponent<Toggle>().isOn = true;
            Assert.Equal("Russian", localization.CurrentLanguage.name);
            Assert.Equal("Russian", settings.lang);
            Assert.Same(russian.flag.sprite, picker.buttonFlag.sprite);
            settings.lang = "";
        }
    }
}
