/*
 * Plays numbered Animation clips and reveals or hides one detail object per accepted play, so a
 * chain of parts appears or disappears step by step. Normally all details start hidden and each
 * play shows the next one from index 0. With HidingLogicInverse they start as they are and each
 * play hides the next one from the last index. Reload resets the index and the visibility.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class InfoModeSubAnimators : MonoBehaviour {
		public List<Transform> Details = new List<Transform>();
		public int maxAllowedAnimation = 2;
		public int minAllowedAnimation = 0;
		private int currentDetail;

		public Animation Anim;
		public bool ComplexHierarchy = true;
		public bool DoNotHideFirst = true;
		public bool HidingLogicInverse;
		public bool UseReloadStart;
		private bool isFirst = true;

		void Awake() {
			InitDetails();
			if (!HidingLogicInverse) {
				currentDetail = 0;
				foreach (var transform in Details) {
					transform.gameObject.SetActive(HidingLogicInverse);
				}
			} else {
				currentDetail = Details.Count - 1;
			}
		}

		void InitDetails() {
			if (!ComplexHierarchy) {
				// Direct children replace the Details list here, while the branch below appends to
				// whatever it already holds.
				Details = transform.ChildrenAsList();
			} else {
				// Follows only first children: nested parts A>B>C yield [A, B, C], and siblings
				// are skipped.
				var current = transform.GetChild(0);
				while (current != null) {
					Details.Add(current);
					if (current.childCount > 0) {
						current = current.GetChild(0);
					} else {
						current = null;
					}
				}
			}
		}

		/// <summary>
		/// The name must parse as an integer within min..max and is played as that same string; a
		/// non-numeric name only logs an error.
		/// </summary>
		public void PlayAnim(string name, float speed) {
			var num = 0;
			if (int.TryParse(name, out num)) {
				if (num >= minAllowedAnimation && num <= maxAllowedAnimation) {
					PlayAnimNow(name, speed);
					if ((currentDetail < Details.Count && !HidingLogicInverse) ||
					    (currentDetail >= 0 && HidingLogicInverse)) {
						// With DoNotHideFirst the first accepted play after Awake or Reload
						// changes no detail, so plays 1, 2, 3 reveal only details 0 and 1.
						if (DoNotHideFirst && isFirst) {
							isFirst = false;
							return;
						}
						Details[currentDetail].gameObject.SetActive(!HidingLogicInverse);
						if (!HidingLogicInverse) {
							currentDetail++;
						} else {
							currentDetail--;
						}
					}
				}
			} else {
				Debug.LogError("Я ожидал что номер анимации будет числом!");
			}			
		}

		/// <summary>
		/// UseReloadStart decides whether the details reset here or in Reload; a reset sets all of
		/// them to HidingLogicInverse.
		/// </summary>
		public void ReloadStart() {
			if (UseReloadStart) {
				foreach (var detail in Details) {
					detail.gameObject.SetActive(HidingLogicInverse);
				}
			}
		}

		public void Reload(float speed) {
			if (!UseReloadStart) {
				foreach (var detail in Details) {
					detail.gameObject.SetActive(HidingLogicInverse);
				}
			}

			if (!HidingLogicInverse) {
				currentDetail = 0;
			} else {
				currentDetail = Details.Count - 1;
			}
			PlayAnimNow("Idle", speed);

			isFirst = true;
		}

		protected void PlayAnimNow(string name, float speed) {
			if (Anim[name] == null) {
				Debug.LogError("animation " + name + " not found");
				return;
			}
			Anim.clip = Anim[name].clip;
			Anim[name].speed = speed;
			Anim.Play();			
		}

		/// <summary>
		/// Changes the speed of whichever clip PlayAnimNow last assigned.
		/// </summary>
		public void SetSpeed(float speed) {
            Anim[Anim.clip.name].speed = speed;
		}
	}
}
