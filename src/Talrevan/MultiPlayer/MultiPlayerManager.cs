/*
 * Google Play Games real-time multiplayer listener that starts a quick match against one opponent
 * and relays room callbacks to public delegate fields. Each callback invokes its delegate only
 * when one is assigned, and incoming messages are only logged. The first setup-progress callback
 * opens the platform's waiting-room UI, and OnRoomConnected clears the flag that suppresses
 * repeats.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Talrevan.MultiPlayer
{
    public class MultiPlayerManager : RealTimeMultiplayerListener
    {
        /// <summary>
        /// Equal min and max of 1 request exactly one opponent.
        /// </summary>
        private const int MinOpponents = 1;
        private const int MaxOpponents = 1;

        public delegate void userLeftRoomDelegate();
        public delegate void roomConnectedDelegate(bool isSuccess);
        public delegate void participantLeftDelegate(Participant participant);
        public delegate void participantsDelegate(string[] participants);

        private bool showingWaitingRoom;

        /// <summary>
        /// These are delegate fields, not events: += adds a handler while = replaces all existing
        /// ones, and any holder can invoke them.
        /// </summary>
        public userLeftRoomDelegate UserLeftRoom;
        public roomConnectedDelegate RoomConnected;
        public participantLeftDelegate ParticipantLeft;
        public participantsDelegate ParticipantsJoined;
        public participantsDelegate ParticipantsDisconnected;
       
        public void StartQuickGame()
        {
            // The 0 is the game variant.
            PlayGamesPlatform.Instance.RealTime.CreateQuickGame(MinOpponents, MaxOpponents, 0, this);
        }

        public void OnLeftRoom()
        {
            if (UserLeftRoom != null)
            {
                UserLeftRoom();
            }
        }

        public void OnParticipantLeft(Participant participant)
        {
            if (ParticipantLeft != null)
            {
                ParticipantLeft(participant);
            }
        }

        public void OnPeersConnected(string[] participantIds)
        {
            if (ParticipantsJoined != null)
            {
                ParticipantsJoined(participantIds);
            }
        }

        public void OnPeersDisconnected(string[] participantIds)
        {
            if (ParticipantsDisconnected != null)
            {
                ParticipantsDisconnected(participantIds);
            }
        }

        public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
        {
            Debug.Log("message received");
        }

        public void OnRoomConnected(bool success)
        {
            showingWaitingRoom = false;

            if (RoomConnected != null)
            {
                RoomConnected(success);
            }
        }

        public void OnRoomSetupProgress(float percent)
        {
            // Setup progress arrives repeatedly, so the flag keeps the waiting room from being
            // shown more than once per room.
            if (!showingWaitingRoom)
            {
                showingWaitingRoom = true;
                PlayGamesPlatform.Instance.RealTime.ShowWaitingRoomUI();
            }
        }
    }
}
