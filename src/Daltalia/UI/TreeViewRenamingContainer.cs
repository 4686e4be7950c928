/*
 * Connects renaming to a tree view's selection. The item to rename is the RenamingItem on the
 * single selected node. Whenever the user changes the selection, that node's GameObject becomes
 * the EventSystem's selected object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	[RequireComponent(typeof(TreeViewImpl))]
	public class TreeViewRenamingContainer : RenamingContainer
	{
		private TreeViewImpl treeView;

		protected override RenamingItem GetSelectedItem()
		{
			if (treeView == null)
			{
				return null;
			}

			var selectedNodes = treeView.SelectedNodes.ToArray();
			// Zero or several selected nodes mean there is nothing to rename.
			if (selectedNodes.Length != 1)
			{
				return null;
			}

			var item = (Component)selectedNodes[0];

			var renamingItem = item.gameObject.GetComponent<RenamingItem>();
			if (renamingItem == null)
			{
				// Logs the node's scene path, then returns null when the selected node has no
				// RenamingItem.
				Debug.LogWarning(string.Format("Can't rename node [{0}]", item.gameObject.GetPathInScene()));
			}

			return renamingItem;
		}

		/// <summary>
		/// Called when enabled.
		/// </summary>
		protected override void OnEnable()
		{
			// Parent handling
			base.OnEnable();

			// We cache treeview
			treeView = GetComponent<TreeViewImpl>();

			if (treeView != null)
			{
				// We regsiter
				treeView.OnSelectionChangedByUser.AddListener(OnSelectionChanged);

				// We update fake focus
				UpdateFakeFocus();
			}
		}

		/// <summary>
		/// Called when disabled.
		/// </summary>
		protected override void OnDisable()
		{
			if (treeView != null)
			{
				treeView.OnSelectionChangedByUser.RemoveListener(OnSelectionChanged);
			}

			// Parent handling
			base.OnDisable();
		}

		private void OnSelectionChanged()
		{
			UpdateFakeFocus();
		}

		private void UpdateFakeFocus()
		{
			var selectedNodes = treeView.SelectedNodes.ToArray();

			// With zero or several selected nodes, or a node that is not a Component, null is
			// passed and the EventSystem selection is cleared.
			var selectedObject = selectedNodes.Length == 1 && selectedNodes[0] is Component ? ((Component)selectedNodes[0]).gameObject : null;

			EventSystem.current.SetSelectedGameObject(selectedObject, null);
		}
	}
}
