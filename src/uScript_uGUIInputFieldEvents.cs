/*
 * Exposes two events of an InputField on the same object, both carrying the string the field
 * passes. Its onEndEdit is raised as OnSubmit and its onValueChange as OnValueChanged. Awake
 * resolves the field, and Unity runs it before the first OnEnable even though it is written below.
 * The enable and disable hooks then add and remove both listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Input Field Events", "")]
public class uScript_uGUIInputFieldEvents : uScriptEvent
{
    private InputField inputField;

    /// <summary>
    /// Both events start with an empty handler so they can be raised without a null check.
    /// </summary>
    public event EventHandler<ValueChangeEventArgs> OnSubmit = (a, b) => { };
    public event EventHandler<ValueChangeEventArgs> OnValueChanged = (a, b) => { };

    private void OnEnable()
    {
        if (inputField != null)
        {
            // onEndEdit fires when editing ends, which is why it feeds OnSubmit rather than
            // OnValueChanged.
            inputField.onEndEdit.AddListener(OnSubmitEvent);
            inputField.onValueChange.AddListener(OnValueChangeImpl);
        }
    }

    private void OnDisable()
    {
        if (inputField != null)
        {
            inputField.onEndEdit.RemoveListener(OnSubmitEvent);
            // Both listeners are removed together, matching the pair added on enable, so repeated
            // enabling does not duplicate them.
            inputField.onValueChange.RemoveListener(OnValueChangeImpl);
        }
    }

    private void OnSubmitEvent(string value)
    {
        OnSubmit(this, new ValueChangeEventArgs(value));
    }

    private void OnValueChangeImpl(string value)
    {
        OnValueChanged(this, new ValueChangeEventArgs(value));
    }

    private void Awake()
    {
        inputField = GetComponent<InputField>();

        if (inputField == null)
        {
            Debug.LogError(string.Format("uGUI Input Field Events: Object '{0}' must have component 'InputField'",
                gameObject.name));
        }
    }

    public class ValueChangeEventArgs : EventArgs
    {
        public ValueChangeEventArgs(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
