/*
 * Marker interface with no members, extending Element for faders.
 */
namespace Daltalia.UI.RelativeToCamera.Fader
{
    public interface FaderElement : Element
    {
    }
}
