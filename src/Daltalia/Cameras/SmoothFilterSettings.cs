/*
 * Inspector-side holder that exposes smooth-filter settings, and its presence on a camera switches
 * smoothing on.
 */
namespace Daltalia.Cameras
{
	public class SmoothFilterSettings : CameraSettingsHolder
	{
		public SmoothTransformController.Settings smoothFilterSettings;

		public override CameraSettings GetSettings()
		{
			return smoothFilterSettings;
		}
	}
}
