using System.Collections.Generic;
using UnityEngine;

namespace Talrevan.StateSystem
{
    /// <summary>
    /// One step of the assembly or disassembly: the part to tap, where the camera looks at it from,
    /// its arrows and its name. The step itself is the starter's numbered clip.
    /// </summary>
    public class BasicAction : RayCastable
    {
        public delegate void ActionDelegate();

        public ActionDelegate OnClick;
        public ActionDelegate OnActionEnd;

        public GameObject TargetPosition;
        public GameObject TargetRotation;

        public List<Arrow> ForwardArrow = new List<Arrow>();
        public List<Arrow> BackwardArrow = new List<Arrow>();

        public string DetailName;

        protected IActionStarter starter;
        protected Transform modelOverlay;
        protected int number;

        /// <summary>
        /// Number is the step's place in the starter's list, from 1, as its clip is named.
        /// </summary>
        public void Init(IActionStarter starter, Transform modelOverlay, int number)
        {
            this.starter = starter;
            this.modelOverlay = modelOverlay;
            this.number = number;
        }

        protected virtual void Start()
        {
        }

        public override void ClickAction()
        {
            if (OnClick != null)
            {
                OnClick();
            }
            starter.OnTap(this);
        }

        /// <summary>
        /// Takes the part off: the step's clip plays forward.
        /// </summary>
        public virtual void DoAction()
        {
            starter.PlayForwardAnimation();
        }

        /// <summary>
        /// Puts the part back: the step's clip plays backward.
        /// </summary>
        public virtual void AltAction()
        {
            starter.PlayBackwardAnimation();
        }

        public virtual void SetMotionMaterial()
        {
        }

        public virtual void SetOldMaterial()
        {
        }

        public virtual void SetClickableMaterial()
        {
        }

        public virtual void SetBadMaterial()
        {
        }

        /// <summary>
        /// The part is off the weapon: the overlay shows it (its child named by the step number).
        /// </summary>
        public void AddDetails()
        {
            SetOverlayDetail(true);
        }

        /// <summary>
        /// The part is back on the weapon: the overlay no longer shows it.
        /// </summary>
        public void DestroyDetail()
        {
            SetOverlayDetail(false);
        }

        void SetOverlayDetail(bool shown)
        {
            if (modelOverlay == null)
            {
                return;
            }
            Transform detail = modelOverlay.Find(number.ToString());
            if (detail != null)
            {
                detail.gameObject.SetActive(shown);
            }
        }
    }
}
