/*
 * Forwards a DynamicRangeSlider's value changes from the same object in two streams. ValueChanged
 * covers every change, and ValueChangedByUser covers only the changes the slider reports as
 * user-made; both carry the float. Awake finds the slider once and logs its scene path if it is
 * absent. OnEnable and OnDisable then attach and detach both listeners as a pair.
 */
using System;
using UnityEngine;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("Dynamic Range Slider Events", "")]
public class uScript_uGUIDynamicRangeSliderValueChangedEvent : uScriptEvent
{
    private DynamicRangeSlider slider;

    public event EventHandler<ValueChangedEventArgs> ValueChanged = (a, b) => { };

    /// <summary>
    /// Like ValueChanged, this starts with an empty handler so raising it needs no null check.
    /// </summary>
    public event EventHandler<ValueChangedEventArgs> ValueChangedByUser = (a, b) => { };

    private void Awake()
    {
        slider = GetComponent<DynamicRangeSlider>();

        if (slider == null)
        {
            var message = string.Format("uGUI DynamicRangeSlider Events: Object [{0}] must has component '{1}'", 
                gameObject.GetPathInScene(), typeof(DynamicRangeSlider).Name);
            Debug.LogError(message);
        }
    }

    private void OnEnable()
    {
        if (slider != null)
        {
            slider.OnValueChanged.AddListener(SliderOnValueChanged);
            // Both listeners are added together, and OnDisable removes the same pair, so enable
            // cycles never register a stream twice.
            slider.OnValueChangedByUser.AddListener(SliderOnValueChangedByUser);
        }
    }

    private void OnDisable()
    {
        if(slider != null)
        {
            slider.OnValueChanged.RemoveListener(SliderOnValueChanged);
            slider.OnValueChangedByUser.RemoveListener(SliderOnValueChangedByUser);
        }
    }

    private void SliderOnValueChanged(float val)
    {
        ValueChanged(this, new ValueChangedEventArgs(val));
    }

    /// <summary>
    /// This fires only for changes the slider reports through OnValueChangedByUser.
    /// </summary>
    private void SliderOnValueChangedByUser(float val)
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
