/*
 * Wraps a uScriptGraph_ContentStates graph in a component. Each property reads or writes the
 * graph's StageToggle or TimeToggle directly, with no copy kept here, and each lifecycle method
 * calls the graph's method of the same name.
 */
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScriptGraph_ContentStates")]
public class uScriptGraph_ContentStates_Component : uScriptCode
{
    /// <summary>
    /// This is the only state the component holds; every property and message goes through it.
    /// </summary>
    public uScriptGraph_ContentStates ExposedVariables = new uScriptGraph_ContentStates();

    public GameObject StageToggle
    {
        get { return ExposedVariables.StageToggle; }
        set { ExposedVariables.StageToggle = value; }
    }

    public GameObject TimeToggle
    {
        get { return ExposedVariables.TimeToggle; }
        set { ExposedVariables.TimeToggle = value; }
    }

    void Awake()
    {
        useGUILayout = false;
        ExposedVariables.Awake();
        ExposedVariables.SetParent(gameObject);
        // A fixed version string must equal the runtime's; otherwise an error is logged and the
        // graph is set to null.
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
