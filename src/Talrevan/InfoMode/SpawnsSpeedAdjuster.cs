/*
 * Keeps an effect in step with the state machine's speed setting. It listens to the static
 * OnSpeedChanged and scales clip and particle playback by DefaultSpeedScale: 0.5 with a scale of 2
 * gives 1.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class SpawnsSpeedAdjuster : MonoBehaviour {
		public float DefaultSpeedScale = 1.0f;
		public Animation anim;

		private ParticleSystem particles;

		void Awake() {
            // Replaces any Animation assigned in the inspector with the first one found in the
            // children.
            anim = GetComponentInChildren<Animation>();
			particles = GetComponent<ParticleSystem>();
			InfoModeStateMachine.OnSpeedChanged += SpeedChanged;
		}

        private void OnDestroy()
        {
            InfoModeStateMachine.OnSpeedChanged -= SpeedChanged;
        }

		public void SpeedChanged(float value) {
			if (anim != null) {
				anim[anim.clip.name].speed = value * DefaultSpeedScale;
			}

			if (particles != null) {
				particles.playbackSpeed = value * DefaultSpeedScale;
			}
		}
	}
}
