/*
 * Top-down camera controls bound as action handlers: keyboard-style movement, drag panning on the
 * ground, yaw rotation, orbiting about a screen point, and zooming toward a screen point between
 * height limits. Every motion is sent to the assigned TransformController, which must be set
 * through Controller before any handler runs. Pan state moves from BeginPan through ScreenMove
 * calls to EndPan.
 */
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	[ActionHandler]
	public class TopViewCameraMechanicImpl : TopViewCameraMechanic
	{
		protected TransformController controller;

		[Inject("TopViewCameraObject")]
		readonly Camera camera;
		[Inject]
		readonly Settings settings;

		bool pan;
		Vector3 raycastHitPoint = Vector3.zero;
		Vector3 lastPos = Vector3.zero;
		/// <summary>
		/// Offset that maps the camera's starting y onto defaultZoom when measuring height. It is
		/// set in Init.
		/// </summary>
		float startValueYDelta = 0;

		public TopViewCameraMechanicImpl()
		{
		}

		public TransformController Controller
		{
			set { controller = value; }
		}

		[ActionHandler]
		public void MoveUpDown(float value)
		{
			MoveHorizontalLocal(value * Vector3.up);
		}

		[ActionHandler]
		public void MoveLeftRight(float value)
		{
			MoveHorizontalLocal(value * Vector3.right);
		}

		public void MoveHorizontalLocal(Vector3 direction)
		{
			// The input is rotated into the camera's facing and then flattened. For example, a
			// camera looking straight down turns up×10 into (0,0,10), which is a move along world
			// Z.
			var delta = controller.RealRotation * (settings.moveSensitivity * direction);
			delta.y = 0;
			controller.Move(delta);
		}

		[ActionHandler]
		public void BeginPan(Vector2 pos)
		{
			pan = true;
			var ray = camera.ScreenPointToRay(new Vector3(pos.x, pos.y, 0));
			RaycastHit hit;
			// Panning starts only when the press ray hits a collider. Otherwise pan stays off and
			// ScreenMove does nothing.
			if (Physics.Raycast(ray, out hit))
			{
				raycastHitPoint = hit.point;
				lastPos = camera.transform.position;
			}
			else
				pan = false;
		}

		[ActionHandler]
		public void EndPan()
		{
			pan = false;
		}

		[ActionHandler]
		public void ScreenMove(Vector2 pos)
		{
			if (!pan) return;

			var tmp = camera.transform.position;
			// The camera is put back where it stood when the grab point was recorded, less earlier
			// pan deltas, so the new ray is cast from the matching viewpoint, even if the
			// controller has not yet moved the real camera.
			camera.transform.position = lastPos;
			Plane plane = new Plane(Vector3.up, raycastHitPoint);
			var newRay = camera.ScreenPointToRay(pos);
			float newRayMag = 0;
			plane.Raycast(newRay, out newRayMag);
			var newHitPos = newRay.GetPoint(newRayMag);

			var delta = newHitPos - raycastHitPoint;
			delta.y = 0;

			camera.transform.position = tmp;
			// Moving by -delta keeps the grabbed ground point under the cursor, and lastPos tracks
			// the same shift.
			lastPos -= delta;

			controller.Move(-delta);
		}

		[ActionHandler]
		public void Rotate(float value)
		{
			controller.Rotate(Quaternion.Euler(0, value * settings.rotateSensitivity, 0));
		}

		[ActionHandler]
		public void RotateAroundScreenPosition(float value, Vector2 pos)
		{
			// Value is used directly as degrees, unlike Rotate, which applies rotateSensitivity.
			var q = Quaternion.Euler(0, value, 0);
			var cameraPos = camera.transform.position - camera.ScreenToWorldPoint(pos);
			// The difference between the rotated and unrotated offsets is the move that makes the
			// camera orbit the screen point. For example, an offset of (1,0,0) under a 90° yaw
			// becomes (0,0,-1), giving a move of (-1,0,-1).
			cameraPos = q * cameraPos - cameraPos;
			controller.Rotate(q);
			controller.Move(cameraPos);
		}

		[ActionHandler]
		public void ZoomInOut(float value)
		{
			ZoomInOutAtPosition(value, UnityEngine.Input.mousePosition);
		}

		[ActionHandler]
		public void ZoomInOutCenter(float value)
		{
			ZoomInOutAtPosition(value, new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
		}

		[ActionHandler]
		public void ZoomInOutAtPosition(float value, Vector3 screenPos)
		{
			var ray = camera.ScreenPointToRay(screenPos);
			var delta = value * settings.zoomSensitivity * ray.direction;

			// The height is the logical y mapped through startValueYDelta and then compared with
			// minZoom and maxZoom.
			var newHeight = delta.y + controller.LogicalPosition.y + startValueYDelta;
			if (newHeight < settings.minZoom)
				delta -= ray.direction * (settings.minZoom - newHeight);
			else if (newHeight > settings.maxZoom)
				delta -= ray.direction * (settings.maxZoom - newHeight);

			// For orthographic cameras, the zoom is applied tentatively, and rays through the same
			// screen point are cast onto the y=0 plane before and after. The horizontal gap is
			// added to delta so that the ground point stays under the cursor. The camera is then
			// restored.
			if (camera.orthographic)
			{
				var srcSize = camera.orthographicSize;
				var srcPos = camera.transform.position;

				camera.orthographicSize += delta.y;
				camera.transform.position += delta;

				var ray2 = camera.ScreenPointToRay(screenPos);

				Plane plane = new Plane(Vector3.up, Vector3.zero);

				float magnitude;

				plane.Raycast(ray, out magnitude);
				var pnt = ray.GetPoint(magnitude);

				plane.Raycast(ray2, out magnitude);
				var pnt2 = ray2.GetPoint(magnitude);

				delta.x += pnt.x - pnt2.x;
				delta.z += pnt.z - pnt2.z;

				camera.orthographicSize = srcSize;
				camera.transform.position = srcPos;
			}

			controller.Move(delta);
		}

		[AfterInject]
		void Init()
		{
			// For example, defaultZoom 220 with the camera at y 50 gives 170, so a logical y of 50
			// measures as 220.
			startValueYDelta = settings.defaultZoom - camera.transform.position.y;
			if (camera.orthographic)
				camera.orthographicSize = settings.defaultZoom;
		}

		[System.Serializable]
		public class Settings : CameraSettings
		{
			public float zoomSensitivity = 70;
			public float moveSensitivity = 10;
			public float rotateSensitivity = 1;
			public float minZoom = 1;
			public float maxZoom = 300;
			public float defaultZoom = 220;
		}
	}
}
