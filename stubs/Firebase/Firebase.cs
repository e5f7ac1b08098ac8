// Stand-in for the Firebase Unity SDK (Firebase app, Analytics, Messaging): calls are recorded in internal lists, nothing is sent or received.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableDisabled, UnavailableInvalid, UnavilableMissing, UnavailablePermission, UnavailableUpdating, UnavailableUpdaterequired, UnavailableOther }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name; internal readonly object value;
        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { name = parameterName; value = parameterValue; }
    }

    public static class FirebaseAnalytics
    {
        // Every call as "event:<name>[ <param>=<value>...]", "user:<id>" or "property:<name>=<value>".
        internal static readonly List<string> calls = new List<string>();

        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void SetUserId(string userId) => calls.Add("user:" + userId);
        public static void SetUserProperty(string name, string property) => calls.Add("property:" + name + "=" + property);
        public static void LogEvent(string name) => calls.Add("event:" + name);
        public static void LogEvent(string name, string parameterName, string parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, long parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, double parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            var s = "event:" + name;
            foreach (var p in parameters) s += " " + p.name + "=" + p.value;
            calls.Add(s);
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public string From { get; internal set; }
        public IDictionary<string, string> Data { get; internal set; } = new Dictionary<string, string>();
    }
    public class TokenReceivedEventArgs : EventArgs { public string Token { get; internal set; } }
    public class MessageReceivedEventArgs : EventArgs { public FirebaseMessage Message { get; internal set; } }

    public static class FirebaseMessaging
    {
        internal static readonly List<string> topics = new List<string>();
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public static Task SubscribeAsync(string topic) { topics.Add(topic); return Task.CompletedTask; }
        internal static void RaiseTokenReceived(string token) => TokenReceived?.Invoke(null, new TokenReceivedEventArgs { Token = token });
        internal static void RaiseMessageReceived(FirebaseMessage message) => MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = message });
    }
}
