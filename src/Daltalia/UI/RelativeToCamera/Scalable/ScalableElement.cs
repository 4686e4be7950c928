/*
 * Marker interface with no members, extending Element for scalables.
 */
namespace Daltalia.UI.RelativeToCamera.Scalable
{
	public interface ScalableElement : Element
	{
	}
}
