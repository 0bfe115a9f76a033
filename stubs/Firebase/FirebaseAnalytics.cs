// Stand-in for Firebase Analytics (Firebase SDK): each event is logged to the console.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	/// <summary>
	/// Firebase also accepts double values; this stub accepts only long and string.
	/// </summary>
	public class Parameter
	{
		private readonly string name;
		private readonly object value;

		public Parameter(string parameterName, long parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public Parameter(string parameterName, string parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public override string ToString()
		{
			return name + "=" + value;
		}
	}

	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name)
		{
			Debug.Log("Firebase Analytics event: " + name);
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			Debug.Log("Firebase Analytics event: " + name + " (" + string.Join(", ", parameters.Select(p => p.ToString())) + ")");
		}
	}
}
