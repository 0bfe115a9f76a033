/*
 * Wraps the Json helper so Socket.IO can convert between JSON text and object lists.
 */
using System.Collections.Generic;
using BestHTTP.JSON;

namespace BestHTTP.SocketIO.JsonEncoders
{
    public sealed class DefaultJSonEncoder : IJsonEncoder
    {
        /// <summary>
        /// A decoded result that isn't a List&lt;object&gt; becomes null rather than throwing.
        /// </summary>
        public List<object> Decode(string json) => Json.Decode(json) as List<object>;

        public string Encode(List<object> obj) => Json.Encode(obj);
    }
}
