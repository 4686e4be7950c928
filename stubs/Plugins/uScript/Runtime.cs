// A stand-in for the uScript runtime: the node and graph base classes, the master component, the node attributes and the debug log.
using System;
using UnityEngine;

// The base of graphs and logic nodes: a plain object that a graph creates with new and hands its parent object.
public class uScriptLogic
{
    public virtual void SetParent(GameObject parent)
    {
    }
}

// The base of the components that host a generated graph.
public class uScriptCode : MonoBehaviour
{
}

public class uScript_GUI : MonoBehaviour
{
}

// The scene's master object ("_uScript"); graphs hang their graph-wide start events on it.
public class uScript_MasterComponent : MonoBehaviour
{
    public static string Version { get { return "1.CMR"; } }

    private static GameObject latestMaster;

    public static GameObject LatestMaster
    {
        get
        {
            if (latestMaster == null)
                latestMaster = GameObject.Find("_uScript");
            return latestMaster;
        }
    }

    void Awake()
    {
        latestMaster = gameObject;
    }
}

public static class uScriptDebug
{
    public enum Type
    {
        Message,
        Warning,
        Error,
        Debug
    }

    public static void Log(string message, Type type = Type.Message)
    {
        if (type == Type.Error)
            UnityEngine.Debug.LogError(message);
        else if (type == Type.Warning)
            UnityEngine.Debug.LogWarning(message);
        else
            UnityEngine.Debug.Log(message);
    }
}

// Editor attributes of nodes and sockets: they carry no behaviour at run time.
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class FriendlyNameAttribute : Attribute
{
    public FriendlyNameAttribute(string name, string desc = "")
    {
        Name = name;
        Desc = desc;
    }

    public string Name { get; private set; }
    public string Desc { get; private set; }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodePathAttribute : Attribute
{
    public NodePathAttribute(string value) { Value = value; }
    public string Value { get; private set; }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeToolTipAttribute : Attribute
{
    public NodeToolTipAttribute(string value) { Value = value; }
    public string Value { get; private set; }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeCopyrightAttribute : Attribute
{
    public NodeCopyrightAttribute(string value) { Value = value; }
    public string Value { get; private set; }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeHelpAttribute : Attribute
{
    public NodeHelpAttribute(string value) { Value = value; }
    public string Value { get; private set; }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeAuthorAttribute : Attribute
{
    public NodeAuthorAttribute(string value, string url) { Value = value; Url = url; }
    public string Value { get; private set; }
    public string Url { get; private set; }
}

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
public class SocketStateAttribute : Attribute
{
    public SocketStateAttribute(bool visible, bool locked) { Visible = visible; Locked = locked; }
    public bool Visible { get; private set; }
    public bool Locked { get; private set; }
}

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
public class DefaultValueAttribute : Attribute
{
    public DefaultValueAttribute(object value) { Default = value; }
    public object Default { get; private set; }
}

// Marks a node method that the graph calls every frame (Update) while it returns true.
[AttributeUsage(AttributeTargets.Method)]
public class DrivenAttribute : Attribute
{
}
