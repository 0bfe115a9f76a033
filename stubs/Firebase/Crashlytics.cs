// Stand-in for Firebase Crashlytics (Firebase SDK): what would be reported is logged to the console.
using System;
using UnityEngine;

namespace Firebase.Crashlytics
{
	public static class Crashlytics
	{
		public static void LogException(Exception exception)
		{
			Debug.Log("Crashlytics exception: " + exception);
		}

		public static void SetCustomKey(string key, string value)
		{
			Debug.Log("Crashlytics key: " + key + "=" + value);
		}
	}
}
