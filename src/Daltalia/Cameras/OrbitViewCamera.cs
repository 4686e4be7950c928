/*
 * Orbit camera that wires the injected orbit mechanic, smooth interpolator and transform filter
 * together, and fans target changes out to all three. Its transform controller is the filter
 * wrapped around the base controller, so moves made through it pass through the filter first.
 * After injection, the mechanic receives the camera's TransformController and the smoothing
 * controller uses the orbit interpolator.
 */
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Daltalia.Cameras
{
	public class OrbitViewCamera : ActionsLockableCamera, OrbitViewDaltaliaCamera
	{
		[Inject]
		private readonly OrbitViewCameraMechanic cameraMechanic;

		[Inject]
		private readonly OrbitViewSmoothInterpolator orbitViewSmoothInterpolator;

		[Inject]
		private readonly OrbitViewTransformFilter transformFilter;

		#region Public API

		public OrbitViewCameraMechanic CameraMechanic {
			get { return cameraMechanic; }
		}

		public OrbitViewExternalSettings ExternalSettings {
			get { return cameraMechanic.ExternalSettings; }
			set { cameraMechanic.ExternalSettings = value; }
		}

		public Vector3 Target
		{
			get
			{
				return cameraMechanic.Target;
			}
			set
			{
				// Each of the three keeps its own copy of the target, so all must be updated
				// together.
				transformFilter.Target = value;
				cameraMechanic.Target = value;
				orbitViewSmoothInterpolator.Target = value;
			}
		}

		public void RotateLeftRight(float value)
		{
			cameraMechanic.RotateLeftRight(value);
		}

		public void SetDistance(float distance)
		{
			cameraMechanic.Distance = distance;
		}

		#endregion

		protected override TransformController CreateController()
		{
			// The base controller becomes the filter's underlying controller, and the filter is
			// what gets returned.
			transformFilter.UnderlyingController = base.CreateController();
			return transformFilter;
		}

		protected override void UpdateActionsSubscription()
		{
			base.UpdateActionsSubscription();
			SubscribeUnsubscribeActions(cameraMechanic);
		}

		[AfterInject]
		private void LateInit()
		{
			cameraMechanic.Controller = TransformController;
			smoothTransformController.SmoothInterpolator = orbitViewSmoothInterpolator;
		}
	}
}
