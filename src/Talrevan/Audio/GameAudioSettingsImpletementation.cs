/*
 * Holds effect and music volumes loaded from PlayerPrefsSaver at construction, and MusicPlayer
 * writes changes back.
 */
using UnityEngine;

namespace Talrevan.Audio
{
	public class GameAudioSettingsImpletementation : GameAudioSettings
	{
		public GameAudioSettingsImpletementation()
		{
			this.audioVolume = PlayerPrefsSaver.GetAudio();
			this.musicVolume = PlayerPrefsSaver.GetMusic();
		}

		public float audioVolume { get; set; }

		public float musicVolume { get; set; }
	}
}
