/*
 * Selectable that closes every popup of its manager when pressed. It is active only while the
 * manager reports at least one open popup. If no manager is assigned, it finds one among its
 * parents, and it refreshes its activity on each PopupOpend and PopupClosed event.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
	public class PopupWindowMissclickHook : Selectable,
		IPointerDownHandler
	{
		[SerializeField]
		private PopupWindowManagerMonobehavior popupWindowManager;

		public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnPointerDown(eventData);

			if (popupWindowManager != null)
			{
				popupWindowManager.CloseAllPopUps();
			}
		}

		#region context structure

		protected void UpdateActivity()
		{
			if (popupWindowManager != null)
			{
				// The event subscriptions are removed only in OnDestroy, so a deactivated hook
				// still reactivates itself when the next popup opens.
				gameObject.SetActive(popupWindowManager.OpendPopUps.Count() != 0);
			}
		}

		#endregion
		
		#region UnityImpl

		protected override void Awake()
		{
			base.Awake();

			if (popupWindowManager == null)
			{
				// Looks up the parents only when no manager was assigned in the inspector.
				popupWindowManager = GetComponentInParent<PopupWindowManagerMonobehavior>();
			}

			if (popupWindowManager != null)
			{
				popupWindowManager.PopupOpend += OnOpenClosePopUp;
				popupWindowManager.PopupClosed += OnOpenClosePopUp;			
			}

			UpdateActivity();
		}

		protected override void OnDestroy()
		{
			if (popupWindowManager != null)
			{
				popupWindowManager.PopupOpend -= OnOpenClosePopUp;
				popupWindowManager.PopupClosed -= OnOpenClosePopUp;			
			}

			base.OnDestroy();
		}

		#endregion UnityImpl

		#region PopupWindowManagerCallbacks

		private void OnOpenClosePopUp(PopupWindow popupWindow)
		{
			UpdateActivity();
		}

		#endregion PopupWindowManagerCallbacks
	}
}
