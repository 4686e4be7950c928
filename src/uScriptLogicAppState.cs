/*
 * uScript logic node bound to one state of the application FSM: after injection it raises OnActivate and
 * OnDeactivate when the FSM enters or leaves a state of type TState; subclasses transit to it.
 */
using System;
using Daltalia.ApplicationStates;
using Daltalia.DependencyInjection;
using Daltalia.FSM;

public abstract class uScriptLogicAppState<TState> : uScriptLogicInject where TState : State
{
    [Inject]
    protected readonly ApplicationFSM ApplicationFSM;

    public event EventHandler OnActivate = (a, b) => { };
    public event EventHandler OnDeactivate = (a, b) => { };

    public bool Out
    {
        get { return true; }
    }

    [AfterInject]
    private void AfterInject()
    {
        ApplicationFSM.OnStateActivated += StateActivated;
        ApplicationFSM.OnStateDeactivated += StateDeactivated;
    }

    private void StateActivated(State state)
    {
        if (state is TState)
            OnActivate(this, EventArgs.Empty);
    }

    private void StateDeactivated(State state)
    {
        if (state is TState)
            OnDeactivate(this, EventArgs.Empty);
    }
}
