using System.Collections.Generic;
using System.Linq;
using Daltalia;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using Daltalia.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Phase = Daltalia.Input.Touches.Phase;
using InputField = UnityEngine.UI.InputField;

namespace Game.Tests.UScript
{
    public class UScriptNodeTests : UScriptFixture
    {
        /// <summary>
        /// The one GameObject that every node in a test is added to or parented to.
        /// </summary>
        readonly GameObject owner;
        /// <summary>
        /// Written by the event handlers and read by the assertions; each test's own instance
        /// starts empty.
        /// </summary>
        readonly List<string> log = new List<string>();

        public UScriptNodeTests()
        {
            owner = new GameObject("Graph");
        }

        public override void Dispose()
        {
            // Input state set by a test is cleared before the base fixture tears down.
            InputHost.Reset();
            base.Dispose();
        }

        // A node as its graph holds it: created with new, handed the graph's object (injected then).
        T Node<T>() where T : uScriptLogic, new()
        {
            var node = new T();
            node.SetParent(owner);
            return node;
        }

        [Fact]
        public void InputAndTouchEventNodesRaiseTheirEvents()
        {
            // Only the new x is logged, so moving the mouse to (10, 20) gives "move 10".
            owner.AddComponent<uScript_MouseMoveEvent>().OnMouseMove += (o, e) => log.Add("move " + e.NewPosition.x);
            var locker = owner.AddComponent<uScript_CursorLockerEvent>();
            locker.CursorLocked += (o, e) => log.Add("locked");
            locker.CursorUnlocked += (o, e) => log.Add("unlocked");
            // This node listens only for MouseDown on the right button, so the left press below
            // logs nothing.
            var right = Node<uScriptAct_InputSystemMouseButtonEvent>();
            right.OnEvent += (o, e) => log.Add("right down");
            right.Activate(uScriptAct_InputSystemMouseButtonEvent.EventType.MouseDown, uScriptAct_InputSystemMouseButtonEvent.Button.Right);
            var rotate = owner.AddComponent<uScript_HandleFreeTouchRotate>();
            rotate.OnTouchBegin += (o, e) => log.Add("rotate begin " + e.Point.x);
            rotate.OnTouchMove += (o, e) => log.Add("rotate " + Mathf.Round(e.Angle));
            rotate.OnTouchEnd += (o, e) => log.Add("rotate end");
            var zoom = owner.AddComponent<uScript_HandleFreeTouchZoom>();
            zoom.OnTouchMove += (o, e) => log.Add("zoom " + e.Zoom);
            zoom.OnTouchBegin += (o, e) => { };
            zoom.OnTouchEnd += (o, e) => { };

            // Trace: the move logs "move 10", the left press nothing, and the right press "right
            // down". After Deactivate, releasing and pressing right again logs nothing more, so
            // deactivation stops the node's events.
            InputHost.SetMousePosition(new Vector3(10, 20, 0));
            EngineHost.RunFrame();
            InputHost.SetMouseButton(0, true);
            EngineHost.RunFrame();
            InputHost.SetMouseButton(1, true);
            EngineHost.RunFrame();
            right.Deactivate(uScriptAct_InputSystemMouseButtonEvent.EventType.MouseDown, uScriptAct_InputSystemMouseButtonEvent.Button.Right);
            InputHost.SetMouseButton(1, false);
            EngineHost.RunFrame();
            InputHost.SetMouseButton(1, true);
            EngineHost.RunFrame();
            Assert.Equal(new[] { "move 10", "right down" }, log);

            log.Clear();
            // Locking and unlocking the resolved CursorLocker reaches the locker component's
            // events; the final Deactivate adds no entry.
            var cursor = Resolve<CursorLocker>();
            cursor.Activate();
            cursor.Lock();
            cursor.Unlock();
            cursor.Deactivate();
            Assert.Equal(new[] { "locked", "unlocked" }, log);

            log.Clear();
            // The two-finger nodes share their base's action: each touch reaches both.
            var multi = typeof(uScript_HandleMultiTouch);
            // Trace: fingers at x 0 and 100 give a begin point of 50. Moving finger 2 from (100,
            // 0) to (0, 200) turns the line between the fingers by 90 degrees and doubles their
            // distance from 100 to 200, giving zoom 2. The zoom's end handler is empty, so only
            // "rotate end" follows.
            Touch(multi, 1, new Vector2(0, 0), Phase.Began);
            Touch(multi, 2, new Vector2(100, 0), Phase.Began);
            Touch(multi, 2, new Vector2(0, 200), Phase.Moved);
            Touch(multi, 2, new Vector2(0, 200), Phase.Ended);
            Assert.Equal(new[] { "rotate begin 50", "rotate 90", "zoom 2", "rotate end" }, log);
        }
    
        [Fact]
        public void TouchesReachTheTouchNodesThroughTheShippedBinding()
        {
            // The container below is set up from the shipped data, so the data folder is filled
            // before Init.
            Game.Tests.Localization.BuildDataFolder.Fill();
            var container = new UnityContainer();
            container.Init();
            owner.AddComponent<ContainerFrames>().Container = container;
            InjectInto(container);
            var free = owner.AddComponent<uScript_HandleFreeTouch>();
            free.OnTouchBegin += (o, e) => log.Add("begin " + e.Position.x);
            free.OnTouchMove += (o, e) => log.Add("move " + e.Delta.x);
            free.OnTouchEnd += (o, e) => log.Add("end");
            var zoom = owner.AddComponent<uScript_HandleFreeTouchZoom>();
            zoom.OnTouchBegin += (o, e) => log.Add("zoom begin");
            zoom.OnTouchEnd += (o, e) => log.Add("zoom end");
            // Trace: frame one begins finger 1 at x 5. In frame two it moves to 15, giving a delta
            // of 10, while finger 2 begins, which starts the zoom. In frame three finger 1 ends,
            // and both the free touch and the zoom report their end, in that order.
            InputHost.SetTouches(new Touch { fingerId = 1, position = new Vector2(5, 5), phase = TouchPhase.Began });
            EngineHost.RunFrame();
            InputHost.SetTouches(new Touch { fingerId = 1, position = new Vector2(15, 5), phase = TouchPhase.Moved },
                new Touch { fingerId = 2, position = new Vector2(25, 5), phase = TouchPhase.Began });
            EngineHost.RunFrame();
            InputHost.SetTouches(new Touch { fingerId = 1, position = new Vector2(15, 5), phase = TouchPhase.Ended });
            EngineHost.RunFrame();
            Assert.Equal(new[] { "begin 5", "move 10", "zoom begin", "end", "zoom end" }, log);
        }

        [Fact]
        public void ActionNodesCallActionsByNameGetTheActiveCameraLockTheCursorAndComputeValues()
        {
            var fly = MakeCamera<FlyCamera>("FlyCamera", Vector3.zero);
            Cameras.ActiveCamera = fly;
            GameObject cameraObject;
            // The node returns the active camera's GameObject, and the next node returns the
            // Camera component found under it.
            Node<uScriptAct_GetActiveCamera>().In(out cameraObject);
            Assert.Same(fly.gameObject, cameraObject);
            Camera component;
            Node<uScriptAct_GetActiveCameraComponent>().In(out component);
            Assert.Same(fly.GetComponentInChildren<Camera>(), component);

            var locker = Node<uScript_CursorLocker>();
            locker.Lock();
            Assert.True(Resolve<CursorLocker>().CursorLocked);
            var call = Node<uScriptAct_CallAction>();
            // The action is named by type name and action name; Out reports whether the call
            // succeeded.
            call.Call("Daltalia.Cameras.InteractiveCameraMechanic", "RotateLeftRight", new object[] { 10f });
            Assert.True(call.Out);
            var withFloat = Node<uScriptAct_CallActionWithFloatParam>();
            withFloat.Call("Daltalia.Cameras.InteractiveCameraMechanic", "RotateLeftRight", 5f);
            Assert.True(withFloat.Out);
            // With both rotate calls made, 120 frames leave the yaw at 30 degrees, compared to one
            // decimal place.
            EngineHost.RunFrames(120);
            Assert.Equal(30f, fly.Rotation.eulerAngles.y, 1);
            locker.Unlock();
            Assert.False(Resolve<CursorLocker>().CursorLocked);
            // An unknown type, or an unknown action on a known type, sets Out to false instead of
            // throwing.
            call.Call("Daltalia.Cameras.NoSuchMechanic", "RotateLeftRight", new object[] { 10f });
            Assert.False(call.Out);
            withFloat.Call("Daltalia.Cameras.InteractiveCameraMechanic", "NoSuchAction", 1f);
            Assert.False(withFloat.Out);

            float a = 1, b = 2;
            Node<uScriptAct_FloatSwap>().In(ref a, ref b);
            Assert.Equal(new[] { 2f, 1f }, new[] { a, b });
            string time;
            // -75.25 seconds is one minute, 15 seconds and 25 hundredths. The minus sign stays on
            // the minutes, giving "-1:15:25".
            Node<uScriptAct_FloatToTime>().In(-75.25f, "{0}:{1}:{2}", out time);
            Assert.Equal("-1:15:25", time);
            float mult;
            // With a DPI of zero and the flag off, the input 2 comes back unchanged; at 600 DPI
            // with the flag on it becomes 4.
            EngineHost.SetScreen(800, 600, 0);
            Node<uScriptAct_GetDPIMult>().Calc(2f, out mult, false);
            Assert.Equal(2f, mult);
            EngineHost.SetScreen(800, 600, 600);
            Node<uScriptAct_GetDPIMult>().Calc(2f, out mult, true);
            Assert.Equal(4f, mult);
            var updater = Node<uScriptAct_Updater>();
            // Driven is true only between Begin and End.
            updater.Begin();
            Assert.True(updater.Driven());
            updater.End();
            Assert.False(updater.Driven());
        }

        [Fact]
        public void SetterNodesSetTextsTogglesColoursInputFieldsAndListsWithoutEchoingTheirEvents()
        {
            var panel = Make<RectTransform>("Panel");
            var label = Make<Text>("Label", Make<RectTransform>("Box", panel).transform);
            // The label is found by the path "Box/Label" under the panel.
            Node<uScriptAct_uGUISetText>().SetText(panel.gameObject, "Box/Label", "hello");
            Assert.Equal("hello", label.text);

            var group = Make<ToggleGroup>("Group");
            var toggles = Enumerable.Range(0, 3).Select(i => Make<Toggle>("Toggle" + i, group.transform)).ToArray();
            foreach (var toggle in toggles)
                toggle.group = group;
            var events = toggles[1].gameObject.AddComponent<uScript_uGUIToggleButtonEvents>();
            events.ToggleCallback += (o, e) => log.Add("toggled");
            var setToggle = Node<uScriptAct_uGUISetToggleState>();
            // Setting the state through the node raises no ToggleCallback, since "toggled" never
            // appears in the log checked below.
            setToggle.True(toggles[1].gameObject);
            var count = Node<uScriptAct_uGUIToggleGroupActiveCount>();
            int active;
            count.Get(toggles[1].gameObject, out active);
            Assert.True(toggles[1].isOn);
            Assert.Equal(1, active);
            Assert.True(count.InGroup);

            var fieldGo = Make<InputField>("Number").gameObject;
            fieldGo.GetComponent<InputField>().textComponent = fieldGo.AddComponent<Text>();
            var number = fieldGo.AddComponent<FloatInputField>();
            fieldGo.AddComponent<uScript_uGUIFloatInputFieldEvents>().ValueChanged += (o, e) => log.Add("value " + e.Value);
            // SetValue changes the value without raising ValueChanged; only the explicit
            // RaiseValue below puts an entry in the log.
            Node<uScriptAct_uGUIFloatInputFieldSetValue>().SetValue(fieldGo, 2.5f);
            Assert.Equal(2.5f, number.Value);
            number.RaiseValue();
            Assert.Equal(new[] { "value 3.5" }, log);

            log.Clear();
            var colorGo = new GameObject("Color");
            // The object stays inactive while the palette and scrollbar are wired, so the
            // control's Unity start-up callbacks run only once both are set.
            colorGo.SetActive(false);
            var control = colorGo.AddComponent<ColorSelectControl>();
            control.ColorPalette = colorGo.AddComponent<ColorPalette>();
            control.AlphaScrollbar = Make<ExtendedScrollbar>("Alpha", colorGo.transform);
            colorGo.SetActive(true);
            colorGo.AddComponent<uScript_uGUIColorSelectControlEvents>().ColorChanged += (o, e) => log.Add("color " + e.CurrentColor.a);
            // SetColor raises no ColorChanged, but moving the alpha scrollbar does, carrying the
            // new alpha of 0.25.
            Node<uScriptAct_uGUIColorSelectControlSetColor>().SetColor(colorGo, new Color(1, 0, 0, 0.5f));
            Assert.Equal(new Color(1, 0, 0, 0.5f), control.CurrentColor);
            control.AlphaScrollbar.value = 0.25f;
            Assert.Equal(new[] { "color 0.25" }, log);

            var list = Make<ListViewImpl>("List");
            var template = Make<ListItemImpl>("Template").gameObject;
            // The inactive template is what the add node copies for each named item.
            template.SetActive(false);
            var add = Node<uScriptAct_uGUIListItemAdd>();
            GameObject item;
            add.Add(list.gameObject, template, "a", out item);
            add.Add(list.gameObject, template, "b", out item);
            bool removed;
            Node<uScriptAct_uGUIListItemRemove>().Remove(list.gameObject, "a", out removed);
            Assert.True(removed);
            Assert.Equal(new[] { "b" }, list.Items.Select(i => i.Name));
            Node<uScriptAct_uGUIListClear>().Remove(list.gameObject);
            // Clearing takes effect only after a frame has run, so the list is checked after
            // RunFrame.
            EngineHost.RunFrame();
            Assert.Empty(list.Items);
        }

        [Fact]
        public void StateNodesReportOnlyTheirOwnStateAndSwitchingAContentStateDeactivatesItsSiblingsOnce()
        {
            var navigation = Node<uScriptAct_NavigationState>();
            navigation.OnActivate += (o, e) => log.Add("navigation on");
            navigation.OnDeactivate += (o, e) => log.Add("navigation off");
            var fly = Node<uScriptAct_NavigationFlyState>();
            fly.OnActivate += (o, e) => log.Add("fly on");
            fly.OnDeactivate += (o, e) => log.Add("fly off");
            var camera = MakeCamera<FlyCamera>("FlyCamera", Vector3.zero);
            // Of these four steps only three log, and navigation never logs "off": each node
            // reports only its own state.
            navigation.Activate();
            fly.Activate(camera.gameObject);
            fly.Activate(new GameObject("NoCamera"));
            Fsm.Transit<Daltalia.ApplicationStates.ApplicationFSM.Navigation.Empty>(null);
            Assert.Equal(new[] { "navigation on", "fly on", "fly off" }, log);

            log.Clear();
            // Only substates are watched; their change events log name and new Active value.
            var states = Resolve<Daltalia.ContentStates.ContentStatesManager>().States.SelectMany(state => state.Substates).ToArray();
            foreach (var state in states)
                state.OnActiveChanged += changed => log.Add(changed.Name + " " + changed.Active);
            var day = states.Single(state => state.Name == "Day");
            day.Active = true;
            // Switching Day on logs too, so the log is cleared before the switches under test.
            log.Clear();
            var activate = Node<uScriptAct_ActivateContentState>();
            // The first switch turns Day off and Night on. Repeating Night and switching to "Dusk"
            // add nothing, so siblings are turned off only once.
            activate.Switch("Night");
            activate.Switch("Night");
            activate.Switch("Dusk");
            Assert.Equal(new[] { "Day False", "Night True" }, log);
            var isActive = Node<uScriptAct_IsActivateContentSubState>();
            isActive.OnActivated += (o, e) => log.Add("is active");
            isActive.OnDeactivated += (o, e) => log.Add("is not active");
            // Day was turned off by the switch to Night, so the negative event is the last entry.
            isActive.In("Day");
            Assert.Equal("is not active", log.Last());
        }
    }
}
