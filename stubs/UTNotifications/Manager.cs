// Stand-in for UTNotifications (Universal Tools notifications): Manager keeps scheduled notifications in a list, shows nothing.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
    internal class ScheduledNotification
    {
        public int id;
        public string title, text;
        public DateTime triggerDateTime;
        public IDictionary<string, string> userData;
    }

    public class Manager
    {
        public static Manager Instance { get; } = new Manager();
        internal readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        /// <summary>
        /// Always true, ignoring the argument and setting nothing up; the real Initialize prepares
        /// the platform's notification service.
        /// </summary>
        public bool Initialize(bool willHandleReceivedNotifications) => true;

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData = null)
        {
            scheduled.RemoveAll(n => n.id == id);
            scheduled.Add(new ScheduledNotification { id = id, title = title, text = text, triggerDateTime = DateTime.Now.AddSeconds(triggerInSeconds), userData = userData });
        }

        internal readonly List<ScheduledNotification> cancelled = new List<ScheduledNotification>(); // what cancels removed
        public void CancelNotification(int id) { cancelled.AddRange(scheduled.FindAll(n => n.id == id)); scheduled.RemoveAll(n => n.id == id); }
        public void CancelAllNotifications() => scheduled.Clear();
    }
}
