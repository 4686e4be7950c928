/*
 * Base components for camera-relative UI: each reports its settings type and gets the camera and
 * settings every update, cast to its own TSettings.
 */
using UnityEngine;
using System;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;

namespace Daltalia.UI.RelativeToCamera
{
	public abstract class ElementMonoBehaviorBase : MonoBehaviourInject
	{
		public Vector3 targetPosition;
		public GameObject hostObject;

		/// <summary>
		/// The host object's position wins; targetPosition is used only while hostObject is null.
		/// </summary>
		public Vector3 TargetPosition { get { return hostObject != null ? hostObject.transform.position : targetPosition; } }
	}

	public abstract class ElementMonoBehaviorImpl<TElement,TSettings> : ElementMonoBehaviorBase, Element
		where TElement: Element
		where TSettings: CameraDependentSettings
	{
		[Inject]
		private readonly ElementsManager<TElement> manager;
		protected ElementsManager<TElement> Manager { get { return manager; } }

		public Type CameraDependentSettingsType { get { return typeof(TSettings); } }

		public void ProcessUpdate( Camera cam, CameraDependentSettings settings )
		{
			// A null settings value passes through as null; any other type throws
			// InvalidCastException.
			ProcessUpdateImpl(cam, (TSettings)settings);
		}

		protected abstract void ProcessUpdateImpl( Camera cam, TSettings settings );
	}
}
