/*
 * Asset listing the marker type names in the order used for sorting.
 */
using UnityEngine;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkersSortSettings : ScriptableObject
    {
        public string[] filterTypeOrder;
    }
}
