/*
 * On click, runs the base click behaviour and then asks the settings handler singleton to unload
 * the settings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.UI
{
    public class HideSettingsOnClick : Clickable
    {
        public override void OnClick()
        {
            base.OnClick();

            HideSettings();
        }

        private void HideSettings()
        {
            SettingsHandler.Instance.UnLoadSettings ();
        }
    }
}
