/*
 * Appends every message that is not a plain Log (warnings, errors, asserts, exceptions) to a UI
 * Text, subscribing in Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteLogsToUI : MonoBehaviour
{
    public Text text;

    void Awake()
    {
        Application.logMessageReceived += Log;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= Log; 
    }

    void Log(string logString, string stackTrace, LogType type)
    {
        if ( type != LogType.Log)
            text.text += logString;
    }
}
