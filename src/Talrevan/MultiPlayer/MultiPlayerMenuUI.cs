/*
 * Menu panel for multiplayer: on start it signs in for achievements, subscribes to the injected
 * manager's room-connected and left-room notifications, and writes their status into a text field;
 * a button handler starts a quick game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using Talrevan.Achievements;

namespace Talrevan.MultiPlayer
{
    public class MultiPlayerMenuUI : MonoBehaviourInject
    {
        [Inject]
        private readonly MultiPlayerManager multiPlayerManager;

        public Text StatusText;

        protected override void Awake()
        {
            base.Awake();
        }

        void Start()
        {
            AchievementsManager.SignIn();

            multiPlayerManager.RoomConnected += RoomConnectedHandle;
            multiPlayerManager.UserLeftRoom += UserLeftRoomHandle;
        }

        private void OnDestroy()
        {
            // Detaches from the injected manager so later room callbacks don't reach this
            // destroyed component.
            multiPlayerManager.RoomConnected -= RoomConnectedHandle;
            multiPlayerManager.UserLeftRoom -= UserLeftRoomHandle;
        }

        private void UserLeftRoomHandle()
        {
            StatusText.text = "left room";
        }

        private void RoomConnectedHandle(bool isSuccess)
        {
            StatusText.text = "connected to room: " + isSuccess;
        }

        public void StartQuickGameClick()
        {
            multiPlayerManager.StartQuickGame();
        }
    }
}
