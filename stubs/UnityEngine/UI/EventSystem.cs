// Part of the stand-in for the Unity engine: UIBehaviour, the event system, pointer event data, handler interfaces and
// ExecuteEvents. EventSystem.Update plays Unity's standalone input module: it raycasts the mouse and the touches against
// the UI each frame and sends enter/exit, down, up, click and drag events to the handlers of the object under the pointer.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { }
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnTransformParentChanged() { }
        public bool IsDestroyed() { return this == null; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        private readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
        public bool used { get; private set; }
        public void Use() { used = true; }
        public void Reset() { used = false; }
        public GameObject selectedObject
        {
            get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
            set { if (m_EventSystem != null) m_EventSystem.SetSelectedGameObject(value, this); }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool dragging { get; set; }
        public bool useDragThreshold { get; set; }
        public Camera pressEventCamera { get { return pointerPressRaycast.eventCamera; } }
        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
        public int depth;
        public int sortingOrder;
        public Vector2 screenPosition;
        public Vector3 worldPosition;
        internal Camera eventCamera;
        public bool isValid { get { return gameObject != null; } }
        public void Clear() { this = default(RaycastResult); }
        public override string ToString() { return isValid ? "Name: " + gameObject.name + " depth: " + depth : ""; }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            T t = data as T;
            if (t == null) throw new ArgumentException(String.Format("Invalid type: {0} passed to event expecting {1}", data.GetType(), typeof(T)));
            return t;
        }

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IDragHandler> dragHandler { get { return (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<ISelectHandler> selectHandler { get { return (h, d) => h.OnSelect(d); } }
        public static EventFunction<IDeselectHandler> deselectHandler { get { return (h, d) => h.OnDeselect(d); } }

        private static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (c is T && (b == null || b.isActiveAndEnabled)) list.Add((T)(object)c);
            }
            return list;
        }

        // Sends the event to every enabled handler on target; true if there was one.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }

        // Sends the event to the first object from root up the hierarchy that handles it; returns that object.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler != null) Execute(handler, eventData, callbackFunction);
            return handler;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler { return Handlers<T>(go).Count > 0; }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root != null ? root.transform : null; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;
        private readonly Dictionary<int, PointerEventData> m_Pointers = new Dictionary<int, PointerEventData>();

        public static EventSystem current
        {
            get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
            // Setting a system that is not in the list, null included, puts it first in this stub;
            // Unity's EventSystem logs an error and leaves the list unchanged.
            set { s_Systems.Remove(value); s_Systems.Insert(0, value); }
        }

        /// <summary>
        /// Defaults to 5 in this stub; Unity's EventSystem defaults to 10 pixels.
        /// </summary>
        public int pixelDragThreshold { get; set; } = 5;
        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
        public bool alreadySelecting { get { return m_SelectionGuard; } }

        protected override void OnEnable() { base.OnEnable(); s_Systems.Add(this); }
        protected override void OnDisable() { s_Systems.Remove(this); base.OnDisable(); }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            m_SelectionGuard = true;
            if (selected != m_CurrentSelected)
            {
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        // Graphics under the point, topmost first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            GraphicRaycast.Raycast(eventData.position, raycastResults);
        }

        /// <summary>
        /// Unity's Update hands the work to the current input module. This stub handles input
        /// itself and sends no scroll, move, submit, cancel, update-selected or
        /// initialize-potential-drag events.
        /// </summary>
        protected virtual void Update()
        {
            if (current != this) return;
            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                    ProcessPointer(t.fingerId, PointerEventData.InputButton.Left, t.position, t.phase == TouchPhase.Began,
                        t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled, true);
                return;
            }
            for (int b = 0; b < 3; b++)
                ProcessPointer(-1 - b, (PointerEventData.InputButton)b, Input.mousePosition, Input.GetMouseButtonDown(b), Input.GetMouseButtonUp(b), b == 0);
        }

        private void ProcessPointer(int id, PointerEventData.InputButton button, Vector2 position, bool pressed, bool released, bool hovers)
        {
            PointerEventData data;
            if (!m_Pointers.TryGetValue(id, out data))
            {
                data = new PointerEventData(this) { pointerId = id, button = button, position = position };
                m_Pointers[id] = data;
            }
            data.Reset();
            data.delta = position - data.position;
            data.position = position;
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(data, results);
            RaycastResult hit = results.Count > 0 ? results[0] : default(RaycastResult);
            GameObject over = hit.gameObject;
            if (hovers) HandleEnterExit(data, over);

            if (pressed)
            {
                data.eligibleForClick = true;
                data.delta = Vector2.zero;
                data.dragging = false;
                data.useDragThreshold = true;
                data.pressPosition = position;
                data.pointerPressRaycast = hit;
                if (ExecuteEvents.GetEventHandler<ISelectHandler>(over) != m_CurrentSelected) SetSelectedGameObject(null, data);
                GameObject press = ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.pointerDownHandler);
                if (press == null) press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                float time = Time.unscaledTime;
                data.clickCount = press == data.pointerPress && time - data.clickTime < 0.3f ? data.clickCount + 1 : 1;
                data.clickTime = time;
                data.pointerPress = press;
                data.rawPointerPress = over;
                data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
            }
            else if (data.pointerDrag != null && !released)
            {
                if (!data.dragging && (!data.useDragThreshold || (position - data.pressPosition).sqrMagnitude >= pixelDragThreshold * pixelDragThreshold))
                {
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                    data.dragging = true;
                }
                if (data.dragging && data.IsPointerMoving())
                {
                    if (data.pointerPress != data.pointerDrag)
                    {
                        ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                        data.eligibleForClick = false;
                        data.pointerPress = null;
                        data.rawPointerPress = null;
                    }
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                }
            }

            // No drop event goes to the object under the pointer when a drag ends, unlike Unity's
            // standalone input module.
            if (released)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
                    ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
                data.eligibleForClick = false;
                data.pointerPress = null;
                data.rawPointerPress = null;
                if (data.pointerDrag != null && data.dragging) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
                data.dragging = false;
                data.pointerDrag = null;
                if (!hovers) HandleEnterExit(data, null);
            }
            else if (pressed && !hovers)
                HandleEnterExit(data, over);
        }

        // Exit to the objects left, enter to the objects newly under the pointer, up to their common ancestor.
        private static void HandleEnterExit(PointerEventData data, GameObject newEnter)
        {
            if (data.pointerEnter == newEnter) return;
            List<GameObject> newChain = new List<GameObject>();
            for (Transform t = newEnter != null ? newEnter.transform : null; t != null; t = t.parent) newChain.Add(t.gameObject);
            for (int i = data.hovered.Count - 1; i >= 0; i--)
            {
                GameObject h = data.hovered[i];
                if (h != null && newChain.Contains(h)) continue;
                data.hovered.RemoveAt(i);
                if (h != null) ExecuteEvents.Execute(h, data, ExecuteEvents.pointerExitHandler);
            }
            data.pointerEnter = newEnter;
            foreach (GameObject g in newChain)
            {
                if (data.hovered.Contains(g)) continue;
                data.hovered.Add(g);
                ExecuteEvents.Execute(g, data, ExecuteEvents.pointerEnterHandler);
            }
        }
    }
}
