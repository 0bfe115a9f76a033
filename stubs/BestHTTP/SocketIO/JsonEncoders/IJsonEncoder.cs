// Stand-in for BestHTTP (not available here): turns Socket.IO packet payloads to and from JSON.
using System.Collections.Generic;

namespace BestHTTP.SocketIO.JsonEncoders
{
	public interface IJsonEncoder
	{
		List<object> Decode(string json);

		string Encode(List<object> obj);
	}
}
