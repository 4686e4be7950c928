/*
 * Relays every selection change of a ListViewImpl on the same object as OnSelectionChanged with
 * empty arguments, without saying what is selected. Awake resolves the list view, and Unity runs
 * it before OnEnable. The enable and disable hooks add and remove the listener only when the list
 * view was found.
 */
using System;
using UnityEngine;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI List View Events", "")]
public class uScript_uGUIListViewEvents : uScriptEvent
{
    private ListViewImpl listView;

    /// <summary>
    /// An empty default handler lets the event be raised without a null check.
    /// </summary>
    public event EventHandler OnSelectionChanged = (a, b) => { };

    private void OnEnable()
    {
        if (listView != null)
        {
            listView.OnSelectionChanged.AddListener(OnSelectionChangedEvent);
        }
    }

    private void OnDisable()
    {
        if (listView != null)
        {
            // Removing on disable pairs with the add on enable, so enable cycles never stack
            // listeners.
            listView.OnSelectionChanged.RemoveListener(OnSelectionChangedEvent);
        }
    }

    private void OnSelectionChangedEvent()
    {
        OnSelectionChanged(this, EventArgs.Empty);
    }

    private void Awake()
    {
        listView = GetComponent<ListViewImpl>();

        if (listView == null)
        {
            Debug.LogError(string.Format("uGUI List View Events: Object '{0}' must have component 'ListViewImpl'",
                gameObject.name));
        }
    }
}
