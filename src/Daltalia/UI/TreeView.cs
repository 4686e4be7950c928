using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	public interface TreeView : TreeNode
	{
		IEnumerable<TreeNode> SelectedNodes { get; set; }
		string IncrementalSearchMask { get; set; }
		bool DraggingInProgress { get; }
		event Action<TreeView> SelectionChanged;
		void AddDragStartCheck(Func<TreeView, List<TreeNode>, TreeNode, bool> dragStartCheckFunc);
		void RemoveDragStartCheck(Func<TreeView, List<TreeNode>, TreeNode, bool> dragStartCheckFunc);
		void AddDragAcceptCheck(Func<TreeView, IEnumerable<TreeNode>, TreeNode, int, bool> dragAcceptCheckFunc);
		void RemoveDragAcceptCheck(Func<TreeView, IEnumerable<TreeNode>, TreeNode, int, bool> dragAcceptCheckFunc);
		void AddDragAccept(Action<TreeView, IEnumerable<TreeNode>, TreeNode, int> dragAcceptAction);
		void RemoveDragAccept(Action<TreeView, IEnumerable<TreeNode>, TreeNode, int> dragAcceptAction);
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
