/*
 * Sets the selected index of a ComboBox on the given object through the wrapper that the injected
 * uGUIWrappers registry returns for that component. An object without a ComboBox only gets an
 * error logged and is left unchanged.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.UI;
[NodePath("Actions/uGUI")]
[FriendlyName("Combo Box Set Selected Index")]
public class uScriptAcr_uGUIComboBoxSetSelectedIndex : uScriptLogicInject {

    [Inject]
    private readonly uGUIWrappers wrappers;

    public bool Out {
        get {
            return true;
        }
    }

    public void SetValue(GameObject comboBox, int index) {
        var script = comboBox.GetComponent<ComboBox>();

        if (script != null) {
            var wrapper = wrappers.Get<ComboBoxWrapper>(script);
            wrapper.SetSelectedItemIndex(index);
        }
        else {
            Debug.LogError(string.Format("Combo Box. Set Selected Index: Object '{0}' must have component 'ComboBox'", comboBox.name));
        }
    }

}
