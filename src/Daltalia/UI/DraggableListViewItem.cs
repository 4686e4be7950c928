/*
 * A draggable item that must sit on a ListItemImpl.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
    [RequireComponent(typeof(ListItemImpl))]
    public class DraggableListViewItem : DraggableItem
    {

    }
}
