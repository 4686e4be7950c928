using UnityEngine;

namespace Talrevan.StateSystem.UI
{
    /// <summary>
    /// The game scene's panels that the action starter and the menus show: the step back button,
    /// the finished panels and the instructions.
    /// </summary>
    public class UIHelper : MonoBehaviour
    {
        public static UIHelper Instance;

        public GameObject BackButton;
        public GameObject AssembleObj;
        public GameObject DissasembleObj;
        public GameObject DemoAssembleObj;
        public GameObject GameEndObject;
        public GameObject Instructions;

        /// <summary>
        /// The camera that taps are cast from while it is on.
        /// </summary>
        public Camera MovementCamera;

        void Awake()
        {
            Instance = this;
        }

        public void ShowBackButton()
        {
            BackButton.SetActive(true);
        }

        public void HideBackButton()
        {
            BackButton.SetActive(false);
        }

        public void AssembleObjShow()
        {
            AssembleObj.SetActive(true);
        }

        public void DissasembleObjShow()
        {
            DissasembleObj.SetActive(true);
        }

        /// <summary>
        /// The end of either demo.
        /// </summary>
        public void DemoAssembleObjShow()
        {
            DemoAssembleObj.SetActive(true);
        }

        public void GameEndObjectShow()
        {
            GameEndObject.SetActive(true);
        }

        public void ShowInstructions()
        {
            Instructions.SetActive(true);
        }

        public void HideInstructions()
        {
            Instructions.SetActive(false);
        }
    }
}
