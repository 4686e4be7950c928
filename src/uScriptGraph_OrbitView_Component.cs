/*
 * Unity component that hosts a uScriptGraph_OrbitView, forwards its Awake, Start, OnEnable,
 * OnDisable, Update and OnDestroy calls to it, and exposes the graph's TargetPosition as a
 * property.
 */
using System;
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScriptGraph_OrbitView")]
public class uScriptGraph_OrbitView_Component : uScriptCode
{
    #region Properties
    // Exposed Variables
    public UnityEngine.Vector3 TargetPosition
    {
        get
        {
            // Reads and writes the hosted graph's field directly, so a value set before start
            // reaches the camera target step.
            return ExposedVariables.TargetPosition;
        }
        set
        {
            ExposedVariables.TargetPosition = value;
        }
    }
    #endregion

    // Create the logic
    public uScriptGraph_OrbitView ExposedVariables = new uScriptGraph_OrbitView();

    // Only automatically wire up mono-messages if graph is independent from all other graphs
    // Allows for inlining in any use cases
    private void Awake()
    {
       base.useGUILayout = false;

        ExposedVariables.Awake();
        // Sets the parent right after the graph's Awake and before Unity calls OnEnable and Start,
        // which need it to find the event owner.
        ExposedVariables.SetParent(this.gameObject);

        // On a runtime version mismatch, the graph reference is set to null and Debug.Break pauses
        // the editor.
        if (uScript_MasterComponent.Version != "1.CMR")
        {
            uScriptDebug.Log("The generated code is not compatible with your current uScript Runtime " +  uScript_MasterComponent.Version,  uScriptDebug.Type.Error);
            ExposedVariables = null;
            Debug.Break();
        }
    }

    private void Start()
    {
        ExposedVariables.Start();
    }


    private void OnEnable()
    {
        ExposedVariables.OnEnable();
    }

    private void OnDisable()
    {
        ExposedVariables.OnDisable();
    }

    private void Update()
    {
        ExposedVariables.Update();
    }

    private void OnDestroy()
    {
        ExposedVariables.OnDestroy();
    }
}
