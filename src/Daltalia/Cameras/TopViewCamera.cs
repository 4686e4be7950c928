/*
 * Top-down camera driven by an injected mechanic. Panning starts and stops through the SetPanMode
 * action and, on devices without touch support, through left mouse events from TopViewCameraInput.
 * Injection order matters: OverrideInject finds the child Camera and adds it and the game object
 * to the context. Init then records the orthographic size offset, and LateInit hands the transform
 * controller to the mechanic. Each frame an orthographic camera's size follows its height.
 */
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Daltalia.Cameras
{
	public class TopViewCameraInputSettings : CameraSettingsHolder
	{
		public TopViewCameraMechanicImpl.Settings inputSettings;
		public override CameraSettings GetSettings()
		{
			return inputSettings;
		}
	}

	[ActionHandler]
	public class TopViewCamera : DaltaliaCameraImpl
	{
		private TopViewCameraInput cameraInput;
		private TopViewCameraMechanic cameraMechanic;
		private bool panMode;
		private Camera cameraComponent;
		private float startOrthographicDelta;

		[ActionHandler]
		public void SetPanMode(bool pressed)
		{
			// Repeated presses or releases are ignored, so BeginPan and EndPan always alternate.
			if (panMode == pressed)
				return;

			panMode = pressed;
			if (panMode)
			{
				// Panning starts from the current mouse position in screen coordinates.
				cameraMechanic.BeginPan(new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y));
			}
			else
			{
				cameraMechanic.EndPan();
			}
		}

		protected override void UpdateActionsSubscription()
		{
			base.UpdateActionsSubscription();
			SubscribeUnsubscribeActions(this, cameraMechanic);

			// On touch-capable devices mouse handlers are never registered here.
			if (!UnityEngine.Input.touchSupported)
			{
				if (IsNeedSubscribeActions())
				{
					cameraInput.AddMouseMoveHandler(cameraMechanic.ScreenMove);
					cameraInput.AddMouseButtonDownHandler(cameraMechanic.BeginPan);
					cameraInput.AddMouseButtonUpHandler((_) => cameraMechanic.EndPan());
				} 
				else 
				{
					// Clears every handler on the input object, not only the three added above.
					cameraInput.RemoveAllHandlers();
				}
			}
		}

		protected override void Update()
		{
			base.Update();
			if (cameraComponent.orthographic)
			{
				// Example: size 10 at height 30 stores a delta of -20, so at height 50 the size
				// becomes 30.
				cameraComponent.orthographicSize = startOrthographicDelta + cameraComponent.transform.position.y;
			}
		}

		[InjectMethod]
		private void Init(TopViewCameraInput cameraInput, TopViewCameraMechanic cameraMechanic)
		{
			this.cameraInput = cameraInput;
			this.cameraMechanic = cameraMechanic;
			// Reads cameraComponent, which OverrideInject sets, so it depends on that step running
			// first.
			if (cameraComponent.orthographic)
			{
				startOrthographicDelta = cameraComponent.orthographicSize - cameraComponent.transform.position.y;
			}
		}

		[AfterInject]
		private void LateInit()
		{
			cameraMechanic.Controller = TransformController;
		}

		[OverrideInject]
		private void OverrideInjectControlledTransform(InjectContext context)
		{
			// Supplies this game object under the name "controlledTransform" for objects injected
			// in this context.
			context.Add(gameObject, typeof (GameObject), "controlledTransform");
			cameraComponent = GetComponentInChildren<Camera>();
			context.Add(cameraComponent, typeof(Camera), "TopViewCameraObject");
		}
	}
}
