/*
 * Carries an error message, optionally with an inner exception, as an IOException subtype, and
 * adds no state or behaviour of its own.
 */
using System;

namespace Org.BouncyCastle.Utilities.IO
{
	[Serializable]
	public class StreamOverflowException : System.IO.IOException
	{
		public StreamOverflowException(string msg)
			: base(msg)
		{
		}

		public StreamOverflowException()
		{
		}

		public StreamOverflowException(string message, Exception exception)
			: base(message, exception)
		{
		}
	}
}
