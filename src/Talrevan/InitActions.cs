/*
 * On Awake, sets the screen sleep timeout to never so the display does not dim or sleep while the
 * app runs.
 */
using Talrevan;
using Talrevan.StateSystem;
using UnityEngine;
using Daltalia.Localization;

namespace Talrevan
{
    public class InitActions : MonoBehaviour
    {


        // Use this for initialization
        void Awake()
        {
            Init();

        }

        void Init()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }
}
