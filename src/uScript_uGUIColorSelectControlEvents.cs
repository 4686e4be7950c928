/*
 * Forwards color changes from a ColorSelectControl on the same object as a ColorChanged event. The
 * injection method, not Awake, finds the control and gets its wrapper from the injected wrappers.
 * OnEnable and OnDisable then subscribe to and unsubscribe from the wrapper's own ColorChanged,
 * and each color is repacked into ColorChangeEventArgs.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Color Select Control Events", "")]
public class uScript_uGUIColorSelectControlEvents : uScriptEventInject
{
    private ColorSelectControlWrapper colorSelectControlWrapper;

    public event EventHandler<ColorChangeEventArgs> ColorChanged = (a, b) => { };

    private void OnEnable()
    {
        // A null wrapper means this enable subscribes nothing; that happens when no control was
        // found or Inject has not set the wrapper.
        if (colorSelectControlWrapper != null)
        {
            colorSelectControlWrapper.ColorChanged += OnColorChanged;
        }
    }

    private void OnDisable()
    {
        if (colorSelectControlWrapper != null)
        {
            colorSelectControlWrapper.ColorChanged -= OnColorChanged;
        }
    }

    [InjectMethod]
    private void Inject(uGUIWrappers wrappers)
    {
        var control = GetComponent<ColorSelectControl>();

        if (control != null)
        {
            // Colors come from the wrapper's event rather than the control's, so the wrapper must
            // be the one subscribed.
            colorSelectControlWrapper = wrappers.Get<ColorSelectControlWrapper>(control);
        }
        else
        {
            Debug.LogError(string.Format("uGUI Color Select Control Events: Object '{0}' must have component 'ColorSelectControl'",
                gameObject.name));
        }
    }

    private void OnColorChanged(Color color)
    {
        ColorChanged(this, new ColorChangeEventArgs(color));
    }

    public class ColorChangeEventArgs : EventArgs
    {
        public ColorChangeEventArgs(Color color)
        {
            CurrentColor = color;
        }

        public Color CurrentColor { get; private set; }
    }
}
