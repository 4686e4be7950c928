/*
 * Invokes PointerDown when a pointer is pressed on this UI element and PointerUp when the pointer
 * leaves it, so PointerUp fires on exit rather than on release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TriggerUpDownEvent : MonoBehaviour, IPointerDownHandler, IPointerExitHandler {
    public UnityEvent PointerDown;
    public UnityEvent PointerUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        if(PointerDown != null)
            PointerDown.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (PointerUp != null)
            PointerUp.Invoke();
    }
}
