/*
 * Carries an IA5 string extension value as its own type, copying the text of a given DerIA5String
 * into the base at construction. Each parameterless method in the marked region returns a fixed
 * literal followed by that inherited text, reading nothing else and changing nothing, so the order
 * of calls does not matter. Some are declared virtual here and others override base-type members
 * of the same name. ToString puts a type label in front of the same value.
 */
using System;

namespace Org.BouncyCastle.Asn1.Misc
{
	/**
	 * Verisign czag extension Object Identifier - VeriSign$CZAG (Client zIP Address Greeking)
	 */
	public class VerisignCzagExtension
		: DerIA5String
	{
        #region BB_PATCH-START
        /// <summary>
        /// Each of these virtual methods joins a one-off literal with GetString. A derived class
        /// may override any of them on its own, since none depends on another.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_AAB()
        {
            return "]" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_AAAB()
        {
            return "FALSE" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_AB()
        {
            return "no" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_ABAB()
        {
            return "zh-TW" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_BAB()
        {
            return "ur" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_BBB()
        {
            return "m" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_ABB()
        {
            return "Close - WebSocket Implementation already null!" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_BAAB()
        {
            return "TechnologiesButton" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_BB()
        {
            return "1.2.840.113549.1.5.11" + GetString();
        }
        /// <summary>
        /// Overrides run here even when the object is held through a base-type reference. The
        /// literal returned therefore comes from this class rather than from whatever the base
        /// declares.
        /// </summary>
        public override System.String __BB_OBFUSCATOR_AAABB()
        {
            return String.Concat("ar-KW", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BABBB()
        {
            return String.Concat(")", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BAABB()
        {
            // String.Concat copies the braces verbatim, so {0} stays literal text in the result.
            // It only becomes a placeholder if a caller later passes the string to a formatting
            // method.
            return String.Concat("Proxy-Authorization: {0}", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABABB()
        {
            return String.Concat("1.12", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AABBB()
        {
            return String.Concat("Jacob", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBBAB()
        {
            return String.Concat("ReceiveThread - Closed!", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABBAB()
        {
            return String.Concat("unstructuredName", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BABAB()
        {
            return String.Concat("Not enough data to read", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AABAB()
        {
            return String.Concat("6b8cf07d4ca75c88957d9d670591", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBAAB()
        {
            return String.Concat("tid=", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AAAAB()
        {
            return String.Concat("EC private key required for signing", GetString());
        }
        /// <summary>
        /// Like every method in the region, this builds its result fresh on each call from the
        /// current stored text, with no caching.
        /// </summary>
        public override System.String __BB_OBFUSCATOR_BABB()
        {
            return String.Concat("value invalid for SecT571FieldElement", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABBB()
        {
            return String.Concat("getSessionPercentile", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AABB()
        {
            return String.Concat("Dummy ", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BAAAB()
        {
            return String.Concat("1.2.840.113549.1.12.10.1.3", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABAAB()
        {
            return String.Concat("I", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBAB()
        {
            return String.Concat("percentOfIncreasePriceOfCars", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBBB()
        {
            // The four placeholders {0} through {3} are not filled here. The returned string still
            // contains them, followed directly by the stored text, until some formatting call
            // supplies arguments.
            return String.Concat("Polling - Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2} Uri: {3}", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBABB()
        {
            return String.Concat("false", GetString());
        }
        #endregion //BB_PATCH-END
        /// <summary>
        /// VerisignCzagExtension constructor.
        /// </summary>
        /// <param name="str">
        ///     The IA5 string value.
        /// </param>
        public VerisignCzagExtension(DerIA5String str)
			: base(str.GetString())
		{
		}

        /// <summary>
        /// To String Method
        /// </summary>
        /// <returns>A string representation of the extension value.</returns>
        public override string ToString()
		{
			// For a value whose GetString returns abc this yields VerisignCzagExtension: abc. The
			// label and colon-space come first, matching the form of
			// NetscapeRevocationUrl.ToString.
			return "VerisignCzagExtension: " + GetString();
		}
	}
}
