/*
 * Checks content installation end to end. A server serves packages packed from the build's Content
 * folder, and the tests build scenes through EngineHost, run frames until a condition holds, and
 * then inspect installed files, active panels and the active scene. Restart resets the engine and
 * clears the RootContext container, so each phase of a test behaves like a new application start.
 * The constructor and Dispose both remove the installed content folder, so every test begins with
 * nothing installed, and Dispose also stops the server and removes the work folder. Tests that
 * change a package repack it into the served folder and restart.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using Daltalia.DependencyInjection;
using Daltalia.IO.Tools;
using Daltalia.UserSettings;
using Talrevan.AssetBundles;
using Talrevan.Init;
using Talrevan.Loading;
using Talrevan.StateSystem.UI;
using Talrevan.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Server = ContentServer.Server;

namespace Game.Tests.Content
{
    // The content jobs, against the content server stand-in started in-process on a free loopback port.
    public class ContentTests : IDisposable
    {
        /// <summary>
        /// A folder unique to each test instance, holding the packed served files and any content a
        /// test writes to repack.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "content-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder the server serves. Tests repack into it with Server.Pack to change what the
        /// server offers.
        /// </summary>
        readonly string served;
        readonly Server server;

        /// <summary>
        /// The steps run in order: reset the engine, pack the build's Content folder into served,
        /// start the server, point HostInfoService at the server's URL, and remove any installed
        /// content so that Boot has to download.
        /// </summary>
        public ContentTests()
        {
            Restart();
            Directory.CreateDirectory(work);
            served = Path.Combine(work, "served");
            Server.Pack(Path.Combine(AppContext.BaseDirectory, "Content"), served);
            server = new Server(served);
            server.Start();
            HostInfoService.Instance.HostURL = server.Url;
            DeleteFolder(Path.Combine(Application.persistentDataPath, InstallMenu.ContentFolderName));
        }

        public void Dispose()
        {
            // The server is stopped before the reset and before the folders it served are deleted.
            server.Stop();
            Restart();
            DeleteFolder(Path.Combine(Application.persistentDataPath, InstallMenu.ContentFolderName));
            DeleteFolder(work);
        }

        /// <summary>
        /// Where the menu package lands under persistent data for bundle version 1.0.0.
        /// </summary>
        static string MenuFolder { get { return Path.Combine(Application.persistentDataPath, "3dcontent", "1.0.0", "menu"); } }

        static void DeleteFolder(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        // The application stops and starts again: every object and every container singleton goes.
        static void Restart()
        {
            EngineHost.Reset();
            // The container lives in a private static field of RootContext, so it is cleared by
            // reflection.
            typeof(RootContext).GetField("container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Checks done before each frame, so a condition already true returns at once without
        /// running a frame. Otherwise it runs one frame at a time, sleeping 1 ms between frames,
        /// until done holds. It returns false once the wall-clock limit (15 s by default) has
        /// passed, not after a number of frames.
        /// </summary>
        static bool RunUntil(Func<bool> done, int seconds = 15)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.UtcNow > end)
                    return false;
                EngineHost.RunFrame();
                Thread.Sleep(1);
            }
            return true;
        }

        static bool SceneIs(string name) { return SceneManager.GetActiveScene().name == name; }

        // The boot scene as the start builds it: the install menu with its text, slider and error panels.
        static InstallMenu Boot()
        {
            InstallMenu menu = null;
            // The scene builder assigns menu when it runs, so the caller gets the InstallMenu
            // created by this load.
            EngineHost.RegisterScene("Loading_scene", () =>
            {
                GameObject root = new GameObject("Loading");
                root.AddComponent<RootContext>();
                menu = root.AddComponent<InstallMenu>();
                menu.BundleID = "menu";
                menu.text = new GameObject("Text").AddComponent<Text>();
                menu.ProgressSlider = new GameObject("Slider").AddComponent<Slider>();
                menu.NoInetNoCacheObj = new GameObject("NoInetNoCache");
                menu.NoInetHasCacheObj = new GameObject("NoInetHasCache");
                // Both no-internet panels start hidden, so tests can wait for one of them to
                // become active.
                menu.NoInetNoCacheObj.SetActive(false);
                menu.NoInetHasCacheObj.SetActive(false);
            });
            EngineHost.LoadScene("Loading_scene");
            return menu;
        }

        /// <summary>
        /// Sends a HEAD-style request through GetRemoteMd5 and polls UpdateProgress until it
        /// returns false. It asserts that no error occurred and returns the server's ETag for the
        /// path.
        /// </summary>
        string ServerETag(string path)
        {
            GetRemoteMd5 head = new GetRemoteMd5();
            int size;
            string eTag;
            head.In(server.Url + path, out size, out eTag);
            Assert.True(RunUntil(() => !head.UpdateProgress(out size, out eTag)));
            Assert.False(head.error);
            return eTag;
        }

        [Fact]
        public void BootInstallsTheMenuPackageWithProgressAndOpensTheMainMenu()
        {
            InstallMenu menu = Boot();
            float shown = 0;
            // The slider value is read while menu still exists and its highest value is kept,
            // because the menu object is gone once MainMenu is active.
            Assert.True(RunUntil(() => { shown = Math.Max(shown, menu ? menu.ProgressSlider.value : shown); return SceneIs("MainMenu"); }));

            Assert.True(shown > 0);
            Assert.True(File.Exists(Path.Combine(MenuFolder, "menu.ab")));
            Assert.True(File.Exists(Path.Combine(MenuFolder, "desc.xml")));
            // Installation leaves no temp folder behind.
            Assert.False(Directory.Exists(Path.Combine(MenuFolder, "temp")));
            // The md5 recorded for the first data entry in bindesc.xml equals the server's ETag
            // for the package, which ties the installed copy to the served one.
            Assert.Equal(ServerETag("/1.0.0/menu/android/data.bin"), DistributiveDesc.Load(MenuFolder + "/bindesc.xml").Data[0].md5);
        }

        [Fact]
        public void StartedAgainItUsesTheCopyRunsItOfflineOrTriesAgain()
        {
            Boot();
            Assert.True(RunUntil(() => SceneIs("MainMenu")));
            // The write time of bindesc.xml shows later whether a boot rewrote the installed copy.
            DateTime installed = File.GetLastWriteTimeUtc(MenuFolder + "/bindesc.xml");

            // The ETag is unchanged: the installed copy opens without a download.
            Restart();
            Boot();
            Assert.True(RunUntil(() => SceneIs("MainMenu")));
            Assert.Equal(installed, File.GetLastWriteTimeUtc(MenuFolder + "/bindesc.xml"));

            // The server is down and a copy is installed: "run old" opens it.
            server.Stop();
            Restart();
            InstallMenu menu = Boot();
            // With the server stopped and a copy installed, the menu shows the offline-with-copy
            // panel.
            Assert.True(RunUntil(() => menu.NoInetHasCacheObj.activeSelf));
            menu.ClickRunOld();
            Assert.True(RunUntil(() => SceneIs("MainMenu")));

            // No copy: the error panel, then "try again" once the server is back.
            DeleteFolder(MenuFolder);
            Restart();
            menu = Boot();
            Assert.True(RunUntil(() => menu.NoInetNoCacheObj.activeSelf));
            Assert.False(menu.NoInetHasCacheObj.activeSelf);
            // The server is started again before ClickTryAgain, so the retry can download.
            server.Start();
            menu.ClickTryAgain();
            Assert.True(RunUntil(() => SceneIs("MainMenu")));
        }

        [Fact]
        public void APackageChangedOnTheServerIsInstalledAgain()
        {
            Boot();
            Assert.True(RunUntil(() => SceneIs("MainMenu")));

            // A separate content tree with a new menu.ab naming the NewMenu scene is packed into
            // served. This gives the menu package on the server a new ETag, so the next boot
            // installs it and opens NewMenu.
            string content = Path.Combine(work, "content");
            Directory.CreateDirectory(Path.Combine(content, "1.0.0", "menu"));
            File.WriteAllText(Path.Combine(content, "1.0.0", "menu", "menu.ab"), "scene: Assets/Scenes/NewMenu.unity\n");
            Server.Pack(content, served);

            Restart();
            Boot();
            Assert.True(RunUntil(() => SceneIs("NewMenu")));
            Assert.Equal(ServerETag("/1.0.0/menu/android/data.bin"), DistributiveDesc.Load(MenuFolder + "/bindesc.xml").Data[0].md5);
        }

        [Fact]
        public void WithoutBundlesTheScenesManagerFallsBackToTheBootScene()
        {
            // The boot scene here holds only a "Boot" object, so its appearance shows that the
            // fallback loaded it.
            EngineHost.RegisterScene("Loading_scene", () => new GameObject("Boot"));
            EngineHost.LoadScene("Elsewhere");
            Talrevan.StateSystem.ScenesManager scenes = (Talrevan.StateSystem.ScenesManager)RootContext.GetContainer().Resolve(typeof(Talrevan.StateSystem.ScenesManager));
            // No menu bundle was given to ScenesManager, so LoadMenuScene goes back to
            // Loading_scene.
            scenes.LoadMenuScene();
            Assert.True(RunUntil(() => GameObject.Find("Boot") != null));
            Assert.True(SceneIs("Loading_scene"));
        }

        [Fact]
        public void FailedDownloadsReportAnErrorAndFreeTheirSlot()
        {
            // Two downloads run at once: a failure that kept its slot would stall the third.
            for (int i = 0; i < 3; i++)
            {
                FileInstaller installer = new FileInstaller();
                bool failed = false;
                installer.Error += (s, e) => failed = true;
                float progress;
                string folder = Path.Combine(work, "missing" + i);
                // No package exists under /missing + i in served, so each download fails.
                installer.In(server.Url + "/missing" + i + "/android/data.bin", folder + "/.bin", folder, "missing" + i, "missing" + i, "", out progress);
                // Waits until UpdateProgress reports the end and the Error event has fired.
                Assert.True(RunUntil(() => !installer.UpdateProgress(out progress) && failed));
                // The failed URL no longer counts as installing, so its slot is free for the next
                // pass of the loop.
                Assert.False(installer.IsInstalling(server.Url + "/missing" + i + "/android/data.bin"));
            }
        }

        [Fact]
        public void ADownloadThatNobodyListensToAnyMoreStillFinishes()
        {
            // Its progress and its end can come after the queue has let it go.
            string file = Path.Combine(work, "late", "data.bin");
            // The task is started and no reference to it is kept. Only the file appearing on disk
            // shows that it finished.
            new Daltalia.Launcher.DowloadTask(server.Url + "/1.0.0/menu/android/data.bin", file).Start();
            Assert.True(RunUntil(() => File.Exists(file)));
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            // With worldPositionStays false, the child keeps its local placement under the parent.
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        // A panel of a tile, with its named button when it has one.
        static GameObject Panel(GameObject tile, string name, string button)
        {
            GameObject panel = Child(tile, name);
            if (button != null)
                Child(panel, button).AddComponent<Button>();
            return panel;
        }

        static void Click(Component tile, string button)
        {
            // Inactive children are included because the buttons sit inside panels that may be
            // hidden. First throws if no button has that name.
            tile.GetComponentsInChildren<Button>(true).First(b => b.name == button).onClick.Invoke();
        }

        // The main menu scene as the menu package's scene would hold it: the confirmation panels and the weapon list, whose
        // inactive tile template holds the tile's panels and named buttons; the weapon loading scene holds the preloader.
        static InstallWithModernGUI WeaponMenu()
        {
            // The weapon loading scene has a preloader that saves to "weapon" and reports progress
            // on a slider.
            EngineHost.RegisterScene("WeaponLoading", () =>
            {
                GameObject root = new GameObject("WeaponLoading");
                root.AddComponent<RootContext>();
                WeaponScenesPreloader preloader = root.AddComponent<WeaponScenesPreloader>();
                preloader.SaveFolder = "weapon";
                preloader.ProgressSlider = Child(root, "Slider").AddComponent<Slider>();
            });
            EngineHost.RegisterScene("MainMenu", () =>
            {
                GameObject root = new GameObject("MainMenu");
                root.AddComponent<RootContext>();
                MainMenuUIHelper ui = root.AddComponent<MainMenuUIHelper>();
                ui.PanelUpdate = Child(root, "PanelUpdate");
                ui.PanelDelete = Child(root, "PanelDelete");
                ui.PanelAbout = Child(root, "PanelAbout");
                ui.PanelSettings = Child(root, "PanelSettings");
                // The tile template is inactive, and the list places its tiles under the "Weapons"
                // panel. The tile returned below is therefore the one the list built, not the
                // template.
                GameObject template = Child(root, "Tile");
                template.SetActive(false);
                InstallWithModernGUI tile = template.AddComponent<InstallWithModernGUI>();
                tile.UpdateObject = Panel(template, "Update", "ButtonUpdate");
                tile.DownloadObject = Panel(template, "Download", "ButtonDownload");
                tile.StartObject = Panel(template, "Start", "ButtonPlay");
                tile.ErrorObject = Panel(template, "Error", "ButtonError");
                tile.ProgressObject = Panel(template, "Progress", null);
                tile.DisableObject = Panel(template, "Disable", null);
                tile.panelProgress = Panel(template, "Loading", null);
                tile.ProgressImage = Child(template, "Fill").AddComponent<Image>();
                tile.ProgressText = Child(template, "Percent").AddComponent<Text>();
                tile.ProgressSlider = Child(template, "Slider").AddComponent<Slider>();
                tile.weaponPreview = Child(template, "Preview").AddComponent<Image>();
                tile.weaponNameText = Child(template, "Name").AddComponent<Text>();
                MainMenuWeaponsList list = root.AddComponent<MainMenuWeaponsList>();
                list.itemTemplate = template;
                list.panel = Child(root, "Weapons");
                // A single weapon item, with bundle ID "weapon", yields a single tile.
                list.weaponItems = new[] { new MainMenuWeaponsList.WeaponItem { index = 0, bundleID = "weapon", name = "Weapon" } };
            });
            EngineHost.LoadScene("MainMenu");
            return GameObject.Find("Weapons").GetComponentInChildren<InstallWithModernGUI>();
        }

        static string WeaponFolder { get { return Path.Combine(Application.persistentDataPath, "3dcontent", "1.0.0", "weapon"); } }

        [Fact]
        public void AWeaponTileDownloadsWithProgressAndPlayLoadsTheWeaponMenu()
        {
            InstallWithModernGUI tile = WeaponMenu();
            // The tile's name text comes from the list item's name.
            Assert.Equal("Weapon", tile.weaponNameText.text);
            // Nothing is installed yet, so the tile ends up showing its Download panel.
            Assert.True(RunUntil(() => tile.DownloadObject.activeSelf));
            // The tile keeps achievement progress under the weapon's name, as AchievementProgressHandler records it.
            var settings = (UserSettingsManager)RootContext.GetContainer().Resolve(typeof(UserSettingsManager));
            Assert.Contains(settings.GetSettings<Talrevan.Achievements.AchievementsSettings>().saveData.WeaponProgressData, p => p.WeaponName == "Weapon");

            Click(tile, "ButtonDownload");
            float shown = 0;
            // The slider's highest value is kept while the download runs, until the Start panel
            // shows that the weapon is installed.
            Assert.True(RunUntil(() => { shown = Math.Max(shown, tile.ProgressSlider.value); return tile.StartObject.activeSelf; }));
            Assert.True(shown > 0);
            Assert.True(File.Exists(Path.Combine(WeaponFolder, "load_scene.ab")));

            // A bundle that fails to open, on a tile without the optional loading panel, lets a later play start.
            string bundle = File.ReadAllText(Path.Combine(WeaponFolder, "load_scene.ab"));
            File.WriteAllText(Path.Combine(WeaponFolder, "load_scene.ab"), "not a bundle");
            tile.panelProgress = null;
            Click(tile, "ButtonPlay");
            EngineHost.RunFrames(5);
            // The bundle is restored after five frames, and a second Play must then pass through
            // WeaponLoading to WeaponMenu.
            File.WriteAllText(Path.Combine(WeaponFolder, "load_scene.ab"), bundle);
            Click(tile, "ButtonPlay");
            Assert.True(RunUntil(() => SceneIs("WeaponLoading")));
            Assert.True(RunUntil(() => SceneIs("WeaponMenu")));
        }

        [Fact]
        public void AWeaponTileUpdatesWhenThePackageChangesAndDeletesAfterAHeldPress()
        {
            InstallWithModernGUI tile = WeaponMenu();
            Assert.True(RunUntil(() => tile.DownloadObject.activeSelf));
            Click(tile, "ButtonDownload");
            Assert.True(RunUntil(() => tile.StartObject.activeSelf));

            // A new main.ab naming NewWeaponMenu is packed into served. After a restart, the tile
            // sees the changed package and shows Update.
            string content = Path.Combine(work, "content", "1.0.0", "weapon");
            Directory.CreateDirectory(content);
            File.WriteAllText(Path.Combine(content, "main.ab"), "scene: Assets/Scenes/NewWeaponMenu.unity\n");
            Server.Pack(Path.Combine(work, "content"), served);
            Restart();
            tile = WeaponMenu();
            Assert.True(RunUntil(() => tile.UpdateObject.activeSelf));
            Click(tile, "ButtonUpdate");
            // Clicking Update only opens the confirmation panel, and ConfirmUpdate starts the
            // download.
            Assert.True(MainMenuUIHelper.Instance.PanelUpdate.activeSelf);
            MainMenuUIHelper.Instance.ConfirmUpdate();
            Assert.True(RunUntil(() => tile.StartObject.activeSelf));
            // The installed main.ab now holds the new package's text.
            Assert.Contains("NewWeaponMenu", File.ReadAllText(Path.Combine(WeaponFolder, "main.ab")));

            // Pressed, let go and pressed again: only a press held for 1.5 s asks to delete.
            tile.StartHoldingPress();
            EngineHost.RunFrames(30);
            tile.StopHoldingPress();
            EngineHost.RunFrames(30);
            tile.StartHoldingPress();
            // The 30 frames of the first press do not carry over. After 45 frames of the second
            // press the delete panel is still hidden, and after 105 frames it is shown.
            EngineHost.RunFrames(45);
            Assert.False(MainMenuUIHelper.Instance.PanelDelete.activeSelf);
            EngineHost.RunFrames(60);
            Assert.True(MainMenuUIHelper.Instance.PanelDelete.activeSelf);
            MainMenuUIHelper.Instance.ConfirmDelete();
            // Confirming the delete returns the tile to Download and removes the installed folder.
            Assert.True(RunUntil(() => tile.DownloadObject.activeSelf));
            Assert.False(Directory.Exists(WeaponFolder));
        }

        [Fact]
        public void TheOlderTileInstallsAndRuns()
        {
            InstallWithGUI tile = null;
            EngineHost.RegisterScene("OldMenu", () =>
            {
                GameObject root = new GameObject("OldMenu");
                root.AddComponent<RootContext>();
                tile = root.AddComponent<InstallWithGUI>();
                // This tile takes the version folder URL and saves under "weapon-old", a folder
                // that Dispose does not clear, so the test deletes it at its end.
                tile.BundleURL = server.Url + "/1.0.0/weapon";
                tile.SaveFolder = "weapon-old";
                tile.RunButton = Child(root, "Run").AddComponent<Button>();
                tile.UpdateButton = Child(root, "Update").AddComponent<Button>();
                tile.DeleteButton = Child(root, "Delete").AddComponent<Button>();
                tile.gui = root.AddComponent<InstallHelperGUI>();
                tile.gui.text = Child(root, "Status").AddComponent<Text>();
            });
            EngineHost.LoadScene("OldMenu");
            // With nothing installed, Update is enabled and Run is not.
            Assert.True(RunUntil(() => tile.UpdateButton.interactable));
            Assert.False(tile.RunButton.interactable);

            tile.UpdateClick();
            // After UpdateClick finishes installing, Run becomes enabled and the bundle is on
            // disk.
            Assert.True(RunUntil(() => tile.RunButton.interactable));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "weapon-old", "load_scene.ab")));
            tile.RunClick();
            Assert.True(RunUntil(() => SceneIs("WeaponLoading")));
            DeleteFolder(Path.Combine(Application.persistentDataPath, "weapon-old"));
        }

        [Fact]
        public void ItemsListBuildsATilePerItemAndTheTileOpensItsLink()
        {
            EngineHost.RegisterScene("Menu", () =>
            {
                GameObject root = new GameObject("Menu");
                root.AddComponent<RootContext>();
                GameObject template = new GameObject("Template");
                // The template stays inactive and the list builds its tiles from it.
                template.SetActive(false);
                MainMenuOpenURLTemplate tile = template.AddComponent<MainMenuOpenURLTemplate>();
                tile.textName = new GameObject("Name").AddComponent<Text>();
                tile.textName.transform.SetParent(template.transform);
                tile.image = template.AddComponent<Image>();
                template.AddComponent<OpenURL>();
                MainMenuItemsList list = root.AddComponent<MainMenuItemsList>();
                list.panel = new GameObject("Panel");
                list.defaultTemplate = template;
                // Each MainMenuOpenURL under the root is one item, and its name and link are
                // copied into the tile built for it.
                MainMenuOpenURL item = new GameObject("Site").AddComponent<MainMenuOpenURL>();
                item.transform.SetParent(root.transform);
                item.nameItem = "Site";
                item.openURL = "http://127.0.0.1/site";
            });
            EngineHost.LoadScene("Menu");
            // One frame runs after the load before the panel's tiles are inspected.
            EngineHost.RunFrame();

            Transform panel = GameObject.Find("Panel").transform;
            Assert.Equal(1, panel.childCount);
            Assert.Equal("Site", panel.GetChild(0).GetComponent<MainMenuOpenURLTemplate>().textName.text);
            // The opened link is read back from EngineHost.LastOpenedURL.
            panel.GetChild(0).GetComponent<OpenURL>().OnOpenURL();
            Assert.Equal("http://127.0.0.1/site", EngineHost.LastOpenedURL);
        }

        // Each loader in a scene of its own, loading what it names.
        [Fact]
        public void TheLoadersLoadWhatTheyName()
        {
            // The weapon's main.ab, served as a plain file under /raw, is the bundle for the
            // loaders that read a bundle URL directly.
            string bundle = server.Url + "/raw/main.ab";
            // Loaders that need a call after their scene is built, such as a click or
            // StartLoading, set this. It is reset to null on every pass.
            Action afterLoad = null;
            Func<GameObject, Func<bool>>[] loaders =
            {
                go => { go.AddComponent<SimpleAsyncLoader>().NextSceneName = "Next"; return () => SceneIs("Next"); },
                go => { go.AddComponent<WaitAndLoadLevel>().LevelToLoadName = "Next"; return () => SceneIs("Next"); },
                go =>
                {
                    AsyncLoaderWithProgressBar l = go.AddComponent<AsyncLoaderWithProgressBar>();
                    l.NextSceneName = "Next";
                    l.ProgressSlider = go.AddComponent<Slider>();
                    return () => SceneIs("Next");
                },
                go =>
                {
                    WaitAndLoadLevelAsync l = go.AddComponent<WaitAndLoadLevelAsync>();
                    l.LevelToLoadName = "Next";
                    l.Rect = go.AddComponent<RectTransform>();
                    return () => SceneIs("Next");
                },
                go =>
                {
                    AsyncLoaderByInstallSystem l = go.AddComponent<AsyncLoaderByInstallSystem>();
                    l.BundleURL = server.Url + "/1.0.0/weapon/android/data.bin";
                    l.SaveFolder = "weapon";
                    l.Rect = go.AddComponent<RectTransform>();
                    return () => SceneIs("WeaponMenu");
                },
                go =>
                {
                    AsyncLoaderFromAssetBundle l = go.AddComponent<AsyncLoaderFromAssetBundle>();
                    l.BundleURL = bundle;
                    l.Rect = go.AddComponent<RectTransform>();
                    return () => SceneIs("WeaponInfo");
                },
                go =>
                {
                    PrefabLoading l = go.AddComponent<PrefabLoading>();
                    l.BundleURL = bundle;
                    l.AssetName = "Weapon";
                    afterLoad = l.StartLoading;
                    // The loaded prefab is instantiated under the name "Weapon(Clone)".
                    return () => GameObject.Find("Weapon(Clone)") != null;
                },
                go =>
                {
                    TestLoading l = go.AddComponent<TestLoading>();
                    l.BundleURL = bundle;
                    l.AssetName = "Weapon";
                    afterLoad = l.StartLoading;
                    return () => GameObject.Find("Weapon(Clone)") != null;
                },
                go =>
                {
                    LoadSceneOnClick l = go.AddComponent<LoadSceneOnClick>();
                    l.LevelToLoadName = "Next";
                    afterLoad = l.OnClick;
                    return () => SceneIs("Next");
                },
                go =>
                {
                    // No weapon menu was entered yet: back to the boot scene.
                    afterLoad = go.AddComponent<LoadWeaponMenuOnClick>().OnClick;
                    return () => SceneIs("Loading_scene");
                },
                go =>
                {
                    LoadMainMenuAndReleaseMemory l = go.AddComponent<LoadMainMenuAndReleaseMemory>();
                    afterLoad = () =>
                    {
                        Talrevan.StateSystem.ScenesManager scenes = (Talrevan.StateSystem.ScenesManager)RootContext.GetContainer().Resolve(typeof(Talrevan.StateSystem.ScenesManager));
                        // The menu bundle is loaded straight from the build's Content folder and
                        // handed to ScenesManager before OnClick, so the main menu can open from
                        // it.
                        scenes.InitMainMenuScene(AssetBundle.LoadFromFile(Path.Combine(AppContext.BaseDirectory, "Content", "1.0.0", "menu", "menu.ab")));
                        l.OnClick();
                    };
                    return () => SceneIs("MainMenu");
                },
            };
            // The raw bundle is copied into served once, before any loader runs.
            Directory.CreateDirectory(Path.Combine(served, "raw"));
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Content", "1.0.0", "weapon", "main.ab"), Path.Combine(served, "raw", "main.ab"));
            for (int i = 0; i < loaders.Length; i++)
            {
                // Each loader starts from a fresh engine and container.
                Restart();
                Func<bool> done = null;
                afterLoad = null;
                EngineHost.RegisterScene("Loader", () =>
                {
                    GameObject go = new GameObject("Loader");
                    go.AddComponent<RootContext>();
                    done = loaders[i](go);
                });
                EngineHost.LoadScene("Loader");
                if (afterLoad != null)
                    afterLoad();
                // The loader's index is in the failure message.
                Assert.True(RunUntil(done), "loader " + i);
            }
            // AsyncLoaderByInstallSystem saves under "weapon", a folder outside the content folder
            // that Dispose removes.
            DeleteFolder(Path.Combine(Application.persistentDataPath, "weapon"));
        }

        [Fact]
        public void StoragePersistentDataUnpacksOncePerTimeStamp()
        {
            MemoryStream pack = new MemoryStream();
            // One file, data.txt, holding the two bytes 65 and 66, is packed and carried as Base64
            // text in a TextAsset.
            new Daltalia.IO.FileSystemEncoder(pack).AddFile("data.txt", new MemoryStream(new byte[] { 65, 66 }));
            TextAsset asset = new TextAsset(Convert.ToBase64String(pack.ToArray()));
            string unpacked = Daltalia.IO.Path.ConvertPath("($builddata)/data.txt");
            // Every wake is a new start. The storage object is configured while inactive and then
            // activated, so it sees its asset and stamp when it wakes.
            Action<string> wake = stamp =>
            {
                Restart();
                GameObject go = new GameObject("Storage");
                go.SetActive(false);
                StoragePersistentData storage = go.AddComponent<StoragePersistentData>();
                storage.TextAsset = asset;
                storage.TimeStamp = stamp;
                go.SetActive(true);
            };

            // The build data of the other tests is kept aside meanwhile.
            string buildData = Daltalia.IO.Path.ConvertPath("($builddata)"), kept = Path.Combine(work, "builddata");
            // Any existing build data is moved into the work folder and restored in the finally
            // block, even when an assertion fails.
            if (Directory.Exists(buildData))
                Directory.Move(buildData, kept);
            try
            {
                wake("1");
                Assert.Equal("AB", File.ReadAllText(unpacked));
                // The unpacked file is changed to show whether a later wake writes it again.
                File.WriteAllText(unpacked, "changed");
                wake("1");
                // The same stamp leaves the changed file alone.
                Assert.Equal("changed", File.ReadAllText(unpacked));
                wake("2");
                // A new stamp unpacks again and overwrites the change.
                Assert.Equal("AB", File.ReadAllText(unpacked));
            }
            finally
            {
                DeleteFolder(buildData);
                if (Directory.Exists(kept))
                    Directory.Move(kept, buildData);
            }
        }

        [Fact]
        public void VfsToolsAndTheMd5AndVersionHelpersDoTheirPart()
        {
            // A deflated pack: the table's end, one entry (path, offset, length), then the data.
            MemoryStream raw = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(raw);
            // A placeholder for the table's end is written first. The entry is the path, an offset
            // of 0 and a length of 3.
            writer.Write(0L);
            writer.Write("dir/a.txt");
            writer.Write(0L);
            writer.Write(3L);
            long tableEnd = raw.Position;
            writer.Write(new byte[] { 120, 121, 122 });
            raw.Position = 0;
            // Once the table's length is known, its end is written over the placeholder.
            writer.Write(tableEnd);
            // The entry's offset field starts 16 bytes before the table's end (two longs). It is
            // set to the table's end, where the data begins.
            raw.Position = tableEnd - 16;
            writer.Write(tableEnd);
            MemoryStream deflated = new MemoryStream();
            // The DeflateStream leaves deflated open and flushes the compressed bytes when it is
            // disposed.
            using (DeflateStream deflate = new DeflateStream(deflated, CompressionLevel.Optimal, true))
                deflate.Write(raw.ToArray(), 0, (int)raw.Length);

            global::FileSystemDecoder decoder = new global::FileSystemDecoder(deflated.ToArray());
            Assert.True(decoder.FileExists("dir/a.txt"));
            // Extracting recreates dir/a.txt under the work folder.
            decoder.ExtractAll(work);
            string file = Path.Combine(work, "dir", "a.txt");
            Assert.Equal("xyz", File.ReadAllText(file));

            Assert.Equal("d16fb36f0911f878998c136191af705e", MD5Hash.GetMD5Hash(file));
            // The bundle version keeps the major and minor parts and sets the last part to 0, so
            // "1.2.3" gives "1.2.0".
            Assert.Equal("1.2.0", VersionDescTools.GetBundlesVersion("1.2.3"));
            Assert.Equal("1.0.0", VersionDesc.Data.version);
            Assert.Equal("http://127.0.0.1:48931", ((HostInfoSettings)Resources.Load("HostInfo")).hostURLs[0]);
        }

        [Fact]
        public void MainInitRegistersForPush()
        {
            string logged = null;
            // Log keeps only the last message received while MainInit is added. The handler is
            // removed right after.
            Application.logMessageReceived += Log;
            new GameObject("Init").AddComponent<MainInit>();
            Application.logMessageReceived -= Log;

            Assert.True(UTNotifications.Manager.Instance.Initialized);
            Assert.Equal("registration Id is " + UTNotifications.Manager.Instance.RegistrationId, logged);
            // MainInit also sets the target frame rate to 60.
            Assert.Equal(60, Application.targetFrameRate);

            void Log(string message, string stack, LogType type) { logged = message; }
        }
    }
}
