/*
 * Sets the orbit target point of the OrbitViewCamera component on the given object. An object
 * without that component only logs an error and is left unchanged.
 */
using UnityEngine;
[NodePath("Actions/Cameras")]
[FriendlyName("Orbit View Camera Set Target")]
public class uScriptAct_OrbitViewCameraSetTarget : uScriptLogic {

    public
    bool
    Out {
        get {
            return true;
        }
    }

    public
    void
    SetTarget(
        GameObject camera,
        Vector3 target
    ) {
        var script = camera.GetComponent<Daltalia.Cameras.OrbitViewCamera>();

        if (script == null) {
            Debug.LogError(string.Format("Object {0} must have component OrbitViewCamera", camera.name));
            return;
        }

        script.Target = target;
    }
}
