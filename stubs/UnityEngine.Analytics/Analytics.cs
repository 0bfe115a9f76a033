// Stand-in for Unity Analytics (UnityEngine.Analytics): each custom event is logged to the console.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class Analytics
	{
		public static bool enabled { get; set; } = true;

		public static AnalyticsResult CustomEvent(string customEventName)
		{
			Debug.Log("Analytics event: " + customEventName);
			// Always Ok here, even with enabled false; Unity can answer AnalyticsDisabled.
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics event: " + customEventName + " (" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + ")");
			return AnalyticsResult.Ok;
		}
	}
}
