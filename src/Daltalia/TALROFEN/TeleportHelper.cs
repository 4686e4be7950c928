/*
 * Computes a viewpoint above and outside a bounding box, as seen from a start position.
 */
using UnityEngine;
using Daltalia.Cameras;
using Daltalia.ApplicationStates;
using Talrevan.StateSystem;

namespace Daltalia.TALROFEN
{
    public static class TeleportHelper
    {
        private const string FlyCameraName = "FlyCamera";

        /// <summary>
        /// Finds where a ray from fromPosition toward the box centre meets the box. It then backs
        /// away from that point by the box's largest dimension, along the reverse direction tilted
        /// upward.
        /// </summary>
        public static Vector3 GetLocationPoint(Vector3 fromPosition, Bounds WorldBounds)
        {
            var dirVect = Vector3.Normalize(WorldBounds.center - fromPosition);
            var ray = new Ray(fromPosition, dirVect);
            float distance;
            WorldBounds.IntersectRay(ray, out distance);
            Vector3 targetPos = fromPosition + distance * dirVect;

            var nMoveVect = -dirVect;
            nMoveVect.y = 0;
            // The vertical part is set equal to the horizontal length, which gives a 45 degree
            // climb. For dirVect (1,0,0) this yields (-0.707, 0.707, 0). A purely vertical dirVect
            // leaves a zero vector, so targetPos is returned unchanged.
            nMoveVect.y = nMoveVect.magnitude;
            nMoveVect.Normalize();
            var worldSize = WorldBounds.size;
            return targetPos + Mathf.Max(worldSize.x, worldSize.y, worldSize.z) * nMoveVect ;
        }
        public static void TeleportToPosition(CameraManager cameraManager, ApplicationFSM applicationFSM, Vector3 pos, float boundingBoxExpander)
        {
        }
    }
}
