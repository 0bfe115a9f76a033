// Stand-in for BestHTTP (not available here): the states of a request, in BestHTTP's order.
// Everything from Finished on is an end state.
namespace BestHTTP
{
	public enum HTTPRequestStates
	{
		Initial,
		Queued,
		Processing,
		Finished,
		Error,
		Aborted,
		ConnectionTimedOut,
		TimedOut
	}
}
