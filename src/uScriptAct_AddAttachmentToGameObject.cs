/*
 * Attaches a GameObject to a target under a string key. It adds a GameObjectsAttachements
 * component first when the target lacks one, so callers need not prepare the target.
 */
using UnityEngine;
[NodePath("Actions/Attachements")]
[FriendlyName("Add Attachment")]
public class uScriptAct_AddAttachmentToGameObject : uScriptLogic {

    public
    bool
    Out {
        get {
            return true;
        }
    }

    public
    void
    AddGameObject(
        GameObject target,
        string name,
        GameObject go
    ) {
        var attachements =
            target.GetComponent<GameObjectsAttachements>();
        if (attachements == null)
            attachements = target.AddComponent<GameObjectsAttachements>();

        // Covers the case where AddComponent still yields null: the error is logged and nothing is
        // attached.
        if (attachements == null) {
            Debug.LogError(string.Format("GameObjectsAttachements not present in {0}", target.name));
            return;
        }

        attachements.AddAttachement(name, go);
    }
}
