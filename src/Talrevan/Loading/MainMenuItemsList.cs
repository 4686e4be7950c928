/*
 * Builds the main menu at Awake. Every MainMenuElementBase below this object, including inactive
 * ones, gets a clone of its template, which is placed under panel and filled through OnApply.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.Loading
{
	public class MainMenuItemsList : MonoBehaviour
	{
		public GameObject panel;
		public GameObject defaultTemplate;

		void Awake()
		{
			AssignItems();
		}

		void AssignItems()
		{
			var items = GetComponentsInChildren<MainMenuElementBase>(true);
			foreach (var weaponItem in items)
			{
				// Elements without their own template use defaultTemplate.
				var template = (weaponItem.Template == null) ? defaultTemplate : weaponItem.Template as GameObject;
				GameObject i = Instantiate(template);
				i.transform.SetParent(panel.transform);
				// The clone copies the template's world position, rotation and local scale.
				i.transform.position = template.transform.position;
				i.transform.rotation = template.transform.rotation;
				i.transform.localScale = template.transform.localScale;

				weaponItem.OnApply(i);

				// Activated only after OnApply has filled it.
				i.SetActive(true);
			}
		}
	}
}
