using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the difference between the server clock and the device clock in PlayerPrefs, so that it can be used when the server cannot be reached.
/// </summary>
public static class InternetTimeSaver
{
	private const string SERVER_TIME_OFFSET_KEY = "serverTimeOffsetInSeconds";

	public static void SaveServerTime(DateTime serverTime)
	{
		Player.serverTimeOffsetInSeconds = (serverTime - DateTime.UtcNow).TotalSeconds;
		PlayerPrefs.SetString(SERVER_TIME_OFFSET_KEY, Player.serverTimeOffsetInSeconds.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	public static void SaveServerTimeFromFile()
	{
		if (PlayerPrefs.HasKey(SERVER_TIME_OFFSET_KEY))
			Player.serverTimeOffsetInSeconds = double.Parse(PlayerPrefs.GetString(SERVER_TIME_OFFSET_KEY), CultureInfo.InvariantCulture);
	}
}
