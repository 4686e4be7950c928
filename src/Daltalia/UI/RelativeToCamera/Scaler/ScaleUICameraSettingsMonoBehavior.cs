/*
 * Binds the generic camera-dependent settings component to ScalerSettings and adds nothing else.
 */
namespace Daltalia.UI.RelativeToCamera.Scaler
{
	public class ScaleUICameraSettingsMonoBehavior : CameraDependentSettingsMonoBehavior<ScalerSettings>
	{	
	}
}
