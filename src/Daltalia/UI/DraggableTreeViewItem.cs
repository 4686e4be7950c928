/*
 * Finds the drag container for a tree node by going from the node's TreeView to that view's
 * GameObject and the DraggableContainer on it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	[RequireComponent(typeof(TreeNodeBaseImpl))]
	public class DraggableTreeViewItem : DraggableItem
	{
		protected override DraggableContainer GetContainer()
		{
			var node = gameObject.GetComponent<TreeNodeBaseImpl>();

			var treeViewGameObject = ((Component)node.TreeView).gameObject;

			return treeViewGameObject.GetComponent<DraggableContainer>();
		}
	}
}
