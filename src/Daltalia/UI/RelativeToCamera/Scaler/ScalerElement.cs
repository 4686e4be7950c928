/*
 * Marker interface with no members, extending Element for scalers.
 */
namespace Daltalia.UI.RelativeToCamera.Scaler
{
	public interface ScalerElement : Element
	{
	}
}
