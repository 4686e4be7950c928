// Part of the stand-in for the Unity engine: a mesh is only its bounds; a skinned renderer bakes its mesh as it stands
// (nothing is skinned); a mesh collider is the box of its shared mesh, and hits nothing without one.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        public void BakeMesh(Mesh mesh)
        {
            mesh.bounds = sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        public override Bounds bounds
        {
            get { return sharedMesh != null ? Physics.WorldBox(transform, sharedMesh.bounds.center, sharedMesh.bounds.size) : new Bounds(transform.position, Vector3.zero); }
        }

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return sharedMesh != null && base.Raycast(ray, out distance, out normal);
        }

        internal override bool Overlaps(Vector3 center, float radius) { return sharedMesh != null && base.Overlaps(center, radius); }
    }
}
