// Part of the stand-in for the Unity engine: colliders as boxes or spheres around their transform, and ray and sphere
// queries against them (no simulation).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // A collider with no shape of its own covers the unit cube of its transform.
        public virtual Bounds bounds { get { return Physics.WorldBox(transform, Vector3.zero, Vector3.one); } }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        /// <summary>
        /// Rays and spheres are tested against the axis-aligned world bounds. A rotated BoxCollider
        /// therefore answers as the larger box around it, and a CharacterController answers as a
        /// box. Unity tests the rotated box and the capsule themselves.
        /// </summary>
        internal virtual bool Raycast(Ray ray, out float distance, out Vector3 normal) { return Physics.RayBox(ray, bounds, out distance, out normal); }

        internal virtual bool Overlaps(Vector3 center, float radius) { return (bounds.ClosestPoint(center) - center).sqrMagnitude <= radius * radius; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return Physics.WorldBox(transform, center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

        float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
        }

        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f); } }

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = WorldCenter, oc = ray.origin - c;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0f));
            normal = (ray.GetPoint(distance) - c).normalized;
            return disc >= 0f && q > 0f && distance >= 0f;
        }

        internal override bool Overlaps(Vector3 point, float r)
        {
            float sum = WorldRadius + r;
            return (WorldCenter - point).sqrMagnitude <= sum * sum;
        }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    // Moves its transform by what it is asked (it does not stop at other colliders).
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        public override Bounds bounds { get { return Physics.WorldBox(transform, center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }

        /// <summary>
        /// This always reports CollisionFlags.None, so a caller checking Below to detect the ground
        /// never sees it. In Unity, Move returns the flags for what the controller touched while
        /// moving.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = default(RaycastHit);
            if (hits.Length == 0) return false;
            hitInfo = hits[0];
            foreach (RaycastHit h in hits) if (h.distance < hitInfo.distance) hitInfo = h;
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                float d;
                Vector3 n;
                if (c.Raycast(ray, out d, out n) && d <= maxDistance)
                    hits.Add(new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c });
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).FindAll(c => c.Overlaps(position, radius)).ToArray();
        }

        public static bool CheckSphere(Vector3 position, float radius) { return CheckSphere(position, radius, DefaultRaycastLayers); }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }

        static List<Collider> Colliders(int layerMask)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                    result.Add(c);
            return result;
        }

        // The world box around a box of the given local center and size.
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
            return b;
        }

        // A ray starting outside the box hits its nearest face; one starting inside does not hit it (as in Unity).
        internal static bool RayBox(Ray ray, Bounds box, out float distance, out Vector3 normal)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            normal = Vector3.zero;
            distance = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis], min = box.min[axis], max = box.max[axis];
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < min || o > max) return false;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                float sign = -1f;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
                if (t1 > near)
                {
                    near = t1;
                    normal = Vector3.zero;
                    normal[axis] = sign;
                }
                far = Mathf.Min(far, t2);
                if (near > far) return false;
            }
            if (near < 0f) return false;
            distance = near;
            return true;
        }
    }
}
