/*
 * Forwards selection changes of a ComboBox on the same object as a SelectedIndexChanged event
 * carrying the new index. Inject resolves the ComboBox and takes its wrapper from the injected
 * wrappers. The enable and disable hooks then attach and detach the handler on that wrapper, so
 * the event fires only while this component is enabled.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Combo Box Events", "")]
public class uScript_uGUIComboBoxEvents : uScriptEventInject
{
    private ComboBoxWrapper comboBoxWrapper;

    /// <summary>
    /// The empty default handler makes raising safe with no subscribers.
    /// </summary>
    public event EventHandler<SelectionChangedEventArgs> SelectedIndexChanged = (a, b) => { };

    private void OnEnable()
    {
        // If the wrapper is still null, for example because no ComboBox was found, enabling
        // subscribes nothing.
        if (comboBoxWrapper != null)
        {
            comboBoxWrapper.SelectedItemIndexChanged += OnSelectedItemIndexChanged;
        }
    }

    private void OnDisable()
    {
        if (comboBoxWrapper != null)
        {
            comboBoxWrapper.SelectedItemIndexChanged -= OnSelectedItemIndexChanged;
        }
    }

    [InjectMethod]
    private void Inject(uGUIWrappers wrappers)
    {
        var control = GetComponent<ComboBox>();

        if (control != null)
        {
            comboBoxWrapper = wrappers.Get<ComboBoxWrapper>(control);
        }
        else
        {
            Debug.LogError(string.Format("uGUI Combo Box Events: Object '{0}' must have component 'ComboBox'",
                gameObject.name));
        }
    }

    private void OnSelectedItemIndexChanged(int index)
    {
        // The index is passed through unchanged into fresh event arguments.
        SelectedIndexChanged(this, new SelectionChangedEventArgs(index));
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int selectedIndex)
        {
            SelectedIndex = selectedIndex;
        }

        public int SelectedIndex { get; private set; }
    }
}
