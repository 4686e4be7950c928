/*
 * Puts a uScriptGraph_Teleport graph on a GameObject and forwards lifecycle messages to it.
 * Position and Rotation are Vector3 values kept in the graph, so setting them here changes the
 * graph's values directly.
 */
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScriptGraph_Teleport")]
public class uScriptGraph_Teleport_Component : uScriptCode
{
    public uScriptGraph_Teleport ExposedVariables = new uScriptGraph_Teleport();

    /// <summary>
    /// Vector3 is a value type and the getter returns a copy, so change Position or Rotation by
    /// assigning a whole vector.
    /// </summary>
    public Vector3 Position
    {
        get { return ExposedVariables.Position; }
        set { ExposedVariables.Position = value; }
    }

    public Vector3 Rotation
    {
        get { return ExposedVariables.Rotation; }
        set { ExposedVariables.Rotation = value; }
    }

    void Awake()
    {
        // Skips the OnGUI layout pass.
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
