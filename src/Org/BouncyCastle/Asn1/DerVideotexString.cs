/*
 * Holds an ASN.1 VideotexString value as a private byte array. The array is copied in by the
 * constructor and copied out by every byte accessor, so callers never share it. Static factories
 * accept null, an existing instance or encoded bytes, and the tagged-object factories unwrap an
 * Asn1TaggedObject before calling one of those object factories. Encode writes the octets under
 * universal tag 21, and the equality and hash helpers work on the octet content, so two instances
 * built from the same bytes match. Many members repeat the same body under different names, so a
 * change in behaviour has to be made in every copy.
 */
using System;

using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
	public class DerVideotexString
		: DerStringBase
	{
		/// <summary>
		/// Set only by the constructor; public byte accessors hand out clones of it, while the
		/// write and emit helpers pass this array itself to the stream.
		/// </summary>
		private readonly byte[] mString;
		/// <summary>
		/// Returns a fresh copy, so writing into the result leaves this instance unchanged;
		/// CopyOctets, GetBytes, GetOctets, GetData and the other byte accessors have the same
		/// body.
		/// </summary>
		public byte[] CloneOctets()
		{
			return Arrays.Clone(mString);
		}
		public byte[] CopyOctets()
		{
			return Arrays.Clone(mString);
		}
		/// <summary>
		/// Builds a new string from the stored octets on each call with no caching; GetText,
		/// ReadString, DecodeString and the GetString override return the same result.
		/// </summary>
		public virtual string GetStringValue()
		{
			return Strings.FromByteArray(mString);
		}
		internal virtual void WriteContent(DerOutputStream derOut)
		{
			// Hands the stored array itself, not a clone, to the stream.
			derOut.__BB_OBFUSCATOR_AAABBB(7, this.mString);
		}
		public virtual string GetText()
		{
			return Strings.FromByteArray(mString);
		}
		/// <summary>
		/// Returns false for null or any object that is not a DerVideotexString; otherwise compares
		/// byte by byte, e.g. {0x41,0x42} against {0x41,0x42} gives true and against {0x41} gives
		/// false.
		/// </summary>
		protected virtual bool ContentEquals(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		/// <summary>
		/// Null returns null and an existing instance is returned as the same reference; a byte[]
		/// is decoded and cast; any other type raises ArgumentException carrying its type name.
		/// </summary>
		public static DerVideotexString FromObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					// If the bytes decode to a different ASN.1 type, the cast throws
					// InvalidCastException, which the catch below turns into an ArgumentException
					// just like a decoding error.
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("=" +
						e, "Exception launching token request: ");
				}
			}
			throw new ArgumentException("[i2category]" + Platform.GetTypeName(obj),
				"underground_turn_2_1");
		}
		/// <summary>
		/// Uses the same array content as the equality helpers, so arrays that compare equal there
		/// also produce equal hashes here.
		/// </summary>
		protected virtual int ComputeHashCode()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// Follows the same null, instance, byte[] and otherwise branches as the other object
		/// factories; only the exception texts differ.
		/// </summary>
		public static DerVideotexString GetInstance(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("encoding error in GetInstance: " + e, "obj");
				}
			}
			throw new ArgumentException("illegal object in GetInstance: " + Platform.GetTypeName(obj),
				"obj");
		}
		/// <summary>
		/// The base class hash override; it agrees with Asn1Equals because both look only at the
		/// octet content.
		/// </summary>
		protected override int Asn1GetHashCode()
		{
			return Arrays.GetHashCode(mString);
		}
		protected virtual int GetContentHash()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// Its tagged counterpart ParseTagged calls this method in the explicit case.
		/// </summary>
		public static DerVideotexString ParseObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("NULL" +
						e, "On ad was watched in ");
				}
			}
			throw new ArgumentException("#0000EE" + Platform.GetTypeName(obj), "Cookie saving and loading disabled!"
				);
		}
		internal virtual void WriteOctets(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_ABBBBB(-42, this.mString);
		}
		public virtual string ReadString()
		{
			return Strings.FromByteArray(mString);
		}
		protected virtual int HashOctets()
		{
			return Arrays.GetHashCode(mString);
		}
		protected virtual bool HasSameOctets(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		internal virtual void WriteData(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_ABABAB(-2, this.mString);
		}
		protected virtual bool MatchesOctets(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		internal virtual void WriteBody(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_BBBBB(1, this.mString);
		}
		protected virtual int ContentHashCode()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// With implicit tagging (isExplicit false) and an inner object that is not already a
		/// DerVideotexString, the inner object's octets become the value, e.g. [0] IMPLICIT around
		/// an octet string 0x41 0x42 yields a two-byte value. In every other case the inner object
		/// goes to LoadObject.
		/// </summary>
		public static DerVideotexString LoadTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                // Throws InvalidCastException if the inner object is not an Asn1OctetString; it is
                // not caught here, and a null obj fails earlier at GetObject.
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            // LoadObject accepts only null, a DerVideotexString or a byte[], so an explicitly
            // tagged inner object of another ASN.1 type ends in its ArgumentException.
            return LoadObject(value);
        }

		internal virtual void WriteValue(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_ABBBBB(62, this.mString);
		}
		/// <summary>
		/// Same steps as LoadTagged, except that the explicit case goes to ParseObject.
		/// </summary>
		public static DerVideotexString ParseTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return ParseObject(value);
        }

		public override string GetString()
		{
			return Strings.FromByteArray(mString);
		}
		/// <summary>
		/// Unlike ContentEquals, this returns true when the argument is null or another type, so
		/// only two instances with differing octets give false.
		/// </summary>
		protected virtual bool EqualsOrForeign(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return true;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		internal virtual void WriteBytes(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_AAABBB(-12, this.mString);
		}
		protected virtual int OctetsHashCode()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// Called by CreateFromTagged for the explicit case.
		/// </summary>
		public static DerVideotexString CreateFromObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("EC public key required for verification" +
						e, "RIPEMD160");
				}
			}
			throw new ArgumentException("</b>" + Platform.GetTypeName(obj), "Sedan");
		}
		internal virtual void WriteRaw(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_BBBBBB(-117, this.mString);
		}
		protected virtual int CalculateHash()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// Clones the argument so later changes to the caller's array cannot alter this value.
		/// </summary>
		public DerVideotexString(byte[] encoding)
		{
			this.mString = Arrays.Clone(encoding);
		}
		public byte[] GetBytes()
		{
			return Arrays.Clone(mString);
		}
		/// <summary>
		/// Same rule as EqualsOrForeign: true for a null or non-DerVideotexString argument,
		/// otherwise byte-by-byte comparison.
		/// </summary>
		protected virtual bool MatchesOrForeign(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return true;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		internal virtual void EmitContent(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_ABABAB(-9, this.mString);
		}
		internal virtual void EmitOctets(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_BBAAAAB(-116, this.mString);
		}
		/// <summary>
		/// Same steps as LoadTagged, except that the explicit case goes to CreateFromObject.
		/// </summary>
		public static DerVideotexString CreateFromTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return CreateFromObject(value);
        }

		internal virtual void EmitData(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_BBABAAB(-35, this.mString);
		}
		public byte[] GetBytesCopy()
		{
			return Arrays.Clone(mString);
		}
		public byte[] GetOctets()
		{
			return Arrays.Clone(mString);
		}
		/// <summary>
		/// Returns false for other types, like ContentEquals and Asn1Equals.
		/// </summary>
		protected virtual bool IsEqualTo(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		/// <summary>
		/// Same steps as LoadTagged, except that the explicit case goes to ConvertObject.
		/// </summary>
		public static DerVideotexString ConvertTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return ConvertObject(value);
        }

		internal virtual void EmitBody(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_BBBBBB(104, this.mString);
		}
		public static DerVideotexString ConvertObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("unknown object in factory: " +
						e, "Found unhandled strategy: ");
				}
			}
			throw new ArgumentException("Zwiększ zarobek o: /1/" + Platform.GetTypeName(obj),
				"SHA-512withDSA");
		}
		/// <summary>
		/// Overload for tagged input: an implicit tag reads the inner octet string, and an explicit
		/// tag, or an inner object that is already a DerVideotexString, goes to
		/// GetInstance(object).
		/// </summary>
		public static DerVideotexString GetInstance(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return GetInstance(value);
        }

		/// <summary>
		/// Body identical to the tagged GetInstance overload, including the delegation to
		/// GetInstance(object).
		/// </summary>
		public static DerVideotexString FromTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return GetInstance(value);
        }
		/// <summary>
		/// Also identical to the tagged GetInstance overload.
		/// </summary>
		public static DerVideotexString ReadTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return GetInstance(value);
        }

		/// <summary>
		/// Returns true for non-matching types, the same as EqualsOrForeign and MatchOrOtherType.
		/// </summary>
		protected virtual bool SameOrForeign(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return true;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		public byte[] ToByteArray()
		{
			return Arrays.Clone(mString);
		}
		public byte[] GetContents()
		{
			return Arrays.Clone(mString);
		}
		protected virtual int GetDataHash()
		{
			return Arrays.GetHashCode(mString);
		}
		public byte[] GetData()
		{
			return Arrays.Clone(mString);
		}
		/// <summary>
		/// Another copy of the object factory; an input that is already an instance comes back
		/// unchanged rather than cloned.
		/// </summary>
		public static DerVideotexString ReadObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("\r\n" +
						e, "2");
				}
			}
			throw new ArgumentException(".GetSelf: Returning null self." + Platform.GetTypeName(
				obj), "y");
		}
		protected virtual int DataHashCode()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// Returns false for other types; otherwise compares the two arrays with Arrays.AreEqual.
		/// </summary>
		protected virtual bool EqualsOctets(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		/// <summary>
		/// Target of LoadTagged's explicit branch; it follows the same rules as the other object
		/// factories.
		/// </summary>
		public static DerVideotexString LoadObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException(")" +
						e, "Invalid sign value");
				}
			}
			throw new ArgumentException("GamesMetadata" + Platform.GetTypeName(obj), "value invalid for SecP160R2FieldElement"
				);
		}
		internal virtual void EmitValue(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_ABABAB(-84, this.mString);
		}
		/// <summary>
		/// Same steps as LoadTagged, except that the explicit case goes to CastObject.
		/// </summary>
		public static DerVideotexString CastTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return CastObject(value);
        }

		public virtual string DecodeString()
		{
			return Strings.FromByteArray(mString);
		}
		public static DerVideotexString WrapObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("Null/empty value for header: {0}" +
						e, "01");
				}
			}
			throw new ArgumentException("setOnLoadCompleteListener" + Platform.GetTypeName(obj),
				"Landroid/os/Parcelable$Creator;");
		}


		public byte[] GetRawBytes()
		{
			return Arrays.Clone(mString);
		}
		public byte[] GetContentBytes()
		{
			return Arrays.Clone(mString);
		}
		/// <summary>
		/// Returns true when the argument is not a DerVideotexString, like the other OrForeign and
		/// OrOtherType helpers.
		/// </summary>
		protected virtual bool EqualOrOtherType(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return true;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		protected virtual int HashContents()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// The equality override used by the base class. It returns false for other types and
		/// compares the octets otherwise, matching the hash from Asn1GetHashCode.
		/// </summary>
		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		/// <summary>
		/// Same steps as LoadTagged, except that the explicit case goes to WrapObject.
		/// </summary>
		public static DerVideotexString WrapTagged(Asn1TaggedObject obj, bool isExplicit)
		{
            Asn1Object value = obj.GetObject();

            if (!(isExplicit || value is DerVideotexString))
            {
                return new DerVideotexString(((Asn1OctetString)value).GetOctets());
            }

            return WrapObject(value);
        }

		internal virtual void EmitBytes(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_BABBB(-19, this.mString);
		}
		protected virtual bool SameContent(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		protected virtual int ContentHash()
		{
			return Arrays.GetHashCode(mString);
		}
		/// <summary>
		/// Writes universal tag 21, the ASN.1 VideotexString tag, with the stored octets as
		/// contents, passing the field itself rather than a copy.
		/// </summary>
		internal override void Encode(DerOutputStream derOut)
		{
			derOut.WriteEncoded(21, this.mString);
		}
		/// <summary>
		/// Target of CastTagged's explicit branch; decoding and cast failures both come out as
		/// ArgumentException.
		/// </summary>
		public static DerVideotexString CastObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("Cannot refresh achievement " +
						e, "seq");
				}
			}
			throw new ArgumentException("invalid parameter passed to TEA init - " + Platform.GetTypeName(
				obj), "Maori");
		}
		/// <summary>
		/// Not called by any tagged factory in this class; it follows the same rules as the other
		/// object factories.
		/// </summary>
		public static DerVideotexString ResolveObject(object obj)
		{
			if (obj == null || obj is DerVideotexString)
			{
				return (DerVideotexString)obj;
			}
			if (obj is byte[])
			{
				try
				{
					return (DerVideotexString)FromByteArray((byte[])obj);
				}
				catch (Exception e)
				{
					throw new ArgumentException("SHA-256" +
						e, "invalid parameter passed to Rijndael init - ");
				}
			}
			throw new ArgumentException(" " + Platform.GetTypeName(obj), "Arabic/Yemen");
		}
		protected virtual bool ContentMatches(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return false;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		/// <summary>
		/// Returns true for a null or foreign argument, so it cannot tell such an argument apart
		/// from an equal instance.
		/// </summary>
		protected virtual bool MatchOrOtherType(Asn1Object asn1Object)
		{
			DerVideotexString other = asn1Object as DerVideotexString;
			if (other == null)
			{
				return true;
			}
			return Arrays.AreEqual(this.mString, other.mString);
		}
		internal virtual void EmitRaw(DerOutputStream derOut)
		{
			derOut.__BB_OBFUSCATOR_BBBBBB(-69, this.mString);
		}
	}
}
