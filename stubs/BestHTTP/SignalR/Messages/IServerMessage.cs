// Stand-in for BestHTTP (not available here): a message from a SignalR server, parsed from decoded JSON.
namespace BestHTTP.SignalR.Messages
{
	public interface IServerMessage
	{
		MessageTypes Type { get; }

		void Parse(object data);
	}
}
