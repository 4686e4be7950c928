/*
 * Checks that UserSettingsManager, resolved from a freshly initialised container, writes settings
 * to JSON files in the persistent Settings folder and reads them back after a new container
 * starts. Both files are deleted before and after each test.
 */
using Daltalia;
using Daltalia.DependencyInjection;
using Daltalia.UserSettings;
using Xunit;
using File = Daltalia.IO.File;

namespace Game.Tests.UserSettings
{
    /// <summary>
    /// Level is never saved by hand; it reaches disk only through the container's
    /// OnApplicationQuit.
    /// </summary>
    [SaveOnAppQuit]
    public class ProgressSettings : Daltalia.UserSettings.UserSettings
    {
        public int level;
    }

    public class UserSettingsTests : System.IDisposable
    {
        /// <summary>
        /// A named instance gets its own file, so "slot1" is stored apart from the unnamed
        /// ProgressSettings.
        /// </summary>
        static readonly string[] Files = { "($persistent)/Settings/SoundSettings.json", "($persistent)/Settings/ProgressSettings.slot1.json" };

        public UserSettingsTests() { Dispose(); }

        public void Dispose()
        {
            foreach (var file in Files)
                if (File.Exists(file))
                    File.Delete(file);
        }

        static UserSettingsManager Start(out UnityContainer container)
        {
            container = new UnityContainer();
            container.Init();
            return (UserSettingsManager) container.Resolve(typeof(UserSettingsManager));
        }

        [Fact]
        public void SettingsPersistAcrossARestartOfTheContainer()
        {
            UnityContainer container;
            var manager = Start(out container);
            var sound = manager.GetSettings<SoundSettings>();
            // GetSettings returns the same instance the container resolves for the type.
            Assert.Same(sound, container.Resolve(typeof(SoundSettings)));
            sound.mode = 2;
            sound.Save();
            manager.GetSettings<ProgressSettings>("slot1").level = 7;
            container.OnApplicationQuit();

            manager = Start(out container);
            Assert.Equal(2, manager.GetSettings<SoundSettings>().mode);
            Assert.Equal(7, manager.GetSettings<ProgressSettings>("slot1").level);
            // The unnamed instance has no file here, so it starts at 0 despite slot1 holding 7.
            Assert.Equal(0, manager.GetSettings<ProgressSettings>().level);
        }

        [Fact]
        public void AnUnreadableFileGivesFreshSettings()
        {
            UnityContainer container;
            var manager = Start(out container);
            // The file is broken before any SoundSettings is requested, so the read fails and a
            // fresh instance with mode 0 is returned.
            File.WriteAllText(Files[0], "{ broken");
            Assert.Equal(0, manager.GetSettings<SoundSettings>().mode);
        }
    }
}
