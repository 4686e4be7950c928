/*
 * Deactivates its object in Awake unless the play type is Assemble or Dissasemble, so its children
 * show only in those modes.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Talrevan.StateSystem;

namespace Talrevan.UI
{
    public class StepBackButtonHider : MonoBehaviourInject
    {
        [Inject]
        readonly GameSettings settings;

        protected override void Awake()
        {
            base.Awake();
            if (settings.gamePlayType != GamePlayType.Dissasemble && settings.gamePlayType != GamePlayType.Assemble)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
