/*
 * Relays its sibling Toggle's value changes as onChangeEvent, passing itself with the new value so
 * one listener can tell which language entry changed; the Toggle listener is attached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LocalizationItem : MonoBehaviour
{
    public string languageName;
    public string languageID;
    public Image flag;

    public event Action<LocalizationItem, bool> onChangeEvent;

    void Start()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(OnValueChanged);
    }

    void OnValueChanged(bool val)
    {
        if (onChangeEvent != null)
        {
            onChangeEvent(this, val);
        }
    }
}
