/*
 * Tracks open popups. Opening reparents a popup under PopUpWindowsRoot, or under this transform,
 * and records both its previous transform parent and its logical parent popup; closing restores
 * the saved transform. Both steps are deferred one frame through coroutines, and the open step
 * first closes any popup descended from the same parent. ClosePopup acts immediately when this
 * object is inactive. Disabling the manager closes all popups, and destroying it raises
 * OnDestroying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug=UnityEngine.Debug;


namespace Daltalia.UI
{
	public class PopupWindowManagerMonobehavior : MonoBehaviour, 
		PopupWindowManager
	{
		public RectTransform PopUpWindowsRoot;

		#region manager interface

		public IEnumerable<PopupWindow> OpendPopUps
		{
			get
			{
				return openedPopupWindows.Keys;
			}
		}

		/// <summary>
		/// These start with empty delegates so they can be raised without null checks.
		/// </summary>
		public event Action<PopupWindow> PopupOpend = delegate {};
		public event Action<PopupWindow> PopupClosed = delegate {};

		public event Action OnDestroying = delegate {};
		
		public void OpenPopup(PopupWindow popupWindow, PopupWindow parent)
		{

			// Unity's bool conversion is false for a destroyed object.
			if (!gameObject)
			{
				Debug.LogWarning("Host object invalid. Cant handle OpenPopUp");
				return;
			}				
			
			// This only rejects popups that are already registered; a second request in the same
			// frame is caught by the re-check in the coroutine.
			if (openedPopupWindows.ContainsKey(popupWindow))
			{
				return;
			}

			StartCoroutine(OpenPopupCorutine(popupWindow, parent));
		}

		public void ClosePopup(PopupWindow popupWindow)
		{
			if (!gameObject)
			{
				Debug.LogWarning("Host object invalid. Cant handle ClosePopUp");
				return;
			}

			// Coroutines cannot start on an inactive object, so the records are removed at once.
			// This branch does not restore the saved parent transform.
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(ClosePopupCorutine(popupWindow));
			}
			else
			{
				openedPopupWindows.Remove(popupWindow);
				popupWindowParents.Remove(popupWindow);
				PopupClosed(popupWindow);
			}	
		}

		public void CloseAllPopUps()
		{
			// Takes a snapshot because closing a popup can call back into ClosePopup and change
			// the dictionary.
			foreach (var popUp in openedPopupWindows.Keys.ToArray())
			{
				popUp.Close();
			}
		}

		#endregion


		#region context structure

		private readonly Dictionary<PopupWindow, RectTransform> openedPopupWindows = new Dictionary<PopupWindow, RectTransform>();

		private readonly Dictionary<PopupWindow, PopupWindow> popupWindowParents = new Dictionary<PopupWindow, PopupWindow>();

		/// <summary>
		/// Walks the recorded parent chain recursively. For example, with C → B → A recorded,
		/// IsHasParent(C, A) is true. It returns false as soon as a popup has no record.
		/// </summary>
		protected bool IsHasParent(PopupWindow popupWindow, PopupWindow parent)
		{
			PopupWindow w;

			if (!popupWindowParents.TryGetValue(popupWindow, out w))
			{
				return false;
			}

			if (w == parent)
			{
				return true;
			}

			return IsHasParent(w, parent);

		}

		#endregion
		

		#region coroutines

		private IEnumerator OpenPopupCorutine(PopupWindow popupWindow, PopupWindow parent)
		{
			// Waits one frame, then re-checks, since the popup may have been registered in the
			// meantime.
			yield return null;

			if (openedPopupWindows.ContainsKey(popupWindow))
			{
				yield break;
			}

			// Opening a popup closes the open popups descended from the same parent, so sibling
			// popups replace each other while ancestors stay open.
			foreach (var popUp in openedPopupWindows.Keys.ToArray())
			{
				if (IsHasParent(popUp, parent))
				{
					popUp.Close();
				}
			}

			// The original parent is saved before reparenting so that ClosePopupImpl can restore
			// it.
			openedPopupWindows.Add(popupWindow, popupWindow.ParentTransform);
			
			popupWindow.ParentTransform = PopUpWindowsRoot != null ? PopUpWindowsRoot : (transform as RectTransform);

			popupWindowParents.Add(popupWindow, parent);
			
			PopupOpend(popupWindow);
		}

		private IEnumerator ClosePopupCorutine(PopupWindow popupWindow)
		{
			yield return null;
			
			ClosePopupImpl(popupWindow);

			PopupClosed(popupWindow);
		}

		#endregion

		private void ClosePopupImpl(PopupWindow popupWindow)
		{
			RectTransform tr; 
			
			if (!openedPopupWindows.TryGetValue(popupWindow, out tr))
			{
				// For an unknown popup there is nothing to restore, but ClosePopupCorutine still
				// raises PopupClosed.
				return;
			}

			popupWindow.ParentTransform = tr;

			openedPopupWindows.Remove(popupWindow);
			popupWindowParents.Remove(popupWindow);
		}

		#region events

		private void OnDisable()
		{
			CloseAllPopUps();
		}

		private void OnDestroy()
		{
			if (OnDestroying != null)
			{
				OnDestroying();
			}
		}

		#endregion
	}
}
