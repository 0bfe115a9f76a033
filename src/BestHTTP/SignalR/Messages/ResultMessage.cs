using System;
using System.Collections.Generic;

namespace BestHTTP.SignalR.Messages
{
    public sealed class ResultMessage : IServerMessage, IHubMessage
    {
        // Unique id returned from the server. The client uses them to match a result to an invocation request.
        public ulong InvocationId { get; private set; }

        // Return value of the hub method
        public object ReturnValue { get; private set; }

        // Additional state data sent by the server.
        public IDictionary<string, object> State { get; private set; }

        MessageTypes IServerMessage.Type { get { return MessageTypes.Result; } }

        void IServerMessage.Parse(object data)
        {
            var dict = data as IDictionary<string, object>;

            this.InvocationId = ulong.Parse(dict["I"].ToString());

            object value;

            if (dict.TryGetValue("R", out value))
                this.ReturnValue = value;

            if (dict.TryGetValue("S", out value))
                this.State = value as IDictionary<string, object>;
        }
    }
}
