/*
 * Routes axis events to bound actions that take one float. Subscribe validates each binding,
 * registers with the input system once per axis name and adds the binding under that name.
 * HandleEvent looks up the axis, compares the value with the one cached from the previous event
 * and invokes the bound actions.
 */
using System.Collections.Generic;
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.Misc;

namespace Daltalia.Input.Actions
{
    public class AxisBindManager : BindManager<AxisActionBinding, string>, Axis.EventTarget
    {
        /// <summary>
        /// Last value received per axis name, used to tell changed values from repeats.
        /// </summary>
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        #region Implementation of EventTarget

        public void HandleEvent(Axis.Event ev)
        {
            CustomSortedList<BindActionContainer, int> binds;
            if (!this.binds.TryGetValue(ev.AxisName, out binds))
                return;
            var hadChanges = false;
            float oldValue;

            // The first event for an axis always counts as a change. Example: cached 0.5 and new
            // 0.5 give no change, so only sendEachFrame bindings run; a new 0.7 runs all of them.
            if (!values.TryGetValue(ev.AxisName, out oldValue) || oldValue != ev.Value)
                hadChanges = true;

            values[ev.AxisName] = ev.Value;

            foreach (var bindActionContainer in binds)
            {
                var bindContainer = bindActionContainer;

                if (!hadChanges && !bindContainer.bind.sendEachFrame)
                    continue;

                bindContainer.action.Invoke(ev.Value);
            }
        }

        #endregion

        #region Overrides of BindManager<AxisActionBinding,string>

        protected override void Subscribe(BindActionContainer bindActionContainer)
        {
            var action = bindActionContainer.action;
            var binding = bindActionContainer.bind;
            
            if (string.IsNullOrEmpty(binding.axisName))
            {
                Debug.LogError(string.Format("Attempt to bind Action [{0}] for unspecified axis failed", action));
                return;
            }

            /* check action for parameters */
            if (action.InvokeParameters.Length != 1 || action.InvokeParameters[0].ParameterType != typeof(float))
            {
                Debug.LogError(string.Format("Attempt to bind Action [{0}] for axis [{1}] failed. Expected one parameter (float)", action, binding.axisName));
                return;
            }

            // Checked before AddBind creates the list, so the input system subscription happens
            // only for the first binding of each axis.
            if (!binds.ContainsKey(binding.axisName))
                InputSystem.Subscribe(this, binding.axisName, Axis.SendMode.EachFrame);

            AddBind(binding.axisName, bindActionContainer);
        }

        #endregion
    }
}
