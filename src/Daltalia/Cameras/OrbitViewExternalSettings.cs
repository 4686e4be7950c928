/*
 * Serializable distance and zoom values. Once assigned as the orbit mechanic's ExternalSettings,
 * they replace its own minimum, maximum and zoom sensitivity.
 */
using System;

namespace Daltalia.Cameras
{
    [Serializable]
    public class OrbitViewExternalSettings
    {
        public const float DefaultDistance = -1;
        public float minDistance = 1.0f;
        public float maxDistance = 100.0f;
        public float zoomSencitivity = 10.0f;
        public float initDistance = DefaultDistance;
    }
}
