/*
 * Counts elapsed play time in assemble and disassemble game and demo modes, shows it as minutes
 * and seconds, and adds fixed penalties. The time lives in a static property so other code can
 * read it or format it with floatToNiceTimer; Start resets it to zero, Update advances it while
 * ticking, and StopTimer freezes it. In other modes the object deactivates itself in Start.
 */
using Daltalia.DependencyInjection;
using Talrevan.StateSystem;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.Localization;
using uScript.Attributes;
using Talrevan.InfoMode;

namespace Talrevan
{
    public class GameTimer : MonoBehaviourInject
    {

        [Inject]
        private readonly GameSettings settings;   
		

        
        public static GameTimer Instance;
        public Text TimerText;
        public TimerManager timerManager;
        
        private const float penaltyValue = 30f;

        private bool isTimerTicking;

        /// <summary>
        /// Static, so it is shared by all instances and keeps its value across scenes until the
        /// next Start resets it.
        /// </summary>
        public static float timer { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
            isTimerTicking = true;
        }

        bool isCorrectGameMode
        {
            get
            {
                return (settings.gamePlayType == GamePlayType.GameAssemble ||
                        settings.gamePlayType == GamePlayType.GameDissasemble ||
                        settings.gamePlayType == GamePlayType.DemoAssemble ||
                        settings.gamePlayType == GamePlayType.DemoDissasemble);
            }
        }
        
        private void Start()
        {
            timer = 0f;

            if(isCorrectGameMode)
            {
                
            }
            else
            {
                // Deactivating stops Update, so the timer does not advance in the other modes.
                gameObject.SetActive(false);
            }
            
        }
        
        private void Update() 
        {
            if(isCorrectGameMode)
            {
                if(isTimerTicking)
                {
                    // Real time is added only while timeScale is above 0, and the rate ignores any
                    // other timeScale value.
                    if(Time.timeScale > 0)
                    {
                        timer += Time.unscaledDeltaTime;

                        ChangeGUI();
                    }

                    
                }
            }
        }
        
        public void AddPenalty()
        {
            // Each penalty adds 30 seconds, even after StopTimer; the display shows it on the next
            // Update that ticks.
            timer += penaltyValue;
        }
        
        private void ChangeGUI ()
        {
            if(TimerText != null)
            {
                TimerText.text = floatToNiceTimer();
            }

            if(timerManager != null)
            {
                timerManager.SetTime(timer);
            }

        }
        
        public static string floatToNiceTimer ()
        {
            // Formats as minutes:seconds, e.g. 125.7 s gives Floor(2.095) = 2 and Floor(5.7) = 5,
            // shown as "02:05".
            string MSeconds = Mathf.Floor(timer/60).ToString("00");
            string Seconds = Mathf.Floor(timer%60).ToString("00");

            string niceTimer = MSeconds + ":" + Seconds;
            return niceTimer;
        }

        public void StopTimer ()
        {
            isTimerTicking = false;
        }

        
    }
}
