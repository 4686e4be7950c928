/*
 * Shows the current detail counter and the current detail's name for assemble and disassemble
 * modes, and hides those panels in other modes. Other code reaches it through the static Instance,
 * set in Awake, to set the total and current count, set the name, and localize tokens with the
 * injected Localization. Counts are shown as "current / max".
 */
using Talrevan.StateSystem;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using Daltalia.Localization;

namespace Talrevan
{
    public class DetailsCounter : MonoBehaviourInject
    {
        
        /// <summary>
        /// Holds the most recently awakened DetailsCounter; a later instance overwrites it.
        /// </summary>
        public static DetailsCounter Instance;
        
        public GameObject DetailNamePanel;
        public GameObject DetailCountPanel;
        public Text DetailName;
        public Text DetailsText;

        [Inject]
        private readonly GameSettings settings;
        [Inject]
        private readonly Localization localization;
        
        private int maxDetails;
        private int CurrentDetails;

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
        }

        /// <summary>
        /// True in the six assemble and disassemble modes, demo and game variants included.
        /// </summary>
        bool isCorrectGameMode
        {
            get
            {
                return (settings.gamePlayType == GamePlayType.GameAssemble ||
                        settings.gamePlayType == GamePlayType.GameDissasemble ||
                        settings.gamePlayType == GamePlayType.DemoDissasemble ||
                        settings.gamePlayType == GamePlayType.DemoAssemble ||
                        settings.gamePlayType == GamePlayType.Assemble ||
                        settings.gamePlayType == GamePlayType.Dissasemble);
            }
        }
        
        bool isShowLower
        {
            get
            {
                return (settings.gamePlayType == GamePlayType.DemoDissasemble ||
                        settings.gamePlayType == GamePlayType.DemoAssemble ||
                        settings.gamePlayType == GamePlayType.Assemble ||
                        settings.gamePlayType == GamePlayType.Dissasemble ||
                        settings.gamePlayType == GamePlayType.GameAssemble ||
                        settings.gamePlayType == GamePlayType.GameDissasemble);
            }
        }
        

        private void Start () 
        {

            // isShowLower checks the same six modes, so in these modes the name panel stays
            // visible, and in every other mode both panels are hidden.
            if(isCorrectGameMode)
            {
                if(!isShowLower)
                {
                    DetailNamePanel.SetActive(false);
                }
            }
            else
            {

                if(!isShowLower)
                {
                    DetailNamePanel.SetActive(false);
                }

                DetailCountPanel.SetActive(false);
            }

            
        }
        
        private void UpdateGUI ()
        {
            // DetailsText may be left unassigned; then only the stored counts change.
            if(DetailsText != null)
            {
                DetailsText.text = CurrentDetails + " / " + maxDetails;
            }
            
        }

        public void SetMaxDetails (int value)
        {
            maxDetails = value;
            UpdateGUI();

        }
        
        /// <summary>
        /// Lets callers without injection use the injected Localization.
        /// </summary>
        public string Localize (string techToken)
        {
            return localization.Localize(techToken);
        }
        
        public void SetCurrentDetail (int value)
        {
            // Takes a zero-based index and shows it one-based: SetCurrentDetail(0) with a maximum
            // of 12 displays "1 / 12".
            CurrentDetails = value + 1;
            UpdateGUI ();
        }
        
        public void SetDetailName(string text)
        {
            if(DetailName != null)
            {
                DetailName.text = text;
            }
        }


    }
}
