/*
 * Shows a time as four separate digit displays, two for minutes and two for seconds, each
 * TimeEntity writing one character to its Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.InfoMode
{
    public class TimeEntity : MonoBehaviour
    {
        public Text TimeText;

        public void SetValue (string v)
        {
            TimeText.text = v;
        }
    }

    public class TimerManager : MonoBehaviour
    {

        public TimeEntity[] Digits;

        public void SetTime (float timer)
        {
            string MSeconds = Mathf.Floor(timer / 60).ToString("00");
            string Seconds = Mathf.Floor(timer % 60).ToString("00");

            // Uses the same minute and second split as GameTimer.floatToNiceTimer and expects at
            // least four Digits; 125.7 s sets them to 0, 2, 0, 5.
            Digits[0].SetValue(MSeconds [0].ToString());
            Digits[1].SetValue(MSeconds [1].ToString());

            Digits[2].SetValue(Seconds [0].ToString());
            Digits[3].SetValue(Seconds [1].ToString());
        }

    }
}
