/*
 * Reflects the state machine on screen: the bullet counter text, the reload button and the
 * fire-mode buttons, which show the mode you can switch to rather than the current one. When the
 * machine cannot fire in automatic mode, both mode buttons are hidden at Init and later mode calls
 * leave them untouched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.InfoMode
{
	public class InfoModeUI : MonoBehaviour {

		public GameObject SingleShotButton;
		public GameObject MultyShotButton;
		private InfoModeStateMachine Machine;
		public GameObject ReloadButton;
		public Text BulletsText;

		public void Init(InfoModeStateMachine machine) {
			Machine = machine;
			if (!Machine.CanBeMulty) {
				SingleShotButton.SetActive(false);
				MultyShotButton.SetActive(false);
			}
		}

		public void HideReloadButton() {
			ReloadButton.SetActive(false);
		}

		public void ShowReloadButton() {
			ReloadButton.SetActive(true);
		}

		/// <summary>
		/// The values are printed as they are: 3 and 10 give "3/10".
		/// </summary>
		public void SetBullets(float currentBullets, float maxBullets) {
			BulletsText.text = currentBullets.ToString() + "/" + maxBullets.ToString();
		}

		public void ShowSingleShot() {
			if (Machine.CanBeMulty) {
				SingleShotButton.SetActive(false);
				MultyShotButton.SetActive(true);
			}
		}

		public void ShowMultyShot() {
			if (Machine.CanBeMulty) {
				SingleShotButton.SetActive(true);
				MultyShotButton.SetActive(false);
			}
		}
	}
}
