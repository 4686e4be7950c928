/*
 * Runs dependency injection on a UI behaviour during Awake through InjectHelper, passing the
 * helper field by ref; Inject is public and can also be called directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
    /// <summary>
    /// Эта штука включает поддержку инъекции в рантайме.
    /// </summary>
    public class UIBehaviourInject : UIBehaviour
    {
        private InjectHelper injectHelper;

        public void Inject()
        {
            InjectHelper.InjectMonoBehaviour(this, ref injectHelper);
        }

        protected override void Awake()
        {
            base.Awake();
            Inject();
        }
    }
}
