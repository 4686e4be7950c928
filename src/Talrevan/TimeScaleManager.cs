/*
 * Keeps a remembered time scale separate from pausing. SetTimeScale updates both the stored value
 * and Time.timeScale, Pause zeroes only Time.timeScale, and ReturnOldTimeScale reapplies the
 * stored value.
 */
using UnityEngine;

namespace Talrevan
{
    public static class TimeScaleManager
    {
        /// <summary>
        /// Starts at 1, so restoring before any SetTimeScale call resumes normal speed.
        /// </summary>
        static float currentTimeScale = 1f;

        public static void SetTimeScale(float value)
        {
            currentTimeScale = value;
            Time.timeScale = value;
        }

        public static void ReturnOldTimeScale()
        {
            Time.timeScale = currentTimeScale;
        }

        public static void Pause()
        {
            Time.timeScale = 0f;
        }
    }
}
