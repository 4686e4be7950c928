/*
 * Resizes a UI element's sizeDelta by its distance from the camera and can show that distance as a
 * whole number in a child label. On enable it registers with the manager and captures the label,
 * the RectTransform and the current size; each update sets world z to the distance, writes the
 * label, then, when settings are present, maps the clamped and inverted distance to a size between
 * minSize and maxSize. With keepAspect the width follows the settings and the height follows the
 * captured aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI.RelativeToCamera.Scaler
{
    public class RelativeToCameraCustomScalerElementMonoBehavior : ElementMonoBehaviorImpl<ScalerElement, ScalerSettings>, ScalerElement
    {
        RectTransform rectTransform;
        Text distanceText;
		public bool keepAspect;

        Vector2 initialSize;

        protected virtual void OnEnable()
        {
            Manager.RegisterElement(this);
            // distanceText may be null; the label update is then skipped.
            distanceText = gameObject.GetComponent<Text>(true, "Distance/Text");
            rectTransform = (RectTransform)transform;
            // Captured on every enable, so the value is whatever sizeDelta holds at that moment.
            initialSize = rectTransform.sizeDelta;
        }

        protected virtual void OnDisable()
        {
            Manager.UnregisterElement(this);
        }

		protected override void ProcessUpdateImpl (Camera cam, ScalerSettings settings)
		{
            Vector3 pos = TargetPosition;
            float distance = Vector3.Distance(cam.transform.position, pos);
            rectTransform.position = new Vector3(rectTransform.position.x, rectTransform.position.y, distance);
            if(distanceText != null)
            {
                // The distance is truncated toward zero before display, so 12.9 shows as 12.
                distanceText.text = ((int)distance).ToString();
            }

            if(settings == null)
            {
                return;
            }

            // Clamping to the band and inverting makes the nearest distance give 1 and the
            // farthest 0.
            float distanceFromTarget = distance > settings.maxScaleDistance ? settings.maxScaleDistance : distance;
			if (distanceFromTarget < settings.minScaleDistance) 
			{
				distanceFromTarget = settings.minScaleDistance;
			}
			
			float normalizedDistance = (distanceFromTarget - settings.minScaleDistance) / (settings.maxScaleDistance - settings.minScaleDistance);
            normalizedDistance = 1 - normalizedDistance;
			Vector2 newSize = initialSize;
			if (keepAspect) {
				newSize.x = normalizedDistance * (settings.maxSize.x - settings.minSize.x) + settings.minSize.x;
				// Height keeps the captured aspect ratio and is not clamped. Example: initial
				// 40x20, min width 20, max width 100, normalized 0.5 gives width 60 and height 30;
				// a zero captured width keeps the captured height.
				newSize.y = (initialSize.x != 0) ? newSize.x * initialSize.y / initialSize.x : initialSize.y;
				if (newSize.x > settings.maxSize.x) newSize.x = settings.maxSize.x;
				if (newSize.x < settings.minSize.x) newSize.x = settings.minSize.x;
			}
			else {
				// Without keepAspect each axis is interpolated and clamped on its own, and the
				// captured size is not used.
				Vector2 diff = settings.maxSize - settings.minSize;
				newSize = new Vector2 (diff.x * normalizedDistance, diff.y * normalizedDistance) + settings.minSize;
				if (newSize.x > settings.maxSize.x) newSize.x = settings.maxSize.x;
				if (newSize.y > settings.maxSize.y) newSize.y = settings.maxSize.y;
				if (newSize.x < settings.minSize.x) newSize.x = settings.minSize.x;
				if (newSize.y < settings.minSize.y) newSize.y = settings.minSize.y;
			}
			rectTransform.sizeDelta = newSize;
		}
	}
}
