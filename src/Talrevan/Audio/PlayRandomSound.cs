/*
 * Plays a random clip from Sounds on source, at the shared effect volume read on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Talrevan.Audio {
	public class PlayRandomSound : MonoBehaviourInject {
		public	AudioSource			source;
		public	List<AudioClip>		Sounds;

		[Inject]
		private readonly GameAudioSettings audioSettings;

		public void PlayNow() {
			// The integer Range excludes Count, so every index it returns is valid.
			int New = UnityEngine.Random.Range(0, Sounds.Count);
			AudioClip clip = Sounds[New];

			source.volume = audioSettings.audioVolume;
            source.clip = clip;
            source.Play();
		}
	}
}
