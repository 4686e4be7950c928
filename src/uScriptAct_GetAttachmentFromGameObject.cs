/*
 * Looks up a GameObject attached to the target under a string key, through the target's
 * GameObjectsAttachements component.
 */
using UnityEngine;
[NodePath("Actions/Attachements")]
[FriendlyName("Get Attachment")]
public class uScriptAct_GetAttachmentFromGameObject : uScriptLogic {

    public
    bool
    Out {
        get {
            return true;
        }
    }

    public
    void
    GetGameObject(
        GameObject target,
        string name,
        out GameObject go
    ) {
        // A null target is handled like a missing component: the error names it "null" and the
        // output is set to null.
        var attachements = target != null ? target.GetComponent<GameObjectsAttachements>() : null;

        if (attachements == null) {
            Debug.LogError(string.Format("GameObjectsAttachements not present in {0}", (target != null ? target.name : "null")));
            go = null;
            return;
        }

        go = attachements.GetAttachement<GameObject>(name);
    }
}
