/*
 * Turns a dictionary-shaped server payload into a method call: H gives the hub, M the method, A
 * the argument list and optional S the state.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.SignalR.Messages
{
    public sealed class MethodCallMessage : IServerMessage
    {
        public string Hub { get; private set; }
        public string Method { get; private set; }
        public object[] Arguments { get; private set; }
        public IDictionary<string, object> State { get; private set; }

        MessageTypes IServerMessage.Type { get { return MessageTypes.MethodCall; } }

        void IServerMessage.Parse(object data)
        {
            IDictionary<string, object> msg = data as IDictionary<string, object>;

            this.Hub = msg["H"].ToString();
            this.Method = msg["M"].ToString();

            List<object> args = new List<object>();
            // Elements of the enumerable under A are copied in order into Arguments.
            foreach (var arg in msg["A"] as System.Collections.IEnumerable)
                args.Add(arg);

            this.Arguments = args.ToArray();

            object state;
            // Without S, State is not assigned; a non-dictionary S value makes it null.
            if (msg.TryGetValue("S", out state))
            {
                this.State = state as IDictionary<string, object>;
            }
        }
    }
}
