// Part of the stand-in for the Unity engine: Canvas (raises willRenderCanvases each frame after running the UI's layout and
// graphic rebuilds; a root canvas in screen space covers the screen), CanvasGroup, CanvasRenderer, RectTransformUtility,
// Font, TextAnchor, RectOffset, DrivenRectTransformTracker, and the raycast of screen points against Graphics that
// every canvas answers as if it had a GraphicRaycaster.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public int fontSize { get; set; } = 16;
    }

    [Serializable]
    public class RectOffset
    {
        [SerializeField] private int m_Left, m_Right, m_Top, m_Bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { m_Left = left; m_Right = right; m_Top = top; m_Bottom = bottom; }
        public int left { get { return m_Left; } set { m_Left = value; } }
        public int right { get { return m_Right; } set { m_Right = value; } }
        public int top { get { return m_Top; } set { m_Top = value; } }
        public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }
        public int horizontal { get { return m_Left + m_Right; } }
        public int vertical { get { return m_Top + m_Bottom; } }
        public override string ToString() { return string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", m_Left, m_Right, m_Top, m_Bottom); }
    }

    [Flags]
    public enum DrivenTransformProperties { None = 0, All = -1, AnchoredPosition = 6, SizeDelta = 12288, Anchors = 3840, Pivot = 49152 }

    // Unity uses it to lock driven fields in the editor; at run time it only records what a layout drives.
    public struct DrivenRectTransformTracker
    {
        private List<RectTransform> m_Tracked;
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties)
        {
            if (m_Tracked == null) m_Tracked = new List<RectTransform>();
            m_Tracked.Add(rectTransform);
        }
        public void Clear() { if (m_Tracked != null) m_Tracked.Clear(); }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();
        public static event WillRenderCanvases willRenderCanvases;

        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;

        public bool isRootCanvas { get { Transform p = transform.parent; return p == null || p.GetComponentInParent<Canvas>() == null; } }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }

        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

        // The camera a screen point is seen through; null for an overlay.
        internal Camera EventCamera
        {
            get { Canvas r = rootCanvas; return r.renderMode == RenderMode.ScreenSpaceOverlay || (r.renderMode == RenderMode.ScreenSpaceCamera && r.worldCamera == null) ? null : r.worldCamera ?? Camera.main; }
        }

        private void OnEnable() { FitToScreen(); }

        // A root canvas in screen space is sized to the screen: at the screen's pixels (overlay), or in front of its camera.
        internal void FitToScreen()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null || !isRootCanvas || renderMode == RenderMode.WorldSpace) return;
            float s = scaleFactor > 0f ? scaleFactor : 1f;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(Screen.width, Screen.height) / s;
            Camera cam = EventCamera;
            if (cam == null)
            {
                rt.rotation = Quaternion.identity;
                rt.localScale = new Vector3(s, s, s);
                rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
                return;
            }
            float worldHeight = cam.orthographic ? cam.orthographicSize * 2f : 2f * planeDistance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float k = Screen.height > 0 ? worldHeight / Screen.height * s : 1f;
            rt.rotation = cam.transform.rotation;
            rt.localScale = new Vector3(k, k, k);
            rt.position = cam.transform.position + cam.transform.forward * planeDistance;
        }

        internal static IEnumerable<Canvas> ActiveRoots()
        {
            return Object.FindObjectsOfType<Canvas>().Where(c => c.isActiveAndEnabled && c.isRootCanvas);
        }

        public static void ForceUpdateCanvases() { SendWillRenderCanvases(); }

        // Run by the player loop before rendering: layout and graphic rebuilds first, then the event.
        internal static void SendWillRenderCanvases()
        {
            foreach (Canvas c in ActiveRoots()) c.FitToScreen();
            CanvasUpdateRegistry.PerformUpdate();
            WillRenderCanvases e = willRenderCanvases;
            if (e != null) e();
        }

        [ModuleInitializer]
        internal static void Hook()
        {
            EngineHost.BeforeRender += SendWillRenderCanvases;
            EngineHost.Resetting += () =>
            {
                willRenderCanvases = null;
                CanvasUpdateRegistry.Clear();
            };
        }
    }

    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;
        public Color GetColor() { return m_Color; }
        public void SetColor(Color color) { m_Color = color; }
        public void SetAlpha(float alpha) { m_Color.a = alpha; }
    }

    public static class RectTransformUtility
    {
        // Where the ray through the screen point (straight into the screen without a camera) meets the rectangle's plane.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -1000f), Vector3.forward);
            Vector3 normal = rect.rotation * Vector3.back;
            float dn = Vector3.Dot(normal, ray.direction);
            if (Mathf.Abs(dn) < 1e-6f) return false;
            float enter = Vector3.Dot(normal, rect.position - ray.origin) / dn;
            if (enter < 0f) return false;
            worldPoint = ray.GetPoint(enter);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : new Vector2(worldPoint.x, worldPoint.y);
        }
    }

    // The raycast every canvas answers: enabled Graphics with raycastTarget whose rectangle holds the point and whose
    // ICanvasRaycastFilters (CanvasGroups included) let it through; topmost first (canvas order, then drawing order).
    internal static class GraphicRaycast
    {
        internal static void Raycast(Vector2 screenPoint, List<RaycastResult> results)
        {
            var hits = new List<(RaycastResult r, int rank, float camDepth)>();
            foreach (Canvas root in Canvas.ActiveRoots())
            {
                root.FitToScreen();
                Camera cam = root.EventCamera;
                int depth = 0;
                Walk(root.transform, root.sortingOrder, cam, screenPoint, ref depth, hits);
            }
            foreach (var h in hits.OrderByDescending(h => h.camDepth).ThenByDescending(h => h.rank).ThenByDescending(h => h.r.depth))
                results.Add(h.r);
        }

        private static void Walk(Transform t, int order, Camera cam, Vector2 sp, ref int depth, List<(RaycastResult, int, float)> hits)
        {
            if (!t.gameObject.activeInHierarchy) return;
            Canvas c = t.GetComponent<Canvas>();
            if (c != null && c.overrideSorting && c.enabled) order = c.sortingOrder;
            Graphic g = t.GetComponent<Graphic>();
            if (g != null && g.isActiveAndEnabled)
            {
                int d = depth++;
                RectTransform rt = g.rectTransform;
                if (g.raycastTarget && RectTransformUtility.RectangleContainsScreenPoint(rt, sp, cam) && g.Raycast(sp, cam))
                {
                    Vector3 world;
                    RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, sp, cam, out world);
                    float distance = cam != null ? Vector3.Dot(world - cam.transform.position, cam.transform.forward) : 0f;
                    RaycastResult r = new RaycastResult { gameObject = g.gameObject, depth = d, sortingOrder = order, screenPosition = sp, worldPosition = world, distance = distance, eventCamera = cam };
                    hits.Add((r, order, cam == null ? float.MaxValue : cam.depth));
                }
            }
            foreach (Transform child in t) Walk(child, order, cam, sp, ref depth, hits);
        }
    }
}

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
        bool IsDestroyed();
    }

    // Layout rebuilds (parents before children), then graphic rebuilds, once a frame before the canvases render.
    // A request made while the layout runs waits for the next frame.
    public class CanvasUpdateRegistry
    {
        private static readonly List<ICanvasElement> s_Layout = new List<ICanvasElement>();
        private static readonly List<ICanvasElement> s_Graphic = new List<ICanvasElement>();
        private static readonly List<ICanvasElement> s_Next = new List<ICanvasElement>();
        private static bool s_PerformingLayout;

        public static CanvasUpdateRegistry instance { get; } = new CanvasUpdateRegistry();

        public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element) { TryRegisterCanvasElementForLayoutRebuild(element); }

        public static bool TryRegisterCanvasElementForLayoutRebuild(ICanvasElement element)
        {
            List<ICanvasElement> list = s_PerformingLayout ? s_Next : s_Layout;
            if (element == null || list.Contains(element)) return false;
            list.Add(element);
            return true;
        }

        public static void RegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
            // A request made while the graphic rebuilds run is queued here and handled next frame.
            // Unity logs an error and refuses a graphic rebuild request made inside its graphic
            // rebuild loop.
            if (element != null && !s_Graphic.Contains(element)) s_Graphic.Add(element);
        }

        internal static void Clear() { s_Layout.Clear(); s_Graphic.Clear(); s_Next.Clear(); s_PerformingLayout = false; }

        private static int Depth(ICanvasElement e)
        {
            int n = 0;
            for (Transform t = e.transform; t != null; t = t.parent) n++;
            return n;
        }

        internal static void PerformUpdate()
        {
            s_PerformingLayout = true;
            try
            {
                ICanvasElement[] layout = s_Layout.Where(e => !e.IsDestroyed()).OrderBy(Depth).ToArray();
                s_Layout.Clear();
                for (int stage = (int)CanvasUpdate.Prelayout; stage <= (int)CanvasUpdate.PostLayout; stage++)
                    foreach (ICanvasElement e in layout)
                        Run(e, (CanvasUpdate)stage);
                foreach (ICanvasElement e in layout) if (!e.IsDestroyed()) e.LayoutComplete();
            }
            finally
            {
                s_PerformingLayout = false;
                s_Layout.AddRange(s_Next.Where(e => !s_Layout.Contains(e)));
                s_Next.Clear();
            }
            // Unity runs the clippers (ClipperRegistry.Cull, used by RectMask2D) between the
            // layout and graphic stages. Here no clipping step runs, so masks never cull or clip
            // anything.
            ICanvasElement[] graphic = s_Graphic.Where(e => !e.IsDestroyed()).ToArray();
            s_Graphic.Clear();
            for (int stage = (int)CanvasUpdate.PreRender; stage < (int)CanvasUpdate.MaxUpdateValue; stage++)
                foreach (ICanvasElement e in graphic)
                    Run(e, (CanvasUpdate)stage);
            foreach (ICanvasElement e in graphic) if (!e.IsDestroyed()) e.GraphicUpdateComplete();
        }

        private static void Run(ICanvasElement e, CanvasUpdate stage)
        {
            if (e.IsDestroyed()) return;
            try { e.Rebuild(stage); }
            catch (Exception ex) { Debug.LogException(ex, e as Object); }
        }
    }
}
