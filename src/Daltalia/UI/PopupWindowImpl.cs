/*
 * Popup window that registers with a shared PopupWindowManager when enabled and unregisters when
 * disabled, so Open and Close only toggle activation. The manager reference is static and shared
 * by every popup. The first Awake finds a child named PopupWindowManagerImpl under the parent
 * Canvas, or instantiates one from Resources. It also subscribes to the manager's OnDestroying to
 * clear the reference, so a later Awake searches again.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Daltalia.UI
{
	public class PopupWindowImpl : Window,
		PopupWindow
	{
		private static PopupWindowManager popupWindowManager = null;

		public RectTransform ParentTransform
		{
			get
			{
				return transform.parent as RectTransform;
			}
			set
			{
				transform.SetParent(value);
			}
		}

		public void Open()
		{
			gameObject.SetActive(true);
		}
		
		public void Close()
		{
			gameObject.SetActive(false);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			
			if (popupWindowManager != null)
			{
				// With a null parent, the manager closes every open popup whose recorded parent
				// chain reaches null, which includes every popup opened through this call.
				popupWindowManager.OpenPopup(this, null);
			}
		}
		
		protected override void OnDisable()
		{
			if (popupWindowManager != null)
			{
				popupWindowManager.ClosePopup(this);
			}

			base.OnDisable();
		}

		private void OnDestroying()
		{
			popupWindowManager = null;
		}

		protected override void Awake()
		{
			base.Awake();

			
			if (popupWindowManager == null)
			{
				var canvas = gameObject.GetComponentInParent<Canvas>();

				if (canvas == null)
				{
					Debug.LogError("Should have Canvas in parent to Automatically create PopupWindowManager");
				}
				else
				{
					var popupManagerTransform = canvas.transform.Find("PopupWindowManagerImpl");

					GameObject potUpManagerGO = null;

					if (popupManagerTransform == null)
					{
						// The Resources prefab is instantiated and renamed so that later Awakes
						// find it by the same name through Find.
						potUpManagerGO = (GameObject)Resources.Load("PopupWindowManagerImpl", typeof(GameObject));

						if (potUpManagerGO == null)
						{
							Debug.LogWarning("error loading prefab PopupWindowManagerImpl");
						}
						else
						{
							potUpManagerGO = Instantiate(potUpManagerGO);
							potUpManagerGO.name = "PopupWindowManagerImpl";
							potUpManagerGO.transform.SetParent(canvas.transform, false);
							var impl = potUpManagerGO.GetComponent<PopupWindowManagerMonobehavior>();
							impl.OnDestroying += OnDestroying;
							popupWindowManager = impl;
						}

					}
					else
					{
						potUpManagerGO = popupManagerTransform.gameObject;

						var impl = potUpManagerGO.GetComponent<PopupWindowManagerMonobehavior>();
						impl.OnDestroying += OnDestroying;
						popupWindowManager = impl;
					}
				}
			}
		}

	}
}
