/*
 * uScript logic node that raises the static InjectEvent with itself once SetParent has run.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

/// <summary><para> Script for injecting. Use this script for injection "uScriptLogic"-class. (Custom uScript scripts)
/// After class instatination "SetParent" method called, and uScriptLogicInject invoke "InjectEvent". </para>
/// <para> Beware using of this class and register uScriptDependencyInjectionIntegrationModule in your modules</para>
/// </summary>
public class uScriptLogicInject : uScriptLogic
{

    public static event System.Action<object> InjectEvent;

    public override void SetParent(GameObject parent){
        // The base call runs first, so base setup is done before handlers receive the object.
        base.SetParent(parent);
        if (InjectEvent != null)
            InjectEvent(this);
    }
}
