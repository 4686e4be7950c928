/*
 * Turns clicks on the Button of the same object into a Clicked event with empty arguments. It
 * subscribes only while enabled, and a missing Button is logged in Awake and then skipped by both
 * hooks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[NodePath("Events/uGUI")]
[FriendlyName("uGUI Button Click Event", "")]
public class uScript_uGUIButtonClickEvent : uScriptEvent
{
    private Button button;

    /// <summary>
    /// The empty default handler lets ButtonOnClick raise Clicked without a null check.
    /// </summary>
    public event EventHandler Clicked = (a, b) => { };

    private void Awake()
    {
        button = GetComponent<Button>();

        if (button == null)
        {
            Debug.LogError(string.Format("uGUI Button Click Event: Object {0} must have component 'Button'",
                gameObject.name));
        }
    }

    private void OnEnable()
    {
        if (button != null)
        {
            button.onClick.AddListener(ButtonOnClick);
        }
    }

    private void OnDisable()
    {
        if (button != null)
        {
            button.onClick.RemoveListener(ButtonOnClick);
        }
    }

    private void ButtonOnClick()
    {
        Clicked(this, EventArgs.Empty);
    }
}
