/*
 * Button handler that moves the camera back toward the weapon unless the UI is locked. Start
 * remembers a fallback weapon position. On a click, ActionStarter repositions the camera if an
 * action is active; otherwise FindDistance picks a point 7 to 9 units from the target and hands it
 * to CameraAnchorController for an animated move. Each accepted click also sends a
 * "WeaponEventCommon" event carrying the id from UAWeaponID.
 */
using System.Collections.Generic;
using Talrevan.InfoMode;
using Talrevan.StateSystem;
using Talrevan.UI;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Talrevan.Controllers
{
    public class BackToWeaponMove : ClickableInject
    {
        [Inject] 
        private readonly UISettings uiSettings;

        private Vector3 weaponObject;

        void Start()
        {
            // Later checks overwrite earlier ones, so InfoModeStateMachine's position wins when
            // several singletons exist.
            if (uScriptGraph_OrbitView.Instance != null)
                weaponObject = uScriptGraph_OrbitView.Instance.TargetPosition;

            if (ActionStarter.Instance != null)
                weaponObject = ActionStarter.Instance.transform.position;

            if (InfoModeStateMachine.Instance != null)
                weaponObject = InfoModeStateMachine.Instance.transform.position;
        }

        public void ClickButton()
        {
            if(!uiSettings.UiLocked)
            {
                base.OnClick();
                FindTarget();
                UASendEvent.SendEvent("WeaponEventCommon", new Dictionary<string, object> { { "back2object", UAWeaponID.Instance.id } });
            }
        }

        void FindTarget()
        {
            if (ActionStarter.Instance != null && ActionStarter.Instance.ActivatedAction != null)
                ActionStarter.Instance.SetCamera();
            else
                FindDistance();
        }

        void FindDistance()
        {
            // The live orbit target and the ActionStarter position are both preferred over the
            // position stored in Start.
            Vector3 trg;
            if (uScriptGraph_OrbitView.Instance != null)
                trg = uScriptGraph_OrbitView.Instance.TargetPosition;
            else if (ActionStarter.Instance != null)
                trg = ActionStarter.Instance.transform.position;
            else
                trg = weaponObject;

            var minimum = 7f;
            var maximum = 9f;

            // A transition that is already running is left alone.
            if (CameraAnchorController.Instance.isMoving)
                return;

            Vector3 edge = CameraAnchorController.Instance.CurrentCameraPosition;
            float distance = Vector3.Distance(edge, trg);

            int tries = 30;
            int idx = 0;

            // Each step scales the camera's offset from the target: 20 becomes 15, then 11.25,
            // then 8.44, and the loop stops. From below, a factor of 1.25 cannot overshoot 9
            // because 9/7 exceeds 1.25. A zero offset never changes, so the tries cap ends the
            // loop after 31 steps.
            while (distance < minimum || distance > maximum)
            {
                if (distance > maximum)
                    edge = trg + (edge - trg) * .75f;
                else
                    edge = trg + (edge - trg) * 1.25f;

                distance = Vector3.Distance(edge, trg);
                idx++;

                if (idx > tries)
                    break;
            }

            CameraAnchorController.Instance.SetPosition(edge, trg);
        }
    }
}
