/*
 * Registers one shared audio settings instance, so MusicPlayer and PlayRandomSound read the same
 * volumes.
 */
using Daltalia.DependencyInjection;

namespace Talrevan.Audio
{
	public class GameAudioSettingsModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<GameAudioSettings, GameAudioSettingsImpletementation>(new LifetimeSingleton());
		}
	}
}
