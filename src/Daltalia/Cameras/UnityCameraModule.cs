/*
 * Registers the camera building blocks: two transform controllers under tags, the smoothing
 * controller and its settings, the interpolator, the character-controller filter and the actions
 * locker. The GameObject and CharacterController are only declared, so the container knows of them
 * without building them.
 */
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using Daltalia.ScreenMouseLockerSystem;

namespace Daltalia.Cameras
{
	[ModuleDependency(typeof(CameraManagerModule))]
	[ModuleDependency(typeof(ActionsSystemModule))]
	[ModuleDependency(typeof(InputSystemModule))]
	[ModuleDependency(typeof(CursorLockerModule))]
	public class UnityCameraModule : Module
	{
		/// <summary>
		/// The tag under which the controlled GameObject is declared. Anything that supplies or
		/// requests it must use this same string.
		/// </summary>
		public const string ControlledTransformTag = "controlledTransform";

		public override void RegisterTypes(Container container)
		{
			// Supplied by each camera through its OverrideInject (UnityCamera, TopViewCamera) or by the filter's factory params.
			container.DeclareType<GameObject>(ControlledTransformTag);
			container.DeclareType<CharacterController>();

			// Two implementations share the TransformController type and are told apart by each
			// class's Tag, so an untagged request finds neither of these two.
			container.RegisterType<TransformController, TransformControllerImpl>(TransformControllerImpl.Tag);
			container.RegisterType<TransformController, SmoothTransformController>(SmoothTransformController.Tag);
			// Also registered under its own type, so it can be requested directly as well as by
			// tag.
			container.RegisterType<SmoothTransformController>();
			container.RegisterType<SmoothTransformController.Settings>();
			container.RegisterType<SmoothInterpolator, SmoothInterpolatorDefaultImpl>();
			container.RegisterType<TransformControllerFilter, CharacterControllerFilter>();

			container.RegisterType<CameraActionsLocker, CameraActionsLockerImpl>();
		}
	}
}
