/*
 * Holds a data-kind server message by storing the object handed to Parse in Data, unconverted.
 */
using System;

namespace BestHTTP.SignalR.Messages
{
    public sealed class DataMessage : IServerMessage
    {
        public object Data { get; private set; }

        MessageTypes IServerMessage.Type { get { return MessageTypes.Data; } }

        void IServerMessage.Parse(object data)
        {
            this.Data = data;
        }
    }
}
