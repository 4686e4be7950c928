/*
 * Static lookups of scene objects through GameObject.Find, which returns null when no active
 * object matches. One lookup uses a bare name, and the others use paths under SceneRoot to reach
 * camera objects.
 */
using UnityEngine;

namespace Talrevan
{
    public static class ObjectsFinder
    {
        public static GameObject FindWorldSpaceCanvas() 
        {
            GameObject ws = GameObject.Find("WorldSpaceCanvas");
            return ws;
        }
        /// <summary>
        /// A path containing slashes must match the hierarchy parent by parent.
        /// </summary>
        public static GameObject FindMovementCamera() { return GameObject.Find("SceneRoot/Cameras/Movement Camera/Camera"); }
        public static GameObject FindFlyCameraObject() { return GameObject.Find("SceneRoot/Cameras/FlyCamera/Camera"); }
        public static GameObject FindOrbitViewCameraObject() { return GameObject.Find("SceneRoot/Cameras/OrbitViewCamera/Camera"); }
        public static GameObject FindXrayMovementObject() { return GameObject.Find("SceneRoot/Cameras/Movement Camera/CameraXRay"); }
    }
}
