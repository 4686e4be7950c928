/*
 * Declares a manager of info markers that are added and removed in batches and checked one at a
 * time for being active. It also holds a replaceable type filter, and its two change events pass
 * an InfoMarkersManagerImpl.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.InfoMarkers
{
    public interface InfoMarkersManager
    {
        event Action<InfoMarkersManagerImpl> OnTypeFilterChanged;

        event Action<InfoMarkersManagerImpl> OnActiveMarkersChanged;

        IEnumerable<InfoMarker> ActiveInfoMarkers { get; }

        IEnumerable<string> TypeFilter { get; set; }

        bool IsMarkerActive(InfoMarker marker);

        void AddMarkers(IEnumerable<InfoMarker> markers);

        void RemoveMarkers(IEnumerable<InfoMarker> markers);
    }
}
