/*
 * Wraps a text value as an ASN.1 VisibleString. One immutable string field is set at construction,
 * turned into ASCII octets for encoding, and used alone for hashing and equality. The static
 * GetInstance family converts loosely typed input in three ways. An existing instance or null is
 * returned as is. An octet string's bytes become a new instance. A tagged object is unwrapped and
 * retried through a sibling converter, and every other type raises ArgumentException. Encode
 * writes the VisibleString tag with the octets from GetOctets. The numbered variants repeat their
 * originals' steps, each routed through a different sibling method.
 */
#pragma warning disable 1591

using System;

using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
	/**
	* DER VisibleString object.
	*/
	public class DerVisibleString
		: DerStringBase
	{
		/// <summary>
		/// The text held by the instance, assigned once by the string constructor. It is never null
		/// because that constructor rejects null, and the byte constructor also ends there, so
		/// every other member uses it without checks.
		/// </summary>
		private readonly string str;

		/**
		 * return a Visible String from the passed in object
		 *
		 * @exception ArgumentException if the object cannot be converted.
		 */
		public static DerVisibleString GetInstanceCopy1(object obj)
		{
			// Null passes through unchanged and an existing instance is returned itself rather
			// than rebuilt. The cast succeeds on null because a null reference converts to any
			// class type.
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				// The octet string's bytes go through the byte constructor, which reads them as
				// ASCII; for example, the bytes 0x41 0x42 become the text "AB".
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// The tag is unwrapped one level and the inner object is passed to
				// GetInstanceCopy6. That method hands tagged input on to GetInstanceCopy3 and then
				// GetInstance, so nested tags keep being peeled until a non-tagged object is
				// reached.
				return GetInstanceCopy6(((Asn1TaggedObject)obj).GetObject());
			}

			// Any other type is rejected with an ArgumentException whose message ends with the
			// runtime type name of the object that was passed.
			throw new ArgumentException("prepare" + Platform.GetTypeName(obj));
		}

		/**
		 * return a Visible String from the passed in object
		 *
		 * @exception ArgumentException if the object cannot be converted.
		 */
		public static DerVisibleString GetInstanceCopy2(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// Tagged input continues through GetInstanceCopy3, which sends the next tagged
				// level to GetInstance, where the remaining levels are peeled recursively.
				return GetInstanceCopy3(((Asn1TaggedObject)obj).GetObject());
			}

			throw new ArgumentException("Ciphertext not multiple of " + Platform.GetTypeName(obj));
		}

		public static DerVisibleString GetInstanceCopy3(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				return GetInstance(((Asn1TaggedObject)obj).GetObject());
			}

			throw new ArgumentException("   " + Platform.GetTypeName(obj));
		}

		/**
		 * return a Visible String from the passed in object
		 *
		 * @exception ArgumentException if the object cannot be converted.
		 */
		public static DerVisibleString GetInstanceCopy4(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// This variant unwraps tags by calling itself, so each level of tagging adds one
				// recursive call until a VisibleString, an octet string, null or an unsupported
				// type is found.
				return GetInstanceCopy4(((Asn1TaggedObject)obj).GetObject());
			}

			throw new ArgumentException("invalid parameter passed to Rijndael init - " + Platform.GetTypeName(obj));
		}

		public static DerVisibleString GetInstanceCopy5(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// The inner object takes the chain GetInstanceCopy2, then GetInstanceCopy3, then
				// GetInstance, one tag level per step.
				return GetInstanceCopy2(((Asn1TaggedObject)obj).GetObject());
			}

			throw new ArgumentException("c2pnb304w1" + Platform.GetTypeName(obj));
		}

        public static DerVisibleString GetInstanceCopy6(object obj)
        {
            if (obj == null || obj is DerVisibleString)
            {
                return (DerVisibleString)obj;
            }

            if (obj is Asn1OctetString)
            {
                return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
            }

            if (obj is Asn1TaggedObject)
            {
                // The inner object is sent to GetInstanceCopy3, which ends in GetInstance for any
                // deeper tagging.
                return GetInstanceCopy3(((Asn1TaggedObject)obj).GetObject());
            }

            throw new ArgumentException("Precyzyjność" + Platform.GetTypeName(obj));
        }

		public static DerVisibleString GetInstanceCopy7(object obj)
		{
			if (obj == null || obj is DerVisibleString)
			{
				return (DerVisibleString)obj;
			}

			if (obj is Asn1OctetString)
			{
				return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
			}

			if (obj is Asn1TaggedObject)
			{
				// The inner object goes to GetInstanceCopy1, continuing through GetInstanceCopy6,
				// GetInstanceCopy3 and GetInstance as deeper tags appear.
				return GetInstanceCopy1(((Asn1TaggedObject)obj).GetObject());
			}

			throw new ArgumentException("Powerups/Double powerup" + Platform.GetTypeName(obj));
		}

		/**
		 * return a Visible String from a tagged object.
		 *
		 * @param obj the tagged object holding the object we want
		 * @param explicitly true if the object is meant to be explicitly
		 *              tagged false otherwise.
		 * @exception ArgumentException if the tagged object cannot
		 *               be converted.
		 */
        public static DerVisibleString GetInstance(Asn1TaggedObject obj, bool isExplicit)
		{
			// Takes the object inside the tag and runs it through GetInstance. The inner object
			// may therefore itself be a VisibleString, an octet string or another tagged object.
			return GetInstance(obj.GetObject());
		}

        /// <summary>
        /// Each tagged variant here unwraps the tag the same way and differs only in which
        /// GetInstance variant receives the inner object.
        /// </summary>
        public static DerVisibleString GetInstanceTaggedCopy1(Asn1TaggedObject obj, bool isExplicit)
        {
            return GetInstanceCopy1(obj.GetObject());
        }

        public static DerVisibleString GetInstanceTaggedCopy2(Asn1TaggedObject obj, bool isExplicit)
        {
            return GetInstanceCopy7(obj.GetObject());
        }

        public static DerVisibleString GetInstanceTaggedCopy3(Asn1TaggedObject obj, bool isExplicit)
        {
            return GetInstanceCopy5(obj.GetObject());
        }

        public static DerVisibleString GetInstanceTaggedCopy4(Asn1TaggedObject obj, bool isExplicit)
        {
            return GetInstanceCopy5(obj.GetObject());
        }

        public static DerVisibleString GetInstanceTaggedCopy5(Asn1TaggedObject obj, bool isExplicit)
        {
            return GetInstanceCopy6(obj.GetObject());
        }

        public static DerVisibleString GetInstanceTaggedCopy6(Asn1TaggedObject obj, bool isExplicit)
        {
            return GetInstanceCopy2(obj.GetObject());
        }

        public static DerVisibleString GetInstanceTaggedCopy7(Asn1TaggedObject obj, bool isExplicit)
        {
            return GetInstanceCopy1(obj.GetObject());
        }

		/**
		 * Basic constructor - byte encoded string.
		 */
		public DerVisibleString(
            byte[] str)
            : this(Strings.FromAsciiByteArray(str))
		{
		}

		/**
		 * Basic constructor
		 */
		public DerVisibleString(
            string str)
		{
			// Rejecting null here keeps str non-null for the octet, hashing and equality methods,
			// which call members on it directly.
			if (str == null)
                throw new ArgumentNullException("str");

            this.str = str;
		}

        /**
		 * @return the octets making up the string.
		 */
		public byte[] GetOctets()
		{
			// Octets are derived from the stored text on each call through the ASCII conversion
			// rather than kept as a field; for example, the text "AB" yields the two bytes 0x41
			// 0x42.
			return Strings.ToAsciiByteArray(str);
		}

        /// <summary>
        /// These copies perform the identical conversion. The EncodeCopy variants each take their
        /// bytes from one of them, so all variants see the same octets.
        /// </summary>
        public byte[] GetOctetsCopy1()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy2()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy3()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy4()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy5()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy6()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy7()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy8()
        {
            return Strings.ToAsciiByteArray(str);
        }

        public byte[] GetOctetsCopy9()
        {
            return Strings.ToAsciiByteArray(str);
        }

        /// <summary>
        /// Returns the stored text directly, and the GetStringCopy variants below return the same
        /// reference.
        /// </summary>
        public override string GetString()
        {
            return str;
        }

        public virtual string GetStringCopy1()
        {
            return str;
        }

        public virtual string GetStringCopy2()
        {
            return str;
        }

        public virtual string GetStringCopy3()
        {
            return str;
        }

        public virtual string GetStringCopy4()
        {
            return str;
        }

        public virtual string GetStringCopy5()
        {
            return str;
        }

        public virtual string GetStringCopy6()
        {
            return str;
        }

        internal override void Encode(DerOutputStream derOut)
        {
            // Writes the element through WriteEncoded, passing the VisibleString tag number from
            // Asn1Tags and the ASCII octets of the text.
            derOut.WriteEncoded(Asn1Tags.VisibleString, GetOctets());
        }

        internal virtual void EncodeCopy1(DerOutputStream derOut)
        {
            // Each EncodeCopy variant hands one octet method's result, together with a fixed
            // integer argument, to a DerOutputStream method. All the octet methods produce the
            // same bytes, so the variants differ only in the stream method and integer chosen.
            derOut.__BB_OBFUSCATOR_ABABAB(-128, GetOctetsCopy4());
        }

        internal virtual void EncodeCopy2(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BABBB(51, GetOctetsCopy5());
        }

        internal virtual void EncodeCopy3(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_ABABAB(-25, GetOctetsCopy2());
        }

        internal virtual void EncodeCopy4(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBAAB(-70, GetOctets());
        }

        internal virtual void EncodeCopy5(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBABAAB(73, GetOctetsCopy3());
        }

        internal virtual void EncodeCopy6(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBAAAAB(-28, GetOctetsCopy4());
        }

        internal virtual void EncodeCopy7(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_ABAAB(14, GetOctetsCopy8());
        }

        internal virtual void EncodeCopy8(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBBBBB(40, GetOctetsCopy7());
        }

        internal virtual void EncodeCopy9(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_AAABBB(-46, GetOctetsCopy6());
        }

        internal virtual void EncodeCopy10(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBBBBB(98, GetOctets());
        }

        internal virtual void EncodeCopy11(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_ABABAB(-42, GetOctetsCopy9());
        }

        protected override int Asn1GetHashCode()
        {
            // The hash comes from the text alone, matching Asn1Equals, which compares only the
            // text. Equal instances therefore hash alike, as hashed collections require.
            return str.GetHashCode();
        }

        /// <summary>
        /// The hash copies compute the same value as Asn1GetHashCode.
        /// </summary>
        protected virtual int Asn1GetHashCodeCopy1()
        {
            return str.GetHashCode();
        }

        protected virtual int Asn1GetHashCodeCopy2()
        {
            return str.GetHashCode();
        }

        protected virtual int Asn1GetHashCodeCopy3()
        {
            return str.GetHashCode();
        }

        protected virtual int Asn1GetHashCodeCopy4()
        {
            return str.GetHashCode();
        }

        protected virtual int Asn1GetHashCodeCopy5()
        {
            return str.GetHashCode();
        }

        protected virtual int Asn1GetHashCodeCopy6()
        {
            return str.GetHashCode();
        }

        protected virtual int Asn1GetHashCodeCopy7()
        {
            return str.GetHashCode();
        }

        protected override bool Asn1Equals(
            Asn1Object    asn1Object)
        {
            // The as cast yields null for a null argument and for any object that is not a
            // DerVisibleString. Such input then compares unequal instead of throwing.
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            // string.Equals here is ordinal and case-sensitive, so "abc" and "ABC" are unequal
            // even though both encode as valid VisibleStrings.
            return this.str.Equals(other.str);
        }

        /// <summary>
        /// The equality copies repeat Asn1Equals step for step, including the unequal result for
        /// other types.
        /// </summary>
        protected virtual bool Asn1EqualsCopy1(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsCopy2(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsCopy3(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsCopy4(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsCopy5(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsCopy6(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsCopy7(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return false;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsOrOtherType1(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return true;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsOrOtherType2(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return true;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsOrOtherType3(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return true;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsOrOtherType4(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return true;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsOrOtherType5(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return true;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsOrOtherType6(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return true;
            }

            return this.str.Equals(other.str);
        }

        protected virtual bool Asn1EqualsOrOtherType7(Asn1Object asn1Object)
        {
            DerVisibleString other = asn1Object as DerVisibleString;

            if (other == null)
            {
                return true;
            }

            return this.str.Equals(other.str);
        }

        /// <summary>
        /// The converter that most other variants eventually reach. It runs the same checks in the
        /// same order, but unwraps a tagged object by calling itself, so any depth of tagging is
        /// peeled one level per call.
        /// </summary>
        public static DerVisibleString GetInstance(object obj)
        {
            if (obj == null || obj is DerVisibleString)
            {
                return (DerVisibleString)obj;
            }

            if (obj is Asn1OctetString)
            {
                return new DerVisibleString(((Asn1OctetString)obj).GetOctets());
            }

            if (obj is Asn1TaggedObject)
            {
                return GetInstance(((Asn1TaggedObject)obj).GetObject());
            }

            // Reached only after null, instance, octet-string and tagged checks all fail; the
            // message names the rejected runtime type.
            throw new ArgumentException("illegal object in GetInstance: " + Platform.GetTypeName(obj));
        }
    }
}
