/*
 * An animated step built on BasicAction. Both DoAction and AltAction wait for the clip length that
 * ActionStarter reports for the current step. They then call DestroyDetail or AddDetails depending
 * on the mode, and raise OnActionEnd one frame later so ActionStarter can advance. The class also
 * recolours its own renderer and its SubActions objects through ShaderChange, restoring the
 * materials cached at Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Talrevan.StateSystem
{
    public class AnimAction : BasicAction
    {
        public List<GameObject> SubActions;

        /// <summary>
        /// Clickers added at Start to SubActions objects that have no BasicAction of their own.
        /// Every material call is forwarded to them so the group changes look together.
        /// </summary>
        private List<SubAnimClicker> subClickers;
        
        Renderer rend;

        int MaterialsCount;

        /// <summary>
        /// Renderer materials saved at Start; every material swap is built from them, and
        /// SetOldMaterial puts them back.
        /// </summary>
        Material[] oldMaterial;
        
        private float animTime = 1.05f;

        /// <summary>
        /// Must run before any material call, since rend, oldMaterial and subClickers are created
        /// here.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            rend = GetComponent<Renderer>();
            MaterialsCount = rend.materials.Length;
            oldMaterial = rend.materials;

            InitSubActions();
        }

        private void InitSubActions()
        {
            subClickers = new List<SubAnimClicker>();
            foreach (GameObject obj in SubActions)
            {
                // Objects that are already actions keep their own behaviour and are not wrapped.
                if (obj.GetComponent<BasicAction>() == null)
                {
                    SubAnimClicker sub = obj.AddComponent<SubAnimClicker>();
                    subClickers.Add(sub);
                    
                    sub.Init(this);
                }
            }
        }

        public override void DoAction()
        {
            base.DoAction();
            StartCoroutine(WaitAndComplete());
        }

        void DetailsHandle()
        {
            if (ActionStarter.Instance.CurrentGame == GamePlayType.Assemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.DemoAssemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.GameAssemble)
            {
                DestroyDetail();
            }
            if (ActionStarter.Instance.CurrentGame == GamePlayType.Dissasemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.DemoDissasemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.GameDissasemble)
            {
                AddDetails();
            }
        }


        /// <summary>
        /// Waits the clip length read when the coroutine starts. It then calls DestroyDetail in
        /// assembly modes or AddDetails in disassembly modes, and ends the action.
        /// </summary>
        IEnumerator WaitAndComplete()
        {
            yield return new WaitForSeconds(ActionStarter.Instance.GetCurrentAnimTime());
            if (ActionStarter.Instance.CurrentGame == GamePlayType.Assemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.DemoAssemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.GameAssemble)
            {
                DestroyDetail();
            }
            if (ActionStarter.Instance.CurrentGame == GamePlayType.Dissasemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.DemoDissasemble ||
                ActionStarter.Instance.CurrentGame == GamePlayType.GameDissasemble)
            {
                AddDetails();
            }
            AltAnimationEnd();
        }

        #region Methods

        public override void SetMotionMaterial()
        {
            rend.materials = ShaderChange.Instance.GetMotionMaterial(oldMaterial);
            foreach (SubAnimClicker obj in subClickers)
            {
                obj.SetMotionMaterial();
            }
        }

        public override void SetOldMaterial()
        {
            rend.materials = oldMaterial;
            foreach (SubAnimClicker obj in subClickers)
            {
                obj.SetOldMaterial();
            }
        }

        public override void SetClickableMaterial()
        {
            rend.materials = ShaderChange.Instance.GetChangeMaterial(oldMaterial);
            foreach (SubAnimClicker obj in subClickers)
            {
                obj.SetClickableMaterial();
            }
        }

        public override void SetBadMaterial()
        {
            rend.materials = ShaderChange.Instance.GetBadMaterial(oldMaterial);
            foreach (SubAnimClicker obj in subClickers)
            {
                obj.SetBadMaterial();
            }
        }

        public override void AltAction()
        {
            base.AltAction();
            StartCoroutine(WaitAndComplete());
        }

        protected virtual void AltAnimationEnd()
        {
            StartCoroutine(WaitAndFinish());
        }

        /// <summary>
        /// Raises OnActionEnd, if anything is attached, one frame after the details change.
        /// </summary>
        protected IEnumerator WaitAndFinish()
        {
            yield return null;
            if (OnActionEnd != null)
            {
                OnActionEnd();
            }
        }

        /// <summary>
        /// Raises OnActionEnd at once, without the frame wait or the detail update.
        /// </summary>
        void OnAnimationEnd()
        {
            if (OnActionEnd != null)
            {
                OnActionEnd();
            }
        }
        #endregion

    }
}
