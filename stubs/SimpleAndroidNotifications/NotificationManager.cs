// Stand-in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications). There are no Android
// notifications here: what is scheduled is recorded and logged.
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications.Enums;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public static class NotificationManager
	{
		// The notifications scheduled and not cancelled: title and message, by id.
		internal static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();

		private static int lastId;

		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon, bool silent)
		{
			lock (Scheduled)
			{
				int id = ++lastId;
				Scheduled.Add(id, title + ": " + message);
				Debug.Log("Notification " + id + " scheduled in " + delay + ": " + title + ": " + message);
				return id;
			}
		}

		public static void CancelAll()
		{
			lock (Scheduled)
			{
				Scheduled.Clear();
			}
			Debug.Log("Notifications cancelled");
		}
	}
}

namespace Assets.SimpleAndroidNotifications.Enums
{
	public enum NotificationIcon
	{
		Bell
	}
}
