/*
 * Event node that forwards a uGUI Scrollbar's value changes as ValueChanged events carrying the
 * new float. Awake looks up the Scrollbar on the same object once. OnEnable subscribes and
 * OnDisable unsubscribes, so events fire only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Scrollbar Value Changed Event")]
public class uScript_uGUIScrollbarValueChangedEvent : uScriptEvent
{

    /// <summary>
    /// The empty default delegate lets ScrollbarOnValueChanged raise the event with no null check
    /// even when nothing has subscribed.
    /// </summary>
    public event System.EventHandler<ValueChangedEventArgs> ValueChanged = delegate
    {
    };

    private Scrollbar scrollbar;

    private void Awake()
    {
        scrollbar = gameObject.GetComponent<Scrollbar>();
        // A missing Scrollbar is only logged; the field stays null, and OnEnable and OnDisable
        // then skip subscription entirely.
        if (scrollbar == null)
        {
            Debug.LogError(string.Format("uGUI Scrollbar Event: Object [{0}] must has component 'Scrollbar'", gameObject.GetPathInScene()));
        }
    }

    private void OnEnable()
    {
        if (scrollbar != null)
        {
            scrollbar.onValueChanged.AddListener(ScrollbarOnValueChanged);
        }
    }

    private void OnDisable()
    {
        if (scrollbar != null)
        {
            scrollbar.onValueChanged.RemoveListener(ScrollbarOnValueChanged);
        }
    }

    private void ScrollbarOnValueChanged(float val)
    {
        ValueChanged(this, new ValueChangedEventArgs(val));
    }

    /// <summary>
    /// Read-only carrier for the value the scrollbar reported at the moment of the change.
    /// </summary>
    public class ValueChangedEventArgs : System.EventArgs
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
