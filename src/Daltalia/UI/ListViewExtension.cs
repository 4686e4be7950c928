using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Daltalia.UI;
namespace Daltalia.UI
{
    /// <summary>
    /// Full implementation of SelectableList with size adjust, fixed size align, click selection
    /// API extension to common interface ISelectableList
    /// Include syntax for item ordering
    /// </summary>
    public static class ListViewExtension
    {
        #region Manipulate methods
        /// <summary>
        /// Move item up by list order
        /// </summary>
        /// <param name="item"></param>
        public static bool MoveItemUp(this ListView selListView, ListItem item)
        {
            if (item == null)
                return false;
            List<ListItem> rawItems = selListView.Items.ToList();
            // width limit
            int itemIndex = rawItems.IndexOf(item);
            if (itemIndex <= 0)
                return false;
            rawItems.RemoveAt(itemIndex);
            rawItems.Insert(itemIndex - 1, item);
            selListView.Items = rawItems;
            return true;
        }
        /// <summary>
        /// Move item down by list order
        /// </summary>
        /// <param name="item"></param>
        public static bool MoveItemDown(this ListView selListView, ListItem item)
        {
            if (item == null)
                return false;
            List<ListItem> rawItems = selListView.Items.ToList();
            // width limit
            int itemIndex = rawItems.IndexOf(item);
            if (itemIndex == -1 || itemIndex >= rawItems.Count - 1)
                return false;
            rawItems.RemoveAt(itemIndex);
            rawItems.Insert(itemIndex + 1, item);
            selListView.Items = rawItems;
            return true;
        }
        /// <summary>
        /// Append item. Item position determined by EditorCreatedSorting and EditorCreatedSorting property order
        /// </summary>
        /// <param name="item"></param>
        public static bool AddItem(this ListView selListView, ListItem item)
        {
            if (item == null)
                return false;
            List<ListItem> rawItems = selListView.Items.ToList();
            if (!rawItems.Contains(item))
            {
                rawItems.Add(item);
                selListView.Items = rawItems;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Delete item's without destroy
        /// </summary>
        /// <param name="item"></param>
        public static bool RemoveItem(this ListView selListView, ListItem item)
        {
            List<ListItem> rawItems = selListView.Items.ToList();
            if (!rawItems.Remove(item))
                return false;
            selListView.Items = rawItems;
            return true;
        }

        /// <summary>
        /// Clear children with AttachedTo.IDestroyChildrenItems==true
        /// </summary>
        public static void Clear(this ListView selListView)
        {
            var baseComponent = (selListView as Component);
            if (baseComponent == null)
            {
                return;
            }

            // remove all game objects that supports ListItem
            for (int index = baseComponent.transform.childCount; index > 0;)
            {
                var child = baseComponent.transform.GetChild(--index);
                if (child.gameObject.GetInterface<ListItem>(true) != null)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
        }

        #endregion


        #region Select item methods
        /// <summary>
        /// Deselect item
        /// </summary>
        /// <param name="item"></param>
        public static void DeselectItem(this ListView selListView, ListItem item)
        {
            if (!selListView.Selection.Contains(item))
            {
                return;
            }
            var selection = selListView.Selection.ToList();
            selection.Remove(item);
            selListView.Selection = selection;
        }
        #endregion


        #region Implementation of ISelectableList
        /// <summary>
        /// Select next item from list. Has no effect when no one or more one item is selected or no one item selectable
        /// </summary>
        public static void SelectNextItem(this ListView selListView)
        {
            SelectNextItem(selListView, selListView.Items.ToArray());
        }

        /// <summary>
        /// Select next item from list. Has no effect when no one or more one item is selected or no one item selectable
        /// </summary>
        public static void SelectPreviousItem(this ListView selListView)
        {
            SelectPreviousItem(selListView, selListView.Items.ToArray());
        }

        /// <summary>
        /// Select next Known item. Same as SelectNextItem if all item's contributed in list
        /// </summary>
        public static void SelectNextKnownItem(this ListView selListView)
        {
            SelectNextItem(selListView, selListView.KnownItems.ToArray());
        }

        /// <summary>
        /// Select previous Known item. Same as SelectPreviousItem if all item's contributed in list
        /// </summary>
        public static void SelectPreviousKnownItem(this ListView selListView)
        {
            SelectPreviousItem(selListView, selListView.KnownItems.ToArray());
        }
        // On scroll selection change - p
        private static void SelectPreviousItem(ListView selListView, ListItem[] itemsArray)
        {
            var selectedArray = selListView.Selection.ToArray();
            ListItem selectedItem = (selectedArray.Length == 1) ? selectedArray[0] : null;
            int selectedIndex = 0;
            if (selectedItem != null)
            {
                selectedIndex = Array.IndexOf(itemsArray, selectedItem);
                if (selectedIndex == -1)  // lost previous selection
                {
                    selectedIndex = 0;
                }
                else if (--selectedIndex < 0)
                {
                    selectedIndex = (itemsArray.Length - 1);
                }
            }            
            if (selectedIndex < itemsArray.Length && selectedIndex >= 0)
                selListView.Selection = new ListItem[] { itemsArray[selectedIndex] };
        }

        // On scroll selection change - n
        private static void SelectNextItem(this ListView selListView, ListItem[] itemsArray)
        {
            var selectedArray = selListView.Selection.ToArray();
            ListItem selectedItem = (selectedArray.Length == 1) ? selectedArray[0] : null;
            int selectedIndex = itemsArray.Length - 1;
            if (selectedItem != null)
            {
                selectedIndex = Array.IndexOf(itemsArray, selectedItem);
                if (selectedIndex == -1)  // lost previous selection
                {
                    selectedIndex = itemsArray.Length - 1;
                }
                else if (++selectedIndex >= itemsArray.Length)
                {
                    selectedIndex = 0;
                }
            }            
            if (selectedIndex < itemsArray.Length && selectedIndex >= 0)
                selListView.Selection = new ListItem[] { itemsArray[selectedIndex] };
        }
        #endregion
    }

}
