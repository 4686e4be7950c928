using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// Scrollbar that also tells when the pointer goes down and up on it.
    /// </summary>
    public class ExtendedScrollbar : Scrollbar
    {
        public UnityEvent PointerDown = new UnityEvent();
        public UnityEvent PointerUp = new UnityEvent();

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            PointerDown.Invoke();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            PointerUp.Invoke();
        }
    }
}
