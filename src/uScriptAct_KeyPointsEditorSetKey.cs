/*
 * Writes a value into one key of the KeyPointsEditor on the given object, passing allowCallback
 * straight through to the component's SetValue.
 */
using System;
using UnityEngine;
using Daltalia.UI;
[NodePath("Actions/uGUI/Key Points Editor")]
[FriendlyName("Set Key")]
public class uScriptAct_KeyPointsEditorSetKey : uScriptLogic {

    public
    bool
    Out {
        get {
            return true;
        }
    }

    public
    void
    SetKey(
        GameObject keyPointsEditor,
        int keyIndex,
        float value,
        bool allowCallback
    ) {
        var script = keyPointsEditor.GetComponent<KeyPointsEditor>();

        if (script == null) {
            // The error uses GetPathInScene, so it shows the object's place in the hierarchy
            // rather than only its name.
            Debug.LogError(string.Format("KeyPointsEditor ValueChanged Event: Object {0} must have component 'KeyPointsEditor'", keyPointsEditor.GetPathInScene()));
            return;
        }

        script.SetValue(keyIndex, value, allowCallback);
    }

}
