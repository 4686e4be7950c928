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

		[Inject]
		private readonly InteractiveCameraMechanic cameraMechanic;

		private bool enableSuperSphere;

		protected override void Update()
		{
			base.Update();
			if (enableSuperSphere) superSphere.Update();
		}

		protected override void UpdateActionsSubscription()
		{
			base.UpdateActionsSubscription();
			SubscribeUnsubscribeActions(cameraMechanic);
		}

		[AfterInject]
		private void InteractiveCameraInject()
		{
			cameraMechanic.Controller = TransformController;
			OnTeleport += cameraMechanic.OnTeleport;
			enableSuperSphere = superSphere != null && settingsValues.Any(item => item as SuperSphereSettings != null);
			if (enableSuperSphere) superSphere.Camera = this;
		}
	}
}
