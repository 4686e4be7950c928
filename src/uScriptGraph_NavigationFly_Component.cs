/*
 * Unity component that owns a uScriptGraph_NavigationFly instance, forwards Unity's lifecycle
 * calls to it and exposes ActivateCamera to the inspector and other scripts.
 */
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScriptGraph_NavigationFly")]
public class uScriptGraph_NavigationFly_Component : uScriptCode
{
    public uScriptGraph_NavigationFly ExposedVariables = new uScriptGraph_NavigationFly();

    public bool ActivateCamera
    {
        get { return ExposedVariables.ActivateCamera; }
        set { ExposedVariables.ActivateCamera = value; }
    }

    /// <summary>
    /// Wires the node events and sets this object as the parent before Unity calls OnEnable and
    /// Start. On a runtime version mismatch it logs an error, drops the graph and pauses the
    /// editor.
    /// </summary>
    void Awake()
    {
        useGUILayout = false;
        ExposedVariables.Awake();
        ExposedVariables.SetParent(gameObject);
        if ("1.CMR" != uScript_MasterComponent.Version)
        {
            uScriptDebug.Log("The generated code is not compatible with your current uScript Runtime " + uScript_MasterComponent.Version, uScriptDebug.Type.Error);
            ExposedVariables = null;
            Debug.Break();
        }
    }

    void Start()
    {
        ExposedVariables.Start();
    }

    void OnEnable()
    {
        ExposedVariables.OnEnable();
    }

    void OnDisable()
    {
        ExposedVariables.OnDisable();
    }

    void Update()
    {
        ExposedVariables.Update();
    }

    void OnDestroy()
    {
        ExposedVariables.OnDestroy();
    }
}
