using Daltalia.DependencyInjection;
using System.Linq;

namespace Daltalia.Cameras
{
	/// <summary>
	/// Interactive camera.
	/// Implements ability to walk or fly through scene with mouse and keyboard
	/// Also supports interaction with SuperSphere.
	/// </summary>
	public class InteractiveCamera : ActionsLockableCamera
	{
		[Inject]
		private readonly SuperSphere superSphere;

		private bool enableSuperSphere;

		protected override void Update()
		{
			base.Update();
			if (enableSuperSphere) superSphere.Update();
		}

		[AfterInject]
		private void InteractiveCameraInject()
		{
			enableSuperSphere = superSphere != null && settingsValues.Any(item => item as SuperSphereSettings != null);
			if (enableSuperSphere) superSphere.Camera = this;
		}
	}
}
