/*
 * Remembers the window size at Awake. It then toggles between fullscreen at the monitor's current
 * resolution and a window of that remembered size.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	public class FullscreenToggle : UIBehaviour 
	{		
		int currentX, currentY;

		protected override void Awake()
		{
			base.Awake();

			currentX = Screen.width;
			currentY = Screen.height;
		}

		public void ToggleFullscreen()
		{
			if(!Screen.fullScreen)
			{
				Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
			}
			else
			{
				Screen.SetResolution(currentX, currentY, false);
			}
		}
	}
}
