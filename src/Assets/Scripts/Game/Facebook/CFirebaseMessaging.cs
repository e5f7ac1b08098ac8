/*
 * Subscribes to Firebase Messaging's token and message events and only writes them to the debug
 * log.
 */
using Firebase.Messaging;
using UnityEngine;

namespace ZombieKiller
{
    public class CFirebaseMessaging : MonoBehaviour
    {
        private bool initialized;

        public void InitializeFirebaseMessaging()
        {
            // Without this flag, a repeat call would add the handlers again and log every event
            // twice.
            if (initialized)
                return;
            initialized = true;
            FirebaseMessaging.TokenReceived += (sender, e) => Debug.Log("Firebase token: " + e.Token);
            FirebaseMessaging.MessageReceived += (sender, e) => Debug.Log("Firebase message from: " + e.Message.From);
        }
    }
}
