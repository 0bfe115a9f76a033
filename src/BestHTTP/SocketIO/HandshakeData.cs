using System;
using System.Collections.Generic;
using System.Diagnostics;
using BestHTTP.JSON;

namespace BestHTTP.SocketIO
{
    public sealed class HandshakeData
    {
        #region Public Properties

        /// <summary>
        /// The session ID.
        /// </summary>
        public string Sid { [DebuggerStepThrough]get; [DebuggerStepThrough]private set; }

        /// <summary>
        /// The list of available transport upgrades are included in the handshake data.
        /// </summary>
        public List<string> Upgrades { [DebuggerStepThrough]get; [DebuggerStepThrough]private set; }

        /// <summary>
        /// The ping interval is the number of milliseconds that the server waits before 
        /// sending a new ping packet.
        /// </summary>
        public TimeSpan PingInterval { [DebuggerStepThrough]get; [DebuggerStepThrough]private set; }
        
        /// <summary>
        /// The pingTimeout is the number of milliseconds that a client waits for
        /// a pong packet before closing the connection. 
        /// </summary>
        public TimeSpan PingTimeout { [DebuggerStepThrough]get; [DebuggerStepThrough]private set; }

        #endregion

        #region Public Methods

        public bool Parse(string payload)
        {
            bool success = false;
            var dic = Json.Decode(payload, ref success) as Dictionary<string, object>;
            if (!success)
                return false;

            try
            {
                Sid            = GetString    (dic, "sid");
                Upgrades       = GetStringList(dic, "upgrades");
                PingInterval   = TimeSpan.FromMilliseconds(GetInt(dic, "pingInterval"));
                PingTimeout    = TimeSpan.FromMilliseconds(GetInt(dic, "pingTimeout"));
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Privates

        static object Get(Dictionary<string, object> dic, string key)
        {
            object value;
            if (!dic.TryGetValue(key, out value))
                throw new Exception(string.Format("Can't get {0} from Handshake data!", key));
            return value;
        }

        static string GetString(Dictionary<string, object> dic, string key)
        {
            return Get(dic, key) as string;
        }

        static List<string> GetStringList(Dictionary<string, object> dic, string key)
        {
            List<object> value = Get(dic, key) as List<object>;

            List<string> result = new List<string>(value.Count);
            for (int i = 0; i < value.Count; ++i)
            {
                string option = value[i] as string;
                if (option != null)
                    result.Add(option);
            }

            return result;
        }

        static int GetInt(Dictionary<string, object> dic, string key)
        {
            return (int)(double)Get(dic, key);
        }

        #endregion
    }
}
