// Stand-in for BestHTTP (not available here): writes the log to Unity's console.
using System;

namespace BestHTTP.Logger
{
	public class DefaultLogger : ILogger
	{
		public void Exception(string division, string msg, Exception ex)
		{
			UnityEngine.Debug.LogError(string.Format("[{0}] {1}: {2}", division, msg, ex));
		}
	}
}
