/*
 * Drives the game's scene code through fake engine and input hosts. Each test builds the objects a
 * scene would hold, feeds mouse, touch and key input frame by frame, and checks materials, texts,
 * active objects, loaded scenes and recorded analytics. The constructor resets the hosts, loads
 * the Game scene and adds a RootContext, so Resolve reaches a fresh container for settings such as
 * GameSettings and UISettings. Build assembles a two-step weapon with its camera, UI, counter,
 * timer and ray cast controller; Click and Tap then aim input at a component's screen point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using Talrevan;
using Talrevan.Audio;
using Talrevan.Controllers;
using Talrevan.InfoMode;
using Talrevan.Loading;
using Talrevan.StateSystem;
using Talrevan.StateSystem.UI;
using Talrevan.UI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.GamePlay
{
    // A signed-in player whose leaderboard posts are kept.
    public class RecordingSocial : ISocialPlatform, ILocalUser
    {
        /// <summary>
        /// Each reported score as board=score; the timed game test looks for its board and score
        /// here.
        /// </summary>
        public readonly List<string> Scores = new List<string>();
        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return true; } }
        /// <summary>
        /// Every callback reports success at once, so code waiting on it goes on in the same call.
        /// </summary>
        public void Authenticate(Action<bool> callback) { callback(true); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(true); }
        public void ReportScore(long score, string board, Action<bool> callback) { Scores.Add(board + "=" + score); callback(true); }
        public void ShowAchievementsUI() { }
    }

    public class GameTests : IDisposable
    {
        // The game scene as its editor data holds it: a weapon with two numbered steps, the second one skinned.
        class Weapon
        {
            /// <summary>
            /// Handles kept by Build so tests can reach the objects they click and check.
            /// </summary>
            public ActionStarter Starter;
            public AnimAction[] Parts;
            public Arrow Arrow;
            public GameObject Overlay;
            public UIHelper Ui;
            public DetailsCounter Counter;
            public CameraAnchorController Anchor;
            public Camera Tap;
            public Animation Anim;
        }

        /// <summary>
        /// Resting material of both parts; MaterialOf compares names, so "Steel" is what tests
        /// expect once a highlight ends.
        /// </summary>
        static readonly Material Steel = Mat("Steel");

        public GameTests()
        {
            EngineHost.Reset();
            InputHost.Reset();
            LifetimeExternalControll.Reset();
            AnalyticsHost.Events.Clear();
            // A 1280 by 720 screen at 320 dpi; the points WorldToScreenPoint gives for clicks
            // depend on it.
            EngineHost.SetScreen(1280, 720, 320);
            EngineHost.LoadScene("Game");
            new GameObject("root").AddComponent<RootContext>();
            // The UI is unlocked here so button handlers act from the start.
            Resolve<UISettings>().UiLocked = false;
            // Cleared here; the finished-panel test sets it so exit loads the menu scene.
            Settings.WeaponMenuSceneName = null;
            // Weapon id "ak" is the value analytics events carry, as several event asserts check.
            Make<UAWeaponID>("weapon id", u => u.id = "ak");
        }

        public void Dispose()
        {
            Social.Active = null;
            InputHost.Reset();
            EngineHost.Reset();
        }

        /// <summary>
        /// Goes through RootContext's container, so it needs the RootContext added in the
        /// constructor.
        /// </summary>
        static T Resolve<T>() { return (T)RootContext.GetContainer().Resolve(typeof(T)); }

        static GameSettings Settings { get { return Resolve<GameSettings>(); } }

        static Material Mat(string name) { return new Material(Shader.Find("Standard")) { name = name }; }

        static GameObject Go(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            // With worldPositionStays false the child keeps its local transform under the parent.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        // A component whose fields are filled before Awake, as scene data would be.
        static T Make<T>(string name, Action<T> setup = null, GameObject parent = null) where T : Component
        {
            // Created inactive so setup runs first; activating then wakes the component with its
            // fields set.
            var go = Go(name, parent, false);
            var component = go.AddComponent<T>();
            if (setup != null) setup(component);
            go.SetActive(true);
            return component;
        }

        static void Set(object target, string field, object value)
        {
            // Only private instance fields are found; for any other name GetField gives null and
            // SetValue throws.
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// Materials set through a renderer's material property are copies named with "
        /// (Instance)"; removing it lets tests compare the plain names.
        /// </summary>
        static string MaterialOf(Component c) { return c.GetComponent<Renderer>().sharedMaterials[0].name.Replace(" (Instance)", ""); }

        /// <summary>
        /// Find looks up a direct child by name, and activeSelf ignores whether the parent is
        /// active.
        /// </summary>
        static bool Shown(GameObject parent, string child) { return parent.transform.Find(child).gameObject.activeSelf; }

        /// <summary>
        /// Frames at 60 per second plus one: 1.5 s runs 91 frames, 1 s runs 61, 0.5 s runs 31.
        /// </summary>
        static void Frames(float seconds) { EngineHost.RunFrames((int)(seconds * 60) + 1); }

        static void Key(KeyCode key)
        {
            // The key is held for one frame and released in the next, so both the press and the
            // release are seen.
            InputHost.SetKey(key, true);
            EngineHost.RunFrame();
            InputHost.SetKey(key, false);
            EngineHost.RunFrame();
        }

        /// <summary>
        /// The most recent analytics event as its name and values; asserts read its value keys.
        /// </summary>
        static KeyValuePair<string, Dictionary<string, object>> LastEvent { get { return AnalyticsHost.Events.Last(); } }

        static void MakeShaderChange()
        {
            Make<ShaderChange>("Shaders", s =>
            {
                // The fields are private, so they are written by reflection before the component
                // wakes; the names are what MaterialOf returns in the tests.
                Set(s, "ReferenceMaterial", new[] { Steel });
                Set(s, "ChangeMaterial", new[] { Mat("Change") });
                Set(s, "MotionMaterial", new[] { Mat("Motion") });
                Set(s, "BadMaterial", new[] { Mat("Bad") });
            });
        }

        static Camera MainCamera()
        {
            // Tagged MainCamera so it counts as the main camera; at z = -10 looking along +z it
            // sees the weapon near the origin.
            return Make<Camera>("Main Camera", c => { c.gameObject.tag = "MainCamera"; c.transform.position = new Vector3(0, 0, -10); });
        }

        static OrbitViewCamera Orbit()
        {
            // Built inactive so the child Camera exists before OrbitViewCamera wakes.
            var root = Go("OrbitViewCamera", null, false);
            root.transform.position = new Vector3(0, 0, -10);
            Go("Camera", root).AddComponent<Camera>();
            var orbit = root.AddComponent<OrbitViewCamera>();
            root.SetActive(true);
            return orbit;
        }

        static Weapon Build(GamePlayType mode)
        {
            // The mode is set before any game component wakes, so each starts in it.
            Settings.gamePlayType = mode;
            var w = new Weapon();
            w.Tap = MainCamera();
            MakeShaderChange();
            Orbit();
            // The anchor moves the view toward a step's look point; the first test checks where it
            // stops.
            w.Anchor = Make<CameraAnchorController>("Anchor", a => a.MovementCamera = Go("Movement Camera", null, false));
            w.Ui = Make<UIHelper>("UI", u =>
            {
                u.BackButton = Go("Back", null, false);
                u.AssembleObj = Go("Assembled", null, false);
                u.DissasembleObj = Go("Disassembled", null, false);
                u.DemoAssembleObj = Go("Demo end", null, false);
                u.GameEndObject = Go("Game end", null, false);
                u.Instructions = Go("Instructions", null, false);
            });
            w.Counter = Make<DetailsCounter>("Counter", d =>
            {
                d.DetailNamePanel = Go("Name panel");
                d.DetailCountPanel = Go("Count panel");
                d.DetailName = Go("Name").AddComponent<Text>();
                d.DetailsText = Go("Count").AddComponent<Text>();
            });
            Make<GameTimer>("Timer", t => t.TimerText = Go("Time").AddComponent<Text>());
            Make<RayCastController>("Taps");

            var weapon = Go("Weapon", null, false);
            w.Anim = weapon.AddComponent<Animation>();
            foreach (var clip in new[] { "1", "2", "IdleDiss" })
                w.Anim.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
            // No default clip, so nothing plays when the weapon is activated.
            w.Anim.clip = null;
            w.Overlay = Go("Overlay", weapon);
            // Overlay children named by step number start hidden; the tests expect a step's child
            // shown once it has played.
            Go("1", w.Overlay, false);
            Go("2", w.Overlay, false);
            w.Parts = new AnimAction[2];
            for (int i = 0; i < 2; i++)
            {
                var part = Go("part" + (i + 1), weapon);
                // Part 1 at x = -2 and part 2 at x = 2, so their screen points are well apart.
                part.transform.position = new Vector3(i == 0 ? -2 : 2, 0, 0);
                if (i == 0)
                {
                    // Part 1 has a box collider and a mesh renderer, so it can be clicked at once.
                    part.AddComponent<BoxCollider>();
                    part.AddComponent<MeshRenderer>().sharedMaterials = new[] { Steel };
                }
                else
                {
                    // Its collider gets the skinned mesh only once a step has baked it.
                    var skinned = part.AddComponent<SkinnedMeshRenderer>();
                    skinned.sharedMaterials = new[] { Steel };
                    skinned.sharedMesh = new Mesh();
                    part.AddComponent<MeshCollider>();
                    part.AddComponent<SkinnedCollisionHelper>();
                }
                var look = Go("look", part);
                // The look point sits 3 units toward the camera, so for part 1 the anchor test
                // expects the camera at (-2, 0, -3).
                look.transform.position = part.transform.position + new Vector3(0, 0, -3);
                var action = w.Parts[i] = part.AddComponent<AnimAction>();
                // DetailName is the text the counter's name panel shows when the part is picked.
                action.DetailName = "Part" + (i + 1);
                action.SubActions = new List<GameObject>();
                action.TargetPosition = look;
                action.TargetRotation = part;
            }
            var arrow = Go("arrow", weapon, false);
            // Placed 1.5 units above part 1 and inactive until part 1 is picked.
            arrow.transform.position = new Vector3(-2, 1.5f, 0);
            arrow.AddComponent<BoxCollider>();
            w.Arrow = arrow.AddComponent<Arrow>();
            // A forward arrow of part 1, so clicking it plays part 1's step.
            w.Parts[0].ForwardArrow.Add(w.Arrow);
            w.Starter = weapon.AddComponent<ActionStarter>();
            // Step order is list order, so part 1 is step 1 of 2.
            w.Starter.ActionsList = w.Parts.Cast<BasicAction>().ToList();
            w.Starter.ModelOverlay = w.Overlay.transform;
            // Both demo delays are 0.2 s, so the demo ends well within the demo test's 600-frame
            // loop.
            w.Starter.DemoWaitNextTime = w.Starter.demoDelay = 0.2f;
            weapon.SetActive(true);
            // Three frames let the components start and run their first updates before the test
            // acts.
            EngineHost.RunFrames(3);
            return w;
        }

        static void Click(Weapon w, Component target)
        {
            // The mouse is put on the component's screen point, pressed for one frame and released
            // in the next.
            InputHost.SetMousePosition(w.Tap.WorldToScreenPoint(target.transform.position));
            InputHost.SetMouseButton(0, true);
            EngineHost.RunFrame();
            InputHost.SetMouseButton(0, false);
            EngineHost.RunFrame();
        }

        static void Tap(Weapon w, Component from, Component to)
        {
            // The touch begins on from and ends on to, one frame each, and then all touches are
            // cleared for one more frame.
            foreach (var step in new[] { (from, TouchPhase.Began), (to, TouchPhase.Ended) })
            {
                InputHost.SetTouches(new UnityEngine.Touch { fingerId = 0, phase = step.Item2, position = w.Tap.WorldToScreenPoint(step.Item1.transform.position) });
                EngineHost.RunFrame();
            }
            InputHost.SetTouches();
            EngineHost.RunFrame();
        }

        [Fact]
        public void LearningDisassemblyHighlightsThenPlaysAStepMarksWrongPartsAndStepsBack()
        {
            var w = Build(GamePlayType.Dissasemble);
            var back = Make<StepBack>("Step back");
            // The counter reads current step over total steps.
            Assert.Equal("1 / 2", w.Counter.DetailsText.text);

            Click(w, w.Parts[0]);
            // Picking the right part highlights it with Change, shows its name and arrow, and
            // starts moving the camera.
            Assert.Equal("Change", MaterialOf(w.Parts[0]));
            Assert.Equal("Part1", w.Counter.DetailName.text);
            Assert.True(w.Arrow.gameObject.activeSelf);
            Assert.True(w.Anchor.isMoving);
            // 1.5 s (91 frames) is enough for the camera move to finish at the look point.
            Frames(1.5f);
            Assert.False(w.Anchor.isMoving);
            Assert.True(Vector3.Distance(new Vector3(-2, 0, -3), w.Anchor.CurrentCameraPosition) < 0.01f);

            // The arrow click plays clip "1" with the Motion material and hides the arrow; after 1
            // s the step is done.
            Click(w, w.Arrow);
            Assert.Equal("Motion", MaterialOf(w.Parts[0]));
            Assert.True(w.Anim.IsPlaying("1"));
            Assert.False(w.Arrow.gameObject.activeSelf);
            Frames(1);
            Assert.True(Shown(w.Overlay, "1"));
            // Step 1 is done, so the counter reads 2 / 2, part 1 is back in Steel and the back
            // button shows.
            Assert.Equal("2 / 2", w.Counter.DetailsText.text);
            Assert.Equal("Steel", MaterialOf(w.Parts[0]));
            Assert.True(w.Ui.BackButton.activeSelf);

            // The step baked the skinned part into its collider, so it can be tapped now.
            Click(w, w.Parts[1]);
            Assert.Equal("Change", MaterialOf(w.Parts[1]));
            // Part 1 is not the current step, so it is marked Bad, part 2 loses its highlight, and
            // the name panel shows the part clicked last.
            Click(w, w.Parts[0]);
            Assert.Equal("Bad", MaterialOf(w.Parts[0]));
            Assert.Equal("Steel", MaterialOf(w.Parts[1]));
            Assert.Equal("Part1", w.Counter.DetailName.text);

            back.OnClick();
            // Stepping back plays clip "1" in reverse at speed -0.75.
            Assert.Equal(-0.75f, w.Anim["1"].speed);
            Frames(1);
            Assert.False(Shown(w.Overlay, "1"));
            Assert.Equal("1 / 2", w.Counter.DetailsText.text);
            Assert.False(w.Ui.BackButton.activeSelf);
            // The step back sends one analytics event whose only value key is "back".
            Assert.Equal("back", LastEvent.Value.Keys.Single());
        }

        [Fact]
        public void ATouchCountsOnlyWhenItEndsOnTheStepOrOnThePartItBeganOn()
        {
            // Touch support is on, so this test's input comes from the touches Tap sets.
            InputHost.SetTouchSupported(true);
            var w = Build(GamePlayType.Dissasemble);
            var stray = Go("stray");
            stray.transform.position = new Vector3(2, 1.2f, 0);
            stray.transform.localScale = Vector3.one * 0.5f;
            stray.AddComponent<BoxCollider>();
            var strayArrow = Go("stray arrow");
            strayArrow.transform.position = new Vector3(2, 0, 0);
            strayArrow.transform.localScale = Vector3.one * 0.5f;
            strayArrow.AddComponent<BoxCollider>();

            // The arrow would pass the tap on to the step, but the touch began elsewhere and no step was hit.
            Tap(w, stray.AddComponent<RayCastable>(), strayArrow.AddComponent<Arrow>());
            Assert.Equal("Steel", MaterialOf(w.Parts[0]));
            // A touch that begins and ends on part 1 selects it.
            Tap(w, w.Parts[0], w.Parts[0]);
            Assert.Equal("Change", MaterialOf(w.Parts[0]));
        }

        [Fact]
        public void TheDemoPlaysByItselfAndDemoClickGoesBackToLearning()
        {
            var w = Build(GamePlayType.DemoDissasemble);
            var demo = Make<DemoClick>("Demo", d => { d.gameObject.AddComponent<ToggleColor>(); d.toggle = d.gameObject.AddComponent<Toggle>(); });
            Make<StepBackButtonHider>("Hider");
            Make<GameTypeSwitcher>("Timed only", g => g.ShowInDemo = false);
            // At most 600 frames, 10 s at 60 per second, for the demo to reach its end panel.
            for (int i = 0; i < 600 && !w.Ui.DemoAssembleObj.activeSelf; i++)
                EngineHost.RunFrame();
            Assert.True(w.Ui.DemoAssembleObj.activeSelf);
            Assert.True(Shown(w.Overlay, "1") && Shown(w.Overlay, "2"));
            Assert.True(demo.toggle.isOn);
            // In demo mode the hider and the timed-only object are gone or inactive, so Find
            // returns null.
            Assert.Null(GameObject.Find("Hider"));
            Assert.Null(GameObject.Find("Timed only"));

            // DemoClick switches to learning disassembly and sends a "demo" event; by the next
            // frame the old starter is destroyed.
            demo.OnClick();
            Assert.Equal(GamePlayType.Dissasemble, Settings.gamePlayType);
            Assert.Equal("demo", LastEvent.Value.Keys.Single());
            EngineHost.RunFrame();
            Assert.True(w.Starter == null);
        }

        [Fact]
        public void TheTimedGameDisassemblesThenAssemblesAddsTheHintPenaltyAndPostsTheTime()
        {
            var social = new RecordingSocial();
            // Social.Active is reset in Dispose.
            Social.Active = social;
            var w = Build(GamePlayType.GameDissasemble);
            Make<AchievementProgressHandler>("Achievements", a => { a.WeaponName = "ak"; a.LeaderBoardId = "board"; });
            var result = w.Ui.GameEndObject.AddComponent<GameFinishedUI>();
            result.TimerText = Go("Result").AddComponent<Text>();
            Assert.Null(GameObject.Find("Step back"));

            // Help adds the hint penalty: the timer jumps to at least 30 s and part 1 is
            // highlighted as the hint.
            new GameObject("Help").AddComponent<GameSceneUI>().HelpClick();
            Assert.True(GameTimer.timer >= 30f);
            Assert.Equal("Change", MaterialOf(w.Parts[0]));
            // Part 1 is already highlighted, so one click plays its step.
            Click(w, w.Parts[0]);
            Frames(1);
            // Part 2 takes two clicks: the first selects it and the second plays its step.
            Click(w, w.Parts[1]);
            Click(w, w.Parts[1]);
            Frames(1);

            // Finished disassembly switches to GameAssemble with both overlay children shown; the
            // counter reads 2 / 2 because assembly starts from the last step.
            Assert.Equal(GamePlayType.GameAssemble, Settings.gamePlayType);
            Assert.True(Shown(w.Overlay, "1") && Shown(w.Overlay, "2"));
            Assert.Equal("2 / 2", w.Counter.DetailsText.text);
            Click(w, w.Parts[1]);
            Click(w, w.Parts[1]);
            // Assembly plays each clip in reverse at speed -0.75.
            Assert.Equal(-0.75f, w.Anim["2"].speed);
            Frames(1);
            Assert.False(Shown(w.Overlay, "2"));
            Click(w, w.Parts[0]);
            Click(w, w.Parts[0]);
            Frames(1);

            Assert.True(w.Ui.GameEndObject.activeSelf);
            float time = GameTimer.timer;
            Frames(0.5f);
            // The timer stops at game end: 31 more frames leave it unchanged.
            Assert.Equal(time, GameTimer.timer);
            Assert.Equal(GameTimer.floatToNiceTimer(), result.TimerText.text);
            // The 30 s penalty plus a few seconds of play puts the time in the thirties.
            Assert.StartsWith("00:3", result.TimerText.text);
            // Convert.ToInt64 rounds the time to whole seconds before it is scaled by 1000, so
            // 31.6 s posts 32000.
            Assert.Contains("board=" + Convert.ToInt64(time) * 1000, social.Scores);
            Assert.Equal(time, AnalyticsHost.Events.Single(e => e.Key == "WeaponGameFinishTime").Value["ak"]);

            // Repeat starts the timed game again from disassembly.
            result.RepeatClick();
            Assert.Equal(GamePlayType.GameDissasemble, Settings.gamePlayType);
        }

        [Fact]
        public void FinishedPanelsRepeatLeaveForTheMenuAndHideByThemselves()
        {
            var assembled = Make<AssembleFinishedUI>("Assembled");
            // The panel hides itself within the 5 s run here.
            Frames(5);
            Assert.False(assembled.gameObject.activeSelf);

            Settings.gamePlayType = GamePlayType.DemoAssemble;
            var panel = Make<GameFinishedUI>("Finished", p => p.TimerText = Go("Result").AddComponent<Text>());
            panel.RepeatClick();
            // Repeat from the assembly demo goes back to learning assembly; after a frame the
            // panel is destroyed and the Game scene is still active.
            Assert.Equal(GamePlayType.Assemble, Settings.gamePlayType);
            EngineHost.RunFrame();
            Assert.True(panel == null);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);

            // With a menu scene name set, exit loads that scene.
            Settings.WeaponMenuSceneName = "WeaponMenu";
            Make<GameFinishedUI>("Finished", p => p.TimerText = Go("Result").AddComponent<Text>()).ExitToMenuClick();
            EngineHost.RunFrame();
            Assert.Equal("WeaponMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WeaponMenuButtonsSetTheModeAndStartTheLoading()
        {
            EngineHost.LoadScene("WeaponMenu");
            Make<UAWeaponID>("weapon id", u => u.id = "ak");
            var prefab = Go("Load prefab", null, false);
            // The button activates its load prefab, sets the mode, records the current scene as
            // the menu to return to and sends a WeaponMenuEvent.
            Make<LoadWeaponSceneOnClick>("Game button", b => { b.LoadPrefab = prefab; b.GamePlay = GamePlayType.GameDissasemble; }).OnClick();
            Assert.True(prefab.activeSelf);
            Assert.Equal(GamePlayType.GameDissasemble, Settings.gamePlayType);
            Assert.Equal("WeaponMenu", Settings.WeaponMenuSceneName);
            Assert.Equal("WeaponMenuEvent", LastEvent.Key);
            Assert.Equal("ak", LastEvent.Value["game"]);

            var toActivate = Go("Loader", null, false);
            var start = Make<StartWeaponLoading>("Start", s => s.ToActivate = toActivate);
            Resolve<UISettings>().UiLocked = true;
            // While the UI is locked the start button leaves its object inactive.
            start.OnClick();
            Assert.False(toActivate.activeSelf);
            Resolve<UISettings>().UiLocked = false;
            start.OnClick();
            Assert.True(toActivate.activeSelf);

            var loader = Go("Info loader", null, false).AddComponent<AsyncLoaderWithProgressBar>();
            loader.ProgressSlider = Go("Progress").AddComponent<Slider>();
            // Points the loader at the Info scene and sends an "apply" event with the weapon id;
            // the scene switches within three frames.
            Make<ChangeLoaderOnClick>("Info button", c => { c.Loader = loader; c.NewSceneName = "Info"; }).OnClick();
            Assert.Equal("ak", LastEvent.Value["apply"]);
            Frames(3);
            Assert.Equal("Info", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheInGameMenuPausesAndLocksAndRestartKeepsTheTimedGame()
        {
            var menu = Make<MenuHandler>("Menu");
            // Showing the menu loads IngameMenu, sets timeScale to 0 and locks the UI; hiding
            // undoes all three.
            new GameObject("Show").AddComponent<ShowMenuOnClick>().OnClick();
            EngineHost.RunFrame();
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Resolve<UISettings>().UiLocked);
            Assert.True(SceneManager.GetSceneByName("IngameMenu").isLoaded);
            new GameObject("Hide").AddComponent<HideMenuOnClick>().OnClick();
            EngineHost.RunFrame();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Resolve<UISettings>().UiLocked);
            Assert.False(SceneManager.GetSceneByName("IngameMenu").isLoaded);

            // Escape toggles the menu through MenuHandler's own key check.
            Key(KeyCode.Escape);
            Assert.True(SceneManager.GetSceneByName("IngameMenu").isLoaded);
            Key(KeyCode.Escape);
            Assert.False(SceneManager.GetSceneByName("IngameMenu").isLoaded);

            // Escape held closes it through HideInGameOnBackButton too (the handler's own key is off here).
            menu.LoadMenu();
            menu.enabled = false;
            Make<HideInGameOnBackButton>("Back closes");
            Key(KeyCode.Escape);
            Assert.False(SceneManager.GetSceneByName("IngameMenu").isLoaded);

            // A restart in the assembly half of the timed game starts the timed game again.
            Settings.gamePlayType = GamePlayType.GameAssemble;
            menu.LoadMenu();
            // Restart from the assembly half of a timed game sets GameDissasemble and unpauses
            // time.
            Make<RestartOnClick>("Restart").OnClick();
            Assert.Equal(GamePlayType.GameDissasemble, Settings.gamePlayType);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void SettingsInstructionsLinksAndMenuPanelsOpenAndClose()
        {
            Make<SettingsHandler>("Settings handler");
            var show = Make<ShowSettingsOnClick>("Show settings");
            // The same button toggles: the first click loads Settings and locks the UI, the second
            // unloads it.
            show.OnClick();
            EngineHost.RunFrame();
            Assert.True(SceneManager.GetSceneByName("Settings").isLoaded);
            Assert.True(Resolve<UISettings>().UiLocked);
            var ui = Make<SettingsUI>("Settings UI", s => { s.AudioSlider = Go("Audio").AddComponent<Slider>(); s.MusicSlider = Go("Music").AddComponent<Slider>(); });
            EngineHost.RunFrame();
            ui.AudioSlider.normalizedValue = 0.25f;
            // The slider value goes to the audio settings and is saved in PlayerPrefs under
            // "AudioVolume".
            ui.ChangeAudioValue();
            Assert.Equal(0.25f, Resolve<GameAudioSettings>().audioVolume);
            Assert.Equal(0.25f, PlayerPrefs.GetFloat("AudioVolume"));
            show.OnClick();
            EngineHost.RunFrame();
            Assert.False(SceneManager.GetSceneByName("Settings").isLoaded);
            show.OnClick();
            EngineHost.RunFrame();
            Make<HideSettingsOnClick>("Hide settings").OnClick();
            EngineHost.RunFrame();
            Assert.False(SceneManager.GetSceneByName("Settings").isLoaded);
            Assert.False(Resolve<UISettings>().UiLocked);

            Make<MenuHandler>("Menu");
            var instructions = Go("Instructions", null, false);
            Make<UIHelper>("UI", u => u.Instructions = instructions);
            var help = Make<ShowInstructionsOnClick>("Instructions button");
            help.OnClick();
            Assert.True(instructions.activeSelf);
            // The button shows the instructions object and HideClick hides it again.
            help.HideClick();
            Assert.False(instructions.activeSelf);

            Make<OpenUrlOnClick>("Link", o => o.Url = "http://127.0.0.1/info").OnClick();
            Assert.Equal("http://127.0.0.1/info", EngineHost.LastOpenedURL);
            // Opening a link sends a "showInfo" event with the weapon id.
            Assert.Equal("ak", LastEvent.Value["showInfo"]);

            var panels = Make<MainMenuUIHelper>("Main menu", m => { m.PanelUpdate = Go("Update"); m.PanelDelete = Go("Delete"); m.PanelAbout = Go("About"); m.PanelSettings = Go("Main settings"); });
            Assert.False(panels.PanelAbout.activeSelf);
            panels.AboutClick();
            panels.SettingsClick();
            // Panels open independently, and Cancel closes both.
            Assert.True(panels.PanelAbout.activeSelf && panels.PanelSettings.activeSelf);
            panels.CancelClick();
            Assert.False(panels.PanelAbout.activeSelf || panels.PanelSettings.activeSelf);

            Settings.gamePlayType = GamePlayType.DemoAssemble;
            Make<DemoClick>("Demo", d => d.toggle = d.gameObject.AddComponent<Toggle>());
            EngineHost.RunFrame();
            // Finishing the demo from DemoAssemble goes to Assemble.
            Make<FinishDemoModeOnClick>("Finish demo").OnClick();
            Assert.Equal(GamePlayType.Assemble, Settings.gamePlayType);
        }

        [Fact]
        public void BackButtonClosesWhatIsOpenThenAsksBeforeQuitting()
        {
            var confirm = Go("Confirm exit", null, false);
            var exit = Make<ExitAppOnBackButton>("Exit", e => e.ShowOnExitObj = confirm);
            var popup = Make<HideGameobjectOnBackButton>("Popup", h => h.ToHide = h.gameObject);
            // The first Escape closes only the open popup; the exit prompt waits for the next one.
            Key(KeyCode.Escape);
            Assert.False(popup.gameObject.activeSelf);
            Assert.False(confirm.activeSelf);
            Key(KeyCode.Escape);
            Assert.True(confirm.activeSelf);
            // Return hides the prompt; after another Escape, ConfirmExit quits within three
            // frames.
            exit.Return();
            Assert.False(confirm.activeSelf);
            Key(KeyCode.Escape);
            exit.ConfirmExit();
            EngineHost.RunFrames(3);
            Assert.True(EngineHost.HasQuit);
        }

        [Fact]
        public void ADetailFollowsTheCursorWhileDragged()
        {
            MakeShaderChange();
            var cam = MainCamera();
            var orbit = Orbit();
            orbit.Target = Vector3.zero;
            var detail = Go("detail");
            detail.transform.position = Vector3.one;
            detail.AddComponent<BoxCollider>();
            detail.AddComponent<MeshRenderer>().sharedMaterials = new[] { Steel };
            // The detail at (1, 1, 1) rests in Steel and is tinted Change while held.
            detail.AddComponent<DraggedDetail>();
            Make<RayCastDragController>("Drag", d => d.OrbitView = orbit);

            var from = cam.WorldToScreenPoint(Vector3.one);
            InputHost.SetMousePosition(from);
            InputHost.SetMouseButton(0, true);
            EngineHost.RunFrame();
            Assert.Equal("Change", MaterialOf(detail.transform));
            InputHost.SetMousePosition(from + new Vector3(100, 0, 0));
            EngineHost.RunFrame();
            InputHost.SetMouseButton(0, false);
            EngineHost.RunFrame();

            // Expected move: the 100-pixel screen shift taken at the orbit camera's distance from
            // its target.
            float depth = Vector3.Distance(orbit.Target, orbit.Position);
            var expected = cam.ScreenToWorldPoint(new Vector3(from.x + 100, from.y, depth)) - cam.ScreenToWorldPoint(new Vector3(from.x, from.y, depth));
            Assert.True(Vector3.Distance(Vector3.one + expected, detail.transform.position) < 0.01f, detail.transform.position.ToString());
            Assert.Equal("Steel", MaterialOf(detail.transform));
        }

        [Fact]
        public void AnalyticsEventsAreSentOnEnableAndOnClickAndTheWeaponQuestionIsLogged()
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
            var button = new GameObject("Button", typeof(RectTransform));
            button.SetActive(false);
            var rect = (RectTransform)button.transform;
            rect.SetParent(canvas.transform, false);
            // Anchored at the canvas's lower left with size 100, so screen point (50, 50) falls on
            // the button.
            rect.anchorMin = rect.anchorMax = rect.pivot = Vector2.zero;
            rect.sizeDelta = new Vector2(100, 100);
            button.AddComponent<Image>();
            var send = button.AddComponent<UASendEvent>();
            send.autoOnEnable = true;
            send.eventName = "Opened";
            send.eventValues = new[] { new UAEvent { name = "screen", value = "menu" } };
            button.SetActive(true);
            // With autoOnEnable the event is sent as soon as the button is activated.
            Assert.Equal("menu", AnalyticsHost.Events.Single(e => e.Key == "Opened").Value["screen"]);
            EngineHost.RunFrame();
            InputHost.SetMousePosition(new Vector3(50, 50, 0));
            InputHost.SetMouseButton(0, true);
            EngineHost.RunFrame();
            InputHost.SetMouseButton(0, false);
            EngineHost.RunFrame();
            // The click sends the same event again, two in all.
            Assert.Equal(2, AnalyticsHost.Events.Count(e => e.Key == "Opened"));

            GoogleAnalyticsV4.instance.Events.Clear();
            Make<StatsUI>("Stats").OnClickYes();
            // Answering yes records one hit, with category WantNewWeapons and action True.
            var hit = GoogleAnalyticsV4.instance.Events.Single();
            Assert.Equal("WantNewWeapons", hit.EventCategory);
            Assert.Equal("True", hit.EventAction);
        }
    }
}
