/*
 * Keeps scene objects in step with the injected InfoMarkersManager's set of active markers. The
 * manager's change event only raises a flag. The next LateUpdate that finds a usable camera
 * rebuilds the active set and then lets each active marker object update against that camera.
 * Marker objects are built from a template the first time a marker becomes active and are cached
 * per marker. After that they are only switched on and off, never destroyed. The subscription
 * lives between OnEnable and OnDisable, so a change made while disabled is picked up only when a
 * later change event arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Cameras;
using Daltalia.TALROFEN;
using Talrevan.StateSystem.UI;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkersSceneManager : MonoBehaviourInject
    {
        public GameObject templatesFolder;

        public GameObject defaultMarkerTemplate;

        public GameObject sceneObjects;

        public Canvas infoMarkersTextCanvas;

        [Inject]
        private readonly InfoMarkersManager infoMarkersManager = null;

        /// <summary>
        /// Holds every marker object ever created, keyed by its marker. Entries are never removed,
        /// so a marker that becomes active again reuses its object.
        /// </summary>
        private Dictionary<InfoMarker, InfoMarkerSceneImpl> markersBindings = new Dictionary<InfoMarker, InfoMarkerSceneImpl>();
        /// <summary>
        /// The subset of markersBindings that is currently shown and updated each frame.
        /// </summary>
        private Dictionary<InfoMarker, InfoMarkerSceneImpl> activeMarkers = new Dictionary<InfoMarker, InfoMarkerSceneImpl>();

		/// <summary>
		/// Set by the change event and consumed in LateUpdate, so several changes in one frame
		/// cause a single rebuild.
		/// </summary>
		private bool shouldUpdateMarkers = false;

        #region privates
        void OnEnable()
        {
            infoMarkersManager.OnActiveMarkersChanged += OnActiveMarkersChanged;
        }

        void OnDisable()
        {
            infoMarkersManager.OnActiveMarkersChanged -= OnActiveMarkersChanged;
        }

		void OnActiveMarkersChanged (InfoMarkersManager infoMarkersManager)
		{
			this.shouldUpdateMarkers = true;
		}

        /// <summary>
        /// Ignores clicks near the screen centre, within 3 pixels horizontally and 20 vertically.
        /// On a 1920-wide screen the centre is 960, so x from 958 to 962 counts as centre.
        /// Otherwise it only logs the caption, and only for markers with a Uri.
        /// </summary>
        void OnContextButtonClick(InfoMarker infoMarker)
        {
            Vector3 position = UnityEngine.Input.mousePosition;
            if (Mathf.Abs(position.x - Screen.width / 2) < 3)
            {
                if (Mathf.Abs(position.y - Screen.height / 2) < 20)
                {
                    Debug.Log("Mouse position in center!!! Return and wait for fix it!");
                    return;
                }
            }

            if (!string.IsNullOrEmpty(infoMarker.Uri))
            {
                Debug.Log(string.Format("click [{0}]", infoMarker.Caption));
            }
        }

        [Inject]
        private readonly CameraManager cameraManager = null;

        /// <summary>
        /// Returns the Camera component of the camera manager's active camera. It falls back to
        /// Camera.main when there is no active camera or that camera has no Camera component, and
        /// can still be null.
        /// </summary>
        Camera ActiveCameraComponent
        {
            get
            {
                var activeCamera = cameraManager.ActiveCamera;
                Camera component = activeCamera != null ? activeCamera.FindComponent<Camera>() : null;
                if (component == null) {
                    component = Camera.main;
                }
                return component;
            }
        }


        void LateUpdate()
        {
            Camera activeCamera = ActiveCameraComponent;
            // A missing or inactive camera is replaced by the UI helper's movement camera. If that
            // is null too, the whole frame is skipped and any pending rebuild waits.
            if ( activeCamera == null || !activeCamera.gameObject.activeInHierarchy )
            {
                activeCamera = UIHelper.Instance.MovementCamera;
            }

            if (activeCamera != null)
            {
				if (this.shouldUpdateMarkers)
				{
					this.shouldUpdateMarkers = false;
					this.UpdateMarkersActivity ();
				}

                // Each active marker receives the chosen camera every frame.
                foreach (var pair in this.activeMarkers)
                {
					pair.Value.ProcessUpdate(activeCamera);
                }
            }
        }

        /// <summary>
        /// Deactivates and drops the active markers the manager no longer reports as active. It
        /// then activates every marker in ActiveInfoMarkers, reusing a cached object or
        /// instantiating a new one.
        /// </summary>
        private void UpdateMarkersActivity()
        {
            List<InfoMarker> removedKeysList = new List<InfoMarker>();

            foreach (var pair in this.activeMarkers)
            {

                if (this.infoMarkersManager.IsMarkerActive(pair.Key))
                {
                    continue;
                }

                removedKeysList.Add(pair.Key);
                pair.Value.gameObject.SetActive(false);
            }

            // Removal happens in a second pass because a Dictionary cannot be modified while it is
            // being enumerated.
            foreach (var key in removedKeysList)
            {
                activeMarkers.Remove(key);
            }

            foreach (var infoMarker in this.infoMarkersManager.ActiveInfoMarkers)
            {
                InfoMarkerSceneImpl markerSceneImpl;
                if (this.markersBindings.TryGetValue(infoMarker, out markerSceneImpl))
                {
                    markerSceneImpl.gameObject.SetActive(true);
                    this.activeMarkers[infoMarker] = markerSceneImpl;
                }
				else
				{
					string type = infoMarker.Type;
	                // The template is the child of templatesFolder whose name equals the marker's
	                // Type. Unknown types use defaultMarkerTemplate.
	                Transform templeteMarkerTransform = this.templatesFolder.transform.Find(type);
	                if (templeteMarkerTransform == null)
	                {
	                    templeteMarkerTransform = defaultMarkerTemplate.transform;
	                }

					GameObject go = Instantiate(templeteMarkerTransform.gameObject) as GameObject;
	                markerSceneImpl = go.GetComponent<InfoMarkerSceneImpl>();
	                // A template without InfoMarkerSceneImpl is destroyed and not cached, so it is
	                // retried and logged again on every later rebuild.
	                if (markerSceneImpl == null)
	                {
	                    Debug.LogError("can't find InfoMarkerSceneImpl inside template");
	                    Destroy(go);
	                    continue;
	                }

	                this.markersBindings[infoMarker] = markerSceneImpl;
	                this.activeMarkers[infoMarker] = markerSceneImpl;

					// Parents the object under sceneObjects, places it at the marker's world
					// position, then initialises it with the shared text canvas.
					markerSceneImpl.transform.SetParent(this.sceneObjects.transform, true);
					markerSceneImpl.transform.position = infoMarker.Position;
					markerSceneImpl.Initialize(infoMarker, this.infoMarkersTextCanvas);

					markerSceneImpl.gameObject.SetActive(true);
					// The click handler is subscribed only here, at creation; reused objects keep
					// this subscription.
					markerSceneImpl.OnContextButtonClick += OnContextButtonClick;
				}
            }
        }
        #endregion
    }
}
