using UnityEngine;

namespace Talrevan.StateSystem
{
    /// <summary>
    /// Gives the mesh collider the skinned mesh as it is posed now, so taps hit a part where the
    /// last step left it.
    /// </summary>
    public class SkinnedCollisionHelper : MonoBehaviour
    {
        SkinnedMeshRenderer skinnedRenderer;
        MeshCollider meshCollider;

        void Awake()
        {
            skinnedRenderer = GetComponent<SkinnedMeshRenderer>();
            meshCollider = GetComponent<MeshCollider>();
        }

        public void UpdateCollisionMesh()
        {
            Mesh baked = new Mesh();
            skinnedRenderer.BakeMesh(baked);
            meshCollider.sharedMesh = baked;
        }
    }
}
