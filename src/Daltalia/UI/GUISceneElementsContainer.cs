/*
 * Declares a holder whose scene GameObjects can be read and replaced.
 */
using UnityEngine;

namespace Daltalia.UI
{
	public interface GUISceneElementsContainer
	{
		System.Collections.Generic.IEnumerable<GameObject> SceneElements { get; set; }
	}
}
