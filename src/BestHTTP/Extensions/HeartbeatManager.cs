using System;
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    /// <summary>
    /// Provides a lightweight class, for a single point of every Update() subscribers.
    /// </summary>
    public sealed class HeartbeatManager
    {
        /// <summary>
        /// Helper array to avoid allocation on every heartbeat call
        /// </summary>
        IHeartbeat[] Heartbeats;
        List<IHeartbeat> Subscribers = new List<IHeartbeat>();

        private System.DateTime lastUpdated = System.DateTime.MinValue;

        ///// <summary>
        ///// Function to call from an Update function to update all subscribers
        ///// </summary>
        public void Update()
        {
			if (lastUpdated == System.DateTime.MinValue)
			    lastUpdated = System.DateTime.UtcNow;
			else
			{
				TimeSpan dif = System.DateTime.UtcNow - lastUpdated;
				lastUpdated = System.DateTime.UtcNow;

			    int count = 0;
			    lock (Subscribers)
			    {
			        if (Heartbeats == null || Heartbeats.Length < Subscribers.Count)
			            Array.Resize<IHeartbeat>(ref Heartbeats, Subscribers.Count);

			        Subscribers.CopyTo(0, Heartbeats, 0, Subscribers.Count);
			        count = Subscribers.Count;
			    }

			    // !NO-LINQ! Directly enumerating on Subscribers List will cause an allocation!
			    for (int i = 0; i < count; ++i)
			        try { Heartbeats[i].OnHeartbeatUpdate(dif); } catch { }
			}
        }

        ///// <summary>
        ///// Function to call from a Subscriber to recieve Update() calls.
        ///// </summary>
        public void Subscribe(IHeartbeat heartbeat)
        {
            lock (Subscribers)
            {
                if (!Subscribers.Contains(heartbeat))
                    Subscribers.Add(heartbeat);
            }
        }

        ///// <summary>
        ///// Function to call from a Subscriber to stop receiving Update() calls.
        ///// </summary>
        public void Unsubscribe(IHeartbeat heartbeat)
        {
            lock (Subscribers)
                Subscribers.Remove(heartbeat);
        }
    }
}
