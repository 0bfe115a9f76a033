/*
 * Reads the elements of a DER-encoded SEQUENCE through an Asn1StreamParser, either one at a time
 * or as a whole DerSequence. Every method forwards to the single _parser handed in at
 * construction, and the class holds no state beyond that reference. Methods returning
 * IAsn1Convertible pass the parser's result straight back. Methods returning Asn1Object wrap a
 * vector from the parser in a new DerSequence. Unlike DerSetParser, no sorting flag is passed
 * anywhere here.
 */
namespace Org.BouncyCastle.Asn1
{
    public class DerSequenceParser
        : Asn1SequenceParser, IAsn1Convertible
    {
        /// <summary>
        /// Set once by the internal constructor and never replaced. Only code in this assembly that
        /// already has a stream parser can create an instance.
        /// </summary>
        private readonly Asn1StreamParser _parser;

        internal DerSequenceParser(Asn1StreamParser parser)
        {
            this._parser = parser;
        }

        public IAsn1Convertible __BB_OBFUSCATOR_AAB()
        {
            return _parser.__BB_OBFUSCATOR_BAAB();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BABAB()
        {
            return _parser.__BB_OBFUSCATOR_BABAB();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_ABB()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_ABBB()
        {
            return _parser.__BB_OBFUSCATOR_BABBAB();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_AABAB()
        {
            return _parser.__BB_OBFUSCATOR_BBAABB();
        }

        public Asn1Object __BB_OBFUSCATOR_BABB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBAAB());
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BAAAB()
        {
            return _parser.__BB_OBFUSCATOR_BBAABB();
        }

        public Asn1Object __BB_OBFUSCATOR_BBAB()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BBB()
        {
            return _parser.__BB_OBFUSCATOR_BAAB();
        }

        public Asn1Object __BB_OBFUSCATOR_ABAB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_AABAB());
        }

        public Asn1Object __BB_OBFUSCATOR_ABBAB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBAB());
        }

        /// <summary>
        /// Builds the Asn1Object form required by IAsn1Convertible by passing the vector from
        /// _parser.ReadVector() to a new DerSequence.
        /// </summary>
        public Asn1Object ToAsn1Object()
        {
            return new DerSequence(_parser.ReadVector());
        }

        public Asn1Object __BB_OBFUSCATOR_BAB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBAAB());
        }

        public IAsn1Convertible __BB_OBFUSCATOR_AAAAB()
        {
            return _parser.__BB_OBFUSCATOR_BABBAB();
        }

        public Asn1Object __BB_OBFUSCATOR_AAABB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBAB());
        }

        public Asn1Object __BB_OBFUSCATOR_AABB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBAAB());
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BBBB()
        {
            return _parser.__BB_OBFUSCATOR_BABAB();
        }

        public Asn1Object __BB_OBFUSCATOR_BBBAB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBBBB());
        }

        public Asn1Object __BB_OBFUSCATOR_BAABB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_AAABAB());
        }

        public Asn1Object __BB_OBFUSCATOR_BBAAB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_AAABAB());
        }

        public Asn1Object __BB_OBFUSCATOR_ABAAB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBAB());
        }

        /// <summary>
        /// Returns whatever _parser.ReadObject() gives for the next element, with no wrapping or
        /// checks added here.
        /// </summary>
        public IAsn1Convertible ReadObject()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BAAB()
        {
            return _parser.__BB_OBFUSCATOR_BABBAB();
        }

        public Asn1Object __BB_OBFUSCATOR_AAAB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BBAAB());
        }

        public Asn1Object __BB_OBFUSCATOR_BB()
        {
            return new DerSequence(_parser.__BB_OBFUSCATOR_BAABAB());
        }
    }
}
