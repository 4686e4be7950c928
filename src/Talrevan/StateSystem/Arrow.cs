using UnityEngine;

namespace Talrevan.StateSystem
{
    /// <summary>
    /// An arrow lit on the current step: tapping it is tapping the step's part.
    /// </summary>
    public class Arrow : RayCastable
    {
        public override void ClickAction()
        {
            if (ActionStarter.Instance != null && ActionStarter.Instance.CurrentAction != null)
            {
                ActionStarter.Instance.CurrentAction.ClickAction();
            }
        }
    }
}
