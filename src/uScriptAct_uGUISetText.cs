/*
 * Writes a string into a Text component found from a target object and a local path. If no
 * component is found, the error names the object's scene path and nothing is written.
 */
using UnityEngine;
using UnityEngine.UI;
using Daltalia.UI;

[NodePath("Actions/uGUI")]
[FriendlyName("Set Text", "")]
public class uScriptAct_uGUISetText : uScriptLogic
{
    public bool Out
    {
        get { return true; }
    }

    public void SetText(GameObject target, string localPath, string text)
    {
        var textGUI = target.GetComponent<Text>(localPath);

        // Unity's bool conversion treats both null and destroyed components as false.
        if (!textGUI)
        {
            Debug.LogError(string.Format("Object {0} must have component {1}", target.GetPathInScene(), typeof (Text).Name));
            return;
        }

        textGUI.text = text;
    }
}
