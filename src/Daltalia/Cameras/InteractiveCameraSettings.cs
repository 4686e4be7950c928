/*
 * Inspector holder that exposes the interactive mechanic's settings object as camera settings.
 */
namespace Daltalia.Cameras
{
	public class InteractiveCameraSettings : CameraSettingsHolder
	{
		public InteractiveCameraMechanicImpl.Settings settings;
		public override CameraSettings GetSettings()
		{
			return settings;
		}
	}
}
