/*
 * Saves the list's selection in OnActivateList and restores it in OnDeactivateList; the restore
 * still goes through the Selection setter's validation.
 */
using System.Linq;
using UnityEngine;

namespace Daltalia.UI
{
	public class ListViewSelectionHolder : MonoBehaviour
	{
		public ListViewImpl ListView;
		public ListItemImpl[] Selection;

		#region implementation
		
		public void Awake()
		{
			if (ListView == null)
			{
				ListView = GetComponentInChildren<ListViewImpl>();
			}
		}
		
		public void OnActivateList()
		{
			// Cast throws if any selected item is not a ListItemImpl.
			Selection = ListView.Selection.Cast<ListItemImpl>().ToArray();
		}

		public void OnDeactivateList()
		{
			ListView.Selection = Selection;
		}

		#endregion
	}
}
