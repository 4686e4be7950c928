using System;
using System.Collections.Generic;
using System.Linq;
using Daltalia;
using Daltalia.ActionsSystem;
using Daltalia.ApplicationStates;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using UnityEngine;
using Xunit;

namespace Game.Tests.Cameras
{
    /// <summary>
    /// Adds "+" to log when the OrbitView application state turns on and "-" when it turns off, so
    /// the state machine test can read the order of its hook calls.
    /// </summary>
    public class OrbitViewHook : FSMStateHook<ApplicationFSM.OrbitView>
    {
        public string log = "";
        protected override void AppStateActivated(ApplicationFSM.OrbitView state) { log += "+"; }
        protected override void AppStateDeactivated(ApplicationFSM.OrbitView state) { log += "-"; }
    }

    public class CamerasTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these resets and the new root context run
        /// before every test, and objects left by an earlier test are cleared.
        /// </summary>
        public CamerasTests()
        {
            EngineHost.Reset();
            LifetimeExternalControll.Reset();
            new GameObject("root").AddComponent<RootContext>();
        }

        public void Dispose()
        {
            Resolve<CursorLocker>().Unlock();
            EngineHost.Reset();
        }

        /// <summary>
        /// Each call asks the root context's container again; nothing is cached here, so a helper
        /// such as Manager always reflects the current container.
        /// </summary>
        static T Resolve<T>() { return (T)RootContext.GetContainer().Resolve(typeof(T)); }

        static CameraManager Manager { get { return Resolve<CameraManager>(); } }

        /// <summary>
        /// Finds the action by declaring type and name and invokes it with the given arguments, the
        /// same path input would take; a test that passes the wrong count or types fails inside
        /// Invoke.
        /// </summary>
        static void Act(Type type, string action, params object[] args)
        {
            Resolve<ActionsManager>().FindAction(type, action).Invoke(args);
        }

        // A camera object as a scene holds it: the component on the root, the Camera on a child, the settings filled before Awake.
        static T MakeCamera<T>(string name, Vector3 position, Quaternion look, params CameraSettings[] settings) where T : UnityCamera
        {
            var camera = Inactive<T>(name, position, look, settings);
            camera.gameObject.SetActive(true);
            return camera;
        }

        /// <summary>
        /// The root stays inactive until the caller activates it, which lets a test add more
        /// components first, as the walk camera test does with CharacterController. Each settings
        /// value becomes a holder component chosen by its runtime type; any other type is cast to
        /// InteractiveCameraMechanicImpl.Settings, which throws InvalidCastException if it is not
        /// one.
        /// </summary>
        static T Inactive<T>(string name, Vector3 position, Quaternion look, params CameraSettings[] settings) where T : UnityCamera
        {
            var root = new GameObject(name);
            root.SetActive(false);
            root.transform.position = position;
            var child = new GameObject("Camera");
            child.transform.SetParent(root.transform, false);
            // The position goes on the root and the rotation on the child that holds the Camera.
            child.transform.rotation = look;
            child.AddComponent<Camera>();
            var camera = root.AddComponent<T>();
            foreach (var item in settings)
            {
                CameraSettingsHolder holder;
                if (item is SmoothTransformController.Settings)
                    holder = root.AddComponent<SmoothFilterSettings>().With(h => h.smoothFilterSettings = (SmoothTransformController.Settings)item);
                else if (item is OrbitViewCameraMechanicImplementation.Settings)
                    holder = root.AddComponent<OrbitViewCameraSettings>().With(h => h.settings = (OrbitViewCameraMechanicImplementation.Settings)item);
                else if (item is TopViewCameraMechanicImpl.Settings)
                    holder = root.AddComponent<TopViewCameraInputSettings>().With(h => h.inputSettings = (TopViewCameraMechanicImpl.Settings)item);
                else
                    holder = root.AddComponent<InteractiveCameraSettings>().With(h => h.settings = (InteractiveCameraMechanicImpl.Settings)item);
                // Holders are added to settingsValues in the order the settings were passed.
                camera.settingsValues.Add(holder);
            }
            return camera;
        }

        /// <summary>
        /// Passes while the two points are less than the tolerance apart, 0.01 units by default,
        /// and prints both vectors on failure.
        /// </summary>
        static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
        {
            Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + " got " + actual);
        }

        // The camera anchor with its movement camera, as the game scenes hold them.
        static GameObject MovementCamera()
        {
            // Both objects start inactive so that the anchor controller gets its MovementCamera
            // before the anchor turns on. Only the anchor is activated, so the returned movement
            // object stays inactive until a flight uses it.
            var movement = new GameObject("Movement Camera");
            movement.SetActive(false);
            var anchorObject = new GameObject("anchor");
            anchorObject.SetActive(false);
            anchorObject.AddComponent<Talrevan.Controllers.CameraAnchorController>().MovementCamera = movement;
            anchorObject.SetActive(true);
            return movement;
        }

        /// <summary>
        /// The angle, in degrees, between the camera's forward direction and the line to the
        /// target; it is 0 when the camera looks straight at the target.
        /// </summary>
        static float LookError(DaltaliaCamera camera, Vector3 target)
        {
            return Vector3.Angle(camera.Rotation * Vector3.forward, target - camera.Position);
        }

        [Fact]
        public void OrbitCameraRotatesAndZoomsWithinLimitsAroundItsTargetSmoothed()
        {
            var orbit = MakeCamera<OrbitViewCamera>("OrbitViewCamera", new Vector3(0, 0, -10), Quaternion.identity,
                new OrbitViewCameraMechanicImplementation.Settings { minDistance = 2, maxDistance = 20, yMinLimit = -80 },
                new SmoothTransformController.Settings());
            Resolve<CursorLocker>().Lock();
            orbit.Target = Vector3.zero;

            Act(typeof(OrbitViewCameraMechanicImplementation), "RotateLeftRight", 45f);
            // The camera starts 10 units from the target at the origin. After the turn, the
            // logical position is still 10 away with z near 0, so it lies on the x axis. Position
            // follows it through the smoothing filter: after one frame it is still more than 1
            // unit behind, and after 100 more frames it has arrived and looks at the target.
            var logical = orbit.TransformController.LogicalPosition;
            Assert.Equal(10f, logical.magnitude, 2);
            Assert.True(Mathf.Abs(logical.z) < 0.01f);
            EngineHost.RunFrames(1);
            Assert.True(Vector3.Distance(orbit.Position, logical) > 1f);
            EngineHost.RunFrames(100);
            AssertNear(logical, orbit.Position);
            Assert.True(LookError(orbit, Vector3.zero) < 1f);

            // Zoom inputs of 100 and -100 overshoot, so the distance clamps to minDistance 2 and
            // then to maxDistance 20.
            Act(typeof(OrbitViewCameraMechanicImplementation), "MoveForwardBack", 100f);
            Assert.Equal(2f, orbit.CameraMechanic.Distance, 2);
            Act(typeof(OrbitViewCameraMechanicImplementation), "MoveForwardBack", -100f);
            Assert.Equal(20f, orbit.CameraMechanic.Distance, 2);
            EngineHost.RunFrames(100);
            Assert.True(LookError(orbit, Vector3.zero) < 1f);
        }

        [Fact]
        public void PanoramicCameraTurnsInPlaceAndTheVariantsGetTheirMechanics()
        {
            var panoramic = MakeCamera<PanoramicCamera>("Panoramic", Vector3.zero, Quaternion.identity,
                new OrbitViewCameraMechanicImplementation.Settings { minDistance = 0, yMinLimit = -80 });
            var assembly = MakeCamera<AssemblyCamera>("Assembly", Vector3.zero, Quaternion.identity);
            Assert.IsType<PanoramicCameraMechanic>(panoramic.CameraMechanic);
            Assert.IsType<AssemblyCameraMechanic>(assembly.CameraMechanic);

            Manager.ActiveCamera = panoramic;
            Resolve<CursorLocker>().Lock();
            // Turning a panoramic camera keeps it where it was teleported, within 0.05, while its
            // forward direction swings more than 45 degrees from world forward.
            panoramic.Teleport(new Vector3(5, 1, 5), Quaternion.identity);
            Act(typeof(OrbitViewCameraMechanicImplementation), "RotateLeftRight", 45f);
            AssertNear(new Vector3(5, 1, 5), panoramic.Position, 0.05f);
            Assert.True(Vector3.Angle(Vector3.forward, panoramic.Rotation * Vector3.forward) > 45f);
        }

        [Fact]
        public void TopViewCameraPansWithTheMouseRotatesAndZoomsWithinLimits()
        {
            // A thin 1000 by 1000 ground box at the origin, 50 units below the top view camera.
            new GameObject("ground").AddComponent<BoxCollider>().size = new Vector3(1000, 0.1f, 1000);
            var top = MakeCamera<TopViewCamera>("TopViewCamera", new Vector3(0, 50, 0), Quaternion.Euler(90, 0, 0),
                new TopViewCameraMechanicImpl.Settings { defaultZoom = 50, minZoom = 10, maxZoom = 100 });
            var center = new Vector3(Screen.width / 2, Screen.height / 2, 0);

            // Each input change gets a frame of its own: place the mouse at the screen centre,
            // press, move it 100 pixels right, then release. The drag must leave the camera at x
            // below -1 with its height still 50.
            InputHost.SetMousePosition(center);
            EngineHost.RunFrames(1);
            InputHost.SetMouseButton(0, true);
            EngineHost.RunFrames(1);
            InputHost.SetMousePosition(center + new Vector3(100, 0, 0));
            EngineHost.RunFrames(1);
            InputHost.SetMouseButton(0, false);
            EngineHost.RunFrames(1);
            var panned = top.Position;
            Assert.True(panned.x < -1f, "pan " + panned);
            Assert.Equal(50f, panned.y, 2);

            Act(typeof(TopViewCameraMechanicImpl), "Rotate", 90f);
            // Rotating by 90 turns the downward-looking camera so that its up direction points
            // along world right.
            AssertNear(Vector3.right, top.Rotation * Vector3.up);

            Act(typeof(TopViewCameraMechanicImpl), "ZoomInOutCenter", 1f);
            // A zoom of 1 clamps the height to minZoom 10; a zoom of -0.1 from there lands on 17,
            // the value this assertion fixes.
            Assert.Equal(10f, top.Position.y, 2);
            Act(typeof(TopViewCameraMechanicImpl), "ZoomInOutCenter", -0.1f);
            Assert.Equal(17f, top.Position.y, 2);
        }

        [Fact]
        public void FlyAndWalkCamerasMoveAndTurnOnlyWhileTheCursorIsLocked()
        {
            var fly = MakeCamera<FlyCamera>("FlyCamera", new Vector3(0, 10, 0), Quaternion.Euler(30, 0, 0),
                new InteractiveCameraMechanicImpl.Settings());
            // The walk camera is built inactive so a CharacterController can be added before it
            // starts. The fly camera, activated first, becomes the active camera, and the walk
            // camera stays off.
            var walk = Inactive<WalkCamera>("WalkCamera", new Vector3(0, 1, 0), Quaternion.Euler(30, 0, 0),
                new InteractiveCameraMechanicImpl.Settings());
            walk.gameObject.AddComponent<CharacterController>();
            walk.gameObject.SetActive(true);
            Assert.Same(fly, Manager.ActiveCamera);
            Assert.False(walk.Active);
            EngineHost.RunFrames(1);

            Act(typeof(InteractiveCameraMechanic), "MoveForwardBack", 1f);
            // With the cursor unlocked, the move action leaves the fly camera where it was.
            AssertNear(new Vector3(0, 10, 0), fly.Position);

            Resolve<CursorLocker>().Lock();
            Act(typeof(InteractiveCameraMechanic), "MoveForwardBack", 1f);
            var step = 25f / 60f;
            // One move covers 25/60, about 0.417 units, along the view. The view is pitched down
            // 30 degrees, so forward is (0, -0.5, 0.866); y drops by about 0.208 and z grows by
            // about 0.361.
            AssertNear(new Vector3(0, 10 - step * 0.5f, step * Mathf.Sqrt(3) / 2), fly.Position);
            Act(typeof(InteractiveCameraMechanic), "RotateLeftRight", 10f);
            // The assertions fix the results: a yaw input of 10 leaves the yaw at 20, and a pitch
            // input of 100 leaves the pitch at 60.
            Assert.Equal(20f, CameraHelpers.Yaw(fly.Rotation), 1);
            Act(typeof(InteractiveCameraMechanic), "RotateUpDown", 100f);
            Assert.Equal(60f, CameraHelpers.Pitch(fly.Rotation), 1);

            // Turned on while the cursor is locked, the walk camera takes the actions at once; it keeps to the ground.
            Manager.ActiveCamera = walk;
            var flyAt = fly.Position;
            Act(typeof(InteractiveCameraMechanic), "MoveForwardBack", 1f);
            // The walk camera moves the full step along z with its height unchanged despite its 30
            // degree pitch, and the fly camera, no longer active, stays at flyAt.
            AssertNear(new Vector3(0, 1, step), walk.Position);
            AssertNear(flyAt, fly.Position);

            Resolve<CursorLocker>().Unlock();
            Act(typeof(InteractiveCameraMechanic), "MoveLeftRight", 1f);
            // With the cursor unlocked again, the walk camera ignores the action.
            AssertNear(new Vector3(0, 1, step), walk.Position);
        }

        [Fact]
        public void CameraManagerSwitchesTheActiveCameraRaisingActiveChanged()
        {
            var a = MakeCamera<UnityCamera>("A", Vector3.zero, Quaternion.identity);
            var b = MakeCamera<UnityCamera>("B", new Vector3(5, 0, 0), Quaternion.Euler(0, 90, 0));
            // The first camera activated becomes the active one, and the second one's object is
            // switched off.
            Assert.Same(a, Manager.ActiveCamera);
            Assert.False(b.gameObject.activeSelf);

            var log = new List<string>();
            a.ActiveChanged += c => log.Add(c.Name + c.Active);
            b.ActiveChanged += c => log.Add(c.Name + c.Active);
            Manager.FindCameraByName("B").Active = true;
            Assert.Same(b, Manager.ActiveCamera);
            // Activating B turns A off first, so A's event fires before B's.
            Assert.Equal(new[] { "AFalse", "BTrue" }, log);

            Manager.Switch(a, true);
            Assert.Same(a, Manager.ActiveCamera);
            // With true as the second argument, A takes over B's place and heading: position (5,
            // 0, 0) and yaw 90.
            AssertNear(new Vector3(5, 0, 0), a.Position);
            Assert.Equal(90f, CameraHelpers.Yaw(a.Rotation), 1);

            UnityEngine.Object.Destroy(a.gameObject);
            // The destruction shows only after a frame runs; then there is no active camera and B
            // is the only camera listed.
            EngineHost.RunFrames(1);
            Assert.Null(Manager.ActiveCamera);
            Assert.Equal(new DaltaliaCamera[] { b }, Manager.Cameras);
        }

        [Fact]
        public void ApplicationStatesSwitchCamerasAndCallTheStateHooks()
        {
            var walk = MakeCamera<WalkCamera>("WalkCamera", Vector3.zero, Quaternion.identity);
            var fly = MakeCamera<FlyCamera>("FlyCamera", new Vector3(0, 10, 0), Quaternion.identity);
            var orbit = MakeCamera<OrbitViewCamera>("OrbitViewCamera", new Vector3(0, 0, -10), Quaternion.identity);
            var hook = new GameObject("hook").AddComponent<OrbitViewHook>();
            var fsm = Resolve<ApplicationFSM>();
            // The state machine begins with Start as its single active state.
            Assert.IsType<ApplicationFSM.Start>(fsm.ActiveStates.Single());

            fsm.Transit<ApplicationFSM.Navigation>(null);
            fsm.Transit<ApplicationFSM.Navigation.Walk>(walk);
            Assert.Same(walk, Manager.ActiveCamera);
            fsm.Transit<ApplicationFSM.Navigation.Fly>(fly);
            Assert.Same(fly, Manager.ActiveCamera);
            // Switching from walk to fly keeps the view in place: the fly camera takes the walk
            // camera's position.
            AssertNear(walk.Position, fly.Position);
            fsm.Transit<ApplicationFSM.OrbitView>(orbit);
            Assert.Same(orbit, Manager.ActiveCamera);
            Assert.Equal("+", hook.log);

            fsm.Transit<ApplicationFSM.Navigation>(null);
            // Going back to Navigation reactivates its Fly substate and camera, and leaving
            // OrbitView calls the hook's deactivation, so the log reads "+-".
            Assert.Same(fly, Manager.ActiveCamera);
            Assert.NotNull(fsm.GetActiveState<ApplicationFSM.Navigation.Fly>());
            Assert.Equal("+-", hook.log);
        }

        [Fact]
        public void OrbitFlySwitchFliesTheMovementCameraBetweenOrbitAndFlyCameras()
        {
            var orbit = MakeCamera<OrbitViewCamera>("OrbitViewCamera", new Vector3(0, 0, -10), Quaternion.identity);
            var fly = MakeCamera<FlyCamera>("FlyCamera", new Vector3(0, 10, 0), Quaternion.identity);
            orbit.Target = Vector3.zero;
            var movement = MovementCamera();
            var toggleObject = new GameObject("switch");
            var toggle = toggleObject.AddComponent<UnityEngine.UI.Toggle>();
            var flySwitch = toggleObject.AddComponent<Talrevan.OrbitFlySwitch>();
            // Two frames let the anchor, the toggle and the switch start before the first camera
            // is checked.
            EngineHost.RunFrames(2);
            Assert.Same(orbit, Manager.ActiveCamera);

            flySwitch.OnClick();
            Assert.Same(fly, Manager.ActiveCamera);
            // The first click hands over from the orbit camera to the fly camera at the orbit
            // camera's position.
            AssertNear(new Vector3(0, 0, -10), fly.Position);

            fly.Teleport(new Vector3(0, 5, -20), Quaternion.identity);
            flySwitch.OnClick();
            // The second click starts a flight: while it runs, no camera is active, the movement
            // camera is on and the toggle cannot be used. After 200 frames, the orbit camera is
            // active at the fly camera's position, looking at its target, and the movement camera
            // and toggle are back as before.
            Assert.Null(Manager.ActiveCamera);
            Assert.True(movement.activeSelf);
            Assert.False(toggle.interactable);
            EngineHost.RunFrames(200);
            Assert.Same(orbit, Manager.ActiveCamera);
            Assert.False(movement.activeSelf);
            Assert.True(toggle.interactable);
            AssertNear(new Vector3(0, 5, -20), orbit.Position);
            Assert.True(LookError(orbit, Vector3.zero) < 1f);
        }

        [Fact]
        public void BackToWeaponFliesTheMovementCameraToSevenToNineUnitsFromTheWeapon()
        {
            uScriptGraph_OrbitView.Instance = null; // an earlier test's orbit view graph
            var orbit = MakeCamera<OrbitViewCamera>("OrbitViewCamera", new Vector3(0, 0, -10), Quaternion.identity);
            var movement = MovementCamera();
            new GameObject("weapon id").AddComponent<UAWeaponID>();
            new GameObject("counter").AddComponent<Talrevan.DetailsCounter>().With(d => d.DetailNamePanel = d.DetailCountPanel = d.gameObject);
            var weapon = new GameObject("Weapon");
            weapon.SetActive(false);
            weapon.transform.position = new Vector3(0, 0, 10);
            // The weapon is set up inactive so ActionStarter gets its empty action list before the
            // weapon turns on.
            weapon.AddComponent<Talrevan.StateSystem.ActionStarter>().ActionsList = new List<Talrevan.StateSystem.BasicAction>();
            weapon.SetActive(true);
            var back = new GameObject("back").AddComponent<Talrevan.Controllers.BackToWeaponMove>();
            EngineHost.RunFrames(2);

            back.ClickButton();
            EngineHost.RunFrames(200);
            Assert.Same(orbit, Manager.ActiveCamera);
            // The weapon is at (0, 0, 10); the flight ends 7 to 9 units from it, and the orbit
            // camera takes the movement camera's position and targets the weapon.
            Assert.InRange(Vector3.Distance(movement.transform.position, weapon.transform.position), 7f, 9f);
            AssertNear(movement.transform.position, orbit.Position);
            AssertNear(weapon.transform.position, orbit.Target);
        }

        [Fact]
        public void CameraControlOrbitsItsTargetWithTheMouse()
        {
            var target = new GameObject("target").transform;
            target.position = new Vector3(1, 0, 0);
            var control = new GameObject("cam").AddComponent<CameraControl>();
            control.target = target;
            EngineHost.RunFrames(1);
            // After one frame, the control sits 2 units behind its target along z.
            AssertNear(new Vector3(1, 0, -2), control.transform.position);

            InputHost.SetAxis("Mouse X", 1f);
            EngineHost.RunFrames(1);
            // Mouse X alone does nothing while no button is held.
            AssertNear(new Vector3(1, 0, -2), control.transform.position);
            InputHost.SetMouseButton(0, true);
            InputHost.SetAxis("Mouse ScrollWheel", 0.5f);
            EngineHost.RunFrames(2);
            // With the button held and the scroll wheel at 0.5, two frames turn the yaw to 10 and
            // bring the distance to 1, and the control still faces the target.
            Assert.Equal(10f, control.transform.eulerAngles.y, 2);
            Assert.Equal(1f, Vector3.Distance(target.position, control.transform.position), 3);
            Assert.True(Vector3.Angle(control.transform.forward, target.position - control.transform.position) < 0.5f);
        }
    }

    static class TestExtensions
    {
        /// <summary>
        /// Applies set to obj and returns obj, so a component can be configured inside the
        /// expression that creates it, as Inactive and the details counter setup do.
        /// </summary>
        public static T With<T>(this T obj, Action<T> set) { set(obj); return obj; }
    }
}
