/*
 * Holds an invocation id; its type always reads CancelInvocation.
 */
namespace BestHTTP.SignalRCore.Messages
{
    public struct CancelInvocationMessage
    {
        public string invocationId;
		/// <summary>
		/// Computed on each read, with no field behind it.
		/// </summary>
		public MessageTypes type { get { return MessageTypes.CancelInvocation; } }
    }
}
