/*
 * Resizes the attached RectTransform to fit its RectTransform children whenever the child list
 * changes. OnEnable caches the component. OnTransformChildrenChanged then calls GetBounds, which
 * maps every child's world corners into this transform's local space, takes their min and max, and
 * writes that size to sizeDelta.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
    /// <summary>
    /// Autosize rect transform sizeDelta by her child elements
    /// </summary>
    public class AutosizeByContent : UIBehaviour
    {
        private RectTransform content;  //rect transform we attached to. automatic set on inital
        private readonly Vector3[] corners = new Vector3[4];

        protected virtual void OnTransformChildrenChanged()
        {
            // Nothing happens before OnEnable has cached content, or while the component is
            // disabled.
            if (content != null && enabled)
            {
                Bounds dimensionsIcon = GetBounds();
                content.sizeDelta = new Vector2(dimensionsIcon.size.x, dimensionsIcon.size.y);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            content = GetComponent<RectTransform>();
        }

        private Bounds GetBounds()
        {
            if (content == null) return new Bounds();
            Vector3 vectorMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 vectorMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            // Corners are measured in local space. For example, children spanning local x from -50
            // to 50 and y from -20 to 20 give a size of 100 by 40.
            Matrix4x4 matrix = content.worldToLocalMatrix;
            bool found = false;
            for (int i = 0; i < content.childCount; i++)
            {
                RectTransform child = content.GetChild(i) as RectTransform;
                if (child == null) continue;
                found = true;
                child.GetWorldCorners(corners);
                for (int j = 0; j < 4; j++)
                {
                    Vector3 v = matrix.MultiplyPoint3x4(corners[j]);
                    vectorMin = Vector3.Min(v, vectorMin);
                    vectorMax = Vector3.Max(v, vectorMax);
                }
            }
            // With no RectTransform children an empty Bounds is returned, so sizeDelta becomes
            // zero instead of taking the MaxValue and MinValue starting points.
            if (!found) return new Bounds();
            Bounds dimensionsIcon = new Bounds(vectorMin, Vector3.zero);
            dimensionsIcon.Encapsulate(vectorMax);
            return dimensionsIcon;
        }
    }
}
