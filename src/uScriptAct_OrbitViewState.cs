/*
 * Switches the application state machine to the OrbitView state for a camera object, which must
 * carry a UnityCamera component; the node's state type is given to the generic base as OrbitView.
 */
using System;
using UnityEngine;
using Daltalia.ApplicationStates;
using static Daltalia.ApplicationStates.ApplicationFSM;
using Daltalia.Cameras;
using Daltalia.FSM;
[NodePath("Actions/AppState")]
[FriendlyName("Orbit View State")]
public class uScriptAct_OrbitViewState : uScriptLogicAppState<Daltalia.ApplicationStates.ApplicationFSM.OrbitView> {

    public void Activate(GameObject camera) {
        try {
            DaltaliaCamera unityCamera = camera.GetComponent<Daltalia.Cameras.UnityCamera>();

            if (unityCamera == null) {
                Debug.LogError(string.Format("Object {0} must have component UnityCamera", camera.name));
                return;
            }

            ApplicationFSM.Transit<OrbitView>(unityCamera);
        }
        catch (TransitException ex) {
            Debug.LogException(ex);
        }
    }

}
