/*
 * Exercises the scene-level helper components against the engine host. It covers help screens
 * shown once and remembered in user settings, and quality presets chosen from device memory and
 * applied to post effects and texture limits across scene loads. It also covers scene-root
 * initialization, idle auto-scrolling, fade-in, platform switching, version checks, quality and
 * toggle UI, logging to a text and button tinting. Shared state lives in the root container's user
 * settings and in the engine host, which the constructor and Dispose reset around every test.
 * Components whose fields must be set before Awake are built on inactive objects and then
 * activated.
 */
using System;
using System.Linq;
using Daltalia.DependencyInjection;
using Daltalia.UI.RelativeToCamera.Fader;
using Daltalia.UserSettings;
using Talrevan.StateSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Preset = QualitySettingsMatrix.QualityPreset;

namespace Game.Tests.RootScripts
{
    // Matched by its type name only, as the post-effect component of a scene camera.
    public class AmplifyColorEffect : MonoBehaviour { }

    /// <summary>
    /// Counts OnInit calls and reports whether the container filled its injected field, so a test
    /// can tell which initializers were reached and injected.
    /// </summary>
    public class CountedInitializer : InactiveInitializer
    {
        [Inject] private readonly UserSettingsManager settings;
        public int Inits;
        public bool Injected { get { return settings != null; } }
        public override void OnInit() { Inits++; base.OnInit(); }
    }

    public class RootScriptsTests : IDisposable
    {
        /// <summary>
        /// Reset on both sides, so no test sees objects, scenes or time left by another.
        /// </summary>
        public RootScriptsTests() { EngineHost.Reset(); }
        public void Dispose() { EngineHost.Reset(); }

        static object Resolve(Type type) { return RootContext.GetContainer().Resolve(type); }

        static T Settings<T>() where T : Daltalia.UserSettings.UserSettings
        {
            return ((UserSettingsManager) Resolve(typeof(UserSettingsManager))).GetSettings<T>();
        }

        // Components whose fields are set before Awake, as scene data would be.
        static T Inactive<T>(string name) where T : Component
        {
            var go = new GameObject(name);
            // Awake does not run while the object is inactive, so the caller can fill fields first
            // and then call SetActive(true).
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static GameObject Child(GameObject parent, string name, bool active)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        static HelpWindow Window(string name, HelpElement element)
        {
            // Pairs a window name with the single help element shown under that name.
            return new HelpWindow { name = name, elements = new[] { element } };
        }

        [Fact]
        public void HelpScreensShowByNameAndFirstRunHelpOnlyOnce()
        {
            // Cleared so the intro counts as never shown.
            Settings<Daltalia.HelpSettings>().helpScreensStarted = new string[0];
            var ui = new GameObject("ui");
            var intro = Child(ui, "intro", false).AddComponent<HelpElement>();
            var other = Child(ui, "other", false).AddComponent<HelpElement>();
            var windows = new[] { Window("intro", intro), Window("other", other) };

            var starter = Inactive<HelpStarter>("help");
            starter.defaultHelpName = "intro";
            starter.helpWindows = windows;
            starter.gameObject.SetActive(true);
            EngineHost.RunFrame();
            Assert.True(intro.gameObject.activeSelf);
            Assert.False(other.gameObject.activeSelf);
            starter.CloseHelpScreens();
            Assert.False(intro.gameObject.activeSelf);

            // Remembered: the next start (and the next run) does not show it again; a button still can.
            var fresh = new UnityContainer();
            // A fresh container has its own settings manager, so finding "intro" there shows the
            // name was written out, not only kept in memory.
            fresh.Init();
            Assert.Equal(new[] { "intro" }, ((UserSettingsManager) fresh.Resolve(typeof(UserSettingsManager))).GetSettings<Daltalia.HelpSettings>().helpScreensStarted);
            var again = Inactive<HelpStarter>("help2");
            again.defaultHelpName = "intro";
            again.helpWindows = windows;
            again.gameObject.SetActive(true);
            EngineHost.RunFrame();
            // The default help is skipped because its name is already listed.
            Assert.False(intro.gameObject.activeSelf);
            var click = ui.AddComponent<HelpClick>();
            click.OnHelpFirstActivate("other");
            Assert.True(other.gameObject.activeSelf);
            // The default-help button still shows intro even though it was already seen.
            click.OnShowDefaultHelp();
            Assert.True(intro.gameObject.activeSelf);
            // Each name is recorded once, in the order first shown; reopening intro adds no
            // duplicate.
            Assert.Equal(new[] { "intro", "other" }, Settings<Daltalia.HelpSettings>().helpScreensStarted);
        }

        [Fact]
        public void GameSceneHelpFollowsTheGameMode()
        {
            Settings<Daltalia.HelpSettings>().helpScreensStarted = new string[0];
            var ui = new GameObject("ui");
            var assemble = Child(ui, "assemble", false).AddComponent<HelpElement>();
            var game = Child(ui, "game", false).AddComponent<HelpElement>();
            // A fresh starter is activated for each mode; DemoDissasemble opens helpAssm and
            // GameAssemble opens helpGame, and both names end up recorded in that order.
            foreach (var mode in new[] { GamePlayType.DemoDissasemble, GamePlayType.GameAssemble })
            {
                ((GameSettings) Resolve(typeof(GameSettings))).gamePlayType = mode;
                var starter = Inactive<HelpStarterGameScene>("help");
                starter.helpWindows = new[] { Window("helpAssm", assemble), Window("helpGame", game) };
                starter.gameObject.SetActive(true);
                EngineHost.RunFrame();
            }
            Assert.True(assemble.gameObject.activeSelf);
            Assert.True(game.gameObject.activeSelf);
            Assert.Equal(new[] { "helpAssm", "helpGame" }, Settings<Daltalia.HelpSettings>().helpScreensStarted);
        }

        /// <summary>
        /// Builds SceneRoot, then Camera, then an inactive "effects" child holding the effect
        /// component, and returns that component.
        /// </summary>
        static AmplifyColorEffect SceneWithEffect()
        {
            var root = new GameObject("SceneRoot");
            var cam = Child(root, "Camera", true);
            cam.AddComponent<Camera>();
            return Child(cam, "effects", false).AddComponent<AmplifyColorEffect>();
        }

        /// <summary>
        /// One mobile preset: its name, whether post effects are on and the master texture limit it
        /// applies.
        /// </summary>
        static QualityContentLevels.QualityLevelPresetMobile Mobile(string name, bool postEffects, int textureLimit)
        {
            return new QualityContentLevels.QualityLevelPresetMobile {
                name = name,
                postEffectSettings = new QualityContentLevels.PostEffectSettings { postEffects = postEffects },
                qualitySettingsParams = new QualityContentLevels.QualitySettingsParams { masterTextureLimit = textureLimit }
            };
        }

        /// <summary>
        /// One memory row: a RAM bound and the preset for each video-memory bound within it.
        /// </summary>
        static QualitySettingsMatrix.QualityItem Row(int ram, params (int vram, Preset preset)[] video)
        {
            return new QualitySettingsMatrix.QualityItem {
                ram = ram,
                video = video.Select(v => new QualitySettingsMatrix.QualitySubItem { vram = v.vram, preset = v.preset }).ToArray()
            };
        }

        static QualitySettingsManager QualityManager()
        {
            var manager = (QualitySettingsManager) Resolve(typeof(QualitySettingsManager));
            manager.CurrentPreset = Preset.Undefined; // as on a first run
            return manager;
        }

        [Fact]
        public void QualityPresetIsPickedFromMemoryOnFirstRunAppliedAndKept()
        {
            var manager = QualityManager();
            var effect = SceneWithEffect();
            // Disabled first, so finding it enabled later shows the preset was applied.
            effect.enabled = false;
            // The stand-in device has 4096 MB of memory and 1024 MB of video memory.
            new GameObject("matrix").AddComponent<QualitySettingsMatrix>().androidMemory = new[] {
                Row(2048, (4096, Preset.Low)), Row(8192, (512, Preset.Middle), (4096, Preset.High)) };

            var levels = Inactive<QualityContentLevels>("quality");
            levels.qualityLevelsMobile = new[] { Mobile("Low", false, 2), Mobile("Middle", true, 1), Mobile("High", true, 0) };
            // Set to a value no preset uses, so reading 0 afterwards can only come from the High
            // preset.
            UnityEngine.QualitySettings.masterTextureLimit = 3;
            // Activating runs the first-run pick and applies it at once, without a frame.
            levels.gameObject.SetActive(true);
            // The expected High lies in the 8192 row at the 4096 entry; the 2048 row is below the
            // device's 4096 MB, and the 512 entry is below its 1024 MB.
            Assert.Equal(Preset.High, manager.CurrentPreset);
            Assert.True(effect.enabled);
            Assert.Equal(0, UnityEngine.QualitySettings.masterTextureLimit);

            // The lower-case name selects the preset named "Low", which turns post effects off and
            // sets the texture limit to 2.
            manager.SetQuality("low");
            Assert.False(effect.enabled);
            Assert.Equal(2, UnityEngine.QualitySettings.masterTextureLimit);

            // A new scene's cameras get the preset; the applier lives on.
            EngineHost.RegisterScene("next", () => SceneWithEffect().enabled = true);
            // The new scene's builder enables its effect; after one frame the surviving applier
            // has switched it off to match Low.
            SceneManager.LoadScene("next");
            EngineHost.RunFrame();
            // Unity's overloaded == makes a destroyed component compare equal to null, so this
            // checks that the applier survived the scene load.
            Assert.True(levels != null);
            Assert.False(GameObject.Find("SceneRoot").GetComponentInChildren<AmplifyColorEffect>(true).enabled);

            // Kept for the next run.
            var next = new UnityContainer();
            next.Init();
            var nextManager = (QualitySettingsManager) next.Resolve(typeof(QualitySettingsManager));
            // A separate container and an explicit Init read back the preset chosen by SetQuality
            // above.
            nextManager.Init();
            Assert.Equal(Preset.Low, nextManager.CurrentPreset);
        }

        [Fact]
        public void SceneRootInitializesEveryInactiveInitializerBelowIt()
        {
            var root = new GameObject("SceneRoot");
            var active = Child(root, "a", true).AddComponent<CountedInitializer>();
            // c is active itself but sits under the inactive b; d sits under another root
            // entirely.
            var inactive = Child(Child(root, "b", false), "c", true).AddComponent<CountedInitializer>();
            var outside = Child(new GameObject("other"), "d", false).AddComponent<CountedInitializer>();
            root.AddComponent<SceneRoot>();
            EngineHost.RunFrame();
            // Each initializer below the root runs exactly once, whether or not its hierarchy is
            // active; the outside one never runs and gets no injection.
            Assert.Equal(new[] { 1, 1, 0 }, new[] { active.Inits, inactive.Inits, outside.Inits });
            Assert.True(inactive.Injected);
            Assert.False(outside.Injected);
        }

        [Fact]
        public void ScrollbarScrollsAfterIdleUntilTheMouseMoves()
        {
            new GameObject("root").AddComponent<RootContext>();
            var bar = new GameObject("bar").AddComponent<Scrollbar>();
            bar.value = 1f;
            var scroll = Inactive<ScrollAnimation>("scroll");
            scroll.scrollbar = bar;
            scroll.gameObject.SetActive(true);
            EngineHost.RunFrames(290); // 5 s at 60 frames a second
            // At about 4.8 s the bar has not moved.
            Assert.Equal(1f, bar.value);
            EngineHost.RunFrames(30);
            // By 320 frames, past the idle time, scrolling has begun and the value has fallen
            // below 1.
            Assert.True(bar.value < 1f);

            // Moving the mouse by one pixel counts as activity.
            InputHost.SetMousePosition((Vector2) UnityEngine.Input.mousePosition + Vector2.one);
            EngineHost.RunFrames(2);
            // Two frames let the movement register; after that the value must not change for 200
            // frames.
            var held = bar.value;
            EngineHost.RunFrames(200);
            Assert.Equal(held, bar.value);
        }

        [Fact]
        public void ElementFadesInAtStart()
        {
            // The fader manager redraws the element each frame for the main camera.
            new GameObject("root").AddComponent<RootContext>();
            var cam = new GameObject("camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            var go = new GameObject("marker");
            // Kept inactive until every component is added, so none of them starts before the
            // others exist.
            go.SetActive(false);
            var text = Child(go, "Text", true).AddComponent<Text>();
            go.AddComponent<FadeableUIElementMonoBehavior>();
            var fade = go.AddComponent<FadebleElementFadedStart>();
            go.SetActive(true);
            EngineHost.RunFrame();
            // Alpha starts near zero after the first frame, is 0.5 to one decimal place by frame
            // 15 and fully opaque by frame 35, by which time the starter component has disabled
            // itself.
            Assert.True(text.color.a < 0.1f);
            EngineHost.RunFrames(14);
            Assert.Equal(0.5f, text.color.a, 1);
            EngineHost.RunFrames(20);
            Assert.Equal(1f, text.color.a);
            Assert.False(fade.enabled);
        }

        [Fact]
        public void PlatformSwitcherEnablesAllowedComponentsAndDropsTheOthers()
        {
            var go = new GameObject("switch");
            // Two instances of the same type are told apart only by the platform each is
            // registered for.
            var mobile = go.AddComponent<AmplifyColorEffect>();
            var pc = go.AddComponent<AmplifyColorEffect>();
            mobile.enabled = false;
            var switcher = go.AddComponent<PlatformComponentSwitcher>();
            switcher.stateComponents.Add(new PlatformComponentSwitcher.StateComponents { component = mobile, platform = (int) PlatformMask.PlatformID.Mobile });
            switcher.stateComponents.Add(new PlatformComponentSwitcher.StateComponents { component = pc, platform = (int) PlatformMask.PlatformID.PC });

            // PC enables only the PC entry; the mobile one stays off and, with false, stays in
            // place.
            switcher.Switch("PC", false);
            Assert.False(mobile.enabled);
            Assert.True(pc.enabled);
            // Android maps to the Mobile entry; with true, the non-matching PC component is
            // destroyed, which Unity's == reports as null.
            switcher.Switch("Android", true);
            Assert.True(mobile.enabled);
            Assert.True(pc == null);
        }

        [Fact]
        public void AboutPanelOpensOnceForEachNewVersionAndTheVersionIsShown()
        {
            // Stored as "0.0.1", so the first activation opens the panel and rewrites the stored
            // value.
            Settings<Daltalia.LastStartVersionSettings>().version = "0.0.1";
            var about = new GameObject("about");
            for (var run = 0; run < 2; run++)
            {
                about.SetActive(false);
                var checker = Inactive<LastStartVersionChecker>("checker");
                checker.aboutPanel = about;
                checker.gameObject.SetActive(true);
                EngineHost.RunFrame();
                // Only the first of the two runs opens the panel; the second finds the current
                // version already stored.
                Assert.Equal(run == 0, about.activeSelf);
            }
            Assert.Equal(VersionDesc.Data.version, Settings<Daltalia.LastStartVersionSettings>().version);

            var label = new GameObject("version").AddComponent<Text>();
            label.gameObject.AddComponent<GUIVersion>();
            // GUIVersion writes the version into the label as soon as it is added, without a
            // frame.
            Assert.Equal(VersionDesc.Data.version, label.text);
        }

        [Fact]
        public void QualityListSelectsTheCurrentPresetAndChangesIt()
        {
            var manager = QualityManager();
            // Middle is set before the list starts, so the initial selection can be checked.
            manager.SetQuality(Preset.Middle);
            var list = Inactive<GUIQualitySettings>("list");
            var toggles = new[] { "Low", "Middle", "High" }.Select((name, i) => {
                var item = Child(list.gameObject, "Toggle " + i, true);
                item.AddComponent<Toggle>();
                item.AddComponent<GUIQualityItem>().qualityName = name;
                return item.GetComponent<Toggle>();
            }).ToArray();
            list.gameObject.SetActive(true);
            EngineHost.RunFrame();
            // After one frame, only the toggle whose name matches the current preset is on.
            Assert.Equal(new[] { false, true, false }, toggles.Select(t => t.isOn));

            toggles[2].isOn = true;
            Assert.Equal(Preset.High, manager.CurrentPreset);
            // Switching a toggle off leaves the preset unchanged; only switching one on changes
            // it.
            toggles[2].isOn = false;
            Assert.Equal(Preset.High, manager.CurrentPreset);
        }

        [Fact]
        public void DisplayFullscreenFpsLogAndTextSizing()
        {
            var full = Screen.fullScreen;
            new GameObject("fs").AddComponent<SetFullscreen>().OnChangeFullscreen();
            // One call flips the fullscreen state, whatever it was.
            Assert.Equal(!full, Screen.fullScreen);

            var fps = new GameObject("fps").AddComponent<FpsControl>();
            fps.GuiText = fps.gameObject.AddComponent<Text>();
            var log = new GameObject("log").AddComponent<WriteLogsToUI>();
            log.text = log.gameObject.AddComponent<Text>();
            // Plain logs are left out, while warnings and errors are appended as given, so the
            // trailing space joins the two words.
            Debug.Log("plain ");
            Debug.LogWarning("careful ");
            Debug.LogError("broken");
            Assert.Equal("careful broken", log.text.text);

            var text = new GameObject("text").AddComponent<Text>();
            text.rectTransform.sizeDelta = new Vector2(100, 10);
            text.text = new string('x', 30);
            text.gameObject.AddComponent<TextAutoSize>();
            // The size arrives as a string and ends up as a font size of 20.
            text.gameObject.AddComponent<ChangeTextSize>().ChangeSize("20");
            EngineHost.RunFrames(40);
            // After 40 frames the counter shows 1 divided by the frame time, to two decimals,
            // followed by FPS.
            Assert.Equal(string.Format("{0:F2} FPS", 1f / EngineHost.FrameTime), fps.GuiText.text);
            Assert.Equal(20, text.fontSize);
            // The width stays at 100 while the height grows from 10 to 60 for the thirty
            // characters.
            Assert.Equal(new Vector2(100, 60), text.rectTransform.sizeDelta);
        }

        [Fact]
        public void MultiTargetButtonTintsEveryGraphic()
        {
            var go = new GameObject("button");
            var label = Child(go, "label", true).AddComponent<Text>();
            var image = go.AddComponent<Image>();
            var options = go.AddComponent<MultiTargetButtonOptions>();
            options.AltNormal = Color.blue;
            options.AltDisabled = Color.red;
            var button = go.AddComponent<MultiTargetButton>();
            // The alternative normal colour reaches the child label's renderer as soon as the
            // button is added.
            Assert.Equal(Color.blue, label.canvasRenderer.GetColor());

            button.interactable = false;
            // When disabled, the label takes AltDisabled while the image keeps the button's own
            // disabled colour.
            Assert.Equal(Color.red, label.canvasRenderer.GetColor());
            Assert.Equal(button.colors.disabledColor, image.canvasRenderer.GetColor());
        }

        [Fact]
        public void TogglesSwitchesAndReset()
        {
            var panel = new GameObject("panel");
            GameObject on = Child(panel, "on", true), off = Child(panel, "off", true), mirror = Child(panel, "mirror", true);
            var go = Child(panel, "toggle", true);
            var toggle = go.AddComponent<Toggle>();
            var show = go.AddComponent<ToggleObject>();
            show.objectOn = on;
            show.objectOff = off;
            var background = go.AddComponent<ToggleSwitchBackground>();
            GameObject onBack = Child(panel, "onBack", false), offBack = Child(panel, "offBack", false);
            background.OnStateBackground = onBack;
            background.OffStateBackground = offBack;
            EngineHost.RunFrame();
            // After one frame the toggle is off: the off object and the off background show, and
            // the on ones do not.
            Assert.Equal(new[] { false, true, false, true }, new[] { on, off, onBack, offBack }.Select(o => o.activeSelf));

            var mirrored = mirror.AddComponent<ToggledObject>();
            // Flips the toggle on; the handlers below are then called by hand with it.
            mirrored.InvertToggle(toggle);
            background.OnToggle(toggle);
            mirrored.OnToggle(toggle);
            Assert.Equal(new[] { true, false, true, false, true }, new[] { on, off, onBack, offBack, mirror }.Select(o => o.activeSelf));
            toggle.interactable = false;
            mirrored.InvertToggleIfInteractable(toggle);
            Assert.True(toggle.isOn);

            var tint = go.AddComponent<Image>();
            var color = go.AddComponent<ToggleColor>();
            color.off = Color.grey;
            // Passing false applies the off colour to the Image on the same object.
            color.ToggleGraphicColor(false);
            Assert.Equal(Color.grey, tint.color);

            var swap = panel.AddComponent<SwitchState>();
            swap.state1 = on;
            swap.state2 = off;
            // Starting with state1 shown and state2 hidden, one ChangeState swaps them.
            swap.ChangeState();
            Assert.Equal(new[] { false, true }, new[] { on.activeSelf, off.activeSelf });

            var reset = new GameObject("reset").AddComponent<ResetUI>();
            reset.panel = panel.transform;
            EngineHost.RunFrame();
            // OnReset turns the panel's toggle off, and the on and off objects show the off state
            // again.
            reset.OnReset();
            Assert.False(toggle.isOn);
            Assert.Equal(new[] { false, true }, new[] { on.activeSelf, off.activeSelf });
        }
    }
}
