// Stand-in for the Firebase Unity SDK (Analytics, Messaging): calls are recorded in an internal list, nothing is sent or received.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        // Every call as "collection:<enabled>" or "user:<id>".
        internal static readonly List<string> calls = new List<string>();

        /// <summary>
        /// Only records the call. The real SDK applies the setting to analytics.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled) => calls.Add("collection:" + enabled);
        public static void SetUserId(string userId) => calls.Add("user:" + userId);
    }
}

namespace Firebase.Messaging
{
    /// <summary>
    /// These getters have no setter here and are always null. The real SDK fills them.
    /// </summary>
    public class FirebaseMessage { public string From { get; } }
    public class TokenReceivedEventArgs : EventArgs { public string Token { get; } }
    public class MessageReceivedEventArgs : EventArgs { public FirebaseMessage Message { get; } }

    // No token or message ever arrives.
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
