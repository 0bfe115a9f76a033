namespace Org.BouncyCastle.Asn1
{
    public class DerSetParser
        : Asn1SetParser, IAsn1Convertible
    {
        /// <summary>
        /// Fixed by the internal constructor and never replaced.
        /// </summary>
        private readonly Asn1StreamParser _parser;

        internal DerSetParser(Asn1StreamParser parser)
        {
            this._parser = parser;
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BBAB()
        {
            return _parser.__BB_OBFUSCATOR_BAAB();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_AAB()
        {
            return _parser.__BB_OBFUSCATOR_BBBAAB();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_ABBB()
        {
            return _parser.__BB_OBFUSCATOR_BBBAB();
        }

        /// <summary>
        /// The only builder here that sorts: the vector from ReadVector goes through DerSet's Sort,
        /// so the resulting order may differ from the order read.
        /// </summary>
        public Asn1Object __BB_OBFUSCATOR_BAAAB()
        {
            return new DerSet(_parser.ReadVector(), true);
        }

        public IAsn1Convertible __BB_OBFUSCATOR_AAAB()
        {
            return _parser.__BB_OBFUSCATOR_BBAABB();
        }

        public Asn1Object __BB_OBFUSCATOR_BAB()
        {
            return new DerSet(_parser.__BB_OBFUSCATOR_BAABAB(), false);
        }

        public Asn1Object __BB_OBFUSCATOR_AABB()
        {
            return new DerSet(_parser.__BB_OBFUSCATOR_BBAAB(), false);
        }

        public Asn1Object __BB_OBFUSCATOR_AAAAB()
        {
            return new DerSet(_parser.__BB_OBFUSCATOR_AAABAB(), false);
        }

        public IAsn1Convertible __BB_OBFUSCATOR_ABB()
        {
            return _parser.ReadObject();
        }

        /**
		 * read the next object.
		 *
		 * @return the next object in the set, null if none left.
		 */
        public IAsn1Convertible ReadObject()
        {
            return _parser.ReadObject();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BAAB()
        {
            return _parser.__BB_OBFUSCATOR_BBBAB();
        }

        /// <summary>
        /// Keeps elements exactly as read by passing false, so the set's encoding follows the input
        /// order rather than a re-sorted one.
        /// </summary>
        public Asn1Object ToAsn1Object()
        {
            return new DerSet(_parser.ReadVector(), false);
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BBB()
        {
            return _parser.__BB_OBFUSCATOR_BBBAAB();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BBBB()
        {
            return _parser.__BB_OBFUSCATOR_BABBAB();
        }

        public Asn1Object __BB_OBFUSCATOR_BB()
        {
            return new DerSet(_parser.__BB_OBFUSCATOR_BAABAB(), false);
        }

        public IAsn1Convertible __BB_OBFUSCATOR_BABB()
        {
            return _parser.__BB_OBFUSCATOR_BABBAB();
        }

        public IAsn1Convertible __BB_OBFUSCATOR_ABAB()
        {
            return _parser.__BB_OBFUSCATOR_BABBAB();
        }
    }
}
