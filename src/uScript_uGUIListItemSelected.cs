/*
 * Raises ItemSelected with the name of the first selected item when a ListViewImpl on the same
 * object reports a user-made selection change. Awake resolves the list view. OnEnable and
 * OnDisable return early without it and otherwise add or remove the OnSelectionSetByUser listener.
 */
using System;
using System.Linq;
using UnityEngine;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI ListView Item Selected Events", "")]
public class uScript_uGUIListItemSelected : uScriptEvent
{
    private ListViewImpl listView;

    /// <summary>
    /// The empty default handler lets ItemSelected be raised with no subscribers.
    /// </summary>
    public event EventHandler<ListItemEventArgs> ItemSelected = (a, b) => { };

    private void Awake()
    {
        listView = GetComponent<ListViewImpl>();

        if (listView == null)
        {
            Debug.LogError(string.Format("uGUI ListView Event: Object {0} must have component 'ListViewImpl'",
                gameObject.name));
        }
    }

    private void OnEnable()
    {

        if (listView == null)
        {
            return;
        }

        listView.OnSelectionSetByUser.AddListener(OnSelectionSetByUser);
    }

    private void OnDisable()
    {
        if (listView == null)
        {
            return;
        }

        listView.OnSelectionSetByUser.RemoveListener(OnSelectionSetByUser);
    }

    private void OnSelectionSetByUser(bool changed)
    {
        // A false flag means the user's action left the selection unchanged, so no event is
        // raised.
        if (changed)
        {
            // Only the first selected item counts. An empty selection yields an empty name, so
            // handlers get an empty string rather than null.
            var currentSelection = listView.Selection.Any()
               ? listView.Selection.First().Name
               : string.Empty;

            ItemSelected(this, new ListItemEventArgs(currentSelection));
        }
    }

    public class ListItemEventArgs : EventArgs
    {
        private readonly string listItem;

        public ListItemEventArgs(string listItem)
        {
            this.listItem = listItem;
        }

        public string ItemName
        {
            get { return listItem; }
        }
    }
}
