/*
 * Relays enable and disable to UnityEvents. On enable, OnEnabled fires before
 * OnActivityChangedEvent(true); on disable, OnActivityChangedEvent(false) fires before OnDisabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Daltalia.UI
{
	public class GameObjectActivityChangeEvent : MonoBehaviour
	{
		[System.Serializable] public class ActivityChangedEvent : UnityEvent<bool> { }

		public UnityEvent OnEnabled = new UnityEvent();
		public UnityEvent OnDisabled = new UnityEvent();
		public ActivityChangedEvent OnActivityChangedEvent = new ActivityChangedEvent();

		void OnEnable()
		{
			OnEnabled.Invoke();
			OnActivityChangedEvent.Invoke(true);
		}

		void OnDisable()
		{
			OnActivityChangedEvent.Invoke(false);
			OnDisabled.Invoke();
		}
	}
}
