/*
 * Keeps a Toggle and a tree node's Expanded state in step both ways. Toggling sets Expanded, and
 * the node's OnExpandStateChanged sets the toggle. Listeners are added on enable and removed on
 * disable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Daltalia.UI
{
	[RequireComponent(typeof(Toggle))]
	public class TreeViewNodeExpandCollapceControl : MonoBehaviour
	{
		public TreeNodeImpl targetNode;

		private Toggle toggle;

		private void OnEnable()
		{
			toggle = GetComponent<Toggle>();

			// We regsiter to OnValueChanged
			toggle.onValueChanged.AddListener(OnToggleValueChanged);

			// Auto detect target node
			if (targetNode == null)
			{
				// Without an assigned target, the nearest TreeNodeImpl on this object or its
				// parents is used.
				targetNode = GetComponentInParent<TreeNodeImpl>();
			}

			if (targetNode != null)
			{
				// Initialize Toggle State
				toggle.isOn = targetNode.Expanded;

				// We regsiter
				targetNode.OnExpandStateChanged.AddListener(OnExpandStateChanged);
			}
		}

		private void OnDisable()
		{
			if (targetNode != null)
			{
				targetNode.OnExpandStateChanged.RemoveListener(OnExpandStateChanged);
			}

			toggle.onValueChanged.RemoveListener(OnToggleValueChanged);
		}

		// Event Handling
		private void OnExpandStateChanged(bool expanded)
		{
			toggle.isOn = expanded;
		}

		// Event Handling
		private void OnToggleValueChanged(bool newState)
		{
			// Setting isOn from OnExpandStateChanged fires this handler again, but the Expanded
			// setter returns early on an equal value, which ends the echo.
			if (targetNode != null)
			{
				// Refresh backed value from behind
				targetNode.Expanded = newState;
			}
		}
	}
}
