/*
 * Represents an ASN.1 GraphicString value as the raw content bytes it holds, with no
 * interpretation of the characters. Instances come from the constructor, which copies the given
 * bytes; from the static GetInstance family, which passes through existing instances or parses a
 * DER byte array; or from the tagged-object factories, which either delegate to a GetInstance
 * variant or take the octets of an implicitly tagged OCTET STRING. The single octets array is the
 * shared state. Equality, hashing, string conversion and encoding all read it, and the public
 * getters hand out copies so that it stays unchanged after construction.
 */
using System;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
    /// <summary>
    /// Immutable holder of GraphicString content bytes; every member below reads the one octets
    /// field and none writes it after the constructor.
    /// </summary>
    public class DerGraphicString
        : DerStringBase
    {

        /// <summary>
        /// Content bytes only, without tag or length; set once in the constructor from a private
        /// copy and never exposed directly.
        /// </summary>
        private readonly byte[] octets;

        /// <summary>
        /// Hashes the same byte array that Asn1Equals compares, so two instances with equal content
        /// always produce equal hash codes.
        /// </summary>
        protected override int Asn1GetHashCode()
        {
            return Arrays.GetHashCode(octets);
        }

        /// <summary>
        /// Same conversion rules as GetInstance: null or an existing instance is returned as is, a
        /// byte array is parsed, and anything else is rejected; only the exception texts differ.
        /// </summary>
        public static DerGraphicString GetInstanceAlt1(object obj)
        {
            // A null input falls into this branch and comes back as null rather than throwing, so
            // callers must check the result.
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            // Only a byte array is parsed; other ASN.1 objects, even ones holding the same
            // content, are rejected by the final throw.
            if (obj is byte[])
            {
                try
                {
                    // Two different failures arrive here: bytes that do not parse, and bytes that
                    // parse to another ASN.1 type, where the cast throws InvalidCastException.
                    // Both are caught below.
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    // Rewraps every parsing or cast failure as ArgumentException, adding the inner
                    // exception's text to the message.
                    throw new ArgumentException("sv" + e.ToString(), "ar");
                }
            }
            // Reached for any input that is not null, not a DerGraphicString and not a byte array;
            // the message carries that input's type name.
            throw new ArgumentException("166" + Platform.GetTypeName(obj), ", defaulting to Types.VideoCaptureMode.UNKNOWN.");
        }

        /// <summary>
        /// Differs from GetInstance only in the exception texts; GetTaggedInstanceAlt3 delegates to
        /// it.
        /// </summary>
        public static DerGraphicString GetInstanceAlt2(object obj)
        {
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            if (obj is byte[])
            {
                try
                {
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("unknown encoding in name: " + e.ToString(), "unknown tag ");
                }
            }
            throw new ArgumentException("Stanowisko - tapicerka" + Platform.GetTypeName(obj), "domain");
        }

        /// <summary>
        /// Byte-for-byte equality check with the same logic as Asn1Equals; an argument that is not
        /// a DerGraphicString, including null, gives false.
        /// </summary>
        protected virtual bool IsEqualAlt1(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            // Two empty arrays compare equal, so two instances with no content are equal.
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Returns a fresh copy, so a caller that changes the result cannot alter this instance's
        /// content or its hash code.
        /// </summary>
        public byte[] GetOctetsAlt1()
        {
            return Arrays.Clone(octets);
        }

        /// <summary>
        /// Uses the same computation as Asn1GetHashCode.
        /// </summary>
        protected virtual int HashCodeAlt1()
        {
            return Arrays.GetHashCode(octets);
        }

        /// <summary>
        /// Takes the raw content bytes directly; no character-set check is made, so any byte values
        /// are accepted.
        /// </summary>
        public DerGraphicString(byte[] encoding)
        {
            // Copying keeps later changes to the caller's array from reaching this instance;
            // without it, equality and hashing could change after construction.
            this.octets = Arrays.Clone(encoding);
        }

        public byte[] GetOctetsAlt2()
        {
            return Arrays.Clone(octets);
        }

        protected virtual bool IsEqualAlt2(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        public byte[] GetOctetsAlt3()
        {
            return Arrays.Clone(octets);
        }

        /// <summary>
        /// Turns the content into a string with Strings.FromByteArray, converting the bytes one by
        /// one and ignoring any character set.
        /// </summary>
        public override string GetString()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        protected virtual int HashCodeAlt2()
        {
            return Arrays.GetHashCode(octets);
        }

        protected virtual bool IsEqualAlt3(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Hands the stored octets to the output stream together with the number 117.
        /// </summary>
        internal virtual void EncodeAlt1(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBBBBB(117, this.octets);
        }

        /// <summary>
        /// The equality that the ASN.1 base class uses: only another DerGraphicString with
        /// identical content bytes is equal, and the tag is never compared.
        /// </summary>
        protected override bool Asn1Equals(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Hands the stored octets to the output stream together with the number 31.
        /// </summary>
        internal virtual void EncodeAlt2(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBBBBB(31, this.octets);
        }

        protected virtual bool IsEqualAlt4(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        protected virtual bool IsEqualAlt5(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Main getter for the content; each call allocates a new copy, so repeated calls return
        /// distinct arrays with equal contents.
        /// </summary>
        public byte[] GetOctets()
        {
            return Arrays.Clone(octets);
        }

        public virtual string GetStringAlt1()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        public virtual string GetStringAlt2()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        public byte[] GetOctetsAlt4()
        {
            return Arrays.Clone(octets);
        }

        /// <summary>
        /// Delegates to GetInstanceAlt5 in the explicit case; otherwise follows the same rules as
        /// GetInstance(Asn1TaggedObject, bool).
        /// </summary>
        public static DerGraphicString GetTaggedInstanceAlt1(Asn1TaggedObject taggedObject, bool isExplicit)
        {
            Asn1Object baseObject = taggedObject.GetObject();
            // An instance that is already a DerGraphicString is used even when isExplicit is
            // false, because the tagged object has already decoded the inner value.
            if (isExplicit || baseObject is DerGraphicString)
            {
                return GetInstanceAlt5(baseObject);
            }
            // Implicit case: the base object must be an Asn1OctetString, or the cast throws
            // InvalidCastException. Its octets become the content and are copied again by the
            // constructor.
            return new DerGraphicString(((Asn1OctetString)baseObject).GetOctets());
        }

        public static DerGraphicString GetInstanceAlt3(object obj)
        {
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            if (obj is byte[])
            {
                try
                {
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("Wywrotka" + e.ToString(), "[");
                }
            }
            throw new ArgumentException("payload" + Platform.GetTypeName(obj), "Persian");
        }

        public static DerGraphicString GetInstanceAlt4(object obj)
        {
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            if (obj is byte[])
            {
                try
                {
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("GostR3410-2001-CryptoPro-XchA" + e.ToString(), "E95E4A5F737059DC60DFC7AD95B3D8139515620F");
                }
            }
            throw new ArgumentException("en" + Platform.GetTypeName(obj), "ElGamal engine not initialised");
        }

        public virtual string GetStringAlt3()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        protected virtual int HashCodeAlt3()
        {
            return Arrays.GetHashCode(octets);
        }

        public byte[] GetOctetsAlt5()
        {
            return Arrays.Clone(octets);
        }

        protected virtual bool IsEqualAlt6(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        protected virtual bool IsEqualAlt7(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Main conversion entry point. For example, the DER bytes 19 02 41 42 (universal tag 25,
        /// length 2) parse to an instance whose content is the two bytes 41 42, while the bytes of
        /// an INTEGER parse but fail the cast and end in ArgumentException.
        /// </summary>
        public static DerGraphicString GetInstance(object obj)
        {
            // A null input returns null, and an existing instance is returned as the same object,
            // not a copy.
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            if (obj is byte[])
            {
                try
                {
                    // Parses one complete ASN.1 object from the array; the cast then decides
                    // whether it is accepted.
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    // The parameter name "obj" in the exception matches this method's own
                    // parameter.
                    throw new ArgumentException("encoding error in GetInstance: " + e.ToString(), "obj");
                }
            }
            // For example, passing a string ends here with the message naming its type.
            throw new ArgumentException("illegal object in GetInstance: " + Platform.GetTypeName(obj), "obj");
        }

        public static DerGraphicString GetInstanceAlt5(object obj)
        {
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            if (obj is byte[])
            {
                try
                {
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("GENDER_UNKNOWN" + e.ToString(), " not initialised");
                }
            }
            throw new ArgumentException("2.1" + Platform.GetTypeName(obj), "[");
        }

        public virtual string GetStringAlt4()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        /// <summary>
        /// Delegates to GetInstanceAlt1 in the explicit case; the implicit path is the same as in
        /// GetInstance(Asn1TaggedObject, bool).
        /// </summary>
        public static DerGraphicString GetTaggedInstanceAlt2(Asn1TaggedObject taggedObject, bool isExplicit)
        {
            Asn1Object baseObject = taggedObject.GetObject();
            if (isExplicit || baseObject is DerGraphicString)
            {
                return GetInstanceAlt1(baseObject);
            }
            return new DerGraphicString(((Asn1OctetString)baseObject).GetOctets());
        }

        protected virtual int HashCodeAlt4()
        {
            return Arrays.GetHashCode(octets);
        }

        protected virtual bool IsEqualAlt8(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        protected virtual bool IsEqualAlt9(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }
        protected virtual bool IsEqualAlt10(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        public virtual string GetStringAlt5()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }
        
        public byte[] GetOctetsAlt6()
        {
            return Arrays.Clone(octets);
        }

        /// <summary>
        /// Hands the stored octets to the output stream together with the number -14.
        /// </summary>
        internal virtual void EncodeAlt3(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBBBB(-14, this.octets);
        }

        public static DerGraphicString GetTaggedInstanceAlt3(Asn1TaggedObject taggedObject, bool isExplicit)
        {
            Asn1Object baseObject = taggedObject.GetObject();
            if (isExplicit || baseObject is DerGraphicString)
            {
                return GetInstanceAlt2(baseObject);
            }
            return new DerGraphicString(((Asn1OctetString)baseObject).GetOctets());
        }

        /// <summary>
        /// Writes the stored content under the GraphicString universal tag, which is 25 in ASN.1;
        /// the stream adds the tag and the length in front of the octets.
        /// </summary>
        internal override void Encode(DerOutputStream derOut)
        {
            derOut.WriteEncoded(Asn1Tags.GraphicString, this.octets);
        }

        protected virtual bool IsEqualAlt11(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        public virtual string GetStringAlt6()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        /// <summary>
        /// Reads the value inside a tagged object. With isExplicit true, the inner object must
        /// itself be a GraphicString; with it false, the tag has replaced the GraphicString tag,
        /// and the inner object arrives as an OCTET STRING.
        /// </summary>
        public static DerGraphicString GetInstance(Asn1TaggedObject taggedObject, bool isExplicit)
        {
            Asn1Object baseObject = taggedObject.GetObject();
            // Explicit tagging, or an inner value already decoded as DerGraphicString, goes
            // through GetInstance, so an explicit inner object of any other ASN.1 type ends in
            // ArgumentException.
            if (isExplicit || baseObject is DerGraphicString)
            {
                return GetInstance(baseObject);
            }
            // A null taggedObject never reaches this point, since the GetObject call above throws
            // NullReferenceException first.
            return new DerGraphicString(((Asn1OctetString)baseObject).GetOctets());
        }

        /// <summary>
        /// Same conversion rules as GetInstance with different exception texts; both
        /// GetTaggedInstanceAlt4 and GetTaggedInstanceAlt5 delegate to it.
        /// </summary>
        public static DerGraphicString GetInstanceAlt6(object obj)
        {
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            if (obj is byte[])
            {
                try
                {
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("MobileAdsMainThreadExecuter" + e.ToString(), "application/octet-stream");
                }
            }
            throw new ArgumentException("01" + Platform.GetTypeName(obj), "withECDSA");
        }

        /// <summary>
        /// Same conversion as GetString; Strings here resolves to
        /// Org.BouncyCastle.Utilities.Strings through the using directive.
        /// </summary>
        public virtual string GetStringAlt7()
        {
            return Strings.FromByteArray(octets);
        }

        protected virtual bool IsEqualAlt12(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        protected virtual int HashCodeAlt5()
        {
            return Arrays.GetHashCode(octets);
        }

        public byte[] GetOctetsAlt7()
        {
            return Arrays.Clone(octets);
        }

        public virtual string GetStringAlt8()
        {
            return Strings.FromByteArray(octets);
        }

        /// <summary>
        /// Same conversion rules as GetInstance; a null input returns null, and the exception
        /// messages differ.
        /// </summary>
        public static DerGraphicString GetInstanceAlt7(object obj)
        {
            if (obj == null || obj is DerGraphicString)
            {
                return (DerGraphicString)obj;
            }
            if (obj is byte[])
            {
                try
                {
                    return (DerGraphicString)Asn1Object.FromByteArray((byte[]) obj);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("GOST3410" + e.ToString(), "_");
                }
            }
            throw new ArgumentException("6277101735386680763835789423207666416083908700390324961279" + Platform.GetTypeName(obj), "%");
        }

        protected virtual bool IsEqualAlt13(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Explicit case goes through GetInstanceAlt6; implicit inner values must be OCTET STRINGs,
        /// as in the other tagged factories.
        /// </summary>
        public static DerGraphicString GetTaggedInstanceAlt4(Asn1TaggedObject taggedObject, bool isExplicit)
        {
            Asn1Object baseObject = taggedObject.GetObject();
            if (isExplicit || baseObject is DerGraphicString)
            {
                return GetInstanceAlt6(baseObject);
            }
            return new DerGraphicString(((Asn1OctetString)baseObject).GetOctets());
        }

        /// <summary>
        /// Hands the stored octets to the output stream together with the number -128.
        /// </summary>
        internal virtual void EncodeAlt4(DerOutputStream derOut)
        {
            derOut.__BB_OBFUSCATOR_BBBBBB(-128, this.octets);
        }

        protected virtual int HashCodeAlt6()
        {
            return Arrays.GetHashCode(octets);
        }

        public virtual string GetStringAlt9()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        public byte[] GetOctetsAlt8()
        {
            return Arrays.Clone(octets);
        }

        protected virtual bool IsEqualAlt14(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        protected virtual bool IsEqualAlt15(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        public virtual string GetStringAlt10()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        protected virtual int HashCodeAlt7()
        {
            return Arrays.GetHashCode(octets);
        }

        protected virtual bool IsEqualAlt16(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Behaves the same as GetTaggedInstanceAlt4, delegating explicit and already-decoded cases
        /// to GetInstanceAlt6.
        /// </summary>
        public static DerGraphicString GetTaggedInstanceAlt5(Asn1TaggedObject taggedObject, bool isExplicit)
        {
            Asn1Object baseObject = taggedObject.GetObject();
            if (isExplicit || baseObject is DerGraphicString)
            {
                return GetInstanceAlt6(baseObject);
            }
            return new DerGraphicString(((Asn1OctetString)baseObject).GetOctets());
        }

        protected virtual int HashCodeAlt8()
        {
            return Arrays.GetHashCode(octets);
        }

        /// <summary>
        /// Same per-byte conversion as GetString; every call builds a new string from the stored
        /// octets.
        /// </summary>
        public virtual string GetStringAlt11()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }

        protected virtual bool IsEqualAlt17(Asn1Object asn1Object)
        {
            DerGraphicString other = asn1Object as DerGraphicString;
            if (other == null)
            {
                return false;
            }
            return Arrays.AreEqual(this.octets, other.octets);
        }

        /// <summary>
        /// Same result as GetString for the same content, since both read the octets through
        /// Strings.FromByteArray.
        /// </summary>
        public virtual string GetStringAlt12()
        {
            return Org.BouncyCastle.Utilities.Strings.FromByteArray(octets);
        }
    }
}
