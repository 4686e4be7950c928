/*
 * Base for components that react when the application FSM activates or deactivates a state of type
 * T. After injection it subscribes to both FSM events. Each handler casts the state to T and
 * forwards only matches, so a subclass implements two typed callbacks and never sees other states.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.FSM;

namespace Daltalia.ApplicationStates
{
    // ApplicationFSM state activated/deactivated hook
    public abstract class FSMStateHook<T> : MonoBehaviourInject where T : State
    {
        [Inject] readonly ApplicationFSM applicationFSM;

        [AfterInject]
        void AfterInject()
        {
            applicationFSM.OnStateActivated += AppStateActivatedImpl;
            applicationFSM.OnStateDeactivated += AppStateDeactivatedImpl;
        }

        void OnDestroy()
        {
            if (applicationFSM != null)
            {
                applicationFSM.OnStateActivated -= AppStateActivatedImpl;
                applicationFSM.OnStateDeactivated -= AppStateDeactivatedImpl;
            }
        }

        void AppStateActivatedImpl(State state)
        {
            var typedState = state as T;
            if (typedState != null)
            {
                AppStateActivated(typedState);
            }
        }

        void AppStateDeactivatedImpl(State state)
        {
            var typedState = state as T;
            if (typedState != null)
            {
                AppStateDeactivated(typedState);
            }
        }

        protected abstract void AppStateActivated(T state);
        protected abstract void AppStateDeactivated(T state);
    }
}
