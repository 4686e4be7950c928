/*
 * Shows one named child image at a time. On a left mouse press it hides all images and calls
 * OnImageClick if a handler is set.
 */
using UnityEngine;

namespace Talrevan.StateSystem.Images
{
	public class ImagesContainer : MonoBehaviour
	{
		public delegate void ClickImageDelegate ();
		/// <summary>
		/// Set by the latest Awake.
		/// </summary>
		public static ImagesContainer Instance;

		Transform currentObject;
		public ClickImageDelegate OnImageClick;
		
		void Awake ()
		{
			// Every direct child starts hidden.
			DeactivateAll();
			Instance = this;
		}

		void DeactivateAll ()
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(false);
			}
		}

		public void Activate (string name)
		{
			DeactivateAll();

			// An unknown name leaves every child hidden.
			currentObject = transform.FindChild(name);

			if (currentObject != null)
			{
				currentObject.gameObject.SetActive(true);
			}
		}

		void Update ()
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The handler stays set, so each later press hides the images and calls it again.
				if (OnImageClick != null)
				{
					DeactivateAll();
					OnImageClick();
				}
			}
		}
	}
}
