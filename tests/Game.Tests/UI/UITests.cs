/*
 * Drives the UI components through the engine and input hosts. Each test builds RectTransform
 * objects under one canvas on an 800 by 600 screen at 96 dpi, feeds mouse and key input one frame
 * at a time, and asserts on selection, values, raised events and the hierarchy. The helpers place
 * objects from a corner, find an object's world center and turn a click, drag or key press into a
 * short series of input frames. The constructor resets the hosts before it creates the root
 * context and event system, and Dispose resets input and engine again, so the next test starts
 * with no pressed keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daltalia.DependencyInjection;
using Daltalia.UI;
using Daltalia.UI.RelativeToCamera.Fader;
using Daltalia.UI.RelativeToCamera.Scalable;
using Daltalia.UI.RelativeToCamera.Scaler;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using InputField = UnityEngine.UI.InputField;

namespace Game.Tests.UI
{
    public class UITests : IDisposable
    {
        /// <summary>
        /// The canvas every test puts its objects under; xUnit creates a new instance for each
        /// test, so each test gets a new canvas.
        /// </summary>
        readonly Canvas canvas;

        public UITests()
        {
            EngineHost.Reset();
            InputHost.Reset();
            LifetimeExternalControll.Reset();
            // The screen size sets the coordinate space for the points tests press at, such as the
            // miss click at (700, 50) and the probes of the scene input filter.
            EngineHost.SetScreen(800, 600, 96);
            // The root context owns the container that Resolve reads from.
            new GameObject("root").AddComponent<RootContext>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
        }

        public void Dispose()
        {
            InputHost.Reset();
            EngineHost.Reset();
        }

        /// <summary>
        /// Asks the root container for the type and casts the result; the uGUI wrappers, scene
        /// elements container and scene input filter are reached this way.
        /// </summary>
        static T Resolve<T>() { return (T)RootContext.GetContainer().Resolve(typeof(T)); }

        // A UI object at (x, y) from the parent's lower left corner (its top left with top = true), of that size.
        static GameObject Obj(string name, Transform parent, float x, float y, float w, float h, bool top = false)
        {
            var go = new GameObject(name, typeof(RectTransform));
            var rt = (RectTransform)go.transform;
            // With worldPositionStays false, the anchors, position and size set next are taken as
            // local layout values.
            rt.SetParent(parent, false);
            // Equal anchors make sizeDelta the object's real size. With top, anchors and pivot sit
            // at the parent's top left, so a negative y moves down; otherwise they sit at the
            // lower left and y grows upward.
            rt.anchorMin = rt.anchorMax = rt.pivot = top ? Vector2.up : Vector2.zero;
            rt.anchoredPosition = new Vector2(x, y);
            rt.sizeDelta = new Vector2(w, h);
            return go;
        }

        /// <summary>
        /// Adds an Image before the component, which gives the object a graphic the event system
        /// can raycast against when the tests click it.
        /// </summary>
        static T With<T>(GameObject go) where T : Component { go.AddComponent<Image>(); return go.AddComponent<T>(); }

        static Vector2 Center(Component c)
        {
            var corners = new Vector3[4];
            ((RectTransform)c.transform).GetWorldCorners(corners);
            // GetWorldCorners fills lower left, upper left, upper right, lower right, so the mean
            // of the first and third is the center; corners (0, 200) and (200, 230) give (100,
            // 215).
            return (corners[0] + corners[2]) / 2;
        }

        static void Frame() { EngineHost.RunFrame(); }
        /// <summary>
        /// Position and button 0 are set together and then one frame runs, so the event system
        /// reads both at once; a click is therefore a press frame followed by a release frame at
        /// the same point.
        /// </summary>
        static void Mouse(Vector2 at, bool down) { InputHost.SetMousePosition(at); InputHost.SetMouseButton(0, down); Frame(); }
        static void Click(Component c) { Mouse(Center(c), true); Mouse(Center(c), false); }
        /// <summary>
        /// The middle step moves 20 px with the button still held, beyond the event system's
        /// default drag threshold of 10 px, so a drag is underway before the pointer reaches the
        /// target and is released there.
        /// </summary>
        static void Drag(Component from, Component to) { Mouse(Center(from), true); Mouse(Center(from) + new Vector2(0, 20), true); Mouse(Center(to), true); Mouse(Center(to), false); }
        /// <summary>
        /// The key is down for one frame and up in the next, so code that polls the key sees it
        /// pressed in a single frame.
        /// </summary>
        static void Key(KeyCode key) { InputHost.SetKey(key, true); Frame(); InputHost.SetKey(key, false); Frame(); }
        static string[] Names(IEnumerable<ListItem> items) { return items.Select(i => i.Name).ToArray(); }

        /// <summary>
        /// Builds a 200 by 30 list row whose child InputField starts disabled and carries its own
        /// Text; the test expects F2 to focus this field for the selected row and Return to leave
        /// it disabled again.
        /// </summary>
        ListItemImpl Item(ListViewImpl list, string name, float y)
        {
            var go = Obj(name, list.transform, 0, y, 200, 30);
            var field = Obj("Field", go.transform, 0, 0, 200, 30).AddComponent<InputField>();
            field.textComponent = field.gameObject.AddComponent<Text>();
            field.enabled = false;
            go.AddComponent<RenamingItem>();
            return With<ListItemImpl>(go);
        }

        [Fact]
        public void ListViewAddsRemovesSelectsRenamesAndSortsItsItems()
        {
            var listGo = Obj("List", canvas.transform, 0, 0, 200, 300);
            listGo.AddComponent<RectTransformsAlphaSortProvider>();
            var list = listGo.AddComponent<ListViewImpl>();
            var renaming = listGo.AddComponent<ListViewRenamingContainer>();
            // The handler accepts each rename by returning true after copying the new name onto
            // the object's name.
            renaming.OnSetItemName += (item, name) => { item.gameObject.name = name; return true; };
            // Rows go in at y 200, 100 and 0 from the list's lower edge, so c is on top, a in the
            // middle and b at the bottom.
            var c = Item(list, "c", 200);
            var a = Item(list, "a", 100);
            var b = Item(list, "b", 0);
            var log = new List<string>();
            list.OnSelectionChanged.AddListener(() => log.Add("changed " + string.Join(",", Names(list.Selection))));
            list.OnSelectionSetByUser.AddListener(changed => log.Add("user " + changed));
            // One frame lets the components start before the list is read; Items first follows the
            // on-screen order, c, a, b.
            Frame();
            Assert.Equal(new[] { "c", "a", "b" }, Names(list.Items));
            // With CustomSort the order comes from the alphabetical sort provider on the list
            // object, turning c, a, b into a, b, c.
            list.ItemsOrder = ListViewImpl.Order.CustomSort;
            Assert.Equal(new[] { "a", "b", "c" }, Names(list.Items));

            Click(a);
            Assert.True(a.Selected);
            list.SelectNextItem();
            // The click on a raises one changed event and one user event with true; SelectNextItem
            // then moves to b with a changed event but no user event.
            Assert.Equal(new[] { "changed a", "user True", "changed b" }, log);
            Assert.True(b.Selected && !a.Selected);

            // F2 starts renaming the selected row, b, and its field opens focused with the current
            // name.
            Key(KeyCode.F2);
            var field = b.GetComponentInChildren<InputField>();
            Assert.True(field.isFocused);
            Assert.Equal("b", field.text);
            field.text = "z";
            // Return commits the edited text through the OnSetItemName handler and disables the
            // field again.
            Key(KeyCode.Return);
            Assert.Equal("z", b.Name);
            Assert.False(field.enabled);

            // Removing b, which is selected, unparents it and leaves the selection empty.
            list.RemoveItem(b);
            Assert.Null(b.transform.parent);
            Assert.Equal(new[] { "a", "c" }, Names(list.Items));
            Assert.Empty(list.Selection);
            // The re-added row takes its new name z and still lands in sorted order, last.
            list.AddItem(b);
            Assert.Equal(new[] { "a", "c", "z" }, Names(list.Items));
        }

        /// <summary>
        /// Each node is a zero-height object anchored top left with a 200 by 20 Label child that
        /// takes the clicks; it stays inactive until the Label exists, so TreeNodeImpl wakes with
        /// its label in place.
        /// </summary>
        TreeNodeImpl Node(string name)
        {
            var go = Obj(name, null, 0, 0, 200, 0, true);
            go.transform.SetParent(canvas.transform, false);
            go.SetActive(false);
            Obj("Label", go.transform, 0, 0, 200, 20, true).AddComponent<Image>();
            var node = go.AddComponent<TreeNodeImpl>();
            go.SetActive(true);
            return node;
        }

        [Fact]
        public void TreeViewBuildsExpandsSelectsAndDragsNodes()
        {
            var tree = Obj("Tree", canvas.transform, 0, 0, 200, 0, true).AddComponent<TreeViewImpl>();
            TreeNodeImpl n1 = Node("n1"), n2 = Node("n2"), n11 = Node("n11");
            tree.AddNode(n1);
            tree.AddNode(n2);
            n1.AddNode(n11);
            Frame();
            // FindNode walks node names split on the given separator, so "n1/n11" reaches the
            // child of n1.
            Assert.Same(n11, tree.FindNode("n1/n11", '/'));
            Assert.Same(tree, n1.Parent);

            // Collapsing n1 deactivates its child's object and expanding it activates it again;
            // the frame afterwards lets the layout settle before clicking.
            n1.Expanded = false;
            Assert.False(n11.gameObject.activeSelf);
            n1.Expanded = true;
            Assert.True(n11.gameObject.activeSelf);
            Frame();

            var changes = 0;
            tree.SelectionChanged += t => changes++;
            // GetChild(0) is a node's Label. A plain click selects n2 alone; a click with
            // LeftControl held adds n11, and the two clicks raise SelectionChanged twice.
            Click(n2.transform.GetChild(0));
            Assert.Equal(new TreeNode[] { n2 }, tree.SelectedNodes);
            Assert.True(n2.Selected);
            InputHost.SetKey(KeyCode.LeftControl, true);
            Click(n11.transform.GetChild(0));
            InputHost.SetKey(KeyCode.LeftControl, false);
            Assert.Equal(new TreeNode[] { n2, n11 }, tree.SelectedNodes);
            Assert.Equal(2, changes);

            tree.allowDragAndDrop = true;
            TreeNode target = null;
            // The accept handler gets the dragged nodes and the node they were dropped on, and
            // re-parents the single dragged node itself.
            tree.AddDragAccept((t, dragged, parent, index) => { target = parent; parent.AddNode(dragged.Single()); });
            // The selection is emptied before pressing on n1, and the handler's Single expects
            // exactly one dragged node.
            tree.SelectedNodes = new TreeNode[0];
            Vector2 from = Center(n1.transform.GetChild(0)), to = Center(n2.transform.GetChild(0));
            Mouse(from, true);
            Mouse(from + new Vector2(0, 20), true);
            // Once the pointer has moved, a preview object named after the tree exists, and its
            // first child holds a copy of the node's Label and nothing else.
            var preview = GameObject.Find("Tree_DragPreview").transform.GetChild(0);
            Assert.Equal(new[] { "Label" }, preview.Cast<Transform>().Select(t => t.name));
            Mouse(to, true);
            Mouse(to, false);
            Assert.Same(n2, target);
            Assert.Same(n2, n1.Parent);
            // The drop moved n1 under n2 through the handler and removed the preview object.
            Assert.Null(GameObject.Find("Tree_DragPreview"));
        }

        [Fact]
        public void ComboBoxSelectsStepsAndFiltersFromAnInputField()
        {
            // The combo sits at y 500 and its popup window 300 px below it, inactive until the
            // drop-down toggle opens it.
            var comboGo = Obj("Combo", canvas.transform, 0, 500, 200, 30);
            var button = With<Toggle>(Obj("DropDownButton", comboGo.transform, 0, 0, 200, 30));
            var window = Obj("PopUpWindow", comboGo.transform, 0, -300, 200, 300);
            window.SetActive(false);
            window.AddComponent<Window>();
            var list = Obj("ListView", window.transform, 0, 0, 200, 300).AddComponent<ListViewImpl>();
            // The rows sit at y = 270 - 30 * i inside the 300 px list, so alpha is at 270, beta at
            // 240 and gamma at 210, top to bottom.
            var items = new[] { "alpha", "beta", "gamma" }.Select((n, i) => With<ListItemImpl>(Obj(n, list.transform, 0, 270 - 30 * i, 200, 30))).ToArray();
            var combo = comboGo.AddComponent<ComboBox>();
            var indexes = new List<int>();
            combo.SelectionIndexChanged.AddListener(indexes.Add);

            combo.SelectedItemIndex = 1;
            Assert.Same(items[1], combo.SelectedItem);
            combo.SelectNextItem();
            combo.SelectNextItem();
            combo.SelectPreviousItem();
            // Setting index 1 reports 1; next gives 2, next again wraps to 0, previous wraps back
            // to 2.
            Assert.Equal(new[] { 1, 2, 0, 2 }, indexes);

            // Clicking the toggle opens the window; a click on alpha selects it, and a frame later
            // the window is closed and the toggle is off.
            Click(button);
            Assert.True(window.activeSelf);
            Frame();
            Click(items[0]);
            Assert.Same(items[0], combo.SelectedItem);
            Frame();
            Assert.False(window.activeSelf);
            Assert.False(button.isOn);

            // The filter is driven by the field's value-changed listener; gamma is the only name
            // containing mm and the only row left active.
            var filter = comboGo.AddComponent<UpdateComboListFromInputField>();
            var field = Obj("Filter", canvas.transform, 0, 0, 100, 30).AddComponent<InputField>();
            field.onValueChanged.AddListener(text => filter.UpdateFromInputField(field));
            field.text = "MM";
            Assert.Equal(new[] { false, false, true }, items.Select(i => i.gameObject.activeSelf));
        }

        [Fact]
        public void ValueControlsParseMapAndReportTheirValues()
        {
            var floatGo = Obj("Float", canvas.transform, 0, 0, 100, 30);
            var floatField = floatGo.AddComponent<InputField>();
            floatField.textComponent = floatGo.AddComponent<Text>();
            var number = floatGo.AddComponent<FloatInputField>();
            var floats = new List<float>();
            number.ValueChanged.AddListener(floats.Add);
            floatField.text = "2.5";
            // Setting text from code does not end an edit, so onEndEdit is invoked by hand to make
            // the control parse the text.
            floatField.onEndEdit.Invoke(floatField.text);
            // RaiseValue steps 2.5 up to 3.5 and reports it; the unparsable "x" reports nothing
            // and the text shows the last value with two decimals, "3.50".
            number.RaiseValue();
            floatField.text = "x";
            floatField.onEndEdit.Invoke(floatField.text);
            Assert.Equal(new[] { 2.5f, 3.5f }, floats);
            Assert.Equal("3.50", floatField.text);

            var intGo = Obj("Int", canvas.transform, 0, 40, 100, 30);
            var intField = intGo.AddComponent<InputField>();
            intField.textComponent = intGo.AddComponent<Text>();
            var integer = intGo.AddComponent<IntegerInputFieldImpl>();
            var ints = new List<int>();
            // Here ValueChanged is a plain C# event, unlike the UnityEvent on the float field.
            integer.ValueChanged += ints.Add;
            intField.text = "7";
            intField.onEndEdit.Invoke("7");
            // ReduceValue steps 7 down to 6, reports it and leaves Value at 6.
            integer.ReduceValue();
            Assert.Equal(new[] { 7, 6 }, ints);
            Assert.Equal(6, integer.Value);

            var sliderGo = Obj("Slider", canvas.transform, 0, 80, 100, 20);
            var slider = sliderGo.AddComponent<Slider>();
            var ranged = sliderGo.AddComponent<DynamicRangeSlider>();
            ranged.MinValue = 10;
            ranged.MaxValue = 30;
            var byUser = new List<float>();
            ranged.OnValueChangedByUser.AddListener(byUser.Add);
            // 40 is clamped to the range 10 to 30, so Value reads 30 and the slider sits at 1, and
            // this set from code is not reported as a user change.
            ranged.Value = 40;
            Assert.Equal(1f, slider.value);
            Assert.Equal(30f, ranged.Value);
            // Moving the slider to 0.25 maps to 10 + 0.25 * (30 - 10) = 15, reported as a user
            // change.
            slider.value = 0.25f;
            Assert.Equal(new[] { 15f }, byUser);

            var colorGo = Obj("Color", canvas.transform, 0, 120, 100, 100);
            // The color object stays inactive until the palette and alpha scrollbar are wired, so
            // the control wakes with both set.
            colorGo.SetActive(false);
            var swatch = With<Button>(Obj("Red", colorGo.transform, 0, 0, 20, 20));
            swatch.image = swatch.GetComponent<Image>();
            swatch.image.color = Color.red;
            var palette = colorGo.AddComponent<ColorPalette>();
            palette.Swatches = new[] { swatch };
            var alpha = With<ExtendedScrollbar>(Obj("Alpha", colorGo.transform, 0, 50, 100, 20));
            var control = colorGo.AddComponent<ColorSelectControl>();
            control.ColorPalette = palette;
            control.AlphaScrollbar = alpha;
            colorGo.SetActive(true);
            var colors = new List<Color>();
            control.ColorChanged.AddListener(colors.Add);
            // Moving alpha to 0.5 reports white at half alpha; clicking the red swatch then
            // reports red and keeps the 0.5 alpha.
            alpha.value = 0.5f;
            Click(swatch);
            Assert.Equal(new[] { new Color(1, 1, 1, 0.5f), new Color(1, 0, 0, 0.5f) }, colors);
        }

        /// <summary>
        /// Each popup is a 200 by 100 object built inactive, with an Image and a PopupWindowImpl.
        /// </summary>
        PopupWindowImpl Popup(string name, float y)
        {
            var go = Obj(name, canvas.transform, 0, y, 200, 100);
            go.SetActive(false);
            With<PopupWindowImpl>(go);
            return go.GetComponent<PopupWindowImpl>();
        }

        [Fact]
        public void PopupsOpenCloseAndCloseOnAMissClick()
        {
            var first = Popup("First", 400);
            var second = Popup("Second", 200);
            first.Open();
            // The first Open creates a manager object under the canvas with an inactive miss-click
            // hook; a frame later the popup has moved under the manager and the hook is active.
            var manager = canvas.transform.Find("PopupWindowManagerImpl").GetComponent<PopupWindowManagerMonobehavior>();
            var hook = manager.GetComponentInChildren<PopupWindowMissclickHook>(true);
            Assert.False(hook.gameObject.activeSelf);
            Frame();
            Assert.Same(manager.transform, first.transform.parent);
            Assert.True(hook.gameObject.activeSelf);
            // Opening the second popup and running two frames deactivates the first, so the
            // manager lists only the second.
            second.Open();
            Frame();
            Frame();
            Assert.False(first.gameObject.activeSelf);
            Assert.Equal(new PopupWindow[] { second }, manager.OpendPopUps);

            // A click inside the second popup keeps it open; the press and release at (700, 50)
            // miss it, which closes it, returns it under the canvas, empties the list and turns
            // the hook off.
            Click(second);
            Assert.True(second.gameObject.activeSelf);
            Mouse(new Vector2(700, 50), true);
            Mouse(new Vector2(700, 50), false);
            Assert.False(second.gameObject.activeSelf);
            Assert.Same(canvas.transform, second.transform.parent);
            Assert.Empty(manager.OpendPopUps);
            Assert.False(hook.gameObject.activeSelf);
        }

        [Fact]
        public void DraggableListAndTreeContainersDropItemsOntoAnother()
        {
            var list = Obj("List", canvas.transform, 0, 0, 200, 300).AddComponent<ListViewImpl>();
            var container = list.gameObject.AddComponent<DraggableListViewContainer>();
            var a = With<ListItemImpl>(Obj("a", list.transform, 0, 200, 200, 30));
            a.gameObject.AddComponent<DraggableListViewItem>();
            var b = With<ListItemImpl>(Obj("b", list.transform, 0, 100, 200, 30));
            b.gameObject.AddComponent<DraggableListViewItem>();
            string dropped = null;
            // The handler records the first dragged item's name and the target item's name as
            // "dragged>target".
            container.DragAccept += (sender, dragged, target, targetItem, index) => dropped = dragged.Single().name + ">" + targetItem.name;
            Drag(a, b);
            Assert.Equal("a>b", dropped);
            Assert.False(container.DraggingInProgress);
            // After the drop no drag is in progress and the DragPreview object under the canvas
            // has no children left.
            Assert.Empty(canvas.transform.Find("DragPreview").Cast<Transform>());

            // The tree is placed at x 300, clear of the 200 px wide list.
            var tree = Obj("Tree", canvas.transform, 300, 0, 200, 0, true).AddComponent<TreeViewImpl>();
            var treeContainer = tree.gameObject.AddComponent<DraggableTreeViewContainer>();
            TreeNodeImpl t1 = Node("t1"), t2 = Node("t2");
            tree.AddNode(t1);
            tree.AddNode(t2);
            t1.gameObject.AddComponent<DraggableTreeViewItem>();
            t2.gameObject.AddComponent<DraggableTreeViewItem>();
            Frame();
            Frame();
            treeContainer.DragAccept += (sender, dragged, target, targetItem, index) => dropped = dragged.Single().name + ">" + targetItem.name;
            // The drag goes from t2's Label to t1's Label, so t1 is the target item.
            Drag(t2.transform.GetChild(0), t1.transform.GetChild(0));
            Assert.Equal("t2>t1", dropped);
        }

        [Fact]
        public void RelativeToCameraElementsFollowTheCameraDistance()
        {
            var cam = new GameObject("Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            // The camera stays at the origin looking along +z, so a target at z 25 is 25 units
            // away.
            cam.AddComponent<ScalableElementSettingsMonoBehavior>().settings = new ScalableSettings { minScale = 1, maxScale = 3, minScaleDistance = 10, maxScaleDistance = 30 };
            cam.AddComponent<ScaleUICameraSettingsMonoBehavior>().settings = new ScalerSettings { minSize = new Vector2(10, 20), maxSize = new Vector2(110, 220), minScaleDistance = 10, maxScaleDistance = 30 };
            var scalable = Obj("Scalable", canvas.transform, 0, 0, 10, 10).AddComponent<UIElementsScalerMonoBehavior>();
            // At distance 25, three quarters of the way from 10 to 30, the scale runs from 3 at 10
            // down to 1 at 30: 3 - 0.75 * 2 = 1.5.
            scalable.targetPosition = new Vector3(0, 0, 25);
            var scaler = Obj("Scaler", canvas.transform, 0, 0, 50, 100).AddComponent<RelativeToCameraCustomScalerElementMonoBehavior>();
            // The size runs the same way, from (110, 220) at 10 to (10, 20) at 30: 110 - 0.75 *
            // 100 = 35 and 220 - 0.75 * 200 = 70, which matches the 50 by 100 aspect.
            scaler.targetPosition = new Vector3(0, 0, 25);
            scaler.keepAspect = true;
            // Icons and text use the same fade: at distance 30, halfway between 20 and 40, alpha
            // is 0.5; below 20, as at 15 later, it is 1.
            var fade = new FaderSettings.FadeSettings { maxFadeValue = 0, minDistance = 20, maxDistance = 40 };
            cam.AddComponent<FadeableUICameraSettingsMonoBehavior>().settings = new FaderSettings { icon = fade, text = fade };
            var faderGo = Obj("Fader", canvas.transform, 0, 0, 50, 50);
            faderGo.SetActive(false);
            var icon = With<Button>(Obj("Icon", faderGo.transform, 0, 0, 20, 20)).GetComponent<Image>();
            var text = Obj("Text", faderGo.transform, 0, 20, 50, 20).AddComponent<Text>();
            faderGo.AddComponent<FadeableUIElementMonoBehavior>().targetPosition = new Vector3(0, 0, 30);
            faderGo.SetActive(true);
            Frame();
            Assert.Equal(0.5f, icon.color.a, 3);
            Assert.Equal(0.5f, text.color.a, 3);
            Assert.Equal(1.5f, scalable.transform.localScale.x, 3);
            Assert.Equal(new Vector2(35, 70), ((RectTransform)scaler.transform).sizeDelta);
            scaler.keepAspect = false;
            // With the camera at z 15 both targets are 10 units away, the near end, giving scale 3
            // and the full size (110, 220).
            cam.transform.position = new Vector3(0, 0, 15);
            Frame();
            Assert.Equal(3f, scalable.transform.localScale.x, 3);
            Assert.Equal(new Vector2(110, 220), ((RectTransform)scaler.transform).sizeDelta);
            Assert.Equal(1f, icon.color.a, 3);
        }

        [Fact]
        public void AScrollViewTakesItsContentLaterAndSpringsBackWhileTheGameIsPaused()
        {
            var view = Obj("View", canvas.transform, 0, 0, 100, 100);
            var scroll = view.AddComponent<ScrollRectExtended>();   // enabled before the content is set
            var content = (RectTransform)Obj("Content", view.transform, 0, 0, 100, 300).transform;
            scroll.content = content;
            Frame();
            content.anchoredPosition = new Vector2(0, 50);   // pulled past the lower edge
            // Time scale is global; with it at zero the 60 frames still bring the content back to
            // y 0, so the spring-back keeps running through the pause.
            Time.timeScale = 0;
            try
            {
                EngineHost.RunFrames(60);
                Assert.Equal(0f, content.anchoredPosition.y, 1);
            }
            finally
            {
                // Restored in finally so a failing assert cannot leave the game paused for later
                // tests.
                Time.timeScale = 1;
            }
        }

        [Fact]
        public void TogglesSwapSpritesAndWrappersSetValuesWithoutEcho()
        {
            // Two separate 2 by 2 sprites, told apart only by reference.
            Sprite on = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero), off = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            var go = Obj("Toggle", canvas.transform, 0, 0, 50, 50);
            go.SetActive(false);
            var toggle = With<Toggle>(go);
            var sprites = go.AddComponent<ToggleChangeSprites>();
            sprites.toggleOn.normalSprite = on;
            sprites.toggleOff.normalSprite = off;
            go.SetActive(true);
            Click(toggle);
            Assert.True(toggle.isOn);
            Assert.Same(on, toggle.image.sprite);

            // The wrappers object returns the same wrapper for the same toggle on a second call.
            var wrapper = Resolve<uGUIWrappers>().Get<ToggleWrapper>(toggle);
            Assert.Same(wrapper, Resolve<uGUIWrappers>().Get<ToggleWrapper>(toggle));
            var calls = new List<string>();
            wrapper.Toggled += () => calls.Add("toggled");
            // SetIsOn from code swaps the sprite but raises no Toggled; only the later user click
            // raises it, once.
            wrapper.SetIsOn(false);
            Assert.Same(off, toggle.image.sprite);
            Click(toggle);
            Assert.Equal(new[] { "toggled" }, calls);
        }

        [Fact]
        public void SceneInputUnderTheUIIsMarkedHandled()
        {
            // The button covers x 0 to 100, the panel x 200 to 300 and the field x 400 to 500, all
            // in the bottom 100 px of the screen.
            With<Button>(Obj("Button", canvas.transform, 0, 0, 100, 100));
            var passThrough = With<Button>(Obj("Panel", canvas.transform, 200, 0, 100, 100));
            var field = With<InputField>(Obj("Field", canvas.transform, 400, 0, 100, 30));
            field.textComponent = Obj("Text", field.transform, 0, 0, 100, 30).AddComponent<Text>();
            Resolve<GUISceneElementsContainer>().SceneElements = new[] { passThrough.gameObject };
            var filter = Resolve<uGUISceneInputFilter>();
            // Each probe moves the mouse and runs a frame so the event system knows what is under
            // it, then passes a left button down to the filter and returns whether the filter
            // marked it handled.
            Func<Vector2, bool> mouse = at =>
            {
                InputHost.SetMousePosition(at);
                Frame();
                var ev = new Daltalia.Input.Mouse.Event(Daltalia.Input.Mouse.EventType.MouseButtonDown, at, Daltalia.Input.Mouse.Button.Left, Daltalia.Input.Mouse.Button.Left);
                filter.HandleEvent(ev);
                return ev.IsHandled;
            };
            // Over the button the event is handled; over the panel, listed as a scene element, and
            // over empty space at (600, 300) it passes through to the scene.
            Assert.Equal(new[] { true, false, false }, new[] { mouse(new Vector2(50, 50)), mouse(new Vector2(250, 50)), mouse(new Vector2(600, 300)) });

            // A touch at the button's position is handled the same way as the mouse.
            var touch = new Daltalia.Input.Touches.Event(new Daltalia.Input.Touches.Touch(1, new Vector2(50, 50), Vector2.zero, 0, 1, Daltalia.Input.Touches.Phase.Began));
            filter.HandleEvent(touch);
            Assert.True(touch.IsHandled);
            // A key press passes through until a click focuses the input field; after that the
            // filter handles keys.
            var key = new Daltalia.Input.Keyboard.Event(Daltalia.Input.Keyboard.EventType.KeyDown, KeyCode.A);
            filter.HandleEvent(key);
            Assert.False(key.IsHandled);
            Click(field);
            Frame();
            filter.HandleEvent(key);
            Assert.True(key.IsHandled);
        }
    }
}
