// Stand-in for BestHTTP (not available here): the kinds of SignalR server message the fragments parse.
namespace BestHTTP.SignalR
{
	public enum MessageTypes
	{
		Data = 1,
		Multiple = 2,
		Result = 3,
		MethodCall = 5,
		Progress = 6
	}
}
