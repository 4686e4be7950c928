/*
 * Sets the value of a FloatInputField on the given object. An object without that component only
 * gets an error logged.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.UI;
[NodePath("Actions/uGUI")]
[FriendlyName("Float Input Field Set Value")]
public class uScriptAct_uGUIFloatInputFieldSetValue : uScriptLogicInject {

    [Inject]
    private readonly uGUIWrappers wrappers;

    public bool Out {
        get {
            return true;
        }
    }

    public void SetValue(GameObject floatInputField, float value) {
        var script = floatInputField.GetComponent<FloatInputField>();

        if (script != null) {
            // The value goes through the wrapper the injected registry returns for this component,
            // not onto the component directly.
            var wrapper = wrappers.Get<FloatInputFieldWrapper>(script);
            wrapper.SetValue(value);
        }
        else {
            Debug.LogError(string.Format("Float Input Field. Set Value: Object '{0}' must have component 'FloatInputField'", floatInputField.name));
        }
    }

}
