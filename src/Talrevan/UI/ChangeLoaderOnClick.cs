/*
 * On click, stores the current scene as the weapon menu scene, points the progress-bar loader at
 * NewSceneName, activates it so its Start begins the load, then sends WeaponMenuEvent with
 * UAWeaponID.Instance.id under apply.
 */
using UnityEngine;
using Talrevan.StateSystem;
using Daltalia.DependencyInjection;
using Talrevan.Loading;
using Daltalia.UI;

namespace Talrevan.UI
{
    public class ChangeLoaderOnClick : ClickableInject
    {
        [Inject]
        private readonly GameSettings settings;

        public AsyncLoaderWithProgressBar Loader;
        public string NewSceneName;

        public override void OnClick()
        {
            base.OnClick();
            Change();
        }

        void Change()
        {
            settings.WeaponMenuSceneName = Application.loadedLevelName;
            Loader.NextSceneName = NewSceneName;
            // Start runs only on the first activation, so the loader must not have started before.
            Loader.gameObject.SetActive(true);
            
            UASendEvent.SendEvent("WeaponMenuEvent", new System.Collections.Generic.Dictionary<string, object> {
              { "apply", UAWeaponID.Instance.id }
            });
        }
    }
}
