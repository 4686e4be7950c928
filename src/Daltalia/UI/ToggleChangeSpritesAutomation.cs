/*
 * UpgradeComponents replaces every ToggleChangeImage beneath this object, inactive ones included,
 * with a ToggleChangeSprites that takes its selected and unselected backgrounds as normal sprites.
 * ReplaceValues copies this component's sprite sets onto every active ToggleChangeSprites beneath
 * it, itself included.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
	public class ToggleChangeSpritesAutomation : ToggleChangeSprites
	{
		public void UpgradeComponents()
		{
			ToggleChangeImage[] items = gameObject.GetComponentsInChildren<ToggleChangeImage>(true);
			foreach (var item in items)
			{
				var newItem = item.gameObject.AddComponent<ToggleChangeSprites>();
				newItem.toggleOn.normalSprite = item.SelectedBackground;
				newItem.toggleOff.normalSprite = item.UnselectedBackground;
				// DestroyImmediate removes the old component within this call rather than at the
				// end of the frame.
				DestroyImmediate(item);
			}
		}

		public void ReplaceValues()
		{
			var items = gameObject.GetComponentsInChildren<ToggleChangeSprites>();
			foreach (var item in items)
			{
				item.toggleOn = this.toggleOn;
				item.toggleOff = this.toggleOff;
			}
		}
	}
}
