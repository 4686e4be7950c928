/*
 * Swaps a Toggle's sprite-swap states and its Image sprite between the toggleOn and toggleOff sets
 * according to isOn. It subscribes and applies the current state in OnEnable, and unsubscribes in
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
	[RequireComponent(typeof(Toggle))]
	public class ToggleChangeSprites : MonoBehaviour
	{
		public ExtendedSpriteState toggleOn;
		public ExtendedSpriteState toggleOff;
		/// <summary>
		/// When true, a missing disabled, highlighted or pressed sprite is taken from the same slot
		/// of the other set.
		/// </summary>
		public bool useFromOtherStateIfUndefined = true;

		private Toggle toggle;

		public void OnEnable()
		{
			this.toggle = GetComponent<Toggle>();
			if (this.toggle != null)
			{
				this.toggle.onValueChanged.AddListener(UpdateSprites);
				UpdateSprites(this.toggle.isOn);
			}
		}

		public void OnDisable()
		{
			if (toggle != null)
				this.toggle.onValueChanged.RemoveListener(UpdateSprites);
		}

		public void UpdateSprites(bool isOn)
		{
			if (toggle == null)
				return;

			// The state sprites are rewritten only under the SpriteSwap transition; the normal
			// sprite below is applied whatever the transition.
			if (this.toggle.transition == Selectable.Transition.SpriteSwap)
			{
				Sprite disabledSprite = isOn ? toggleOn.disabledSprite : toggleOff.disabledSprite;
				// E.g. isOn true with toggleOn.disabledSprite unset uses toggleOff.disabledSprite.
				if (disabledSprite == null && useFromOtherStateIfUndefined)
					disabledSprite = isOn ? toggleOff.disabledSprite : toggleOn.disabledSprite;

				Sprite highlightedSprite = isOn ? toggleOn.highlightedSprite : toggleOff.highlightedSprite;
				if (highlightedSprite == null && useFromOtherStateIfUndefined)
					highlightedSprite = isOn ? toggleOff.highlightedSprite : toggleOn.highlightedSprite;

				Sprite pressedSprite = isOn ? toggleOn.pressedSprite : toggleOff.pressedSprite;
				if (pressedSprite == null && useFromOtherStateIfUndefined)
					pressedSprite = isOn ? toggleOff.pressedSprite : toggleOn.pressedSprite;

				// A new SpriteState replaces the whole struct, so any slot not set here is
				// cleared.
				this.toggle.spriteState = new SpriteState()
				{
					disabledSprite = disabledSprite,
					highlightedSprite = highlightedSprite,
					pressedSprite = pressedSprite
				};
			}

			Image image = this.gameObject.GetComponent<Image>();
			Sprite normalSprite = isOn ? toggleOn.normalSprite : toggleOff.normalSprite;
			// A null normal sprite leaves the Image unchanged; this slot has no fallback to the
			// other set.
			if (normalSprite != null)
			{
				image.sprite = normalSprite;
			}
		}
	}
}
