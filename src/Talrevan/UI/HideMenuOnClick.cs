/*
 * A button handler that closes the in-game menu through MenuHandler.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.UI
{
	public class HideMenuOnClick : MonoBehaviour
	{
		public void OnClick()
		{
			UnloadMenu();
		}

		void UnloadMenu()
		{
			MenuHandler.Instance.UnLoadMenu();
		}
	}
}
