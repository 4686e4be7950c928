/*
 * Counts the toggles that are on in the ToggleGroup of an object's Toggle. It sets InGroup or
 * NotInGroup to show which case held, and both flags stay false when the Toggle is missing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[NodePath("Actions/uGUI")]
[FriendlyName("Toggle Get Active Toggles In Group", "")]
public class uScriptAct_uGUIToggleGroupActiveCount : uScriptLogic
{
    public bool InGroup { get; private set; }

    public bool NotInGroup { get; private set; }

    public void Get(GameObject toggle, out int count)
    {
        // The flags and count are reset first, so an earlier call's result never carries over.
        // Count stays -1 unless a group exists.
        this.NotInGroup = false;
        this.InGroup = false;
        count = -1;

        var toggleComponent = toggle.GetComponent<Toggle>();
        if (toggleComponent != null)
        {
            if (toggleComponent.group)
            {
                this.InGroup = true;
                // ActiveToggles yields the group's toggles that are on; three toggles with one on
                // gives 1.
                count = toggleComponent.group.ActiveToggles().Count();
            }
            else
            {
                this.NotInGroup = true;
            }
        }
        else
        {
            Debug.LogError(string.Format("Toggle Get Active Toggles In Group: Object '{0}' must have component 'Toggle'", 
                toggle.name));
        }
    }
}
