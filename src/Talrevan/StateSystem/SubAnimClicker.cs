using UnityEngine;

namespace Talrevan.StateSystem
{
    /// <summary>
    /// A part that moves with an AnimAction's step: tapping it is tapping the action, and it takes
    /// the action's materials.
    /// </summary>
    public class SubAnimClicker : RayCastable
    {
        AnimAction action;
        Renderer rend;
        Material[] oldMaterial;

        public void Init(AnimAction action)
        {
            this.action = action;
            rend = GetComponent<Renderer>();
            oldMaterial = rend.materials;
        }

        public override void ClickAction()
        {
            action.ClickAction();
        }

        public void SetMotionMaterial()
        {
            rend.materials = ShaderChange.Instance.GetMotionMaterial(oldMaterial);
        }

        public void SetOldMaterial()
        {
            rend.materials = oldMaterial;
        }

        public void SetClickableMaterial()
        {
            rend.materials = ShaderChange.Instance.GetChangeMaterial(oldMaterial);
        }

        public void SetBadMaterial()
        {
            rend.materials = ShaderChange.Instance.GetBadMaterial(oldMaterial);
        }
    }
}
