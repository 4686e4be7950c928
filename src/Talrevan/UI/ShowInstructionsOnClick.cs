/*
 * Button pair for the instructions screen. Showing first unloads the menu through MenuHandler,
 * while hiding only hides the instructions through UIHelper.
 */
using Talrevan.StateSystem.UI;
using UnityEngine;

namespace Talrevan.UI
{
	public class ShowInstructionsOnClick : MonoBehaviour
	{
		public void OnClick()
		{
			ShowInstructions();
		}

		void ShowInstructions()
		{
			MenuHandler.Instance.UnLoadMenu();
			Talrevan.StateSystem.UI.UIHelper.Instance.ShowInstructions();
		}

		public void HideClick()
		{
			HideInstructions();
		}

		void HideInstructions()
		{
			// The menu is not loaded back here.
			Talrevan.StateSystem.UI.UIHelper.Instance.HideInstructions();
		}
	}
}
