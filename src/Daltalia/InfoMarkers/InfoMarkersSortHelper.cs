/*
 * Provides a Comparison for sorting info markers. Markers of the same type sort by Caption, and
 * different types sort by their index in filterTypeOrder. The order comes from an
 * InfoMarkersSortSettings asset that is loaded lazily from Resources.
 */
using System;
using UnityEngine;

namespace Daltalia.InfoMarkers
{
    public static class InfoMarkersSortHelper
    {
        private static InfoMarkersSortSettings infoMarkersSortSettings;

        /// <summary>
        /// Loads the asset on first access and caches it. If the asset is missing, the load is
        /// retried on each call.
        /// </summary>
        private static InfoMarkersSortSettings InfoMarkersSortSettings
        {
            get {
                if (infoMarkersSortSettings == null)
                {
                    infoMarkersSortSettings = Resources.Load<InfoMarkersSortSettings>("InfoMarkersSortSettings");
                }
                return infoMarkersSortSettings;
            }
        }

        public static int SortComparison(InfoMarker xInfoMarker, InfoMarker yInfoMarker)
        {
            if (xInfoMarker.Type == yInfoMarker.Type)
            {
                return string.Compare(xInfoMarker.Caption, yInfoMarker.Caption);
            }

            InfoMarkersSortSettings infoMarkersSortSettings = InfoMarkersSortSettings;
            if (infoMarkersSortSettings == null)
            {
                return 0;
            }

            int xTypeOrderIndex = Array.IndexOf(infoMarkersSortSettings.filterTypeOrder, xInfoMarker.Type);
            int yTypeOrderIndex = Array.IndexOf(infoMarkersSortSettings.filterTypeOrder, yInfoMarker.Type);

            // A missing asset, or a type absent from the order list, makes the pair compare as
            // equal.
            if (xTypeOrderIndex == -1 || yTypeOrderIndex == -1)
            {
                return 0;
            }

            // With order {A, B, C}, comparing type C with type A gives 2 - 0 = 2, so C sorts after
            // A.
            int delta = xTypeOrderIndex - yTypeOrderIndex;

            return delta;
        }
    }
}
