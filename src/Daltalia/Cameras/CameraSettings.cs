using System;
using UnityEngine;

namespace Daltalia.Cameras
{
	[Serializable]
	public abstract class CameraSettings
	{
	}

	/// <summary>
	/// Added in the inspector of the camera (UnityCamera.settingsValues); its settings go into the camera's injection context.
	/// </summary>
	public abstract class CameraSettingsHolder : MonoBehaviour
	{
		public abstract CameraSettings GetSettings();
	}
}
