/*
 * Sets a Toggle's on-state through two entry points, True and False, which both pass a fixed state
 * to SetToggleState. The change goes through a ToggleWrapper taken from the injected wrappers
 * object, not through the Toggle itself. A null object or a missing Toggle only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using Daltalia.UI;

[NodePath("Actions/uGUI")]
[FriendlyName("Set Toggle State", "")]
public class uScriptAct_uGUISetToggleState : uScriptLogicInject
{
    [Inject]
    private readonly uGUIWrappers wrappers;

    public bool Out
    {
        get { return true; }
    }

    public void True(GameObject toggle)
    {
        SetToggleState(toggle, true);
    }

    public void False(GameObject toggle)
    {
        SetToggleState(toggle, false);
    }

    private void SetToggleState(GameObject toggle, bool state)
    {
        if (toggle == null)
        {
            Debug.LogError("Can't set toggle state. Toggle object is null");
            return;
        }
        var toggleComponent = toggle.GetComponent<Toggle>();
        if (toggleComponent != null)
        {
            // The wrapper is looked up by the Toggle component, so SetIsOn acts on the wrapper
            // tied to this exact toggle.
            var toggleWrapper = wrappers.Get<ToggleWrapper>(toggleComponent);
            toggleWrapper.SetIsOn(state);
        }
        else
        {
            Debug.LogError(string.Format("Set Toggle State: Object '{0}' must have component 'Toggle'",
                toggle.name));
        }
    }
}
