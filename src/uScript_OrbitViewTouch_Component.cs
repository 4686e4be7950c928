/*
 * Hosts a uScript_OrbitViewTouch graph that has no exposed values. The component creates the
 * graph, checks the version and forwards its own Awake, Start, OnEnable, OnDisable, Update and
 * OnDestroy calls to it.
 */
using UnityEngine;

[AddComponentMenu("uScript/Graphs/uScript_OrbitViewTouch")]
public class uScript_OrbitViewTouch_Component : uScriptCode
{
    public uScript_OrbitViewTouch ExposedVariables = new uScript_OrbitViewTouch();

    void Awake()
    {
        useGUILayout = false;
        ExposedVariables.Awake();
        ExposedVariables.SetParent(gameObject);
        // On a version mismatch the graph is already awake and parented when it is discarded.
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
