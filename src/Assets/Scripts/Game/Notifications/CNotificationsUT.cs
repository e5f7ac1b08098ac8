using System;
using System.Collections.Generic;
using UTNotifications;

/// <summary>
/// Static wrapper over UTNotifications.Manager for scheduling and cancelling local notifications.
/// </summary>
public class CNotificationsUT
{
	#region PUBLIC METHODS
	/// <summary>
	/// Inititializes the notifications
	/// </summary>
	public static void Inititialize()
	{
		// Normally Initialize it with false, otherwise it shows notification without click
		UTNotifications.Manager.Instance.Initialize(false);
	}

	/// <summary>
	/// Sets the notification.
	/// </summary>
	/// <param name="triggerInSeconds">Trigger in x seconds.</param>
	/// <param name="notificationId">Notification ID.</param>
	/// <param name="title">Title.</param>
	/// <param name="text">Text.</param>
	/// <param name="layoutName">Layout.</param>
	/// <param name="soundName">Sound.</param>
	public static void SetNotification(int triggerInSeconds, int notificationId, string title, string text, string layoutName, string soundName)
	{
		// Layout and sound are added only when non-empty, so empty values are left out rather than
		// sent as empty strings.
		Dictionary<string, string> customData = new Dictionary<string, string>();
		if (!String.IsNullOrEmpty(layoutName))
		{
			customData.Add("layout", layoutName);
		}

		if (!String.IsNullOrEmpty(soundName))
		{
			customData.Add("sound", soundName);
		}

		UTNotifications.Manager.Instance.ScheduleNotification(triggerInSeconds, title, text, notificationId, customData);
	}
	
	/// <summary>
	/// Sets the notification.
	/// </summary>
	/// <param name="triggerTime">Trigger time.</param>
	/// <param name="notificationId">Notification ID.</param>
	/// <param name="title">Title.</param>
	/// <param name="text">Text.</param>
	/// <param name="layout">Layout.</param>
	/// <param name="sound">Sound.</param>
	public static void SetNotification(DateTime triggerTime, int notificationId, string title, string text, string layout, string sound)
	{
		// Compared against local time, so triggerTime must be local. The fraction is truncated:
		// 90.7 s becomes 90. A past time gives zero or a negative delay.
		int when = (int)(triggerTime - DateTime.Now).TotalSeconds;
		SetNotification(when, notificationId, title, text, layout, sound);
	}
	
	/// <summary>
	/// Sets the notification.
	/// </summary>
	/// <param name="minutes">Minutes.</param>
	/// <param name="notificationId">Notification ID.</param>
	/// <param name="title">Title.</param>
	/// <param name="text">Text.</param>
	/// <param name="layout">Layout.</param>
	/// <param name="sound">Sound.</param>
	public static void SetNotificationInMinutes(int minutes, int notificationId, string title, string text, string layout, string sound = null)
	{
		// For example, 5 minutes becomes 300 seconds. Above 35,791,394 minutes the int product
		// overflows.
		SetNotification(minutes * 60, notificationId, title, text, layout, sound);
	}
	
	/// <summary>
	/// Cancels all push notifications.
	/// </summary>
	public static void CancelAllNotifications()
	{
		UTNotifications.Manager.Instance.CancelAllNotifications();
	}
	
	/// <summary>
	/// Cancels the notification with id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void CancelNotificationWithId(int id)
	{
		UTNotifications.Manager.Instance.CancelNotification(id);
	}
	#endregion
}
