// Part of the stand-in for the Unity engine: Camera with real projection math over the screen size; rendering only
// sends the camera messages (OnPreCull, OnPreRender, OnPostRender) to the scripts on the camera's object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float aspectValue = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
        }

        public float aspect
        {
            get { return aspectValue > 0f ? aspectValue : pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f; }
            set { aspectValue = value; }
        }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        // Half the view's height and width at one unit in front of the camera (perspective), or in units (orthographic).
        Vector2 HalfView
        {
            get
            {
                float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                return new Vector2(h * aspect, h);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView;
            float scale = orthographic ? 1f : local.z;
            Rect px = pixelRect;
            float nx = local.x / (scale * half.x), ny = local.y / (scale * half.y);
            return new Vector3(px.x + (nx + 1f) * 0.5f * px.width, px.y + (ny + 1f) * 0.5f * px.height, local.z);
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect px = pixelRect;
            Vector2 half = HalfView;
            float nx = (position.x - px.x) / px.width * 2f - 1f, ny = (position.y - px.y) / px.height * 2f - 1f;
            float scale = orthographic ? 1f : position.z;
            Vector3 local = new Vector3(nx * half.x * scale, ny * half.y * scale, position.z);
            return transform.position + transform.rotation * local;
        }

        // The ray starts on the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(start, orthographic ? transform.rotation * Vector3.forward : start - transform.position);
        }

        // Run once a frame by the player loop, after LateUpdate: the enabled cameras in depth order.
        internal static void RenderAll()
        {
            List<Camera> cameras = new List<Camera>(Object.FindObjectsOfType<Camera>());
            cameras.RemoveAll(c => !c.isActiveAndEnabled);
            cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
            foreach (Camera c in cameras)
            {
                foreach (string message in new[] { "OnPreCull", "OnPreRender", "OnPostRender" })
                    foreach (MonoBehaviour script in c.GetComponents<MonoBehaviour>())
                        if (c.isActiveAndEnabled && script.isActiveAndEnabled) Messages.Call(script, message);
            }
        }
    }
}
