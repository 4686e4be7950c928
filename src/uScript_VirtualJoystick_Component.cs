/*
 * Wraps a uScript_VirtualJoystick graph in a component. It exposes the graph's
 * Touch_Rotation_Multiplier float and its ButtonDown and ButtonUp GameObjects as properties. Each
 * Unity lifecycle message is forwarded to the graph's method of the same name.
 */
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScript_VirtualJoystick")]
public class uScript_VirtualJoystick_Component : uScriptCode
{
    public uScript_VirtualJoystick ExposedVariables = new uScript_VirtualJoystick();

    /// <summary>
    /// Reads and writes the graph's value each time; the component keeps no copy.
    /// </summary>
    public float Touch_Rotation_Multiplier
    {
        get { return ExposedVariables.Touch_Rotation_Multiplier; }
        set { ExposedVariables.Touch_Rotation_Multiplier = value; }
    }

    public GameObject ButtonDown
    {
        get { return ExposedVariables.ButtonDown; }
        set { ExposedVariables.ButtonDown = value; }
    }

    public GameObject ButtonUp
    {
        get { return ExposedVariables.ButtonUp; }
        set { ExposedVariables.ButtonUp = value; }
    }

    void Awake()
    {
        useGUILayout = false;
        ExposedVariables.Awake();
        ExposedVariables.SetParent(gameObject);
        if ("1.CMR" != uScript_MasterComponent.Version)
        {
            // The error is logged with the runtime's version text; then the graph reference is
            // cleared and Debug.Break pauses the editor.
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
