/*
 * What the markers show: a typed, captioned point in the world. Scene objects (InfoMarkerMonoBehImpl) and plain data
 * (InfoMarkerImpl) both register as markers with the InfoMarkersManager.
 */
using System;
using UnityEngine;

namespace Daltalia.InfoMarkers
{
    public interface InfoMarker
    {
        event Action OnPositionChanged;

        Vector3 Position { get; }

        string Type { get; }

        string Caption { get; }

        string ShortCaption { get; }

        string Uri { get; }
    }
}

// Imported by InfoMarkerImpl and InfoMarkerMonoBehImpl; nothing of it is used.
namespace Daltalia.DependencyInjection.Descriptor
{
}
