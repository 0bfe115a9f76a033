// Stand-in for BestHTTP (not available here): SignalR Core message types, numbered as the protocol's
// "type" field.
namespace BestHTTP.SignalRCore.Messages
{
	public enum MessageTypes
	{
		CancelInvocation = 5
	}
}
