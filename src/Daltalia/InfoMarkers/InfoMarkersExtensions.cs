/*
 * Formats a marker as Type:Caption, e.g. "shop:Mall".
 */
namespace Daltalia.InfoMarkers
{
    public static class InfoMarkersExtensions
    {
        public static string ToString(this InfoMarker marker)
        {
            return string.Format("{0}:{1}", marker.Type, marker.Caption);
        }
    }
}
