/*
 * Carries a uScriptGraph_TeleportToObject graph as a Unity component. The MainPanel, MapPanel and
 * ViewPoint properties pass straight through to the graph's values. Unity's lifecycle callbacks
 * are forwarded to the graph by this wrapper's methods.
 */
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScriptGraph_TeleportToObject")]
public class uScriptGraph_TeleportToObject_Component : uScriptCode
{
    /// <summary>
    /// One graph per component, created together with the component.
    /// </summary>
    public uScriptGraph_TeleportToObject ExposedVariables = new uScriptGraph_TeleportToObject();

    public GameObject MainPanel
    {
        get { return ExposedVariables.MainPanel; }
        set { ExposedVariables.MainPanel = value; }
    }

    public GameObject MapPanel
    {
        get { return ExposedVariables.MapPanel; }
        set { ExposedVariables.MapPanel = value; }
    }

    public GameObject ViewPoint
    {
        get { return ExposedVariables.ViewPoint; }
        set { ExposedVariables.ViewPoint = value; }
    }

    void Awake()
    {
        useGUILayout = false;
        // The graph wakes and receives its parent GameObject before the version is compared, so
        // both calls happen even when the versions do not match.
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
