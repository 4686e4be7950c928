/*
 * Base component whose Inject runs in OnInit; overrides must call base to keep injection.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

public class InactiveInitializer : MonoBehaviourInject {

	public virtual void OnInit()
    {
        Inject();
    }

}
