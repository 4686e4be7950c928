/*
 * Binds the generic camera-dependent settings component to FaderSettings and adds nothing else.
 */
namespace Daltalia.UI.RelativeToCamera.Fader
{
	public class FadeableUICameraSettingsMonoBehavior : CameraDependentSettingsMonoBehavior<FaderSettings>
	{	
	}
}
