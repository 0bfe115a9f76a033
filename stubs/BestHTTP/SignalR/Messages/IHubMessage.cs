// Stand-in for BestHTTP (not available here): a server message that answers one hub invocation.
namespace BestHTTP.SignalR.Messages
{
	public interface IHubMessage
	{
		ulong InvocationId { get; }
	}
}
