/*
 * Wraps the Android notification plugin in a singleton that has the same class name. The static
 * methods pass scheduling and cancel-all calls straight through to the plugin.
 */
using System;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class NotificationManager : Singleton<NotificationManager>
{
	public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, Assets.SimpleAndroidNotifications.Enums.NotificationIcon smallIcon = Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Bell, bool silent = false)
	{
		// The full namespace is required here: an unqualified name would resolve to this class and
		// call itself.
		Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(delay, title, message, smallIconColor, smallIcon, silent);
	}
	/// <summary>
	/// Protected, so outside code cannot create instances with new.
	/// </summary>
	protected NotificationManager() { }
	public static void CancelAll()
	{
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
	}
}
