/*
 * Signals an ASN.1 parsing failure, and it can be serialized.
 */
using System;

namespace Org.BouncyCastle.Asn1
{
	/// <summary>
	/// Because it derives from InvalidOperationException, handlers catching that base type also
	/// catch this one.
	/// </summary>
	[Serializable]
    public class Asn1ParsingException
		: InvalidOperationException
	{
		public Asn1ParsingException(string message, Exception e)
			: base(message, e)
		{
		}

		public Asn1ParsingException()
		{
		}

		public Asn1ParsingException(string message)
			: base(message)
		{
		}
	}
}
