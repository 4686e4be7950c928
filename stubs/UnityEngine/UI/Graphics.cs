// Part of the stand-in for the Unity engine: Graphic, Image, RawImage and Text. They keep what is set on them and draw
// nothing; Text measures its preferred size from the text's length and the font size.
using System;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;
        private CanvasRenderer m_CanvasRenderer;

        public virtual Color color { get { return m_Color; } set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public virtual Material material { get { return m_Material; } set { m_Material = value; SetMaterialDirty(); } }
        /// <summary>
        /// Null in this stub; Unity's Graphic returns a white texture.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null) m_CanvasRenderer = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
                return m_CanvasRenderer;
            }
        }

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
        public virtual void SetVerticesDirty() { if (IsActive()) CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this); }
        public virtual void SetMaterialDirty() { if (IsActive()) CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this); }

        /// <summary>
        /// Builds nothing; Unity's Graphic regenerates its mesh and material here.
        /// </summary>
        public virtual void Rebuild(CanvasUpdate update) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }
        protected override void OnDisable() { if (rectTransform != null) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); base.OnDisable(); }
        protected override void OnRectTransformDimensionsChange() { SetVerticesDirty(); }
        protected override void OnTransformParentChanged() { SetAllDirty(); }

        // The tint a transition applies on top of color; nothing is drawn, so it takes effect at once.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true); }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            Color c = canvasRenderer.GetColor();
            if (useRGB) { c.r = targetColor.r; c.g = targetColor.g; c.b = targetColor.b; }
            if (useAlpha) c.a = targetColor.a;
            canvasRenderer.SetColor(c);
        }

        /// <summary>
        /// Duration and ignoreTimeScale are ignored and the alpha is set at once; Unity fades it
        /// over the duration.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }

        // Up the hierarchy every enabled ICanvasRaycastFilter must let the point through (a CanvasGroup with
        // ignoreParentGroups hides the groups above it); a canvas that overrides sorting ends the walk.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            // There is no active-and-enabled check here; Unity's Graphic.Raycast first returns
            // false for an inactive or disabled graphic.
            bool ignoreParentGroups = false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (Component c in t.GetComponents<Component>())
                {
                    Canvas cv = c as Canvas;
                    if (cv != null && cv.overrideSorting) stop = true;
                    ICanvasRaycastFilter filter = c as ICanvasRaycastFilter;
                    Behaviour b = c as Behaviour;
                    if (filter == null || (b != null && !b.enabled)) continue;
                    CanvasGroup group = c as CanvasGroup;
                    if (group != null && ignoreParentGroups) continue;
                    if (group != null && group.ignoreParentGroups) ignoreParentGroups = true;
                    if (!filter.IsRaycastLocationValid(sp, eventCamera)) return false;
                }
                if (stop) break;
            }
            return true;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic, ILayoutElement, ICanvasRaycastFilter
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type;
        [SerializeField] private float m_FillAmount = 1f;
        private Sprite m_OverrideSprite;

        public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; SetAllDirty(); } }
        public Type type { get { return m_Type; } set { m_Type = value; SetVerticesDirty(); } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
        public override Texture mainTexture { get { Sprite s = overrideSprite; return s != null ? s.texture : null; } }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0f; } }
        /// <summary>
        /// The sprite's rect in pixels as it is; Unity's Image scales by pixelsPerUnit and, for
        /// Sliced and Tiled, uses only the border size.
        /// </summary>
        public virtual float preferredWidth { get { Sprite s = overrideSprite; return s != null ? s.rect.width : 0f; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float preferredHeight { get { Sprite s = overrideSprite; return s != null ? s.rect.height : 0f; } }
        public virtual float flexibleHeight { get { return -1f; } }
        public virtual int layoutPriority { get { return 0; } }
        /// <summary>
        /// Always true; when alphaHitTestMinimumThreshold is above zero, Unity's Image also rejects
        /// points where the sprite's alpha is below it.
        /// </summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { m_Texture = value; SetAllDirty(); } }
        public override Texture mainTexture { get { return m_Texture; } }
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        private static readonly Regex s_Tags = new Regex("</?(b|i|size(=[^>]*)?|color(=[^>]*)?|material(=[^>]*)?|quad[^>]*)>");

        [SerializeField] private string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (m_Text == v) return;
                m_Text = v;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public Font font { get { return m_Font; } set { m_Font = value; SetAllDirty(); } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; SetVerticesDirty(); SetLayoutDirty(); } }
        /// <summary>
        /// Setting these marks nothing for rebuild, unlike Unity's Text.
        /// </summary>
        public TextAnchor alignment { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public bool supportRichText { get; set; } = true;
        public HorizontalWrapMode horizontalOverflow { get; set; }

        // Plain metrics: each character half the font size wide, each line the font size times lineSpacing high.
        private float CharWidth { get { return m_FontSize * 0.5f; } }
        private float LineHeight { get { return m_FontSize * lineSpacing; } }
        private string[] Lines { get { return (supportRichText ? s_Tags.Replace(m_Text, "") : m_Text).Split('\n'); } }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float flexibleHeight { get { return -1f; } }
        public virtual int layoutPriority { get { return 0; } }

        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in Lines) longest = Math.Max(longest, line.Length);
                return longest * CharWidth;
            }
        }

        // Lines wrap at the rectangle's width unless the text overflows horizontally.
        public virtual float preferredHeight
        {
            get
            {
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                int perLine = horizontalOverflow == HorizontalWrapMode.Wrap && width > 0f ? Math.Max(1, (int)(width / CharWidth)) : int.MaxValue;
                int count = 0;
                foreach (string line in Lines) count += perLine == int.MaxValue ? 1 : Math.Max(1, (line.Length + perLine - 1) / perLine);
                return m_Text.Length == 0 ? 0f : count * LineHeight;
            }
        }
    }
}
