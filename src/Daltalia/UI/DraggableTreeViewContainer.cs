/*
 * Builds the drag preview for a tree view: a new GameObject with a top-left pivoted RectTransform,
 * sized to this tree view's rect, carrying its own TreeViewImpl so dragged nodes can be laid out
 * inside it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI
{
	[RequireComponent(typeof(TreeViewImpl))]
	public class DraggableTreeViewContainer : DraggableContainer
	{
		public override GameObject CreatePreviewContainer()
		{
			var gameObject = new GameObject(name + "_DragPreview");

			var rectTransform = gameObject.AddComponent<RectTransform>();
			rectTransform.pivot = new Vector2(0.0f, 1.0f);

			var baseRectTransform = (RectTransform)(this.gameObject.transform);
			rectTransform.sizeDelta = new Vector2(baseRectTransform.rect.width, baseRectTransform.rect.height);

			gameObject.AddComponent<TreeViewImpl>();

			return gameObject;
		}
	}
}
