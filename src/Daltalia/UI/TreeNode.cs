/*
 * Declares a tree node with a name, a parent, children and an expanded flag. Separate internal
 * interfaces cover enabling and disabling child nodes and marking dirty, selection, hiding by
 * incremental search, and collapsing.
 */
using System.Collections.Generic;

namespace Daltalia.UI
{
	public interface TreeNode
	{
		string NodeName { get; }
		IEnumerable<TreeNode> ChildNodes { get; set; }
		TreeNode Parent { get; set; }
		bool Expanded { get; set; }
	}

	public interface TreeNodeCore
	{
	}

	public interface TreeNodeInternalMechanicHandling
	{
		void NodeDisabled(TreeNodeInternalMechanicHandling childNode);
		void NodeEnabled(TreeNodeInternalMechanicHandling childNode);
		void SetDirty();
	}

	public interface TreeNodeInternalSelectionHandling
	{
		void SetSelected(bool selected);
	}

	public interface TreeNodeInternalIncrementalSearch
	{
		void SetHiddenByIncrementalSearch(bool hiddenByIncrementalSearch);
	}

	public interface TreeNodeInternalCollapsable
	{
		void SetCollapsed(bool collapsed);
	}
}
