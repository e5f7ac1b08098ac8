// Stand-in for the Firebase Unity SDK (Analytics, Messaging): calls are recorded in an internal list, nothing is sent or received.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        // Every call as "collection:<enabled>" or "user:<id>".
        internal static readonly List<string> calls = new List<string>();

        public static void SetAnalyticsCollectionEnabled(bool enabled) => calls.Add("collection:" + enabled);
        public static void SetUserId(string userId) => calls.Add("user:" + userId);
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessage { public string From { get; internal set; } }
    public class TokenReceivedEventArgs : EventArgs { public string Token { get; internal set; } }
    public class MessageReceivedEventArgs : EventArgs { public FirebaseMessage Message { get; internal set; } }

    // No token or message ever arrives unless a test raises one.
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
        internal static void RaiseTokenReceived(string token) => TokenReceived?.Invoke(null, new TokenReceivedEventArgs { Token = token });
        internal static void RaiseMessageReceived(string from) => MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = new FirebaseMessage { From = from } });
    }
}
