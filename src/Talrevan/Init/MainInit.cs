/*
 * At startup caps the frame rate at 60 and initializes UTNotifications push notifications, logging
 * the registration id once it arrives.
 */
using UnityEngine;
using UTNotifications;

namespace Talrevan.Init
{
    public class MainInit : MonoBehaviour
    {
        private void Awake()
        {
            Application.targetFrameRate = 60;

            InitPush();
        }

        private void InitPush ()
        {
            // Subscribed before Initialize is called, so a registration id reported from then on
            // reaches the handler.
            Manager.Instance.OnSendRegistrationId += RegisterPushId;
            Manager.Instance.Initialize(false);
        }

        private void RegisterPushId (string providerName, string registrationId)
        {
            // Unsubscribes so only the first registration id is logged.
            UTNotifications.Manager.Instance.OnSendRegistrationId -= RegisterPushId;

            Debug.Log("registration Id is " + registrationId);
        }
    }
}
