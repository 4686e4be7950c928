/*
 * A button handler that opens the in-game menu through MenuHandler.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.UI
{
	public class ShowMenuOnClick : MonoBehaviour
	{
		public void OnClick()
		{
			LoadMenu();
		}

		void LoadMenu()
		{
			MenuHandler.Instance.LoadMenu();
		}
	}
}
