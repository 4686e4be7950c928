/*
 * Switches the application state machine to the navigation Walk state for a camera object, which
 * must carry a UnityCamera component.
 */
using System;
using UnityEngine;
using static Daltalia.ApplicationStates.ApplicationFSM;
using Daltalia.Cameras;
using Daltalia.FSM;
using Daltalia.ApplicationStates;
using static Daltalia.ApplicationStates.ApplicationFSM.Navigation;
[NodePath("Actions/AppState/Navigation")]
[FriendlyName("Navigation Walk State")]
public class uScriptAct_NavigationWalkState : uScriptLogicAppState<Walk> {

    public void Activate(GameObject camera) {
        try {
            DaltaliaCamera unityCamera = camera.GetComponent<Daltalia.Cameras.UnityCamera>();

            if (unityCamera == null) {
                Debug.LogError(string.Format("Object {0} must have component UnityCamera", camera.name));
                return;
            }

            ApplicationFSM.Transit<Walk>(unityCamera);
        }
        catch (TransitException ex) {
            Debug.LogException(ex);
        }
    }
}
