/*
 * Turns a server message already parsed into dictionaries into a progress update for one hub
 * invocation, reading its id and progress value from the nested "P" dictionary.
 */
using System;
using System.Collections.Generic;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Messages
{
	public sealed class ProgressMessage : IServerMessage, IHubMessage
	{
		/// <summary>
		/// The Id of the message.
		/// </summary>
		public ulong InvocationId { get; private set; }

		void IServerMessage.Parse(object A) {
			IDictionary<string, object> data = A as IDictionary<string, object>;
			// The "I" and "D" values are read from this nested dictionary, and a missing key
			// throws from the indexer.
			IDictionary<string, object> b = data["P"] as IDictionary<string, object>;
			// Each value goes through ToString and Parse, so it is accepted whether it arrives as
			// a string or as a boxed number.
			InvocationId = ulong.Parse(b["I"].ToString());
			Progress = double.Parse(b["D"].ToString());
		}

		MessageTypes IServerMessage.Type { get { return MessageTypes.Progress; } }

		/// <summary>
		/// Progress percentage.
		/// </summary>
		public double Progress { get; private set; }
	}
}
