/*
 * Wraps an injected Toggle and turns its value changes into a Toggled call followed by ToggleOn or
 * ToggleOff, but only for changes not made through SetIsOn. storedState holds the last known state
 * and filters repeats, while callbackBlock mutes the handler during SetIsOn. Init, run after
 * injection, subscribes and seeds storedState.
 */
using System;
using Daltalia;
using Daltalia.DependencyInjection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
  public class ToggleWrapper : uGUIControlWrapper
  {
    [Inject("for_wrapper")]
    private readonly Toggle toggle;

    /// <summary>
    /// Empty defaults let the handler invoke these without null checks.
    /// </summary>
    public Action ToggleOn = () => {};
    public Action ToggleOff = () => {};
    public Action Toggled = () => {};

    private bool storedState;
    private bool callbackBlock;

    public void SetIsOn(bool state)
    {
      callbackBlock = true;
      try
      {
        var needRestoreGroupSwitch = false;
        // A group that disallows switching off would keep its only active toggle on, so switching
        // off is allowed for this one assignment and then restored.
        if (toggle.group != null && !toggle.group.allowSwitchOff)
        {
          if (toggle.isOn && !state)
          {
            needRestoreGroupSwitch = true;
            toggle.group.allowSwitchOff = true;
          }
        }

        toggle.isOn = state;
        if (needRestoreGroupSwitch)
        {
          toggle.group.allowSwitchOff = false;
        }
      }
      finally
      {
        callbackBlock = false;
      }

      // Updated after the assignment, so a later toggle event with the same value is ignored.
      storedState = state;
    }

    private void ToggleOnValueChanged(bool state)
    {
      // Repeated values are ignored, so each real change fires the callbacks once.
      if (storedState == state)
      {
        return;
      }

      if (callbackBlock)
      {
        return;
      }

      storedState = toggle.isOn;

      Toggled();

      if (state)
      {
        ToggleOn();
      }
      else
      {
        ToggleOff();
      }
    }

    [AfterInject]
    void Init()
    {
      toggle.onValueChanged.AddListener(ToggleOnValueChanged);

      storedState = toggle.isOn;
    }
  }
}
