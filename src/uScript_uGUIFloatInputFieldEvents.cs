/*
 * Forwards value changes from a FloatInputField on the same object as a ValueChanged event
 * carrying the float. Inject finds the field and gets its wrapper from the injected wrappers. The
 * enable and disable hooks then subscribe to and unsubscribe from the wrapper's ValueChanged, and
 * they skip both steps when no wrapper was set.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Float Input Field Events", "")]
public class uScript_uGUIFloatInputFieldEvents : uScriptEventInject
{
    private FloatInputFieldWrapper floatInputFieldWrapper;

    public event EventHandler<ValueChangeEventArgs> ValueChanged = (a, b) => { };

    private void OnEnable()
    {
        // A wrapper left null by a missing FloatInputField means enabling subscribes nothing.
        if (floatInputFieldWrapper != null)
        {
            floatInputFieldWrapper.ValueChanged += OnValueChanged;
        }
    }

    private void OnDisable()
    {
        if (floatInputFieldWrapper != null)
        {
            floatInputFieldWrapper.ValueChanged -= OnValueChanged;
        }
    }

    [InjectMethod]
    private void Inject(uGUIWrappers wrappers)
    {
        var floatInputField = GetComponent<FloatInputField>();

        if (floatInputField != null)
        {
            // Events are taken from the wrapper's ValueChanged, not from the field component
            // itself.
            floatInputFieldWrapper = wrappers.Get<FloatInputFieldWrapper>(floatInputField);
        }
        else
        {
            Debug.LogError(string.Format("uGUI Float Input Field Events: Object '{0}' must have component 'FloatInputField'", 
                gameObject.name));
        }
    }

    private void OnValueChanged(float value)
    {
        // Each callback builds new arguments, so handlers never share an instance.
        ValueChanged(this, new ValueChangeEventArgs(value));
    }

    public class ValueChangeEventArgs : EventArgs
    {
        public ValueChangeEventArgs(float value)
        {
            Value = value;
        }

        public float Value { get; private set; }
    }
}
