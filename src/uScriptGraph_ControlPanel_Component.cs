/*
 * Component wrapper for a uScriptGraph_ControlPanel graph. It builds the graph at construction and
 * hands it the Awake, Start, OnEnable, OnDisable, Update and OnDestroy calls it receives. Its
 * ButtonInfoExt, ButtonItemPinPanel and ButtonScreenShot values are mapped to properties.
 */
using UnityEngine;

/// <summary>
/// Lists the component under this path in the Add Component menu.
/// </summary>
[AddComponentMenu("uScript/Graphs/uScriptGraph_ControlPanel")]
public class uScriptGraph_ControlPanel_Component : uScriptCode
{
    public uScriptGraph_ControlPanel ExposedVariables = new uScriptGraph_ControlPanel();

    public GameObject ButtonInfoExt
    {
        get { return ExposedVariables.ButtonInfoExt; }
        set { ExposedVariables.ButtonInfoExt = value; }
    }

    public GameObject ButtonItemPinPanel
    {
        get { return ExposedVariables.ButtonItemPinPanel; }
        set { ExposedVariables.ButtonItemPinPanel = value; }
    }

    public GameObject ButtonScreenShot
    {
        get { return ExposedVariables.ButtonScreenShot; }
        set { ExposedVariables.ButtonScreenShot = value; }
    }

    void Awake()
    {
        useGUILayout = false;
        ExposedVariables.Awake();
        ExposedVariables.SetParent(gameObject);
        // Version guard: unequal strings log an error through uScriptDebug, discard the graph and
        // call Debug.Break, which pauses play in the editor.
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
