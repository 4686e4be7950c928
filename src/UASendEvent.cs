/*
 * Sends Unity Analytics custom events built from a serialized list of name/value pairs. With
 * autoTrigger, Start adds an EventTrigger entry for the chosen pointer event that sends the event;
 * with autoOnEnable the event is also sent each time the object is enabled. A static overload lets
 * other code send any event name and parameters directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Daltalia.DependencyInjection;
using UnityEngine.Analytics;

/// <summary>
/// One analytics parameter as set in the inspector.
/// </summary>
[Serializable]
public class UAEvent
{
    public string name;
    public string value;
}

public class UASendEvent : MonoBehaviourInject
{
    public bool autoTrigger = true;
    public bool autoOnEnable = false;
    public EventTriggerType eventTriggerType = EventTriggerType.PointerClick;
    public string eventName = "UserAction";

    public UAEvent[] eventValues;

    protected virtual void Start ()
    {
        if (autoTrigger)
        {
            EventTrigger.TriggerEvent triggerEvent = new EventTrigger.TriggerEvent();
            triggerEvent.AddListener((eventData) => { OnTriggerEvent(); });

            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = eventTriggerType;
            entry.callback = triggerEvent;

            // Reuses an existing EventTrigger or adds one, then appends a new entry.
            EventTrigger trigger = GetComponent<EventTrigger>();
            if (trigger == null)
            {
                trigger = gameObject.AddComponent<EventTrigger>();
            }

            if (trigger.triggers == null)
            {
                trigger.triggers = new List<EventTrigger.Entry>();
            }

            trigger.triggers.Add(entry);
        }
    }

    protected virtual void OnEnable()
    {
        if (autoOnEnable)
        {
            SendEvent();
        }
    }

    private void OnTriggerEvent()
    {
        SendEvent();
    }

    public virtual void SendEvent()
    {
        var param = new Dictionary<string, object>();
        foreach(var item in eventValues)
        {
            // Dictionary.Add throws on a repeated name, so names in eventValues must be unique.
            param.Add(item.name, item.value);
        }

        Analytics.CustomEvent(eventName, param);
    }

    /// <summary>
    /// Every configured name receives the same boolean and the configured string values are
    /// ignored.
    /// </summary>
    public virtual void SendEvent(bool value)
    {
        var param = new Dictionary<string, object>();
        foreach (var item in eventValues)
        {
            param.Add(item.name, value ? true : false);
        }

        Analytics.CustomEvent(eventName, param);
    }

    /// <summary>
    /// Sends through Analytics without reading any instance fields.
    /// </summary>
    public static void SendEvent(string eventName, IDictionary<string, object> param)
    {
        Analytics.CustomEvent(eventName, param);
    }
}
