/*
 * Routes virtual button events to bound actions. Subscribe checks that the action's parameters fit
 * the binding's event type, subscribes to the input system for all button states the first time a
 * button name is bound, then stores the binding. HandleEvent finds the bindings for the event's
 * button and invokes each one whose event type matches the state.
 */
using System;
using UnityEngine;
using Daltalia.Input.Actions;
using Daltalia.ActionsSystem;
using Daltalia.Misc;

namespace Daltalia.Input.Actions
{
    public class VirtualButtonsBindManager : BindManager<VirtualButtonActionBinding, string>, VirtualButtons.EventTarget
    {
        #region Implementation of EventTarget

        public void HandleEvent(VirtualButtons.Event ev)
        {
            CustomSortedList<BindActionContainer, int> binds;
            if (!this.binds.TryGetValue(ev.ButtonName, out binds))
                return;
            // All bindings for the button are visited with no early stop, so several actions can
            // fire on one event.
            foreach (var bindActionContainer in binds)
            {
                var bindContainer = bindActionContainer;
 
                var action = bindContainer.action;
                var bind = bindContainer.bind;
                // Mapping: Down invokes UpDown bindings with true and Down bindings with no
                // arguments; Hold invokes only Hold bindings; Up invokes UpDown bindings with
                // false and Up bindings with no arguments.
                switch (ev.ButtonState)
                {
                    case VirtualButtons.ButtonState.Down:
                        if (bind.eventType == VirtualKeyEventType.UpDown)
                            action.Invoke(true);
                        else if (bind.eventType == VirtualKeyEventType.Down)
                            action.Invoke();
                        break;
                    case VirtualButtons.ButtonState.Hold:
                        if (bind.eventType == VirtualKeyEventType.Hold)
                            action.Invoke();
                        break;
                    case VirtualButtons.ButtonState.Up:
                        if (bind.eventType == VirtualKeyEventType.UpDown)
                            action.Invoke(false);
                        else if (bind.eventType == VirtualKeyEventType.Up)
                            action.Invoke();
                        break;
                }
            }
        }

        #endregion

        #region Overrides of BindManager<VirtualButtonActionBinding,string>

        protected override void Subscribe(BindActionContainer bindActionContainer)
        {
            var action = bindActionContainer.action;
            var binding = bindActionContainer.bind;
            
            /* check action for parameters */
            if (binding.eventType == VirtualKeyEventType.UpDown)
            {
                if (action.InvokeParameters.Length != 1 || action.InvokeParameters[0].ParameterType != typeof(bool))
                {
                    Debug.LogError(string.Format("Attempt to bind Action [{0}] for virtual key [{1}] failed. Expected one parameter (bool)", action, binding.buttonName));
                    return;
                }
            }
            else
            {
                if (action.InvokeParameters.Length != 0)
                {
                    Debug.LogError(string.Format("Attempt to bind Action [{0}] for virtual button [{1}] failed. Expected no parameters", action, binding.buttonName));
                    return;
                }
            }

            // Must run before AddBind, which creates the key; later bindings for the same button
            // then reuse the existing subscription.
            if (!binds.ContainsKey(binding.buttonName))
                InputSystem.Subscribe(this, binding.buttonName, VirtualButtons.ButtonState.All);

            AddBind(binding.buttonName, bindActionContainer);
        }

        #endregion
    }
}
