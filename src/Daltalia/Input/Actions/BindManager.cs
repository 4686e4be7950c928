/*
 * Generic base for managers that attach loaded bindings to actions. After injection, Init calls
 * Load, which reads every binding of type TBindingData from the serializer, finds the action by
 * the binding's type and action name and hands the pair to the subclass's Subscribe. The subclass
 * validates it and calls AddBind, which files it under a key in a list keyed by priority and warns
 * about clashes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.ActionsSystem;
using Daltalia.Misc;

namespace Daltalia.Input.Actions
{
    public abstract class BindManager<TBindingData, TBindKey> : ActionsManagerExtension
        where TBindingData : ActionEventBinding
    {
        protected InputSystem InputSystem
        {
            get { return inputSystem; }
        }

        [Inject]
        private readonly ActionsBindingsSerializer actionsBindingsSerializer;

        [Inject]
        private readonly ActionsManager actionsManager;

        [Inject]
        private readonly InputSystem inputSystem;

        /// <summary>
        /// One list per key, such as an axis or button name, with each entry added under its
        /// binding's priority.
        /// </summary>
        protected Dictionary<TBindKey, CustomSortedList<BindActionContainer, int>> binds =
            new Dictionary<TBindKey, CustomSortedList<BindActionContainer, int>>();

        protected void AddBind(TBindKey key, BindActionContainer container)
        {
            CustomSortedList<BindActionContainer, int> list;
            if (!binds.TryGetValue(key, out list))
            {
                list = new CustomSortedList<BindActionContainer, int>();
                binds.Add(key, list);
            }
            // Runs before the add, so the new binding is not compared with itself; a clash only
            // logs warnings, and the binding is still added.
            CheckForConflictsAndNotifyIt(list, container);
            list.Add(container, container.bind.priority);
        }

        protected void Load()
        {
            var binds = actionsBindingsSerializer.Load<TBindingData>();
            if (binds != null)
            {
                foreach (var bind in binds)
                {
                    var action = actionsManager.FindAction(bind.GetActionType(), bind.actionName);
                    // Missing actions are logged and skipped, and the other bindings still load.
                    if (action == null)
                    {
                        Debug.LogError(string.Format("Action [{0}] in type [{1}] not found", bind.actionName, bind.GetActionType()));
                        continue;
                    }
                    Subscribe(new BindActionContainer{bind = bind, action = action});
                }       
            }
        }

        [AfterInject]
        private void Init()
        {
            Load();
        }

        protected abstract void Subscribe(BindActionContainer bindActionContainer);

        private void CheckForConflictsAndNotifyIt(CustomSortedList<BindActionContainer, int> list, BindActionContainer container)
        {
            int count = 0;
            foreach (var bindContainer in list)
            {
                // Only bindings in the same queue with equal priority count. Example: adding a
                // third binding for button "Fire" at priority 3 beside two existing ones logs the
                // header once, then one line per existing match.
                if (!container.bind.IsSameProcessingQueue(bindContainer.bind))
                    continue;
                if (container.bind.priority != bindContainer.bind.priority)
                    continue;
                if (count++ == 0)
                {
                    Debug.LogWarning(string.Format("Found conflicting priorityes for [{0}], priority {1}", this, container.bind.priority));
                    Debug.LogWarning(string.Format("While adding [{0}]", container.bind));
                }
                Debug.LogWarning(string.Format("Already exist [{0}]", bindContainer.bind));
            }
        }

        protected class BindActionContainer
        {
            public DaltaliaAction action;

            public TBindingData bind;
        }
    }
}
