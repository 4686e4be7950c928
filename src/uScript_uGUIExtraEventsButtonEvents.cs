/*
 * Relays the press, hold and release callbacks of an ExtraEventsButton on the same object as
 * ClickDown, ClickHold and ClickUp events, all with empty arguments. The component is resolved
 * once in Awake. The three listeners are added in OnEnable and removed in OnDisable as a set.
 */
using System;
using UnityEngine;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Extra Events Button Events", "")]
public class uScript_uGUIExtraEventsButtonEvents : uScriptEvent
{
    private ExtraEventsButton button;

    /// <summary>
    /// Each event starts with an empty handler, so it can be raised with no subscribers.
    /// </summary>
    public event EventHandler ClickDown = (a, b) => { };
    public event EventHandler ClickHold = (a, b) => { }; 
    public event EventHandler ClickUp = (a, b) => { };

    private void Awake()
    {
        button = GetComponent<ExtraEventsButton>();

        // With no ExtraEventsButton, the error is logged and both enable hooks skip all three
        // listeners.
        if (button == null)
        {
            Debug.LogError(string.Format("uGUI Button Click Event: Object {0} must have component 'Button'",
                gameObject.name));
        }
    }

    private void OnEnable()
    {
        if (button != null)
        {
            // Registration order matches removal order below, one listener per callback.
            button.OnDown.AddListener(ButtonOnDown);
            button.OnHold.AddListener(ButtonOnHold);
            button.OnUp.AddListener(ButtonOnUp);
        }
    }

    private void OnDisable()
    {
        if (button != null)
        {
            button.OnDown.RemoveListener(ButtonOnDown);
            button.OnHold.RemoveListener(ButtonOnHold);
            button.OnUp.RemoveListener(ButtonOnUp);
        }
    }

    private void ButtonOnDown()
    {
        ClickDown(this, EventArgs.Empty);
    }

    private void ButtonOnHold()
    {
        ClickHold(this, EventArgs.Empty);
    }

    private void ButtonOnUp()
    {
        ClickUp(this, EventArgs.Empty);
    }
}
