/*
 * Tests the info scene's weapon demo. Each test builds a weapon object with its state machine,
 * animations, UI, sounds and spawner, advances time one frame at a time with EngineHost.RunFrame,
 * and drives the weapon through the UI helper or animation events. Results are checked on the UI,
 * the Animation components, the spawned objects and the events recorded by AnalyticsHost. Each
 * test starts and ends with a reset engine host, and it starts with an empty RootContext container
 * and a weapon id of "ak".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Daltalia.DependencyInjection;
using Talrevan.Audio;
using Talrevan.InfoMode;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Info
{
    // The info scene's shooting demo, built as its scene would hold it; animation events are sent as the
    // weapon's clips would send them, through StateMachineEventsHelper.
    public class InfoModeTests : IDisposable
    {
        public InfoModeTests()
        {
            EngineHost.Reset();
            // Clears RootContext's private static container by reflection, so no container left
            // over from an earlier test is reused.
            typeof(RootContext).GetField("container", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // "ak" is the value that the analytics checks expect in every weapon event.
            new GameObject("WeaponID").AddComponent<UAWeaponID>().id = "ak";
        }

        public void Dispose() { EngineHost.Reset(); }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>
        /// Adds one clip for each name, all of the same length, and registers each clip under its
        /// own name so it can be played or looked up by that name.
        /// </summary>
        static Animation Clips(GameObject go, float length, params string[] names)
        {
            var anim = go.AddComponent<Animation>();
            foreach (var name in names)
                anim.AddClip(new AnimationClip { name = name, length = length }, name);
            return anim;
        }

        /// <summary>
        /// Creates a one-second mono clip: 44100 samples at 44100 Hz.
        /// </summary>
        static List<AudioClip> Sounds(string name) { return new List<AudioClip> { AudioClip.Create(name, 44100, 1, 44100, false) }; }

        /// <summary>
        /// Runs at most the given number of frames and stops early once done holds. It returns the
        /// final check, so a condition that never comes true fails the assert instead of looping
        /// forever.
        /// </summary>
        static bool RunUntil(Func<bool> done, int frames = 300)
        {
            for (int i = 0; i < frames && !done(); i++)
                EngineHost.RunFrame();
            return done();
        }

        // The weapon with its state machine, animations, UI, sounds and spawner; set fills in what the scene adds.
        static InfoModeStateMachine Weapon(int bullets, bool dual = false, Action<InfoModeStateMachine> set = null)
        {
            // The object stays inactive while it is wired up, so Unity delays the components'
            // Awake/OnEnable until every field is set. The set callback also runs in this window.
            var go = new GameObject("Weapon");
            go.SetActive(false);
            var machine = go.AddComponent<InfoModeStateMachine>();
            machine.BulletsCount = bullets;
            machine.MustReloadEmpty = true;
            // With dual set, the weapon gets the dual-animation component, which the sub-animator
            // test casts back to.
            machine.anim = dual ? go.AddComponent<InfoModeDualAnimations>() : go.AddComponent<InfoModeAnimations>();
            // These are the clip names the state machine plays. Each clip is 0.1 s long, so every
            // action ends within a few frames.
            machine.anim.Anim = Clips(go, 0.1f, "Switch_Single_Shooting", "Switch_Automatic_Shooting", "Single_Shot1", "Reload",
                "Automatic_Shooting_Start", "Automatic_Shooting1", "Automatic_Shooting_End");
            machine.ui = go.AddComponent<InfoModeUI>();
            machine.ui.SingleShotButton = Child(go, "Single");
            machine.ui.MultyShotButton = Child(go, "Multy");
            machine.ui.ReloadButton = Child(go, "Reload");
            machine.ui.BulletsText = Child(go, "Bullets").AddComponent<Text>();
            machine.sounds = go.AddComponent<InfoModeSoundsPlayer>();
            machine.sounds.Source = go.AddComponent<AudioSource>();
            machine.sounds.ShotSounds = Sounds("Shot");
            machine.sounds.SwitchSounds = Sounds("Switch");
            machine.sounds.RotateSounds = Sounds("Rotate");
            machine.sounds.InsertSounds = Sounds("Insert");
            machine.spawner = go.AddComponent<InfoModePrefabSpawner>();
            if (set != null)
                set(machine);
            // Activating the object runs the components' startup. The single frame that follows
            // lets Start run before the test drives the weapon.
            go.SetActive(true);
            EngineHost.RunFrame();
            return machine;
        }

        static StateMachineEventsHelper Events(InfoModeStateMachine machine)
        {
            var events = new GameObject("Events").AddComponent<StateMachineEventsHelper>();
            events.machine = machine;
            return events;
        }

        /// <summary>
        /// True if any recorded analytics event with this name has this key set to this string
        /// value.
        /// </summary>
        static bool Sent(string name, string key, string value)
        {
            return AnalyticsHost.Events.Any(e => e.Key == name && e.Value.ContainsKey(key) && (string) e.Value[key] == value);
        }

        [Fact]
        public void SingleAndAutomaticFireEmptyTheMagazineAndReloadFillsIt()
        {
            var machine = Weapon(3);
            var buttons = new GameObject("Buttons").AddComponent<InfoModeUIHelper>();
            var ui = machine.ui;
            Assert.Equal("3/3", ui.BulletsText.text);
            // In single mode, only the button for switching to automatic fire is shown.
            Assert.Equal((false, true, false), (ui.SingleShotButton.activeSelf, ui.MultyShotButton.activeSelf, ui.ReloadButton.activeSelf));

            buttons.ShootClick();
            // The test first waits for the count to drop to 2/3, then for the animation to stop,
            // so the mode switch starts from idle.
            Assert.True(RunUntil(() => ui.BulletsText.text == "2/3") && RunUntil(() => !machine.anim.Anim.isPlaying));
            buttons.SetMultyShot();
            Assert.Equal((ShootingType.multy, true, false), (machine.shootingType, ui.SingleShotButton.activeSelf, ui.MultyShotButton.activeSelf));
            Assert.True(machine.anim.Anim.IsPlaying("Switch_Automatic_Shooting"));
            buttons.ShootHold();
            // Holding fire spends the two remaining rounds. The wait ends only when the magazine
            // is at 0 and the animation is idle.
            Assert.True(RunUntil(() => machine.currentBullets == 0 && machine.anim.CheckIfIdle));
            buttons.ShootRelease();
            Assert.Equal("0/3", ui.BulletsText.text);
            Assert.True(ui.ReloadButton.activeSelf);
            // A click on an empty magazine must not fire: the count stays at 0.
            buttons.ShootClick();
            EngineHost.RunFrame();
            Assert.Equal(0, machine.currentBullets);

            buttons.Reload();
            Assert.True(machine.anim.Anim.IsPlaying("Reload"));
            // Sent the way the Reload clip's animation event would send it. Completing the reload
            // refills the magazine to 3/3 and hides the reload button.
            Events(machine).CompleteReload();
            Assert.True(RunUntil(() => !ui.ReloadButton.activeSelf));
            Assert.Equal("3/3", ui.BulletsText.text);
            Assert.True(Sent("WeaponEventCommon", "fire", "ak") && Sent("WeaponEventCommon", "autoFireMode", "ak") && Sent("WeaponEventCommon", "reload", "ak"));
        }

        [Fact]
        public void XRaysSwapMaterialsCamerasAndBackgroundsAndBack()
        {
            // Builds the camera tree under "Cameras" with the child names the x-ray toggle works
            // on. Each view camera has a "Plane" child, which x-ray mode is expected to hide.
            var cameras = Child(new GameObject("SceneRoot"), "Cameras");
            var views = new[] { "OrbitViewCamera", "FlyCamera" }.Select(n => {
                var cam = Child(Child(cameras, n), "Camera");
                Child(cam, "Plane");
                return cam.AddComponent<Camera>();
            }).ToArray();
            var movement = Child(cameras, "Movement Camera");
            var normal = Child(movement, "Camera");
            var xray = Child(movement, "CameraXRay");
            var inner = new Material(Shader.Find("XRay")) { name = "Inner" };
            var materials = new GameObject("XRays").AddComponent<XRaysMaterial>();
            materials.XRayInnerMaterial = new[] { inner };
            Renderer body = null;
            var machine = Weapon(1, set: m => {
                var part = Child(m.gameObject, "Bolt");
                // The InnerXRay1 tag marks the part whose materials are swapped for
                // XRayInnerMaterial.
                part.tag = "InnerXRay1";
                body = part.AddComponent<MeshRenderer>();
                body.sharedMaterials = new[] { new Material(Shader.Find("Standard")) { name = "Steel" } };
                m.xRays = m.gameObject.AddComponent<InfoModeXRaysToggle>();
                m.xRays.ColorToSet = Color.red;
            });
            var buttons = new GameObject("Buttons").AddComponent<InfoModeUIHelper>();

            buttons.ToggleXRays();
            Assert.True(machine.isXray);
            Assert.Same(inner, body.sharedMaterials[0]);
            Assert.Equal((false, true), (normal.activeSelf, xray.activeSelf));
            Assert.All(views, v => Assert.Equal(Color.red, v.backgroundColor));
            Assert.All(views, v => Assert.False(v.transform.Find("Plane").gameObject.activeSelf));
            buttons.ToggleXRays();
            // After switching back, the part holds a copy of the Steel material (Unity names
            // instantiated materials with " (Instance)"), not the object it started with.
            Assert.Equal("Steel (Instance)", body.sharedMaterials[0].name);
            Assert.Equal((true, false), (normal.activeSelf, xray.activeSelf));
            Assert.All(views, v => Assert.NotEqual(Color.red, v.backgroundColor));
            Assert.True(Sent("WeaponEventCommon", "x-ray", "ak"));
        }

        [Fact]
        public void TheSpeedSetSliderAndSlowMotionControlSetTheAnimationSpeed()
        {
            var machine = Weapon(1);
            var set = new GameObject("Set").AddComponent<AnimationSpeedSet>();
            // The button steps through these speeds. One click moves from 1 to 0.5, which is shown
            // as "1/2".
            set.SpeedValues = new[] { 1f, 0.5f };
            set.text = set.gameObject.AddComponent<Text>();
            var slider = new GameObject("Slider").AddComponent<AnimationSpeedSlider>();
            slider.SpeedSlider = slider.gameObject.AddComponent<Slider>();
            var control = new GameObject("Control");
            // Kept inactive while wired up, the same way as the weapon.
            control.SetActive(false);
            var slow = control.AddComponent<AnimationSpeedControl>();
            slow.toggle = Child(control, "Toggle").AddComponent<Toggle>();
            slow.sliderPanel = Child(control, "Panel");
            var bar = Child(slow.sliderPanel, "Bar");
            bar.AddComponent<Slider>().maxValue = 9;
            slow.slider = bar.AddComponent<NormalizedSlider>();
            slow.artText = Child(control, "Text").AddComponent<Text>();
            control.SetActive(true);
            EngineHost.RunFrame();
            var anim = machine.anim;

            set.OnClick();
            Assert.Equal(("1/2", 0.5f), (set.text.text, anim.currentAnimationSpeed));
            // The new speed is applied to the clip that is currently set as well.
            Assert.Equal(0.5f, anim.Anim[anim.Anim.clip.name].speed);
            Assert.True(Sent("WeaponTimeScaleEvent", "ak", "1/2"));
            slider.SpeedSlider.maxValue = 100;
            // A value of 25 on a slider whose maximum is 100 gives a speed of 0.25.
            slider.SpeedSlider.value = 25;
            slider.OnValueChanged();
            Assert.Equal(0.25f, anim.currentAnimationSpeed);

            // Turning slow motion on resets the speed to 1 and shows "1".
            slow.toggle.isOn = true;
            Assert.Equal(("1", 1f), (slow.artText.text, anim.currentAnimationSpeed));
            bar.GetComponent<Slider>().value = 1;
            // At value 1 on the bar with maximum 9, the test expects a speed of 1/250 and the
            // matching label.
            Assert.Equal(("1/250", 1f / 250), (slow.artText.text, anim.currentAnimationSpeed));
            slow.toggle.isOn = false;
            // Turning slow motion off hides the panel and sets the speed back to 1.
            Assert.Equal((false, 1f), (slow.sliderPanel.activeSelf, anim.currentAnimationSpeed));
        }

        [Fact]
        public void AShotSpawnsAFlyingBulletAShellAndAFlashThatGoOnTime()
        {
            var machine = Weapon(1, set: m => {
                var prefabs = new GameObject("Prefabs");
                // The templates sit under an inactive parent, so they never run. Their clones are
                // active and do run.
                prefabs.SetActive(false);
                var shooter = m.gameObject.AddComponent<InfoModeBullerShooter>();
                shooter.BulletToSpawn = Child(prefabs, "Bullet").AddComponent<InfoModeFlyingBullet>().transform;
                shooter.ShootingSource = Child(m.gameObject, "Muzzle").transform;
                shooter.BulletSpeedInput = Child(m.gameObject, "Speed").AddComponent<InputField>();
                shooter.BulletSpeedInput.text = "120";
                var shell = Child(prefabs, "Shell");
                Clips(shell, 0.5f, "Eject");
                m.spawner.PrefabsList = new List<Transform> { shell.transform };
                m.spawner.AdditionalPrefabs = new List<Transform> { Child(prefabs, "Flash").transform };
            });
            var events = Events(machine);
            machine.SetSpeed(0.5f);

            events.SpawnShoot();
            events.SpawnBullets();
            EngineHost.RunFrame();
            var bullet = GameObject.Find("Bullet(Clone)");
            var shellCopy = machine.transform.Find("Shell(Clone)");
            // A bullet's movement each frame scales with the animation speed: it moves 1 unit at
            // speed 0.5, then 2 more at speed 1, ending at z = 3.
            Assert.Equal(1f, bullet.transform.position.z, 3);
            // The shell clone is parented under the weapon, and its eject clip is slowed to the
            // weapon's 0.5 speed.
            Assert.Equal(0.5f, shellCopy.GetComponent<Animation>()["Eject"].speed);
            machine.SetSpeed(1f);
            EngineHost.RunFrame();
            Assert.Equal(3f, bullet.transform.position.z, 3);

            // The shell clone must be destroyed within 40 frames while the flash still exists. The
            // flash and the bullet must both be gone within 600 frames; Unity's == null is also
            // true for destroyed objects.
            Assert.True(RunUntil(() => shellCopy == null, 40));
            Assert.NotNull(GameObject.Find("Flash(Clone)"));
            Assert.True(RunUntil(() => GameObject.Find("Flash(Clone)") == null && bullet == null, 600));
        }

        [Fact]
        public void SubAnimatorsShowAPartPerShotAndReloadHidesThem()
        {
            InfoModeSubAnimators belt = null;
            var machine = Weapon(2, true, m => {
                var dual = (InfoModeDualAnimations) m.anim;
                // The feed animation carries the Reload clip and the same numbered clips as the
                // belt.
                dual.AdditionalAnimation = Clips(Child(m.gameObject, "Feed"), 0.1f, "Reload", "4", "5");
                dual.HideOnBeforeLastFrame = new List<GameObject>();
                dual.HideOnLastFrame = new List<GameObject>();
                var go = Child(m.gameObject, "Belt");
                Child(go, "Link1");
                Child(go, "Link2");
                belt = go.AddComponent<InfoModeSubAnimators>();
                // The clip names are numbers inside the minAllowedAnimation..maxAllowedAnimation
                // range. With two rounds, the shots are expected to play "4" and then "5".
                belt.Anim = Clips(go, 0.1f, "4", "5", "Idle");
                belt.ComplexHierarchy = false;
                belt.DoNotHideFirst = false;
                belt.minAllowedAnimation = 4;
                belt.maxAllowedAnimation = 39;
                dual.SubAnimators = new List<InfoModeSubAnimators> { belt };
            });
            Func<bool[]> shown = () => belt.Details.Select(d => d.gameObject.activeSelf).ToArray();
            // With DoNotHideFirst off, both links start hidden.
            Assert.Equal(new[] { false, false }, shown());

            machine.SetSpeed(0.5f);
            // Once the speed event arrives, the animations report the 0.5 speed set just before.
            Events(machine).SpeedEvent();
            Assert.Equal(0.5f, machine.anim.currentAnimationSpeed);
            machine.ShootClick();
            Assert.True(RunUntil(() => machine.currentBullets == 1 && machine.anim.CheckIfIdle));
            // Each shot reveals one more link, in child order.
            Assert.Equal(new[] { true, false }, shown());
            machine.ShootClick();
            Assert.True(belt.Anim.IsPlaying("5"));
            Assert.Equal(0.5f, belt.Anim["5"].speed);
            Assert.True(RunUntil(() => machine.currentBullets == 0 && machine.anim.CheckIfIdle));
            Assert.Equal(new[] { true, true }, shown());

            machine.Reload();
            Events(machine).CompleteReload();
            // Completing the reload hides every link again and returns the belt to its Idle clip.
            Assert.Equal(new[] { false, false }, shown());
            Assert.True(belt.Anim.IsPlaying("Idle"));
        }

        [Fact]
        public void WeaponSoundsPlayAtTheEffectVolumeAndTheAnimationSpeed()
        {
            var machine = Weapon(1);
            var events = Events(machine);
            ((GameAudioSettings) RootContext.GetContainer().Resolve(typeof(GameAudioSettings))).audioVolume = 0.3f;
            machine.SetSpeed(0.5f);

            events.PlayShootSound();
            var source = machine.sounds.Source;
            // The shot sound plays at the effect volume, with its pitch equal to the animation
            // speed.
            Assert.Equal(("Shot", 0.3f, 0.5f, true), (source.clip.name, source.volume, source.pitch, source.isPlaying));
            events.PlayInsertSound();
            // The insert sound replaces the clip on the same audio source.
            Assert.Equal("Insert", source.clip.name);
        }
    }
}
