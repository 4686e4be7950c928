using UnityEngine;

namespace Daltalia.UI
{
    /// <summary>
    /// delegate's  at demo for scroll ListView from keyboard
    /// </summary>
    public class ListViewChangeSelection : MonoBehaviour
    {
        /// <summary>
        /// to specific libstisView implementation to avoid 'do not serialize interface references'
        /// </summary>
        /// <param name="selListView"></param>
        public void SelectPreviousItem(ListViewImpl selListView)
        {
            selListView.SelectPreviousItem();
        }

        public void SelectNextItem(ListViewImpl selListView)
        {
            selListView.SelectNextItem();
        }

        public void SelectPreviousKnownItem(ListViewImpl selListView)
        {
            selListView.SelectPreviousKnownItem();
        }

        public void SelectNextKnownItem(ListViewImpl selListView)
        {
            selListView.SelectNextKnownItem();
        }
    }
}
