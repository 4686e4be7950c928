using UnityEngine;

namespace Daltalia.UI
{
    /// <summary>
    /// Raycasts pass through this object (drag previews), so the pointer finds what lies under it.
    /// </summary>
    public class IgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
    {
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return false;
        }
    }
}
