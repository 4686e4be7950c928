/*
 * Keeps one looping music source alive across scenes and lets the UI switch music and effect
 * volume between 0 and 0.7. Each change is saved through PlayerPrefsSaver. PlayRandomSound reads
 * the effect volume at every play from the same shared settings.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Talrevan.Audio
{
	public class MusicPlayer : MonoBehaviourInject
	{
		public	AudioClip	Clip;
		private	AudioSource	Source;

		public static MusicPlayer Instance;
		[Inject]
		private readonly GameAudioSettings audioSettings;

		protected override void Awake()
		{
			// Later copies return before base.Awake, so only the first one runs setup and survives
			// scene loads.
			if (Instance != null)
				return;

			base.Awake();
			Instance = this;
			InitSource();
			Source.clip = Clip;
			Source.volume = audioSettings.musicVolume;
			Source.Play();

			DontDestroyOnLoad(gameObject);
		}

		public void StopMusic()
		{
			audioSettings.musicVolume = 0f;
			PlayerPrefsSaver.SetMusic(audioSettings.musicVolume);

			if (Source != null)
			{
				Source.volume = audioSettings.musicVolume;
			}
		}

		public void PlayMusicAgain()
		{
			// This restores a fixed 0.7, not the volume that was set before muting.
			audioSettings.musicVolume = 0.7f;
			PlayerPrefsSaver.SetMusic(audioSettings.musicVolume);

			if (Source != null)
			{            
                Source.Play();
				Source.volume = audioSettings.musicVolume;
			}
		}

		public void StopAudio()
		{
			audioSettings.audioVolume = 0f;
			PlayerPrefsSaver.SetAudio(audioSettings.audioVolume);

			if (Source != null)
			{
				Source.Stop();
			}
		}

		public void PlayAudioAgain()
		{
			audioSettings.audioVolume = 0.7f;
			PlayerPrefsSaver.SetAudio(audioSettings.audioVolume);
		}

		void InitSource()
		{
			if (Source == null)
			{
				Source = gameObject.AddComponent<AudioSource>();
				Source.loop = true;
				Source.playOnAwake = false;
			}
		}

		public void SwitchTrack(AudioClip clip)
		{
			InitSource();
			// A null clip or a clip with the same name keeps the current track. When no clip is
			// set yet, the new clip always starts.
			if (Source.clip != null)
				if (clip == null || Source.clip.name == clip.name)
					return;
			
			Clip = clip;
			Source.Stop();
			Source.clip = clip;
			Source.volume = audioSettings.musicVolume;
			Source.Play();
		}
	}
}
