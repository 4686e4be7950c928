/*
 * Inspector holder that hands out the orbit mechanic's settings object as camera settings.
 */
namespace Daltalia.Cameras
{
	public class OrbitViewCameraSettings : CameraSettingsHolder
	{
		public OrbitViewCameraMechanicImplementation.Settings settings;

		public override CameraSettings GetSettings()
		{
			return settings;
		}
	}
}
