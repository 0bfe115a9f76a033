// Stand-in for BestHTTP (not available here): a subscriber of the HeartbeatManager.
using System;

namespace BestHTTP.Extensions
{
	public interface IHeartbeat
	{
		void OnHeartbeatUpdate(TimeSpan dif);
	}
}
