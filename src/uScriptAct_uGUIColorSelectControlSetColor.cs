/*
 * Sets the color of a ColorSelectControl on the given object. An object without that component
 * only gets an error logged.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.UI;
[NodePath("Actions/uGUI")]
[FriendlyName("Color Select Control Set Color")]
public class uScriptAct_uGUIColorSelectControlSetColor : uScriptLogicInject {

    [Inject]
    private readonly uGUIWrappers wrappers;

    public bool Out {
        get {
            return true;
        }
    }

    public void SetColor(GameObject colorSelectControl, Color color) {
        var script = colorSelectControl.GetComponent<ColorSelectControl>();

        if (script != null) {
            // The color goes through the wrapper the injected registry returns for this component,
            // not onto the component directly.
            var wrapper = wrappers.Get<ColorSelectControlWrapper>(script);
            wrapper.SetColor(color);
        }
        else {
            Debug.LogError(string.Format("Color Select Control. SetColor: Object '{0}' must have component 'ColorSelectControl'", colorSelectControl.name));
        }
    }

}
