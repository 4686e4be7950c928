/*
 * Defines the shared UI lock flag and its registration, and a button that steps the game back one
 * action. The lock is a singleton, so every injected consumer sees the same flag. The button hides
 * itself in demo, game and show play types and, on an unlocked click, asks the action starter to
 * step back and reports an analytics event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Daltalia.DependencyInjection;
using Talrevan.StateSystem;

namespace Talrevan.UI
{
    public interface UISettings 
    {
        bool UiLocked { get; set; }
    }

    public class GameSettingsModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            // LifetimeSingleton gives every injection the same instance, which lets the settings
            // screen's lock block this button.
            container.RegisterType<UISettings, UISettingsmpletementation>(new LifetimeSingleton());
        }
    }

    public class UISettingsmpletementation : UISettings
    {
        public bool UiLocked {get;set;}
    }

    public class StepBack : ClickableInject
    {
        [Inject]
        readonly UISettings uiSettings;
        [Inject]
        readonly GameSettings settings;

        protected override void Awake()
        {
            base.Awake();
            // Hiding happens once in Awake, so changing the play type later does not bring the
            // button back.
            if (settings.gamePlayType == GamePlayType.DemoAssemble
                || settings.gamePlayType == GamePlayType.DemoDissasemble
                || settings.gamePlayType == GamePlayType.GameAssemble
                || settings.gamePlayType == GamePlayType.GameDissasemble
                || settings.gamePlayType == GamePlayType.Show)
            {
                gameObject.SetActive(false);
            }
        }

        public override void OnClick()
        {
            // While locked, the click is ignored entirely, including the base click behaviour.
            if (uiSettings.UiLocked)
            {
                return;
            }

            base.OnClick();
            Handle();
        }

        private void Handle()
        {
            if (ActionStarter.Instance != null)
            {
                ActionStarter.Instance.StepBack();

                // Throws if no UAWeaponID instance has awakened, because its id is read here.
                UASendEvent.SendEvent("WeaponEventCommon", new Dictionary<string, object>
                {
                    { "back",UAWeaponID.Instance.id}
                });
                
            }
        }
    }
}
