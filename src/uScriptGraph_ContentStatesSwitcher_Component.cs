/*
 * Hosts one uScriptGraph_ContentStatesSwitcher graph on a GameObject. The component creates the
 * graph and passes each Unity lifecycle message on to it one for one. Its DayToggle, NightToggle,
 * Stage2016 and Stage2018 slots are exposed as properties, so they can be set from outside.
 */
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScriptGraph_ContentStatesSwitcher")]
public class uScriptGraph_ContentStatesSwitcher_Component : uScriptCode
{
    public uScriptGraph_ContentStatesSwitcher ExposedVariables = new uScriptGraph_ContentStatesSwitcher();

    public GameObject DayToggle
    {
        get { return ExposedVariables.DayToggle; }
        set { ExposedVariables.DayToggle = value; }
    }

    public GameObject NightToggle
    {
        get { return ExposedVariables.NightToggle; }
        set { ExposedVariables.NightToggle = value; }
    }

    public GameObject Stage2016
    {
        get { return ExposedVariables.Stage2016; }
        set { ExposedVariables.Stage2016 = value; }
    }

    public GameObject Stage2018
    {
        get { return ExposedVariables.Stage2018; }
        set { ExposedVariables.Stage2018 = value; }
    }

    void Awake()
    {
        // Turns off the OnGUI layout pass for this behaviour.
        useGUILayout = false;
        ExposedVariables.Awake();
        ExposedVariables.SetParent(gameObject);
        // This runs after the graph has already woken and been given its parent; on a mismatch the
        // graph is dropped and the editor is paused.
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
