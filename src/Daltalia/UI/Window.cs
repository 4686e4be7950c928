/*
 * Raises OnChangePopupState with true when the component is enabled and false when it is disabled,
 * after the base handling, so listeners can follow whether the window is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

namespace Daltalia.UI
{
	public class Window : UIBehaviourInject
	{

		public class PopupStateChangedEvent : UnityEvent<bool> {}

		public PopupStateChangedEvent OnChangePopupState = new PopupStateChangedEvent();


		protected override void OnEnable()
		{
			base.OnEnable();
			OnChangePopupState.Invoke(true);
		}
		protected override void OnDisable()
		{
			base.OnDisable();
			OnChangePopupState.Invoke(false);
		}


		
	} // class
} // namespace
