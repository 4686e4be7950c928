// Part of the stand-in for the Unity engine: the layout system (LayoutGroup, HorizontalOrVerticalLayoutGroup,
// GridLayoutGroup and the rebuilder that runs them before the canvases render: sizes computed children first,
// then set parents first, horizontal before vertical).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// LayoutUtility reads the sizes that ILayoutElement gives, by priority. MarkLayoutForRebuild
    /// registers a LayoutRebuilder for the top group of a chain. Its Rebuild walks the tree in
    /// Calculate and Control passes that drive LayoutGroup subclasses, which store their totals
    /// through SetLayoutInputForAxis and place children through SetChildAlongAxis.
    /// </summary>
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();
        void SetLayoutVertical();
    }

    public interface ILayoutGroup : ILayoutController { }

    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis) { return GetLayoutProperty(rect, e => axis == 0 ? e.minWidth : e.minHeight, 0f); }
        public static float GetFlexibleSize(RectTransform rect, int axis) { return GetLayoutProperty(rect, e => axis == 0 ? e.flexibleWidth : e.flexibleHeight, 0f); }

        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            return Mathf.Max(GetMinSize(rect, axis), GetLayoutProperty(rect, e => axis == 0 ? e.preferredWidth : e.preferredHeight, 0f));
        }

        // The value of the highest-priority enabled layout element that gives one (>= 0); the largest among equals.
        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            if (rect == null) return 0f;
            float result = defaultValue;
            int priority = int.MinValue;
            foreach (ILayoutElement e in rect.GetComponents<ILayoutElement>())
            {
                Behaviour b = e as Behaviour;
                if (b != null && !b.isActiveAndEnabled) continue;
                float v = property(e);
                if (v < 0f) continue;
                if (e.layoutPriority > priority) { priority = e.layoutPriority; result = v; }
                else if (e.layoutPriority == priority && v > result) result = v;
            }
            return result;
        }
    }

    public class LayoutRebuilder : ICanvasElement
    {
        private readonly RectTransform m_Root;
        private LayoutRebuilder(RectTransform root) { m_Root = root; }

        public Transform transform { get { return m_Root; } }
        public bool IsDestroyed() { return m_Root == null; }
        public void LayoutComplete() { }
        public void GraphicUpdateComplete() { }
        public override bool Equals(object obj) { LayoutRebuilder o = obj as LayoutRebuilder; return o != null && ReferenceEquals(o.m_Root, m_Root); }
        public override int GetHashCode() { return m_Root == null ? 0 : m_Root.GetHashCode(); }

        private static bool IsValidGroup(Transform t)
        {
            return t != null && t.GetComponents<ILayoutGroup>().Any(g => !(g is Behaviour) || ((Behaviour)g).isActiveAndEnabled);
        }

        // The rebuild starts at the topmost rectangle of the chain of layout groups above rect.
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null) return;
            RectTransform root = rect;
            for (RectTransform p = rect.parent as RectTransform; IsValidGroup(p); p = p.parent as RectTransform) root = p;
            if (!root.GetComponents<ILayoutController>().Any() && root == rect && !IsValidGroup(rect)) return;
            CanvasUpdateRegistry.TryRegisterCanvasElementForLayoutRebuild(new LayoutRebuilder(root));
        }

        public void Rebuild(CanvasUpdate executing)
        {
            if (executing != CanvasUpdate.Layout || m_Root == null || !m_Root.gameObject.activeInHierarchy) return;
            Calculate(m_Root, e => e.CalculateLayoutInputHorizontal());
            Control(m_Root, c => c.SetLayoutHorizontal());
            Calculate(m_Root, e => e.CalculateLayoutInputVertical());
            Control(m_Root, c => c.SetLayoutVertical());
        }

        private static List<T> Enabled<T>(RectTransform rect)
        {
            return rect.GetComponents<T>().Where(c => !(c is Behaviour) || ((Behaviour)(object)c).isActiveAndEnabled).ToList();
        }

        private static void Calculate(RectTransform rect, Action<ILayoutElement> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy) return;
            List<ILayoutElement> elements = Enabled<ILayoutElement>(rect);
            if (elements.Count == 0 && !IsValidGroup(rect)) return;
            for (int i = 0; i < rect.childCount; i++) Calculate(rect.GetChild(i) as RectTransform, action);
            foreach (ILayoutElement e in elements) action(e);
        }

        private static void Control(RectTransform rect, Action<ILayoutController> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy) return;
            List<ILayoutController> controllers = Enabled<ILayoutController>(rect);
            if (controllers.Count == 0) return;
            foreach (ILayoutController c in controllers) if (!(c is ILayoutGroup)) action(c);
            foreach (ILayoutController c in controllers) if (c is ILayoutGroup) action(c);
            for (int i = 0; i < rect.childCount; i++) Control(rect.GetChild(i) as RectTransform, action);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        protected DrivenRectTransformTracker m_Tracker;
        private Vector2 m_TotalMinSize, m_TotalPreferredSize, m_TotalFlexibleSize;
        private readonly List<RectTransform> m_RectChildren = new List<RectTransform>();

        public RectOffset padding { get { return m_Padding; } set { SetProperty(ref m_Padding, value); } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { SetProperty(ref m_ChildAlignment, value); } }
        protected RectTransform rectTransform { get { return transform as RectTransform; } }
        protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

        // The active RectTransform children.
        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            // Every active RectTransform child is laid out. This stub has no ILayoutIgnorer, so
            // unlike Unity it does not skip a child whose LayoutElement sets ignoreLayout.
            foreach (Transform t in rectTransform)
            {
                RectTransform rt = t as RectTransform;
                if (rt != null && rt.gameObject.activeInHierarchy) m_RectChildren.Add(rt);
            }
            m_Tracker.Clear();
        }

        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        public virtual float minWidth { get { return m_TotalMinSize.x; } }
        public virtual float preferredWidth { get { return m_TotalPreferredSize.x; } }
        public virtual float flexibleWidth { get { return m_TotalFlexibleSize.x; } }
        public virtual float minHeight { get { return m_TotalMinSize.y; } }
        public virtual float preferredHeight { get { return m_TotalPreferredSize.y; } }
        public virtual float flexibleHeight { get { return m_TotalFlexibleSize.y; } }
        public virtual int layoutPriority { get { return 0; } }

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            m_TotalMinSize[axis] = totalMin;
            m_TotalPreferredSize[axis] = totalPreferred;
            m_TotalFlexibleSize[axis] = totalFlexible;
        }

        protected float GetAlignmentOnAxis(int axis)
        {
            return axis == 0 ? ((int)m_ChildAlignment % 3) * 0.5f : ((int)m_ChildAlignment / 3) * 0.5f;
        }

        // Where content of that size starts along the axis, after the padding, placed by childAlignment in the space left.
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? m_Padding.horizontal : m_Padding.vertical);
            float surplus = rectTransform.rect.size[axis] - required;
            return (axis == 0 ? m_Padding.left : m_Padding.top) + surplus * GetAlignmentOnAxis(axis);
        }

        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos) { if (rect != null) SetChildAlongAxis(rect, axis, pos, rect.sizeDelta[axis]); }

        // pos is measured from the left edge (axis 0) or the top edge (axis 1).
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            m_Tracker.Add(this, rect, DrivenTransformProperties.All);
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
        }

        protected bool isRootLayoutGroup { get { Transform p = transform.parent; return p == null || !p.GetComponents<ILayoutGroup>().Any(); } }

        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
        protected override void OnDisable() { m_Tracker.Clear(); LayoutRebuilder.MarkLayoutForRebuild(rectTransform); base.OnDisable(); }
        protected override void OnRectTransformDimensionsChange() { base.OnRectTransformDimensionsChange(); if (isRootLayoutGroup) SetDirty(); }
        protected virtual void OnTransformChildrenChanged() { SetDirty(); }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) return;
            currentValue = newValue;
            SetDirty();
        }

        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;

        public float spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }

        /// <summary>
        /// This always reads the child's layout sizes and raises flexible to at least 1. Unity does
        /// that only when childControlWidth/Height and childForceExpandWidth/Height are on, and
        /// this stub has none of those switches.
        /// </summary>
        private void ChildSizes(RectTransform child, int axis, out float min, out float preferred, out float flexible)
        {
            min = LayoutUtility.GetMinSize(child, axis);
            preferred = LayoutUtility.GetPreferredSize(child, axis);
            flexible = LayoutUtility.GetFlexibleSize(child, axis);
            flexible = Mathf.Max(flexible, 1f);
        }

        // Totals of the children along the axis: summed with spacing along the stacking axis, the largest across it.
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float combinedPadding = axis == 0 ? padding.horizontal : padding.vertical;
            float totalMin = combinedPadding, totalPreferred = combinedPadding, totalFlexible = 0f;
            bool alongOtherAxis = isVertical ^ (axis == 1);
            foreach (RectTransform child in rectChildren)
            {
                float min, preferred, flexible;
                ChildSizes(child, axis, out min, out preferred, out flexible);
                if (alongOtherAxis)
                {
                    totalMin = Mathf.Max(min + combinedPadding, totalMin);
                    totalPreferred = Mathf.Max(preferred + combinedPadding, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
                }
                else
                {
                    totalMin += min + spacing;
                    totalPreferred += preferred + spacing;
                    totalFlexible += flexible;
                }
            }
            if (!alongOtherAxis && rectChildren.Count > 0) { totalMin -= spacing; totalPreferred -= spacing; }
            SetLayoutInputForAxis(totalMin, Mathf.Max(totalMin, totalPreferred), totalFlexible, axis);
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }

        [SerializeField] protected Corner m_StartCorner;
        [SerializeField] protected Axis m_StartAxis;
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing;

        public Corner startCorner { get { return m_StartCorner; } set { SetProperty(ref m_StartCorner, value); } }
        public Axis startAxis { get { return m_StartAxis; } set { SetProperty(ref m_StartAxis, value); } }
        public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }
        public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }

        /// <summary>
        /// This always sizes as Unity's Flexible constraint does. The stub has no constraint or
        /// constraintCount, so a fixed column or row count cannot be set.
        /// </summary>
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            int n = rectChildren.Count;
            int preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(n));
            SetLayoutInputForAxis(padding.horizontal + m_CellSize.x,
                padding.horizontal + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x, -1f, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            int n = rectChildren.Count;
            int rows = Mathf.CeilToInt(n / (float)Mathf.Max(1, Mathf.FloorToInt((rectTransform.rect.size.x - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x))));
            float space = padding.vertical + (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
            SetLayoutInputForAxis(space, space, -1f, 1);
        }

        public override void SetLayoutHorizontal() { SetCells(0); }
        public override void SetLayoutVertical() { SetCells(1); }

        private void SetCells(int axis)
        {
            int n = rectChildren.Count;
            if (axis == 0)
            {
                foreach (RectTransform child in rectChildren)
                {
                    m_Tracker.Add(this, child, DrivenTransformProperties.All);
                    child.anchorMin = Vector2.up;
                    child.anchorMax = Vector2.up;
                    child.sizeDelta = m_CellSize;
                }
                return;
            }
            Vector2 size = rectTransform.rect.size;
            int countX = m_CellSize.x + m_Spacing.x <= 0f ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.x - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
            int countY = m_CellSize.y + m_Spacing.y <= 0f ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.y - padding.vertical + m_Spacing.y + 0.001f) / (m_CellSize.y + m_Spacing.y)));
            int perMainAxis, actualX, actualY;
            if (m_StartAxis == Axis.Horizontal)
            {
                perMainAxis = countX;
                actualX = Mathf.Clamp(countX, 1, Mathf.Max(1, n));
                actualY = Mathf.Clamp(countY, 1, Mathf.Max(1, Mathf.CeilToInt(n / (float)perMainAxis)));
            }
            else
            {
                perMainAxis = countY;
                actualY = Mathf.Clamp(countY, 1, Mathf.Max(1, n));
                actualX = Mathf.Clamp(countX, 1, Mathf.Max(1, Mathf.CeilToInt(n / (float)perMainAxis)));
            }
            Vector2 required = new Vector2(actualX * m_CellSize.x + (actualX - 1) * m_Spacing.x, actualY * m_CellSize.y + (actualY - 1) * m_Spacing.y);
            Vector2 start = new Vector2(GetStartOffset(0, required.x), GetStartOffset(1, required.y));
            for (int i = 0; i < n; i++)
            {
                int x = m_StartAxis == Axis.Horizontal ? i % perMainAxis : i / perMainAxis;
                int y = m_StartAxis == Axis.Horizontal ? i / perMainAxis : i % perMainAxis;
                if ((int)m_StartCorner % 2 == 1) x = actualX - 1 - x;
                if ((int)m_StartCorner / 2 == 1) y = actualY - 1 - y;
                SetChildAlongAxis(rectChildren[i], 0, start.x + (m_CellSize.x + m_Spacing.x) * x, m_CellSize.x);
                SetChildAlongAxis(rectChildren[i], 1, start.y + (m_CellSize.y + m_Spacing.y) * y, m_CellSize.y);
            }
        }
    }
}
