/*
 * A tree view is itself a tree node. Its internal side receives notices when nodes are attached,
 * detached, enabled or disabled, and it takes each node's pointer down, pointer up and drag
 * events.
 */
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	public interface TreeView : TreeNode
	{
	}

	public interface TreeViewInternal
	{
		void NodeAttached(TreeNode node);
		void NodeDeattached(TreeNode node);
		void NodeEnabled(TreeNode node);
		void NodeDisabled(TreeNode node);
		void AcceptItemDown(PointerEventData eventData, TreeNode item);
		void AcceptItemUp(PointerEventData eventData, TreeNode item);
		void BeginDragHandler(TreeNode node, PointerEventData eventData);
		void DragHandler(TreeNode node, PointerEventData eventData);
		void EndDragHandler(TreeNode node, PointerEventData eventData);
	}
}
