/*
 * Turns one SignalR-style envelope, a dictionary keyed by single letters, into a message id,
 * initialization and reconnect flags, an optional groups token and poll delay, and a list of inner
 * messages. Parse writes the private fields behind the read-only properties. Each entry under "M"
 * is typed by the keys it holds and then parses itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace BestHTTP.SignalR.Messages
{
    public sealed class MultiMessage : IServerMessage
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string messageId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isInitialization;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string groupsToken;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool shouldReconnect;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TimeSpan? pollDelay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IServerMessage> data;

        public bool ShouldReconnect
        {
            get => shouldReconnect;
            private set => shouldReconnect = value;
        }

        public List<IServerMessage> Data
        {
            get => data;
            private set => data = value;
        }

        MessageTypes IServerMessage.Type => MessageTypes.Multiple;

        public string MessageId
        {
            get => messageId;
            private set => messageId = value;
        }

        public string GroupsToken
        {
            get => groupsToken;
            private set => groupsToken = value;
        }

        public bool IsInitialization
        {
            get => isInitialization;
            private set => isInitialization = value;
        }

        public TimeSpan? PollDelay
        {
            get => pollDelay;
            private set => pollDelay = value;
        }

        /// <summary>
        /// Expects source to be a dictionary holding "C" and "M". A non-dictionary source fails
        /// with a null dereference, and a missing "C" or "M" key throws KeyNotFoundException.
        /// </summary>
        void IServerMessage.Parse(object source)
        {
            var dictionary = source as IDictionary<string, object>;
            messageId = dictionary["C"].ToString();
            object value;
            // Only the integer 1 turns the flag on, so "0" or "2" both give false. Non-numeric
            // text throws FormatException, and an absent key gives false.
            if (dictionary.TryGetValue("S", out value))
                isInitialization = int.Parse(value.ToString()) != 1 ? false : true;
            else
                isInitialization = false;
            // When "G" is absent, groupsToken keeps its prior value, which is null on a fresh
            // instance.
            if (dictionary.TryGetValue("G", out value))
                groupsToken = value.ToString();
            if (dictionary.TryGetValue("T", out value))
                shouldReconnect = int.Parse(value.ToString()) != 1 ? false : true;
            else
                shouldReconnect = false;
            // "L" is read as milliseconds, so 1500 becomes 1.5 seconds. Without it, PollDelay
            // stays null.
            if (dictionary.TryGetValue("L", out value))
                pollDelay = TimeSpan.FromMilliseconds(double.Parse(value.ToString()));
            var messages = dictionary["M"] as IEnumerable;
            // If "M" is not enumerable, Data is left null rather than set to an empty list.
            if (messages == null)
                return;
            data = new List<IServerMessage>();
            foreach (var item in messages)
            {
                var itemDictionary = item as IDictionary<string, object>;
                IServerMessage serverMessage;
                // Non-dictionary items become data messages. When an item has both "H" and "I",
                // "H" wins and it becomes a method call.
                if (itemDictionary == null)
                    serverMessage = new DataMessage();
                else if (itemDictionary.ContainsKey("H"))
                    serverMessage = new MethodCallMessage();
                else if (itemDictionary.ContainsKey("I"))
                    serverMessage = new ProgressMessage();
                else
                    serverMessage = new DataMessage();
                serverMessage.Parse(item);
                data.Add(serverMessage);
            }
        }
    }
}
