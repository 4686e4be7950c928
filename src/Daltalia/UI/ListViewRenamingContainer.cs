/*
 * Renaming container for a ListViewImpl. A rename starts only when exactly one list item is
 * selected. When no OnGetItemName handler supplies a non-empty name, the item's ListItemImpl.Name
 * is used instead. listView is set in Start, so GetSelectedItem returns null before then.
 */
using UnityEngine;
using HelpersExtensions = Daltalia.ScriptingLan.HelpersExtensions;
using System.Linq;

namespace Daltalia.UI
{
	[RequireComponent(typeof(ListViewImpl))]
	public class ListViewRenamingContainer : RenamingContainer
	{
		private ListViewImpl listView;

		#region RenameHandlerOverride
		protected override RenamingItem GetSelectedItem()
		{
			if (listView == null)
			{
				return null;
			}

			var items = listView.Selection.ToArray();

			if (items.Length != 1)
			{
				return null;
			}

			var selected = items[0];

			// This is a direct cast, so a selected ListItem that is not a Component throws here.
			var component = (Component)selected;

			var result = component.gameObject.GetComponent<RenamingItem>();

			if (result == null)
			{
				Debug.LogWarning(string.Format("Can't rename item [{0}]", HelpersExtensions.GetPathInScene(component.gameObject)));
			}
			
			return result;
		}

		protected override string GetItemName(RenamingItem item)
		{
			var del = base.GetItemName(item);

			if (string.IsNullOrEmpty(del))
			{
				var probablyListItem = item.GetComponent<ListItemImpl>();

				if (probablyListItem != null)
				{
					return probablyListItem.Name;
				}
			}

			return del;
		}


		#endregion

		protected override void Start () {
			base.Start ();

			listView = GetComponent<ListViewImpl>();
		}

	}
}
