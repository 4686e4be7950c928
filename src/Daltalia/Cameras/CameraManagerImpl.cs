/*
 * Keeps the registered cameras in a list and tracks the one active camera, keeping each camera's
 * Active flag in step with that choice. Switch can copy the previous camera's pose before changing
 * ActiveCamera. Registration adopts an already-on camera only while no camera is active.
 */
using System.Collections.Generic;
using System.Linq;

namespace Daltalia.Cameras
{
	public class CameraManagerImpl : CameraManager
	{
		readonly List<DaltaliaCamera> cameras = new List<DaltaliaCamera>();
		DaltaliaCamera activeCamera;

		public DaltaliaCamera ActiveCamera
		{
			get { return activeCamera; }
			set
			{
				// Reassigning the current camera, or null over null, does nothing, so no camera's
				// Active flag is toggled.
				if (activeCamera == value)
					return;

				var previous = activeCamera;
				activeCamera = value;
				// The old camera is turned off before the new one is turned on, so this setter
				// never leaves two cameras on at once.
				if (previous != null)
					previous.Active = false;
				if (value != null)
					value.Active = true;
			}
		}

		public IEnumerable<DaltaliaCamera> Cameras
		{
			get { return cameras; }
		}

		public DaltaliaCamera FindCameraByName(string name)
		{
			return cameras.FirstOrDefault(item => item.Name == name);
		}

		public void Switch(DaltaliaCamera camera)
		{
			Switch(camera, false);
		}

		public void Switch(DaltaliaCamera camera, bool keepPose)
		{
			// The pose is copied only when switching from an active camera to a different,
			// non-null one. Switching to the current camera changes nothing.
			if (keepPose && camera != null && activeCamera != null && activeCamera != camera)
				camera.Teleport(activeCamera.Position, activeCamera.Rotation);
			ActiveCamera = camera;
		}

		/// <summary>
		/// The first camera registered while on becomes the active one; any other is turned off.
		/// </summary>
		public void RegisterCamera(DaltaliaCamera camera)
		{
			// Duplicates are ignored, so a camera appears at most once in the list.
			if (cameras.Contains(camera))
				return;

			cameras.Add(camera);
			if (!camera.Active)
				return;
			// An already-on camera becomes active without the setter running, and any later one
			// that is on is switched off. E.g. registering on cameras A then B leaves A active and
			// B off.
			if (activeCamera == null)
				activeCamera = camera;
			else
				camera.Active = false;
		}

		public void UnregisterCamera(DaltaliaCamera camera)
		{
			cameras.Remove(camera);
			// Only the reference is cleared; the removed camera's own Active flag is left as it
			// was.
			if (activeCamera == camera)
				activeCamera = null;
		}
	}
}
