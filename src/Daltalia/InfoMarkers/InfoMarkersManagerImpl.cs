/*
 * Holds every registered marker and derives the active subset from two filters. A marker is active
 * only if its type is in the type filter and, when a text filter is set, its caption contains that
 * text ignoring case. Markers are stored in per-type groups and counted per type. Adding or
 * removing a batch updates the counts, raises OnKnownTypesChanged when a type appears or
 * disappears, then rebuilds the active set and raises OnActiveMarkersChanged. Changing either
 * filter also rebuilds and then raises that filter's own event.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkersManagerImpl : InfoMarkersManager
    {
        #region InfoMarkersGroup
        class InfoMarkersGroup
        {
            public HashSet<InfoMarker> infoMarkers = new HashSet<InfoMarker>();
        }
        #endregion

        /// <summary>
        /// Types currently allowed; when empty, no marker is active.
        /// </summary>
        HashSet<string> activeTypeFilter = new HashSet<string>();
        /// <summary>
        /// All registered markers keyed by type; UpdateActiveInfoMarkers walks these groups.
        /// </summary>
        Dictionary<string, InfoMarkersGroup> infoMarkersGroups = new Dictionary<string, InfoMarkersGroup>();
        HashSet<InfoMarker> infoMarkers = new HashSet<InfoMarker>();

        Dictionary<string, InfoMarkersGroup> activeInfoMarkersGroups = new Dictionary<string, InfoMarkersGroup>();
        HashSet<InfoMarker> activeInfoMarkers = new HashSet<InfoMarker>();
        /// <summary>
        /// Number of registered markers per type; a type is present only while its count is above
        /// zero.
        /// </summary>
        Dictionary<string, int> knownTypes = new Dictionary<string, int>();

        public event Action<InfoMarkersManagerImpl> OnTypeFilterChanged;
        public event Action<InfoMarkersManagerImpl> OnActiveMarkersChanged;
        public event Action<InfoMarkersManagerImpl> OnKnownTypesChanged;
        public event Action<InfoMarkersManagerImpl> OnFilterChanged;

        public IEnumerable<string> KnownTypes
        {
            get { return knownTypes.Keys; }
        }

        public IEnumerable<InfoMarker> InfoMarkers
        {
            get { return infoMarkers; }
        }

        public IEnumerable<InfoMarker> ActiveInfoMarkers
        {
            get { return activeInfoMarkers; }
        }

        public bool IsMarkerActive(InfoMarker marker)
        {
            return activeInfoMarkers.Contains(marker);
        }

        string filter = null;
        public string Filter
        {
            get { return filter; }
            set
            {
                // Assigning the same text does nothing; null and empty count as different values
                // here, yet both disable text filtering.
                if (filter == value)
                    return;

                filter = value;
                UpdateActiveInfoMarkers();
                if (OnFilterChanged != null)
                    OnFilterChanged(this);
            }
        }

        void UpdateActiveInfoMarkers()
        {
            activeInfoMarkersGroups.Clear();
            activeInfoMarkers.Clear();
            // Lowercasing both sides gives a case-insensitive substring test: filter "CAF" matches
            // caption "Old Cafe".
            string filterLower = string.IsNullOrEmpty(filter) ? string.Empty : filter.ToLower();

            foreach (var groupPair in infoMarkersGroups)
            {
                foreach (InfoMarker marker in groupPair.Value.infoMarkers)
                {
                    string type = marker.Type;
                    // The type test comes first, so an empty type filter leaves nothing active
                    // whatever the text filter says.
                    if (!activeTypeFilter.Contains(type))
                        continue;

                    string caption = marker.Caption;
                    if (!string.IsNullOrEmpty(filterLower) && !caption.ToLower().Contains(filterLower))
                        continue;

                    activeInfoMarkers.Add(marker);
                    InfoMarkersGroup activeGroup;
                    if (!activeInfoMarkersGroups.TryGetValue(type, out activeGroup))
                    {
                        activeGroup = new InfoMarkersGroup();
                        activeInfoMarkersGroups[type] = activeGroup;
                    }
                    activeGroup.infoMarkers.Add(marker);
                }
            }

            // Raised after every rebuild, even when the active set ends up unchanged.
            if (OnActiveMarkersChanged != null)
                OnActiveMarkersChanged(this);
        }

        public void AddMarkers(IEnumerable<InfoMarker> markers)
        {
            int knownTypesChanged = 0;

            foreach (var marker in markers)
            {
                // A marker that is already registered is logged and skipped, so it is not counted
                // twice.
                if (infoMarkers.Contains(marker))
                {
                    UnityEngine.Debug.LogError(string.Format("Info marker already added [1], {0}", marker));  
                    continue;
                }

                infoMarkers.Add(marker);

                string type = marker.Type;
                // known types
                int oldCount;
                // The first marker of a type creates its count and marks the types as changed:
                // adding two shop markers to an empty manager leaves shop at 2 and raises
                // OnKnownTypesChanged once.
                if (!knownTypes.TryGetValue(type, out oldCount))
                {
                    knownTypes[type] = 1;
                    knownTypesChanged++;
                }
                else
                {
                    knownTypes[type] = oldCount + 1;
                }

                // groups
                InfoMarkersGroup group;
                if (!infoMarkersGroups.TryGetValue(type, out group))
                {
                    group = new InfoMarkersGroup();
                    infoMarkersGroups[type] = group;
                }

                if (group.infoMarkers.Contains(marker))
                {
                    UnityEngine.Debug.LogError(string.Format("Info marker already added [2], {0}", marker));
                }
                else
                {
                    group.infoMarkers.Add(marker);
                }
            }

            // The event fires once per batch, however many types were new.
            if (knownTypesChanged != 0)
            {
                if (OnKnownTypesChanged != null)
                    OnKnownTypesChanged(this);
            }

            // One rebuild per batch, after the known-types event.
            UpdateActiveInfoMarkers();
        }

        public void RemoveMarkers(IEnumerable<InfoMarker> markers)
        {
            int knownTypesChanged = 0;

            foreach (var marker in markers)
            {
                // A marker that was never added is logged and skipped, leaving the counts
                // untouched.
                if (!infoMarkers.Remove(marker))
                {
                    UnityEngine.Debug.LogError(string.Format("Info marker not removed (was not added) [1], {0}", marker));
                    continue;
                }

                string type = marker.Type;
                // known types
                int oldCount;
                if (!knownTypes.TryGetValue(type, out oldCount))
                {
                    UnityEngine.Debug.LogError(string.Format("Info marker known types error. no such known type while removing, {0}", marker));
                }
                else
                {
                    // Dropping to zero removes the type: removing the last shop marker deletes the
                    // key and raises OnKnownTypesChanged after the loop.
                    --oldCount;
                    if (oldCount == 0)
                    {
                        knownTypesChanged++;
                        knownTypes.Remove(type);
                    }
                    else
                    {
                        knownTypes[type] = oldCount;
                    }
                }

                // groups
                InfoMarkersGroup group;
                if (!infoMarkersGroups.TryGetValue(type, out group))
                {
                    group = new InfoMarkersGroup();
                    infoMarkersGroups[type] = group;
                }

                if (!group.infoMarkers.Remove(marker))
                {
                    UnityEngine.Debug.LogError(string.Format("Info marker not removed (was not added) [2], {0}", marker));
                }
            }

            if (knownTypesChanged != 0)
            {
                if (OnKnownTypesChanged != null)
                    OnKnownTypesChanged(this);
            }

            UpdateActiveInfoMarkers();
        }

        /// <summary>
        /// The getter returns the live set, and the setter clears it before reading value. Callers
        /// must therefore pass a copy, as InfoMarkersFilterControl does with ToList.
        /// </summary>
        public IEnumerable<string> TypeFilter
        {
            get
            {
                return activeTypeFilter;
            }
            set
            {
                activeTypeFilter.Clear();
                foreach (string item in value)
                {
                    activeTypeFilter.Add(item);
                }
                UpdateActiveInfoMarkers();

                // Raised after the rebuild, so listeners already see the new active markers.
                if (OnTypeFilterChanged != null)
                    OnTypeFilterChanged(this);
            }
        }
    }
}
