/*
 * Turns on Firebase Analytics collection and tags later events with the given user id.
 */
using Firebase.Analytics;
using UnityEngine;

namespace ZombieKiller
{
    public class CFirebaseAnalytics : MonoBehaviour
    {
        public void Initialize(string pUserId)
        {
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            FirebaseAnalytics.SetUserId(pUserId);
        }
    }
}
