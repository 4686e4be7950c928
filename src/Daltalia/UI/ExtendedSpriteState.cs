/*
 * A serializable group of four sprites, one per button state.
 */
using System;
using UnityEngine;

namespace Daltalia.UI
{
	[Serializable]
	public struct ExtendedSpriteState
	{
		public Sprite normalSprite;
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}
}
