// A stand-in for the UTNotifications push plug-in: Initialize registers this device at once and hands a
// registration id to OnSendRegistrationId; nothing is sent anywhere.
using System;

namespace UTNotifications
{
    public class Manager
    {
        private static Manager instance;

        public static Manager Instance
        {
            get { return instance ?? (instance = new Manager()); }
        }

        public event Action<string, string> OnSendRegistrationId;

        public bool Initialized { get; private set; }

        public string RegistrationId { get; private set; }

        public void Initialize(bool handleNotifications)
        {
            Initialized = true;
            RegistrationId = RegistrationId ?? Guid.NewGuid().ToString("N");
            if (OnSendRegistrationId != null)
                OnSendRegistrationId("stand-in", RegistrationId);
        }
    }
}
