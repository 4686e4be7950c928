/*
 * Toggle event handlers that mirror isOn onto this object's active state, or flip a toggle,
 * optionally only when it is interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggledObject : MonoBehaviour
{
  public void OnToggle(Toggle tg) => gameObject.SetActive(tg.isOn);
  public void InvertToggle(Toggle tg) => tg.isOn = !tg.isOn;
  public void InvertToggleIfInteractable(Toggle tg)
  {
    if (tg.interactable)
      tg.isOn = !tg.isOn;
  }
}
