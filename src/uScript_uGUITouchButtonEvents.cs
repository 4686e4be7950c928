/*
 * Event node that relays a TouchButton's down, hold and up UnityEvents as the ClickDown, ClickHold
 * and ClickUp events. Awake caches the TouchButton once. OnEnable adds listeners and OnDisable
 * removes the same methods, so repeated enable cycles leave at most one listener per event.
 */
using System;

using UnityEngine;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Touch Button Events")]
public class uScript_uGUITouchButtonEvents : uScriptEvent
{
    /// <summary>
    /// Empty default delegates allow these events to be raised without null checks.
    /// </summary>
    public event EventHandler ClickDown = delegate { };
    public event EventHandler ClickHold = delegate { };
    public event EventHandler ClickUp = delegate { };

    private TouchButton button;

    private void Awake()
    {
        // A missing TouchButton is not logged here; the null field simply makes OnEnable and
        // OnDisable skip all listener work.
        button = gameObject.GetComponent<TouchButton>();
    }

    private void OnEnable()
    {
        if (button != null)
        {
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
