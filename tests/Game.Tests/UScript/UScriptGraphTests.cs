/*
 * Runs the uScript graph components on the engine host and checks what they do to the application
 * state machine, the camera manager, toggles, panels, signals, screenshots and content states.
 * Each test builds the objects a graph expects, configures it through Host before it wakes where
 * needed, and runs a few frames so the graphs start. It then drives them by toggles, button
 * clicks, signals, state transitions or touches and checks the outcome.
 */
using System.Linq;
using Daltalia.ApplicationStates;
using Daltalia.Cameras;
using Daltalia.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.UScript
{
    public class UScriptGraphTests : UScriptFixture
    {
        /// <summary>
        /// Treats positions within 0.01 units as equal and puts both vectors in the failure
        /// message.
        /// </summary>
        static void AssertNear(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + " got " + actual);
        }

        [Fact]
        public void NavigationTogglesMoveTheStateMachineSwitchCamerasAndFollowTheStateBack()
        {
            var fly = MakeCamera<FlyCamera>("FlyCamera", new Vector3(0, 10, 0));
            var walk = MakeCamera<WalkCamera>("WalkCamera", Vector3.zero);
            var flyToggle = Make<Toggle>("Fly");
            flyToggle.gameObject.AddComponent<uScriptGraph_NavigationFly_Component>();
            var walkToggle = Make<Toggle>("Walk");
            walkToggle.gameObject.AddComponent<uScriptGraph_NavigationWalk_Component>();
            // After three frames the fly state is active with the fly camera, and only the fly
            // toggle is on.
            EngineHost.RunFrames(3);
            Assert.NotNull(Fsm.GetActiveState<ApplicationFSM.Navigation.Fly>());
            Assert.Same(fly, Cameras.ActiveCamera);
            Assert.True(flyToggle.isOn);
            Assert.False(walkToggle.isOn);

            // Turning walk on moves the state machine to walk, makes the walk camera active and
            // turns the fly toggle off.
            walkToggle.isOn = true;
            Assert.NotNull(Fsm.GetActiveState<ApplicationFSM.Navigation.Walk>());
            Assert.Same(walk, Cameras.ActiveCamera);
            Assert.False(flyToggle.isOn);

            // A transition made on the state machine directly is reflected back onto both toggles.
            Fsm.Transit<ApplicationFSM.Navigation.Fly>(fly);
            Assert.True(flyToggle.isOn);
            Assert.False(walkToggle.isOn);

            // Re-enabled, the toggle reads the camera's state a frame later.
            flyToggle.gameObject.SetActive(false);
            // The toggle is turned off while inactive, so only its read after re-enabling can turn
            // it back on.
            flyToggle.isOn = false;
            flyToggle.gameObject.SetActive(true);
            EngineHost.RunFrames(3);
            Assert.True(flyToggle.isOn);
        }

        [Fact]
        public void OrbitViewSetsItsTargetAndTeleportsMoveTheFlyCameraAndSwitchPanels()
        {
            var orbit = MakeCamera<OrbitViewCamera>("OrbitViewCamera", new Vector3(0, 0, -10));
            var fly = MakeCamera<FlyCamera>("FlyCamera", Vector3.zero);
            // The target is set before the graph wakes; three frames later the orbit state is
            // active with the orbit camera aimed at (1, 2, 3).
            var orbitView = Host<uScriptGraph_OrbitView_Component>("OrbitView", c => c.TargetPosition = new Vector3(1, 2, 3));
            var orbitTouch = Make<uScript_OrbitViewTouch_Component>("OrbitViewTouch");
            EngineHost.RunFrames(3);
            // The orbit touch component has added a uScript_HandleFreeTouch to its own object, the
            // node the touches below are sent to.
            Assert.NotNull(orbitTouch.GetComponent<uScript_HandleFreeTouch>());
            Assert.NotNull(Fsm.GetActiveState<ApplicationFSM.OrbitView>());
            Assert.Same(orbit, Cameras.ActiveCamera);
            Assert.Equal(new Vector3(1, 2, 3), orbit.Target);
            Assert.Same(orbitView.ExposedVariables, uScriptGraph_OrbitView.Instance);

            // A finger dragged over the object turns the orbit camera.
            var before = orbit.Position;
            // The cursor locker stays locked while a 60 px drag is sent and 30 frames run, and is
            // unlocked before the position is compared.
            Resolve<Daltalia.CursorLocker>().Lock();
            Touch(typeof(uScript_HandleFreeTouch), 0, new Vector2(100, 100), Daltalia.Input.Touches.Phase.Began);
            Touch(typeof(uScript_HandleFreeTouch), 0, new Vector2(160, 100), Daltalia.Input.Touches.Phase.Moved);
            EngineHost.RunFrames(30);
            Resolve<Daltalia.CursorLocker>().Unlock();
            Assert.True(Vector3.Distance(before, orbit.Position) > 0.1f);

            var teleport = Make<Button>("Teleport");
            // The teleport's position and rotation are set before it wakes, on the button whose
            // click triggers it.
            Host<uScriptGraph_Teleport_Component>(teleport.gameObject, c => { c.Position = new Vector3(5, 1, 5); c.Rotation = new Vector3(0, 90, 0); });
            var mainPanel = Make<RectTransform>("MainPanel").gameObject;
            // MainPanel starts inactive and MapPanel active; MapPanel is not given to the graph,
            // yet the teleport to the object deactivates it.
            mainPanel.SetActive(false);
            var mapPanel = Make<RectTransform>("MapPanel").gameObject;
            var viewPoint = Make<Transform>("ViewPoint");
            viewPoint.position = new Vector3(-3, 2, 7);
            viewPoint.rotation = Quaternion.Euler(0, 45, 0);
            var toObject = Make<Button>("TeleportToObject");
            Host<uScriptGraph_TeleportToObject_Component>(toObject.gameObject, c => { c.ViewPoint = viewPoint.gameObject; c.MainPanel = mainPanel; });
            EngineHost.RunFrames(3);

            // The click moves the state machine to fly, makes the fly camera active and puts it at
            // (5, 1, 5) turned 90 degrees, within half a degree.
            teleport.onClick.Invoke();
            Assert.NotNull(Fsm.GetActiveState<ApplicationFSM.Navigation.Fly>());
            Assert.Same(fly, Cameras.ActiveCamera);
            AssertNear(new Vector3(5, 1, 5), fly.Position);
            Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), fly.Rotation) < 0.5f);

            // The fly camera takes the view point's position and rotation, MapPanel is hidden and
            // MainPanel shown.
            toObject.onClick.Invoke();
            AssertNear(viewPoint.position, fly.Position);
            Assert.True(Quaternion.Angle(viewPoint.rotation, fly.Rotation) < 0.5f);
            Assert.False(mapPanel.activeSelf);
            Assert.True(mainPanel.activeSelf);
        }
    
        /// <summary>
        /// Adds a signal receiver to the object and returns a log that gains one "name:signal"
        /// entry for each signal received, in order.
        /// </summary>
        static System.Collections.Generic.List<string> Listen(GameObject target)
        {
            var log = new System.Collections.Generic.List<string>();
            target.AddComponent<uScript_ReceiveSignal>().OnReceiveSignal += (o, e) => log.Add(target.name + ":" + e.Signal);
            return log;
        }

        [Fact]
        public void ControlPanelSendsItsSignalsAndTheScreenshotGraphTakesShowsSharesAndClosesAShot()
        {
            // A 40 by 30 screen makes the captured texture 40 wide; the screenshot folder is
            // emptied first so the later Single finds only this test's shot.
            EngineHost.SetScreen(40, 30, 96);
            var folder = Application.persistentDataPath + "/Screenshots";
            if (System.IO.Directory.Exists(folder))
                System.IO.Directory.Delete(folder, true);
            // A camera tagged MainCamera is the one the screenshot graph uses.
            Make<Camera>("Main").tag = "MainCamera";
            var gui = Make<RectTransform>("GUI").gameObject;
            var guiLog = Listen(gui);
            var panelLog = Listen(Make<RectTransform>("ScreenshotPanel").gameObject);
            var info = Make<Button>("ButtonInfoExt");
            var shot = Make<Button>("ButtonScreenShot");
            var pin = Make<Toggle>("ButtonItemPinPanel");
            Host<uScriptGraph_ControlPanel_Component>("ControlPanel", c =>
            {
                c.ButtonInfoExt = info.gameObject; c.ButtonScreenShot = shot.gameObject; c.ButtonItemPinPanel = pin.gameObject;
            });
            EngineHost.RunFrames(2);
            info.onClick.Invoke();
            shot.onClick.Invoke();
            pin.isOn = true;
            pin.isOn = false;
            // The info button opens InfoPanel on GUI, the pin toggle opens and then closes
            // ItemPinPanel there, and the screenshot button's signal goes to ScreenshotPanel
            // instead.
            Assert.Equal(new[] { "GUI:Open InfoPanel", "GUI:Open ItemPinPanel", "GUI:Close ItemPinPanel" }, guiLog);
            Assert.Equal(new[] { "ScreenshotPanel:Create Screenshot" }, panelLog);

            guiLog.Clear();
            var panel = Make<RectTransform>("Panel", gui.transform).gameObject;
            var image = Make<Image>("ScreenshotImage", panel.transform);
            var share = Make<Button>("ScreenShareButton", panel.transform);
            var open = Make<Button>("OpenButton", panel.transform);
            var close = Make<Button>("ButtonClose", panel.transform);
            panel.SetActive(false);
            var graph = gui.AddComponent<uScriptGraph_ARGrabarScreenShotMain_Component>();
            graph.Panel = panel;
            graph.ScreenshotImage = image.gameObject;
            graph.ScreenShareButton = share.gameObject;
            graph.OpenButton = open.gameObject;
            graph.ButtonClose = close.gameObject;
            EngineHost.RunFrames(2);

            var signal = gui.AddComponent<SendUScriptSignal>();
            signal.objectToSignal = gui;
            signal.signalName = "Create Screenshot";
            // The signal sent to GUI shows up in its log, then the graph opens the screenshot
            // panel; three frames later the panel is active, the image holds an opaque 40 px wide
            // sprite and one file has been saved.
            signal.SendSignal();
            EngineHost.RunFrames(3);
            Assert.Equal(new[] { "GUI:Create Screenshot", "GUI:Open ScreenshotPanel" }, guiLog);
            Assert.True(panel.activeSelf);
            Assert.Equal(40, image.sprite.texture.width);
            Assert.Equal(1f, image.color.a);
            var saved = System.IO.Directory.GetFiles(folder).Single();

            share.onClick.Invoke();
            // Sharing hands over the saved file with the localized share topic as its title.
            var shared = GeneralSharing.Instance.Shared.Last();
            Assert.Equal(saved, shared.FilePath);
            Assert.Equal(Resolve<Daltalia.Localization.Localization>().Localize(Talrevan.Sharing.GlobalShareValues.Topic), shared.Title);
            open.onClick.Invoke();
            // The open button opens the saved file's path through the engine host.
            Assert.Equal(saved, EngineHost.LastOpenedURL);
            close.onClick.Invoke();
            Assert.False(panel.activeSelf);
            // Closing hides the panel and sends Close InfoPanel to GUI as the last signal.
            Assert.Equal("GUI:Close InfoPanel", guiLog.Last());
            System.IO.Directory.Delete(folder, true);
        }

        /// <summary>
        /// Finds a substate by name across all content states; Single throws when none or more than
        /// one match.
        /// </summary>
        static Daltalia.ContentStates.ContentState Substate(string name)
        {
            return Resolve<Daltalia.ContentStates.ContentStatesManager>().States.SelectMany(state => state.Substates).Single(state => state.Name == name);
        }

        [Fact]
        public void ContentStatesSwitchersKeepTheirTogglesExclusiveAndFollowTheStates()
        {
            // Current and Night are active before the graphs start, and the switcher's four
            // toggles and the States graph's two toggles are expected to start from them.
            Substate("Current").Active = true;
            Substate("Night").Active = true;
            Make<uScript_MasterComponent>("_uScript");
            Toggle stage2016 = Make<Toggle>("Stage2016"), stage2018 = Make<Toggle>("Stage2018"), day = Make<Toggle>("Day"), night = Make<Toggle>("Night");
            Host<uScriptGraph_ContentStatesSwitcher_Component>("Switcher", c =>
            {
                c.Stage2016 = stage2016.gameObject; c.Stage2018 = stage2018.gameObject; c.DayToggle = day.gameObject; c.NightToggle = night.gameObject;
            });
            Toggle stage = Make<Toggle>("Stage"), time = Make<Toggle>("Time");
            Host<uScriptGraph_ContentStates_Component>("States", c => { c.StageToggle = stage.gameObject; c.TimeToggle = time.gameObject; });
            EngineHost.RunFrames(3);
            // The order is 2016, 2018, day, night, stage, time: Current turns 2016 and stage on,
            // Night turns night on and time off.
            Assert.Equal(new[] { true, false, false, true, true, false }, new[] { stage2016, stage2018, day, night, stage, time }.Select(t => t.isOn));

            // Picking 2018 and day makes Future and Day active and Current inactive, and the
            // States graph's stage and time toggles flip to match.
            stage2018.isOn = true;
            day.isOn = true;
            Assert.True(Substate("Future").Active);
            Assert.False(Substate("Current").Active);
            Assert.True(Substate("Day").Active);
            Assert.Equal(new[] { false, true, true, false, false, true }, new[] { stage2016, stage2018, day, night, stage, time }.Select(t => t.isOn));

            // Turning stage on and time off brings back Current and Night, and all six toggles
            // return to their starting values.
            stage.isOn = true;
            time.isOn = false;
            Assert.Equal(new[] { true, false, false, true, true, false }, new[] { stage2016, stage2018, day, night, stage, time }.Select(t => t.isOn));
            Assert.True(Substate("Night").Active);
        }
    
        [Fact]
        public void VirtualJoystickTurnsAndMovesTheFlyCameraAndShowsItselfInFlyAndWalk()
        {
            // The 150 dpi screen is the divisor in the turn formula below.
            EngineHost.SetScreen(800, 600, 150);
            var fly = MakeCamera<FlyCamera>("FlyCamera", Vector3.zero);
            var walk = MakeCamera<WalkCamera>("WalkCamera", Vector3.zero);
            Fsm.Transit<ApplicationFSM.Navigation>(null);
            var joystick = Make<RectTransform>("VirtualJoystick").gameObject;
            var forward = Make<TouchButton>("ButtonUp");
            var back = Make<TouchButton>("ButtonDown");
            Host<uScript_VirtualJoystick_Component>(Make<RectTransform>("Joystick", joystick.transform).gameObject, c => { c.ButtonUp = forward.gameObject; c.ButtonDown = back.gameObject; });
            EngineHost.RunFrames(2);

            // The joystick shows in the fly and walk states and hides in the empty navigation
            // state.
            Fsm.Transit<ApplicationFSM.Navigation.Fly>(fly);
            Assert.True(joystick.activeSelf);
            Fsm.Transit<ApplicationFSM.Navigation.Empty>(null);
            Assert.False(joystick.activeSelf);
            Fsm.Transit<ApplicationFSM.Navigation.Walk>(walk);
            Assert.True(joystick.activeSelf);
            Fsm.Transit<ApplicationFSM.Navigation.Fly>(fly);
            Assert.True(joystick.activeSelf);
            EngineHost.RunFrames(60);

            // A drag of 100 px at 150 dpi turns by 100 * 0.06 * 300 / 150 = 12, times the camera's sensitivity of 2.
            var free = typeof(uScript_HandleFreeTouch);
            Touch(free, 3, new Vector2(100, 100), Daltalia.Input.Touches.Phase.Began);
            // A touch beginning on the free-touch node locks the cursor and the touch ending
            // unlocks it.
            Assert.True(Resolve<Daltalia.CursorLocker>().CursorLocked);
            Touch(free, 3, new Vector2(200, 100), Daltalia.Input.Touches.Phase.Moved);
            Touch(free, 3, new Vector2(200, 100), Daltalia.Input.Touches.Phase.Ended);
            Assert.False(Resolve<Daltalia.CursorLocker>().CursorLocked);
            EngineHost.RunFrames(120);
            Assert.Equal(24f, fly.Rotation.eulerAngles.y, 1);

            // Holding the up button for ten hold calls and then releasing it moves the fly camera
            // more than 0.5 units along its facing direction once 120 frames have run.
            forward.OnDown.Invoke();
            for (var i = 0; i < 10; i++)
                forward.OnHold.Invoke();
            forward.OnUp.Invoke();
            EngineHost.RunFrames(120);
            Assert.True(Vector3.Dot(fly.Position, fly.Rotation * Vector3.forward) > 0.5f, "moved " + fly.Position);
        }
    }
}
