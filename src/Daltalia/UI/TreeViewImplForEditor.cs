/*
 * Copies TreeViewImpl's selection into a serialized array every frame so it appears in the
 * inspector; the tree view is taken from the same object when none is assigned.
 */
using UnityEngine;
using System.Linq;

namespace Daltalia.UI
{
	//Ental class for show TreeView Selection in inspector
	public class TreeViewImplForEditor: MonoBehaviour
	{
		public TreeViewImpl treeView = null;
		public TreeNodeImpl[] selection = null;
		public void Awake()
		{
			if (treeView == null)
			{
				treeView = GetComponent<TreeViewImpl>();
			}
		}

		void Update()
		{
			if (treeView != null)
			{
				selection = (from TreeNodeImpl n in treeView.SelectedNodes select n).ToArray();
			}
		}
	}
}
