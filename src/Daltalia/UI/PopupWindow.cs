/*
 * Declares popups with a parent RectTransform that open and close. A manager opens a popup under a
 * parent popup, closes one or all, lists the open ones and announces each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Daltalia.UI
{
	public interface PopupWindow
	{
		RectTransform ParentTransform { get; set; }
		void Open();
		void Close();
	}

	public interface PopupWindowManager
	{
		IEnumerable<PopupWindow> OpendPopUps { get; }
		event Action<PopupWindow> PopupOpend;
		event Action<PopupWindow> PopupClosed;
		void OpenPopup(PopupWindow popupWindow, PopupWindow parent);
		void ClosePopup(PopupWindow popupWindow);
		void CloseAllPopUps();
	}
}
