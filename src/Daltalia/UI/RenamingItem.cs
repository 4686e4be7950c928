/*
 * Item side of a rename. BeginRename enables and focuses the InputField with the current name.
 * When editing ends, the field's onEndEdit goes to the parent RenamingContainer, which decides
 * whether the new text is kept or the saved originalName is restored. Destroying the item notifies
 * the container so it does not keep a rename pointing at this item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using UIBehaviour = UnityEngine.EventSystems.UIBehaviour;

namespace Daltalia.UI
{
	public class RenamingItem : UIBehaviour
	{
		public UnityEngine.UI.InputField inputField;

		private string originalName;

		#region RenameHandler

		public bool BeginRename(string name)
		{
			if (inputField == null)
			{
				return false;
			}

			originalName = name;

			inputField.text = name;
			inputField.enabled = true;
			inputField.text = name;

			EventSystem.current.SetSelectedGameObject(inputField.gameObject, null);

			inputField.ActivateInputField();

			return true;
		}

		public void AcceptRename()
		{
			inputField.enabled = false;
		}

		public void AbortRename()
		{
			// Restores both the field's text and its displayed Text component.
			inputField.text = originalName;
			inputField.enabled = false;

			if (inputField.textComponent != null)
			{
				inputField.textComponent.text = originalName;
			}
		}

		#endregion
		
		#region context structure

		public RenamingContainer Container
		{
			get
			{
				// The container is looked up on each access, so it follows reparenting.
				return GetComponentInParent<RenamingContainer>();
			}
		}

		#endregion

		#region events utils

		protected override void OnEnable ()
		{
			if (inputField == null)
			{
				// Falls back to the first InputField among the children.
				inputField = GetComponentInChildren<UnityEngine.UI.InputField>();
			}

			if (inputField != null)
			{
				inputField.onEndEdit.AddListener(OnEndEdit);
			}

			base.OnEnable ();
		}
		
		protected override void OnDisable ()
		{
			if (inputField != null)
			{
				inputField.onEndEdit.RemoveListener(OnEndEdit);
			}
			
			base.OnDisable ();
		}

		protected override void OnDestroy()
		{
			var container = Container;

			if (container != null)
			{
				container.HandleItemDelete(this);
			}

			base.OnDestroy();
		}
		
		#endregion
		
		#region InputFieldCallbacks
		
		private void OnEndEdit(string newName)
		{
			var container = Container;
			
			// A missing container or a refused name both revert the text.
			if (container != null && container.HandleEndEdit(this, newName))
			{
				AcceptRename();
				return;
			}

			AbortRename();
		}
		
		#endregion
	}
}
