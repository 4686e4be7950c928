/*
 * Marker interface with no members; types take part by implementing it.
 */
namespace Daltalia.UI
{
    public interface uGUIControlWrapper
    {
    }
}
