/*
 * Closes the in-game menu on every frame Escape is held, and the repeated calls do nothing once it
 * is closed.
 */
using UnityEngine;

namespace Talrevan.UI
{
	public class HideInGameOnBackButton : MonoBehaviour
	{
		void Update()
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				Hide();
			}
		}

		void Hide()
		{
			MenuHandler.Instance.UnLoadMenu();
		}
	}
}
