/*
 * Scales a UI element uniformly by its distance from the camera: the nearer the camera, the larger
 * the element. Awake caches the starting scale, enable and disable register and unregister with
 * the manager, and every update multiplies that starting scale by a factor clamped to the range in
 * the settings.
 */
namespace Daltalia.UI.RelativeToCamera.Scalable
{
	using UnityEngine;

	public class UIElementsScalerMonoBehavior : ElementMonoBehaviorImpl<ScalableElement, ScalableSettings>, ScalableElement
	{
		RectTransform rectTransform;
		Vector3 initialScale;
        public float distance;

		protected override void Awake ()
		{
			base.Awake ();
			rectTransform = (RectTransform)transform;
			// The cached scale is the base for every update, so scaling never accumulates.
			initialScale = transform.localScale;
		}
		
		protected virtual void OnEnable()
		{
			Manager.RegisterElement(this);
		}
		
		protected virtual void OnDisable()
		{
			Manager.UnregisterElement(this);
		}
		
		protected override void ProcessUpdateImpl (Camera cam, ScalableSettings settings)
		{
			Vector3 pos = TargetPosition;
			distance = Vector3.Distance(cam.transform.position, pos);
			// World z is overwritten with the camera distance on every update, even when settings
			// are null.
			rectTransform.position = new Vector3(rectTransform.position.x, rectTransform.position.y, distance);
			if(settings == null)
			{
				return;
			}
			// Clamps distance into the band, then inverts it so the near edge maps to 1. Example:
			// band 10..110, scale 0.5..2, distance 35 gives 0.25, inverted 0.75, scale 0.75 * 1.5
			// + 0.5 = 1.625.
			float distanceFromTarget = distance > settings.maxScaleDistance ? settings.maxScaleDistance : distance;
			if (distanceFromTarget < settings.minScaleDistance) 
			{
				distanceFromTarget = settings.minScaleDistance;
			}
			
			// Equal min and max distances make this divide by zero.
			float normalizedDistance = (distanceFromTarget - settings.minScaleDistance) / (settings.maxScaleDistance - settings.minScaleDistance);
			normalizedDistance = 1 - normalizedDistance;
			float scale = normalizedDistance * (settings.maxScale - settings.minScale) + settings.minScale;
            if(scale < settings.minScale) scale = settings.minScale;
            if(scale > settings.maxScale) scale = settings.maxScale;
            transform.localScale = initialScale * scale;
		}
	}
}
