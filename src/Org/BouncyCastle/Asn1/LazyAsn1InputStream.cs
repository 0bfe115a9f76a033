/*
 * Makes the ASN.1 input stream build lazy constructed objects. Each override receives the
 * definite-length stream holding one sequence's or set's contents, takes a byte array from it and
 * wraps those bytes in a LazyDerSequence or LazyDerSet. That result is returned where the base
 * class expects a DerSequence or DerSet. CreateDerSequence and CreateDerSet take their bytes
 * through ToArray, while the other overrides use DefiniteLengthInputStream methods with odd names.
 * The class adds no fields, so all reading state stays in Asn1InputStream.
 */
#pragma warning disable 1591

using System.IO;

namespace Org.BouncyCastle.Asn1
{
	/**
	 * A Definite/Indefinite stream that uses lazy evaluation.
	 */
    public class LazyAsn1InputStream
        : Asn1InputStream
    {
        /// <summary>
        /// Both constructors only forward their source, a stream or a byte array, to
        /// Asn1InputStream.
        /// </summary>
        public LazyAsn1InputStream(
            Stream inputStream)
            : base(inputStream)
        {
        }

        public LazyAsn1InputStream(
            byte[] input)
            : base(input)
        {
        }

        internal override DerSequence __BB_OBFUSCATOR_BBAAB(DefiniteLengthInputStream dIn)
        {
            // Receives the stream limited to one element's contents and returns a lazy sequence
            // over the bytes drawn from it, so the element's parts are not unpacked here.
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_AABAB());
        }

        internal override DerSet __BB_OBFUSCATOR_ABAB(DefiniteLengthInputStream dIn)
        {
            // Same pattern for sets: the bytes from the contents stream become a LazyDerSet
            // returned as the DerSet type the base expects.
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_BBBB());
        }

        internal override DerSequence __BB_OBFUSCATOR_ABAAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_BBBB());
        }

        internal override DerSet __BB_OBFUSCATOR_ABBB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_AABAB());
        }

        internal override DerSequence CreateDerSequence(DefiniteLengthInputStream dIn)
        {
            // The contents are taken as an array with ToArray and handed to LazyDerSequence, which
            // then owns those bytes for later access.
            return new LazyDerSequence(dIn.ToArray());
        }

        internal override DerSet __BB_OBFUSCATOR_BABAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_ABABB());
        }

        internal override DerSet __BB_OBFUSCATOR_BBBAB(DefiniteLengthInputStream dIn)
        {
            // Another set override built from ToArray, producing the same wrapper type as
            // CreateDerSet.
            return new LazyDerSet(dIn.ToArray());
        }

        internal override DerSequence __BB_OBFUSCATOR_BBB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_ABABB());
        }

        internal override DerSequence __BB_OBFUSCATOR_BAAAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_BBBB());
        }

        internal override DerSet __BB_OBFUSCATOR_BAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.ToArray());
        }

        internal override DerSet __BB_OBFUSCATOR_AAAAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_BBBAAB());
        }

        internal override DerSet __BB_OBFUSCATOR_BAABB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_AABAB());
        }

        internal override DerSequence __BB_OBFUSCATOR_ABBAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_AAAAB());
        }

        internal override DerSequence __BB_OBFUSCATOR_BBAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_BBBB());
        }

        internal override DerSequence __BB_OBFUSCATOR_AAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_BBBAAB());
        }

        internal override DerSet __BB_OBFUSCATOR_BBBB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_AABAB());
        }

        internal override DerSet __BB_OBFUSCATOR_AABAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_ABABB());
        }

        internal override DerSet CreateDerSet(DefiniteLengthInputStream dIn)
        {
            // Set counterpart of CreateDerSequence: the ToArray bytes of the contents stream go
            // into a LazyDerSet.
            return new LazyDerSet(dIn.ToArray());
        }

        internal override DerSet __BB_OBFUSCATOR_AAAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_BBBB());
        }

        internal override DerSet __BB_OBFUSCATOR_ABB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_ABABB());
        }

        internal override DerSet __BB_OBFUSCATOR_BABB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_AABAB());
        }

        internal override DerSequence __BB_OBFUSCATOR_BAAB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSequence(dIn.__BB_OBFUSCATOR_AAAAB());
        }

        internal override DerSet __BB_OBFUSCATOR_AABB(DefiniteLengthInputStream dIn)
        {
            return new LazyDerSet(dIn.__BB_OBFUSCATOR_BBBAAB());
        }

        internal override DerSequence __BB_OBFUSCATOR_AAABB(DefiniteLengthInputStream dIn)
        {
            // The last sequence override also uses ToArray, so its result matches that of
            // CreateDerSequence for the same contents stream.
            return new LazyDerSequence(dIn.ToArray());
        }
    }
}
