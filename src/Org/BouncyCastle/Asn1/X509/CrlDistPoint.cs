/*
 * Wraps an ASN.1 sequence of distribution points so it can be built from a DistributionPoint
 * array, an Asn1Sequence, an existing instance or a tagged object, and then read back as objects,
 * as its ASN.1 form or as text. The single seq field holds the sequence and is set once by one of
 * the two constructors, and every reader works from it. The object-taking static factories accept
 * a CrlDistPoint, an Asn1Sequence or null and throw for anything else. Each tagged-object factory
 * first unwraps the tag with Asn1Sequence.GetInstance and then hands the result to one of those
 * factories. The array getters convert each sequence element through a DistributionPoint factory
 * on every call, and the string builders call such a getter and join its entries.
 */
using System;
using System.Text;

using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1.X509
{
    public class CrlDistPoint
		: Asn1Encodable
    {
        /// <summary>
        /// Holds the distribution points in their encoded sequence form. It is assigned only in the
        /// constructors and is readonly afterwards, so every getter, string builder and ASN.1
        /// accessor sees the same sequence for the object's whole lifetime. Elements are turned
        /// into DistributionPoint objects only when a getter reads them, not at construction.
        /// </summary>
        internal readonly Asn1Sequence seq;
		public static CrlDistPoint __BB_OBFUSCATOR_BBBBAB(
			Asn1TaggedObject	obj,
			bool				explicitly) 
		{
			return __BB_OBFUSCATOR_BAABB(Asn1Sequence.GetInstance(obj, explicitly));
		}
    
        /// <summary>
        /// Returns the stored sequence reference itself, the same object that ToAsn1Object gives,
        /// rather than a rebuilt encoding.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_AAAAAB()
        {
            return seq;
        }

		/// <summary>
		/// Normalizes an input to an instance. A null or an existing CrlDistPoint comes back
		/// unchanged, an Asn1Sequence is wrapped, and anything else is rejected. The sequence's
		/// elements are not examined here; they are first touched when a getter converts them.
		/// </summary>
		public static CrlDistPoint GetInstance(
			object obj)
		{
			// Casting null yields null rather than throwing, so this one branch covers both cases.
			// An existing instance comes back as the same reference, not a copy.
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			// Only an Asn1Sequence, including subclasses such as DerSequence, is accepted as raw
			// input. A tagged object has to go through one of the tagged-object overloads, which
			// strip the tag first.
			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			// The message ends with the runtime type name of the rejected object, and the second
			// argument is the parameter name that ArgumentException records.
			throw new ArgumentException(
				"unknown object in factory: " + Platform.GetTypeName(obj),
				"obj");
		}

        public static CrlDistPoint __BB_OBFUSCATOR_BBBAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_AAABBB(Asn1Sequence.GetInstance(obj, explicitly));
        }

        public virtual Asn1Object __BB_OBFUSCATOR_BAAB()
        {
            return seq;
        }

        public virtual string __BB_OBFUSCATOR_ABAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append(".");
            result.Append(nl);
            // This call rebuilds the array from seq, so every string build converts all elements
            // afresh instead of reusing earlier results.
            DistributionPoint[] dps = __BB_OBFUSCATOR_ABABAAB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append(",");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public virtual string __BB_OBFUSCATOR_ABAAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("03E5A88919D7CAFCBF415F07C2176573B2");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_ABAABB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("Connect - Request Finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}");
                // StringBuilder.Append(object) inserts the point's ToString text, so what each
                // entry looks like is decided by DistributionPoint.
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public virtual string __BB_OBFUSCATOR_AABBAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("str");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_BABABB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("Content-Type");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        /// <summary>
        /// Exposes the stored sequence directly. Because seq is readonly, repeated calls return the
        /// same object.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_BBBBBB()
        {
            return seq;
        }

        /// <summary>
        /// Another direct accessor for seq. Anything that mutates the returned object acts on this
        /// instance's own data.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_BBAAB()
        {
            return seq;
        }

        public virtual string __BB_OBFUSCATOR_ABBBB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("Sprites/Roads/road departure-0");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_BBAB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append(".3.1");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public virtual string __BB_OBFUSCATOR_ABBABB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("}");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_AAABB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("Trwa modernizacja:");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }
		/// <summary>
		/// Creates an array sized to seq.Count and fills slot i from element i through
		/// DistributionPoint.GetInstance, which keeps the sequence order. An empty sequence yields
		/// a zero-length array, not null. A new array is made on every call, so writing into it
		/// never changes seq.
		/// </summary>
		public DistributionPoint[] __BB_OBFUSCATOR_AAAABB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.GetInstance(seq[i]);
			}

			return dp;
		}

        /// <summary>
        /// Formats the result of GetDistributionPoints under a fixed header, one prefixed entry per
        /// point, each followed by Platform.B.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_ABAAAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("Bonus do zarobków");
            result.Append(nl);
            DistributionPoint[] dps = GetDistributionPoints();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("1000000000000000000000000000000014DEF9DEA2F79CD65812631A5CF5D3ED");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public virtual string __BB_OBFUSCATOR_ABBB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("ANA Music: setPlayInBackground(");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_ABBAAB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("Bad window size.");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public static CrlDistPoint __BB_OBFUSCATOR_BABBAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_AABAB(Asn1Sequence.GetInstance(obj, explicitly));
        }

        public DistributionPoint[] __BB_OBFUSCATOR_ABAABB()
        {
            DistributionPoint[] dp = new DistributionPoint[seq.Count];
            for (int i = 0; i != seq.Count; i++)
            {
                dp[i] = DistributionPoint.__BB_OBFUSCATOR_ABBAB(seq[i]);
            }

            return dp;
        }
        /// <summary>
        /// Returns seq unchanged, so it matches what ToAsn1Object returns.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_ABABB()
        {
            return seq;
        }

        public virtual string __BB_OBFUSCATOR_BBBAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("No Exception");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_ABBBAAB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("<I2Loc>");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public DistributionPoint[] __BB_OBFUSCATOR_ABABAAB()
        {
            DistributionPoint[] dp = new DistributionPoint[seq.Count];
            for (int i = 0; i != seq.Count; i++)
            {
                dp[i] = DistributionPoint.__BB_OBFUSCATOR_ABBB(seq[i]);
            }

            return dp;
        }

        public static CrlDistPoint __BB_OBFUSCATOR_AAAAAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_BABB(Asn1Sequence.GetInstance(obj, explicitly));
        }

		/// <summary>
		/// Makes the same three-way decision as GetInstance(object): null or an existing instance
		/// passes through, a sequence is wrapped, and anything else throws. Only the exception text
		/// differs from GetInstance(object), so the set of inputs that succeed is identical.
		/// </summary>
		public static CrlDistPoint __BB_OBFUSCATOR_BABBB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			// The first argument is the message, with the offending type name appended, and the
			// second is stored as the parameter name.
			throw new ArgumentException(
				"Zwiększ zarobek o: /1/" + Platform.GetTypeName(obj),
				"value invalid for SecP384R1FieldElement");
		}

		public static CrlDistPoint __BB_OBFUSCATOR_BAABAAB(
			Asn1TaggedObject	obj,
			bool				explicitly)
		{
			return __BB_OBFUSCATOR_BBABB(Asn1Sequence.GetInstance(obj, explicitly));
		}

		public static CrlDistPoint __BB_OBFUSCATOR_BBABBB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"Abort - Already in a state({0}) where no Abort required!" + Platform.GetTypeName(obj),
				"Bearer ");
		}

		public static CrlDistPoint __BB_OBFUSCATOR_AAABBB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"prime192v1" + Platform.GetTypeName(obj),
				"es");
		}
		public static CrlDistPoint __BB_OBFUSCATOR_BAABB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"Close" + Platform.GetTypeName(obj),
				"          Next update: ");
		}
		public DistributionPoint[] __BB_OBFUSCATOR_AABBBB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.__BB_OBFUSCATOR_ABAAAAB(seq[i]);
			}

			return dp;
		}

        /// <summary>
        /// Formats the GetDistributionPoints result. For an empty sequence only the header and one
        /// Platform.B are appended.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_ABABBB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("text/event-stream");
            result.Append(nl);
            DistributionPoint[] dps = GetDistributionPoints();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("Reduce by 45% button");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

		public static CrlDistPoint __BB_OBFUSCATOR_BBAAAB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"adAvailabilityChanged" + Platform.GetTypeName(obj),
				"1.2.840.10040.4.1");
		}
		public DistributionPoint[] __BB_OBFUSCATOR_BABBBB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.__BB_OBFUSCATOR_AAABBB(seq[i]);
			}

			return dp;
		}
		
        /// <summary>
        /// Produces a readable dump made of the label CRLDistPoint:, then one line per point
        /// indented by four spaces, with each line ended by the Platform.B value. For a sequence
        /// holding one point P, the result is the label, B, four spaces, P's text, then B.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();
            string nl = Platform.B;

            buf.Append("CRLDistPoint:");
            buf.Append(nl);
            // Goes through GetDistributionPoints, so printing converts every element and fails
            // wherever that getter would.
            DistributionPoint[] dp = GetDistributionPoints();
            for (int i = 0; i != dp.Length; i++)
            {
                buf.Append("    ");
                buf.Append(dp[i]);
                buf.Append(nl);
            }
            return buf.ToString();
        }
        /// <summary>
        /// Returns the shared sequence object, not a fresh encoding.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_ABAAAAB()
        {
            return seq;
        }

        public DistributionPoint[] __BB_OBFUSCATOR_BBBBB()
        {
            DistributionPoint[] dp = new DistributionPoint[seq.Count];
            for (int i = 0; i != seq.Count; i++)
            {
                dp[i] = DistributionPoint.__BB_OBFUSCATOR_ABBB(seq[i]);
            }

            return dp;
        }

        /// <summary>
        /// Returns the stored seq reference.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_BBABAB()
        {
            return seq;
        }
		/// <summary>
		/// Stores the given sequence as is, neither copying nor validating it. It is reachable only
		/// through the static factories, which call it only after confirming the argument is an
		/// Asn1Sequence.
		/// </summary>
		private CrlDistPoint(
			Asn1Sequence seq)
		{ 
            this.seq = seq;
		}

        public DistributionPoint[] __BB_OBFUSCATOR_BBBB()
        {
            DistributionPoint[] dp = new DistributionPoint[seq.Count];
            for (int i = 0; i != seq.Count; i++)
            {
                dp[i] = DistributionPoint.__BB_OBFUSCATOR_ABAAAAB(seq[i]);
            }

            return dp;
        }

        public static CrlDistPoint __BB_OBFUSCATOR_BAAAAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_BBABBB(Asn1Sequence.GetInstance(obj, explicitly));
        }

        public static CrlDistPoint __BB_OBFUSCATOR_AABABB(
            object obj)
        {
            if (obj is CrlDistPoint || obj == null)
            {
                return (CrlDistPoint)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new CrlDistPoint((Asn1Sequence)obj);
            }

            throw new ArgumentException(
                "Received attempt to accept invitation without cleaning up active session." + Platform.GetTypeName(obj),
                "Dummy ");
        }

		public DistributionPoint[] __BB_OBFUSCATOR_BBAB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.__BB_OBFUSCATOR_ABBB(seq[i]);
			}

			return dp;
		}
		public DistributionPoint[] __BB_OBFUSCATOR_ABBBAAB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.__BB_OBFUSCATOR_AAABBB(seq[i]);
			}

			return dp;
		}
		public DistributionPoint[] __BB_OBFUSCATOR_BABABB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.__BB_OBFUSCATOR_AAABBB(seq[i]);
			}

			return dp;
		}

        /// <summary>
        /// Uses DistributionPoint.GetInstance per element, so its output matches
        /// GetDistributionPoints slot for slot.
        /// </summary>
        public DistributionPoint[] __BB_OBFUSCATOR_AAABB()
        {
            DistributionPoint[] dp = new DistributionPoint[seq.Count];
            for (int i = 0; i != seq.Count; i++)
            {
                dp[i] = DistributionPoint.GetInstance(seq[i]);
            }

            return dp;
        }

        /// <summary>
        /// Same pass-through, wrap or throw rule. A non-sequence argument raises ArgumentException
        /// before any instance is created.
        /// </summary>
        public static CrlDistPoint __BB_OBFUSCATOR_AABAAAB(
            object obj)
        {
            if (obj is CrlDistPoint || obj == null)
            {
                return (CrlDistPoint)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new CrlDistPoint((Asn1Sequence)obj);
            }

            throw new ArgumentException(
                "Message container" + Platform.GetTypeName(obj),
                "SHA256");
        }

		public static CrlDistPoint __BB_OBFUSCATOR_ABBBAB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"SHA-512" + Platform.GetTypeName(obj),
				"7d7374168ffe3471b60a857686a19475d3bfa2ff");
		}
		public static CrlDistPoint __BB_OBFUSCATOR_BBABB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"Zarobek za 6h" + Platform.GetTypeName(obj),
				"not set for wrapping");
		}

        /// <summary>
        /// Returns the stored sequence unchanged.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_BABAAB()
        {
            return seq;
        }

        public static CrlDistPoint __BB_OBFUSCATOR_BABB(
            object obj)
        {
            if (obj is CrlDistPoint || obj == null)
            {
                return (CrlDistPoint)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new CrlDistPoint((Asn1Sequence)obj);
            }

            throw new ArgumentException(
                "Tom" + Platform.GetTypeName(obj),
                "g");
        }

        public static CrlDistPoint __BB_OBFUSCATOR_AABAB(object obj)
        {
            if (obj is CrlDistPoint || obj == null)
            {
                return (CrlDistPoint)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new CrlDistPoint((Asn1Sequence)obj);
            }

            throw new ArgumentException(
                "GamesMetadata" + Platform.GetTypeName(obj),
                "DN");
        }

        /// <summary>
        /// Builds the encoded form by wrapping the points in a DerSequence in array order, so any
        /// getter later returns them in that same order.
        /// </summary>
        public CrlDistPoint(
           DistributionPoint[] points)
        {
            seq = new DerSequence(points);
        }

        public static CrlDistPoint __BB_OBFUSCATOR_AABBAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_BABB(Asn1Sequence.GetInstance(obj, explicitly));
        }

		/// <summary>
		/// Same pass-through, wrap or throw rule. Only the exception text differs from the other
		/// factories.
		/// </summary>
		public static CrlDistPoint __BB_OBFUSCATOR_BABBAB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"Error returned from fetchScoreSummary: " + Platform.GetTypeName(obj),
				"b3fb3400dec5c4adceb8655d4c94");
		}

		public static CrlDistPoint __BB_OBFUSCATOR_ABABAB(
			object obj)
		{
			if (obj is CrlDistPoint || obj == null)
			{
				return (CrlDistPoint) obj;
			}

			if (obj is Asn1Sequence)
			{
				return new CrlDistPoint((Asn1Sequence) obj);
			}

			throw new ArgumentException(
				"Sprites/Roads/road storehouse-0" + Platform.GetTypeName(obj),
				": ");
		}
        /// <summary>
        /// Returns seq directly.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_AAAAB()
        {
            return seq;
        }
        /// <summary>
        /// Satisfies Asn1Encodable by returning the stored sequence. Encoding this object therefore
        /// encodes exactly the sequence that was given or built at construction.
        /// </summary>
        public override Asn1Object ToAsn1Object()
        {
            return seq;
        }

        /// <summary>
        /// Returns the same seq object as ToAsn1Object.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_BAABAB()
        {
            return seq;
        }

        public static CrlDistPoint __BB_OBFUSCATOR_BABAAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_BAABB(Asn1Sequence.GetInstance(obj, explicitly));
        }

		/// <summary>
		/// Public tagged-object entry point. It unwraps with Asn1Sequence.GetInstance in the chosen
		/// tagging mode, then passes the sequence through GetInstance(object), whose Asn1Sequence
		/// branch wraps it.
		/// </summary>
		public static CrlDistPoint GetInstance(
			Asn1TaggedObject	obj,
			bool				explicitly)
		{
			return GetInstance(Asn1Sequence.GetInstance(obj, explicitly));
		}
		public DistributionPoint[] __BB_OBFUSCATOR_ABBAAB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.__BB_OBFUSCATOR_AABAB(seq[i]);
			}

			return dp;
		}
		public DistributionPoint[] __BB_OBFUSCATOR_AAABAB()
		{
			DistributionPoint[] dp = new DistributionPoint[seq.Count];
			for (int i = 0; i != seq.Count; i++)
			{
				dp[i] = DistributionPoint.__BB_OBFUSCATOR_AABAB(seq[i]);
			}

			return dp;
		}

        public static CrlDistPoint __BB_OBFUSCATOR_BBBAAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_ABABAB(Asn1Sequence.GetInstance(obj, explicitly));
        }

        public virtual string __BB_OBFUSCATOR_ABBAB()
        {
            StringBuilder buf = new StringBuilder();
            string nl = Platform.B;

            buf.Append("invalid characters encountered in Hex data");
            buf.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_BBAB();
            for (int i = 0; i != dps.Length; i++)
            {
                buf.Append("leaderboardId");
                buf.Append(dps[i]);
                buf.Append(nl);
            }
            return buf.ToString();
        }

        public static CrlDistPoint __BB_OBFUSCATOR_BAAABB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_BBAAAB(Asn1Sequence.GetInstance(obj, explicitly));
        }

        public static CrlDistPoint __BB_OBFUSCATOR_AABBB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_BAABB(Asn1Sequence.GetInstance(obj, explicitly));
        }
        /// <summary>
        /// Returns the shared seq reference.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_BBAAAAB()
        {
            return seq;
        }

        /// <summary>
        /// Same pass-through, wrap or throw rule. Inputs that are neither a sequence nor an
        /// instance throw.
        /// </summary>
        public static CrlDistPoint __BB_OBFUSCATOR_AABAAB(object obj)
        {
            if (obj is CrlDistPoint || obj == null)
            {
                return (CrlDistPoint)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new CrlDistPoint((Asn1Sequence)obj);
            }

            throw new ArgumentException(
                "crystals" + Platform.GetTypeName(obj),
                "appIdentifiers");
        }

        /**
        * Return the distribution points making up the sequence.
        * 
        * @return DistributionPoint[]
        */
        public DistributionPoint[] GetDistributionPoints()
        {
            // A fresh array sized from seq.Count is built on each call. Changing its slots leaves
            // seq untouched, and an empty sequence gives an empty array.
            DistributionPoint[] dp = new DistributionPoint[seq.Count];
            for (int i = 0; i != seq.Count; i++)
            {
                // Slot i takes element i, so the array keeps the encoded order of the points.
                dp[i] = DistributionPoint.GetInstance(seq[i]);
            }

            return dp;
        }

        /// <summary>
        /// Returns the stored sequence itself.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_ABBAAAB()
        {
            return seq;
        }

        /// <summary>
        /// Formats GetDistributionPoints under a fixed header. Each point adds one prefix, its text
        /// and Platform.B.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_BBABAAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append(".1");
            result.Append(nl);
            DistributionPoint[] dps = GetDistributionPoints();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("sw");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        /// <summary>
        /// Formats GetDistributionPoints. Here the per-entry prefix is a line feed, so each entry
        /// is preceded by that character in addition to the Platform.B value that ends the previous
        /// line.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_BBB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("I");
            result.Append(nl);
            DistributionPoint[] dps = GetDistributionPoints();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("\n");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public virtual string __BB_OBFUSCATOR_BBBABB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("underground_turn_3");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_AAABAB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("getAPKExpansionZipFile");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public virtual string __BB_OBFUSCATOR_BAABBB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("0.1");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_AAABAB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("Nick");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns seq unchanged.
        /// </summary>
        public virtual Asn1Object __BB_OBFUSCATOR_BAAAB()
        {
            return seq;
        }

        public virtual string __BB_OBFUSCATOR_BABAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("French/Switzerland");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_AAABAB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("RsaDigestSigner not initialised for signature generation.");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }
        public virtual string __BB_OBFUSCATOR_AABB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("unknown HashAlgorithm");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_ABAABB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("SHA-1");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }

        public DistributionPoint[] __BB_OBFUSCATOR_BAAAAB()
        {
            DistributionPoint[] dp = new DistributionPoint[seq.Count];
            for (int i = 0; i != seq.Count; i++)
            {
                dp[i] = DistributionPoint.__BB_OBFUSCATOR_AABAAB(seq[i]);
            }

            return dp;
        }

        public static CrlDistPoint __BB_OBFUSCATOR_AAAB(
            Asn1TaggedObject obj,
            bool explicitly)
        {
            return __BB_OBFUSCATOR_AABABB(Asn1Sequence.GetInstance(obj, explicitly));
        }

        public static CrlDistPoint __BB_OBFUSCATOR_BBAABB(Asn1TaggedObject obj, bool isExplicit)
        { return __BB_OBFUSCATOR_ABBBAB(Asn1Sequence.GetInstance(obj, isExplicit)); }
        public static CrlDistPoint __BB_OBFUSCATOR_ABBBBB(Asn1TaggedObject obj, bool explicitly)
		{ return __BB_OBFUSCATOR_BABBB(Asn1Sequence.GetInstance(obj, explicitly)); }

        public virtual string __BB_OBFUSCATOR_AAABAAB()
        {
            StringBuilder result = new StringBuilder();
            string nl = Platform.B;

            result.Append("Invalid sign value");
            result.Append(nl);
            DistributionPoint[] dps = __BB_OBFUSCATOR_AABBBB();
            for (int i = 0; i != dps.Length; i++)
            {
                result.Append("decrypt_error");
                result.Append(dps[i]);
                result.Append(nl);
            }
            return result.ToString();
        }
	}
}
