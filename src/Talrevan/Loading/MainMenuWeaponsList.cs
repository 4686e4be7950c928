/*
 * Builds the weapon list at Awake from the inspector array. Items are sorted by index, and each
 * one gets a clone of itemTemplate under panel whose InstallWithModernGUI receives the item's
 * preview, name and bundle id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Talrevan.Loading
{
	public class MainMenuWeaponsList : MonoBehaviour
	{
		/// <summary>
		/// Replaced at Awake by a copy sorted by index.
		/// </summary>
		public WeaponItem[] weaponItems;
		public GameObject itemTemplate;
		public GameObject panel;

		[System.Serializable]
		public class WeaponItem
		{
			/// <summary>
			/// Sort key; items with equal index keep their inspector order, since OrderBy is
			/// stable.
			/// </summary>
			public int index;
			public string bundleID;
			public Sprite image;
			public bool disable;
			public string name;
		}

		void Awake()
		{
			AssignWeaponItems();
		}

		void AssignWeaponItems()
		{
			weaponItems = weaponItems.OrderBy(item => item.index).ToArray();
			foreach (var weaponItem in weaponItems)
			{
				GameObject i = Instantiate(itemTemplate) as GameObject;
				i.transform.SetParent(panel.transform);
				i.transform.position = itemTemplate.transform.position;
				i.transform.rotation = itemTemplate.transform.rotation;
				i.transform.localScale = itemTemplate.transform.localScale;

				// The clone is named after its bundle id.
				i.name = weaponItem.bundleID;

				var component = i.GetComponentInChildren<InstallWithModernGUI>(true);
				component.weaponPreview.sprite = weaponItem.image;
				component.weaponNameText.text = weaponItem.name;
				// A disabled item still gets a clone, but its install component is switched off.
				component.enabled = !weaponItem.disable;
				component.BundleID = weaponItem.bundleID;

				// Activated only after its fields are set.
				i.SetActive(true);
			}
		}
	}
}
