/*
 * Exposes audioVolume and musicVolume as floats that can be read and set.
 */
namespace Talrevan.Audio
{
	public interface GameAudioSettings
	{
		float audioVolume { get; set; }

		float musicVolume { get; set; }
	}
}
