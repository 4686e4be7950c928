/*
 * Forwards two value streams of a DynamicRangeScrollbar on the same object. Every value change
 * becomes ValueChanged, and changes the scrollbar reports as user-made become ValueChangedByUser;
 * both carry the float value. Awake resolves the scrollbar once and logs its scene path when it is
 * missing, and the enable and disable hooks add and remove both listeners together.
 */
using System;
using UnityEngine;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("Dynamic Range Scrollbar Events", "")]
public class uScript_uGUIDynamicRangeScrollbarValueChangedEvent : uScriptEvent
{
    private DynamicRangeScrollbar scrollbar;

    /// <summary>
    /// Both events start with an empty handler so they can be raised without a null check.
    /// </summary>
    public event EventHandler<ValueChangedEventArgs> ValueChanged = (a, b) => { };

    public event EventHandler<ValueChangedEventArgs> ValueChangedByUser = (a, b) => { };

    private void Awake()
    {
        scrollbar = GetComponent<DynamicRangeScrollbar>();

        if (scrollbar == null)
        {
            var message = string.Format("uGUI DynamicRangeScrollbar Events: Object [{0}] must has component '{1}'", 
                gameObject.GetPathInScene(), typeof(DynamicRangeScrollbar).Name);
            Debug.LogError(message);
        }
    }

    private void OnEnable()
    {
        if (scrollbar != null)
        {
            scrollbar.OnValueChanged.AddListener(ScrollbarOnValueChanged);
            // Each enable adds one listener per stream and each disable removes it, so toggling
            // the component does not stack duplicates.
            scrollbar.OnValueChangedByUser.AddListener(ScrollbarOnValueChangedByUser);
        }
    }

    private void OnDisable()
    {
        if(scrollbar != null)
        {
            scrollbar.OnValueChanged.RemoveListener(ScrollbarOnValueChanged);
            scrollbar.OnValueChangedByUser.RemoveListener(ScrollbarOnValueChangedByUser);
        }
    }

    private void ScrollbarOnValueChanged(float val)
    {
        ValueChanged(this, new ValueChangedEventArgs(val));
    }

    /// <summary>
    /// This runs only from the scrollbar's user-change callback, and the scrollbar decides which
    /// changes count as user-made.
    /// </summary>
    private void ScrollbarOnValueChangedByUser(float val)
    {
        ValueChangedByUser(this, new ValueChangedEventArgs(val));
    }

    public class ValueChangedEventArgs : EventArgs
    {
        private readonly float value;

        public ValueChangedEventArgs(float value)
        {
            this.value = value;
        }

        public float Value
        {
            get { return value; }
        }
    }
}
