/*
 * Unity component that represents one camera. It registers itself with the camera manager after
 * injection and hands out a TransformController that it builds lazily. That controller is the
 * smooth controller when a SmoothFilterSettings holder is present and the default controller
 * otherwise, wrapped in a CharacterController filter when a child CharacterController exists. It
 * supplies injection context for its own GameObject and settings, re-raises render callbacks from
 * a proxy added to its child Camera, and raises ActiveChanged on enable and disable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	public class UnityCamera : MonoBehaviourInject, DaltaliaCamera
	{
		[Inject]
		readonly Func<string, TransformController> controllerFactory;
		[Inject]
		readonly Func<CharacterControllerFilterFactoryParams, TransformControllerFilter> controllerFilterFactory;
		[Inject]
		readonly CameraManager cameraManager;
		[Inject]
		protected SmoothTransformController smoothTransformController;

		private TransformController transformController;
		private bool enableSmoothFilter;
		private CameraEventsProxy eventsProxy;

		[HideInInspector]
		public List<CameraSettingsHolder> settingsValues = new List<CameraSettingsHolder>();

		public event Action<DaltaliaCamera> PreCull = a => { };
		public event Action<DaltaliaCamera> PreRender = a => { };
		public event Action<DaltaliaCamera> PostRender = a => { };
		public event Action<DaltaliaCamera> ActiveChanged = a => { };
		protected Action<Vector3, Quaternion> OnTeleport = (a, b) => { };


		public string Name
		{
			get { return gameObject.name; }
		}

		public bool Active
		{
			get
			{
				return gameObject.activeSelf;
			}

			set
			{
				if (value)
				{
					// When activation differs from the manager's choice, the change goes through
					// the manager, and the GameObject is left unchanged here.
					if (cameraManager.ActiveCamera != this)
					{
						cameraManager.ActiveCamera = this;
						return;
					}
				}
				else if (cameraManager.ActiveCamera == this)
				{
					cameraManager.ActiveCamera = null;
					return;
				}

				// activeSelf call causes no-overhead access error if scene objects are moved to DontDestroyOnLoad
				if (this == null) return;

				// The GameObject is toggled only when the manager already agrees with the
				// requested state.
				if (gameObject.activeSelf == value) return;
				gameObject.SetActive(value);
			}
		}

		public Vector3 Position
		{
			get { return TransformController.RealPosition; }
		}

		public Quaternion Rotation
		{
			get { return TransformController.RealRotation; }
		}

		public TransformController TransformController
		{
			// The controller is built on first access, so the choice of smoothing made during
			// injection is already known.
			get
			{
				if (transformController == null)
					transformController = CreateController();
				return transformController;
			}
		}

		public void Teleport(Vector3 position, Quaternion rotation)
		{
			TransformController.InstantTransform(position, rotation);
			OnTeleport(position, rotation);
		}

		protected virtual TransformController CreateRootController()
		{
			if (enableSmoothFilter)
				return smoothTransformController;

			return controllerFactory(TransformControllerImpl.Tag);
		}

		protected virtual TransformController CreateController()
		{
			// The root controller is wrapped when a child CharacterController exists, so moves go
			// through the character controller while rotation still reaches the root controller.
			var controller = CreateRootController();

			var characterController = GetComponentInChildren<CharacterController>();
			if (characterController != null)
			{
				var charControllerFilter = controllerFilterFactory(new CharacterControllerFilterFactoryParams{CharacterController = characterController});
				charControllerFilter.UnderlyingController = controller;
				controller = charControllerFilter;
			}

			return controller;
		}

		protected virtual void Start()
		{
			var cam = gameObject.GetComponentInChildren(typeof (Camera));
			if (cam != null)
			{
				// GetComponentInChildren also checks this GameObject. The proxy is marked DontSave
				// and NotEditable, so it is neither saved with the scene nor editable in the
				// inspector.
				eventsProxy = cam.gameObject.AddComponent<CameraEventsProxy>();
				eventsProxy.hideFlags = HideFlags.DontSave | HideFlags.NotEditable;
				eventsProxy.OnPreCullEvent += OnPreCullHandler;
				eventsProxy.OnPreRenderEvent += OnPreRenderHandler;
				eventsProxy.OnPostRenderEvent += OnPostRenderHandler;
			}
		}

		object DaltaliaCamera.FindComponent(Type type)
		{
			var components = gameObject.GetComponentsInChildren(type, true);
			return components.Length > 0 ? components[0] : null;
		}

		protected virtual void Update()
		{
			// The smooth controller advances only when smoothing is enabled, once per frame.
			if (enableSmoothFilter)
				smoothTransformController.Update();
		}

		protected virtual void FixedUpdate()
		{
		}


		protected virtual void OnActiveChanged()
		{
			ActiveChanged(this);
		}

		protected virtual void OnEnable()
		{
			// Enable and disable both raise the same event, and listeners read Active for the new
			// state.
			OnActiveChanged();
		}

		protected virtual void OnDisable()
		{
			OnActiveChanged();
		}

		private void OnDestroy()
		{
			if (eventsProxy != null)
			{
				eventsProxy.OnPreCullEvent -= OnPreCullHandler;
				eventsProxy.OnPreRenderEvent -= OnPreRenderHandler;
				eventsProxy.OnPostRenderEvent -= OnPostRenderHandler;
			}
			// The camera is unregistered even when no proxy was created.
			cameraManager.UnregisterCamera(this);
		}

		void OnPreCullHandler(Camera camera)
		{
			PreCull(this);
		}

		void OnPreRenderHandler(Camera camera)
		{
			PreRender(this);
		}

		void OnPostRenderHandler(Camera camera)
		{
			PostRender(this);
		}

		[OverrideInject]
		void OverrideInject(InjectContext context)
		{
			// Null holder entries are skipped, and each remaining holder contributes its settings
			// object to injection.
			foreach (var item in settingsValues)
				if (item != null)
					context.Add(item.GetSettings());

			// The "controlledTransform" entry is the GameObject that the controllers' Init methods
			// bind as their root.
			context.Add(gameObject, typeof(GameObject), "controlledTransform");
			context.Add(this, typeof(DaltaliaCamera));
		}

		[AfterInject]
		void RegisterUnityCamera()
		{
			cameraManager.RegisterCamera(this);
		}

		[InjectMethod]
		void InitUnityCamera(SmoothInterpolator smoothInterpolator)
		{
			smoothTransformController.SmoothInterpolator = smoothInterpolator;

			// Smoothing is turned on only by a SmoothFilterSettings holder in settingsValues.
			enableSmoothFilter = smoothTransformController != null &&
				settingsValues.Any(item => (item as SmoothFilterSettings) != null);
		}
	}
}
