/*
 * Activates ToActivate on click while the shared UI lock is off. It has no lock of its own, so
 * repeated clicks just activate it again.
 */
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Talrevan.UI
{
	public class StartWeaponLoading : MonoBehaviourInject
	{
        [Inject] private readonly UISettings settings;
        public GameObject ToActivate;

		public void OnClick ()
		{
			if (!settings.UiLocked)
			{
				Load();
			}
		}

		void Load()
		{
			ToActivate.SetActive(true);
		}
	}
}
