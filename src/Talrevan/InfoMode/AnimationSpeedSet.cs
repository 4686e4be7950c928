/*
 * Button handler that cycles the info-mode animation speed through SpeedValues. Each click applies
 * the speed to the state machine, shows it as text and sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Talrevan.InfoMode
{
    public class AnimationSpeedSet : MonoBehaviour
    {
        public float[] SpeedValues;
        private int currentValueId;

        private InfoModeStateMachine machine;

        public Text text;

        void Start()
        {
            machine = InfoModeStateMachine.Instance;
        }

        public void OnClick()
        {
            SetNextValue();
        }

        /// <summary>
        /// The index starts at 0 and is incremented first, so the first click applies
        /// SpeedValues[1]. After the last entry it wraps to 0.
        /// </summary>
        void SetNextValue()
        {
            currentValueId++;
            if (currentValueId == SpeedValues.Length)
            {
                currentValueId = 0;
            }

            machine.SetSpeed(SpeedValues[currentValueId]);
            SetGui(SpeedValues[currentValueId]);
        }

        void SetGui(float value)
        {
            // Values below 1 are shown as a fraction, so 0.25 shows "1/4" and 0.5 shows "1/2".
            if (value < 1)
            {
                var divider = (1 / value).ToString();
                text.text = "1/" + divider;
            }
            else
            {
                text.text = value.ToString();
            }

            // The analytics payload maps the current weapon id to the displayed text.
            UASendEvent.SendEvent("WeaponTimeScaleEvent", new Dictionary<string, object> { { UAWeaponID.Instance.id, text.text } });
        }
    }
}
