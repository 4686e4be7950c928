/*
 * Ends demo mode on click by calling DemoClick.Handle, which swaps the demo mode for its normal
 * mode and reloads the scene. This needs a DemoClick to have run Start first.
 */
using UnityEngine;
using Talrevan.UI;
using Talrevan.StateSystem;
using UnityEngine.SceneManagement;
using Talrevan.StateSystem.UI;

namespace Talrevan.UI
{
	public class FinishDemoModeOnClick : Clickable
	{
		override public void OnClick()
		{
			base.OnClick();
			Handle();
		}

		void Handle ()
		{
			DemoClick.Handle();
		}
	}
}
