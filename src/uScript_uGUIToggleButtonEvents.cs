/*
 * Event node that relays a Toggle's on, off and any-toggle notifications as three EventHandler
 * events. The wrapper comes from uGUIWrappers in the injected Inject method, keyed by the Toggle
 * on the same object. OnEnable and OnDisable attach and detach the handlers, but OnEnable attaches
 * nothing while the wrapper is still null, so no events fire until an enable that follows
 * injection.
 */
using System;
using Daltalia.DependencyInjection;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Toggle Button Events")]
public class uScript_uGUIToggleButtonEvents : uScriptEventInject
{
    /// <summary>
    /// Empty default delegates on all three events let them be raised without null checks.
    /// </summary>
    public event EventHandler ToggleOnCallback = delegate { };
    public event EventHandler ToggleOffCallback = delegate { };
    public event EventHandler ToggleCallback = delegate { };

    private ToggleWrapper toggleWrapper;

    private void OnEnable()
    {
        if (toggleWrapper != null)
        {
            toggleWrapper.ToggleOn += OnToggleOn;
            toggleWrapper.ToggleOff += OnToggleOff;
            toggleWrapper.Toggled += OnToggle;
        }
    }

    private void OnDisable()
    {
        if (toggleWrapper != null)
        {
            toggleWrapper.ToggleOn -= OnToggleOn;
            toggleWrapper.ToggleOff -= OnToggleOff;
            toggleWrapper.Toggled -= OnToggle;
        }
    }

    private void OnToggleOn()
    {
        ToggleOnCallback(this, EventArgs.Empty);
    }

    private void OnToggleOff()
    {
        ToggleOffCallback(this, EventArgs.Empty);
    }

    private void OnToggle()
    {
        ToggleCallback(this, EventArgs.Empty);
    }

    [InjectMethod]
    private void Inject(uGUIWrappers wrappers)
    {
        var toggle = GetComponent<Toggle>();
        // Without a Toggle the wrapper stays null, so the enable and disable handlers do nothing
        // and no events ever fire.
        if (toggle != null)
        {
            toggleWrapper = wrappers.Get<ToggleWrapper>(toggle);
        }
        else
        {
            Debug.LogError(string.Format("uGUI Toggle Button Events: Object '{0}' must have component 'Toggle'", gameObject.name));
        }
    }
}
