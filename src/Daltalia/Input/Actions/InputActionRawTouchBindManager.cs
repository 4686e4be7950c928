/*
 * Binds actions to raw touch events without using BindManager. After injection it loads
 * RawTouchActionBinding entries, resolves each to an action and subscribes those whose action
 * takes exactly one Touches.Touch. Each touch event is then passed to every bound action in
 * ascending priority order.
 */
using System.Collections.Generic;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.ActionsSystem;

namespace Daltalia.Input.Actions
{
    public class InputActionRawTouchBindManager : Touches.EventTarget, ActionsManagerExtension
    {
        [Inject]
        private readonly ActionsBindingsSerializer actionsBindingsSerializer;

        [Inject]
        private readonly ActionsManager actionsManager;

        [Inject]
        private readonly InputSystem inputSystem;

        /// <summary>
        /// Keyed by priority, so at most one binding can hold each priority value, and the
        /// SortedList keeps them in ascending order.
        /// </summary>
        protected SortedList<int, BindActionContainer> singleTouchBinds = new SortedList<int, BindActionContainer>();

        #region Implementation of EventTarget

        public void HandleEvent(Touches.Event ev)
        {
            // Every action runs for each event; the event is never marked handled here, so nothing
            // stops the loop early.
            foreach (var bindActionContainer in singleTouchBinds.Values)
            {
                var daltaliaAction = bindActionContainer.action;
                daltaliaAction.Invoke(ev.Touch);
            }
        }

        #endregion

        [AfterInject]
        private void Init()
        {
            Load();
        }

        private void Load()
        {
            var binds = actionsBindingsSerializer.Load<RawTouchActionBinding>();
            if (binds != null)
            {
                foreach (var bind in binds)
                {
                    var action = actionsManager.FindAction(bind.GetActionType(), bind.actionName);
                    if (action == null)
                    {
                        Debug.LogError(string.Format("Action [{0}] in type [{1}] not found", bind.actionName, bind.GetActionType()));
                        continue;
                    }
                    Subscribe(new BindActionContainer {bind = bind, action = action});
                }
            }
        }

        private void Subscribe(BindActionContainer bindActionContainer)
        {
            var action = bindActionContainer.action;
            if (action.InvokeParameters.Length != 1 || action.InvokeParameters[0].ParameterType != typeof (Touches.Touch))
            {
                Debug.LogError(string.Format("Attempt to bind Action [{0}] for touch failed. Expected one parameter (Touches.Touch)", action));
                return;
            }
            // The input system subscription is made once, when the first valid binding arrives; an
            // action with the wrong signature returns above without subscribing.
            if (singleTouchBinds.Count == 0)
                inputSystem.Subscribe(this);
            // A binding whose priority is already taken is rejected with a warning and does not
            // replace the existing one.
            var index = singleTouchBinds.IndexOfKey(bindActionContainer.bind.priority);
            if (index != -1)
                Debug.LogWarning(string.Format("Can not subscribe bind [{0}], already subscribed hadnler [{1}] with priority [{2}]", bindActionContainer.bind, singleTouchBinds.Values[index], bindActionContainer.bind.priority));
            else if (!singleTouchBinds.ContainsValue(bindActionContainer))
                singleTouchBinds.Add(bindActionContainer.bind.priority, bindActionContainer);
        }

        protected class BindActionContainer
        {
            public DaltaliaAction action;

            public RawTouchActionBinding bind;
        }
    }
}
