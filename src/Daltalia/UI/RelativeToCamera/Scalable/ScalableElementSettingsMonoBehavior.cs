/*
 * Binds the generic camera-dependent settings component to ScalableSettings and adds nothing else.
 */
namespace Daltalia.UI.RelativeToCamera.Scalable
{
	public class ScalableElementSettingsMonoBehavior : CameraDependentSettingsMonoBehavior<ScalableSettings>
	{
		
	}
}
