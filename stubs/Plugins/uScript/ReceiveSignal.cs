// A stand-in for the uScript runtime (the part that SendUScriptSignal needs): the event component base and the signal receiver.
using System;
using UnityEngine;

namespace uScript.Attributes
{
    // Only here so that the namespace, which src imports, exists in this assembly.
    internal static class NamespaceHolder
    {
    }
}

public class uScriptEvent : MonoBehaviour
{
}

public class uScript_ReceiveSignal : uScriptEvent
{
    public delegate void uScriptEventHandler(object sender, ReceiveSignalEventArgs args);

    public class ReceiveSignalEventArgs : EventArgs
    {
        public ReceiveSignalEventArgs(string signal)
        {
            Signal = signal;
        }

        public string Signal { get; private set; }
    }

    public event uScriptEventHandler OnReceiveSignal;

    // Raised only for a signal sent to this receiver's own object.
    public void OnIncomingSignal(GameObject o, string name)
    {
        if (o == gameObject && OnReceiveSignal != null)
            OnReceiveSignal(this, new ReceiveSignalEventArgs(name));
    }
}
