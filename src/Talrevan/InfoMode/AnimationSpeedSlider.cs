/*
 * Turns the slider position into an animation speed on the info-mode state machine. It reports
 * each change as an analytics event, formatted as in AnimationSpeedSet.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Talrevan.InfoMode
{
    public class AnimationSpeedSlider : MonoBehaviour
    {
        public Slider SpeedSlider;

        private InfoModeStateMachine machine;

        void Start()
        {
            machine = InfoModeStateMachine.Instance;
        }

        public void OnValueChanged()
        {
            ChangeSpeed();
        }

        void ChangeSpeed()
        {
            // The slider value is read as a percentage, so 50 becomes 0.5 and 200 becomes 2.
            var value = SpeedSlider.value * 0.01f;
            machine.SetSpeed(value);

            SendAnalytics(value);
        }

        private void SendAnalytics(float value)
        {
            string valueText = string.Empty;
            // Speeds below 1 are reported as a fraction, e.g. 0.25 as "1/4".
            if (value < 1)
            {
                var divider = (1 / value).ToString();
                valueText = "1/" + divider;
            }
            else
            {
                valueText = value.ToString();
            }

            UASendEvent.SendEvent("WeaponTimeScaleEvent", new Dictionary<string, object> { { UAWeaponID.Instance.id, valueText } });
        }
    }
}
