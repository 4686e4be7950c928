/*
 * Declares a list view with replaceable items and selection plus its known items. An internal side
 * attaches, detaches, enables and disables items and takes item clicks.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	public interface ListView
	{
		IEnumerable<ListItem> Items { get; set; }
		IEnumerable<ListItem> KnownItems { get; }
		IEnumerable<ListItem> Selection { get; set; }
	}

	public interface ListViewInternal
	{
		void AttachItem(ListItem item);
		void DeattachItem(ListItem item);
		void EnableItem(ListItem item);
		void DisableItem(ListItem item);
		void AcceptListItemClick(PointerEventData eventData, ListItem listItem);
	}
}
