/*
 * Relays value changes from a KeyPointsEditor on the same object as a ValueChanged event that
 * carries the key index and its new value. Awake looks the editor up once. OnEnable and OnDisable
 * add and remove the listener as a pair, and each callback is repacked into ValueChangedEventArgs.
 */
using System;
using UnityEngine;
using Daltalia.UI;

[NodePath("Events/uGUI/Key Points Editor")]
[FriendlyName("Value Changed Event", "")]
public class uScript_KeyPointsEditorEvent : uScriptEvent
{
    private KeyPointsEditor keyPointsEditor;

    /// <summary>
    /// An empty default handler lets the event be raised with no null check, even when nothing is
    /// subscribed.
    /// </summary>
    public event EventHandler<ValueChangedEventArgs> ValueChanged = (a, b) => { };

    private void Awake()
    {
        keyPointsEditor = GetComponent<KeyPointsEditor>();

        if (keyPointsEditor == null)
        {
            Debug.LogError(string.Format("KeyPointsEditor ValueChanged Event: Object {0} must have component 'KeyPointsEditor'",
                gameObject.name));
        }
    }

    private void OnEnable()
    {
        // Unity runs Awake before OnEnable, so the lookup has already happened here; when the
        // editor was missing, nothing is subscribed.
        if (keyPointsEditor != null)
        {
            keyPointsEditor.onValueChanged.AddListener(OnKeyEditorValueChanged);
        }
    }

    private void OnDisable()
    {
        if (keyPointsEditor != null)
        {
            // Removing the listener on disable keeps repeated enable/disable cycles from stacking
            // duplicate listeners.
            keyPointsEditor.onValueChanged.RemoveListener(OnKeyEditorValueChanged);
        }
    }

    private void OnKeyEditorValueChanged(int keyIndex, float keyValue)
    {
        ValueChanged(this, new ValueChangedEventArgs(keyIndex, keyValue));
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(int keyIndex, float keyValue)
        {
            KeyIndex = keyIndex;
            KeyValue = keyValue;
        }

        public int KeyIndex { get; private set; }

        public float KeyValue { get; private set; }
    }
}
