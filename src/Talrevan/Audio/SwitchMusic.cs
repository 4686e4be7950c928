/*
 * Switches the persistent MusicPlayer to NewClip when a scene starts, and creates the player if
 * none exists.
 */
using UnityEngine;
using System.Collections;

namespace Talrevan.Audio {
	public class SwitchMusic : MonoBehaviour {
		
		public	AudioClip	NewClip;
		
		void Awake () {
			if(MusicPlayer.Instance == null) {
				CreateNewMusic();
			}
			StartCoroutine(Switching());
		}

		IEnumerator Switching () {
			// Wait one frame before switching
			yield return null;
			// The switch runs again after one second, and SwitchTrack ignores it when the clip
			// name already matches.
			MusicPlayer.Instance.SwitchTrack(NewClip);
			yield return new WaitForSeconds(1.0f);
			MusicPlayer.Instance.SwitchTrack(NewClip);
		}

		void CreateNewMusic() {
			// create new
			var m = new GameObject();
			m.name = "Music";
			m.AddComponent<MusicPlayer>();
		}
	}
}
