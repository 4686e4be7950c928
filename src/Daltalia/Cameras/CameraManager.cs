using System.Collections.Generic;

namespace Daltalia.Cameras
{
	public interface CameraManager
	{
		/// <summary>
		/// The one camera that is on; setting it turns the previous one off (null turns it off only).
		/// </summary>
		DaltaliaCamera ActiveCamera { get; set; }

		IEnumerable<DaltaliaCamera> Cameras { get; }

		DaltaliaCamera FindCameraByName(string name);

		void Switch(DaltaliaCamera camera);

		/// <summary>
		/// With keepPose the camera is first teleported to the pose of the camera active before.
		/// </summary>
		void Switch(DaltaliaCamera camera, bool keepPose);

		void RegisterCamera(DaltaliaCamera camera);

		void UnregisterCamera(DaltaliaCamera camera);
	}
}
