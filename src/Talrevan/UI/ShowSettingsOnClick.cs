/*
 * On click, runs the base click behaviour and then toggles the settings screen through the handler
 * singleton, or only logs a warning when no handler exists.
 */
using UnityEngine;

namespace Talrevan.UI
{
    public class ShowSettingsOnClick : Clickable
    {
        public override void OnClick()
        {
            base.OnClick();

            LoadMenu();
        }

        private void LoadMenu()
        {
            if(SettingsHandler.Instance == null)
            {
                Debug.LogWarning("No settings handler present! Please, add one to scene");
                return;
            }

            SettingsHandler.Instance.SwitchSettings();
        }
    }
}
