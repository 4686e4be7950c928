/*
 * Forwards the configured signal name to the uScript_ReceiveSignal component on the target object,
 * doing nothing if the object has none.
 */
using UnityEngine;
using uScript.Attributes;

public class SendUScriptSignal : MonoBehaviour
{
    public GameObject objectToSignal;
    public string signalName;

    public void SendSignal()
    {
        uScript_ReceiveSignal rec = objectToSignal.GetComponent<uScript_ReceiveSignal>();
        if(null != rec)
        {
            rec.OnIncomingSignal(objectToSignal,signalName);
        }
    }
}
