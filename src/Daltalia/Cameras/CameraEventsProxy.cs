/*
 * Re-raises Unity's per-camera render callbacks as C# events, passing the Camera on the same
 * GameObject, so that objects which are not attached to the camera can hook pre-cull, pre-render
 * and post-render.
 */
using System;
using UnityEngine;

namespace Daltalia.Cameras
{
	public class CameraEventsProxy : MonoBehaviour
	{
		/// <summary>
		/// Each event starts with an empty handler, so it is never null when invoked.
		/// </summary>
		public event Action<Camera> OnPreCullEvent = a => { };
		public event Action<Camera> OnPreRenderEvent = a => { };
		public event Action<Camera> OnPostRenderEvent = a => { };

		void OnPreCull()
		{
			OnPreCullEvent(GetComponent<Camera>());
		}

		void OnPreRender()
		{
			OnPreRenderEvent(GetComponent<Camera>());
		}

		void OnPostRender()
		{
			OnPostRenderEvent(GetComponent<Camera>());
		}
	}
}
