/*
 * Wraps an IA5 string value as a distinct type whose text is copied from another DerIA5String at
 * construction and read back through the inherited GetString. A long block of parameterless
 * methods each puts its own fixed literal in front of that same inherited value and returns the
 * joined string. None of them takes input, changes state or calls another, so they can be called
 * in any order and any number of times with the same result. Some are declared virtual here and
 * others override members of the same name from a base type, so calls through a base-type
 * reference reach the versions below. ToString adds a readable label in the same way.
 */
using System;

namespace Org.BouncyCastle.Asn1.Misc
{
	/**
	 * Netscape revocation URL object.
	 * <p>
	 * Netscape URL extensions.
	 * </p>
	 */
	public class NetscapeRevocationUrl
		: DerIA5String
	{
        #region BB_PATCH_Start

        /// <summary>
        /// Declared virtual here, so a subclass may replace it on its own. The result is the fixed
        /// prefix followed directly by the stored IA5 text with no separator, so a stored value of
        /// x gives the prefix with x appended.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_AAAB()
        {
            // Plain + concatenation, used here, and String.Concat, used by the overrides below,
            // produce the same joined string. The two forms differ only in syntax.
            return "HMAC-RIPEMD160" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_AAB()
        {
            return "0.0#" + GetString();
        }
        /// <summary>
        /// Because this overrides a base-type member, a call made through a base-type reference
        /// lands here. The prefix returned therefore depends on the runtime type rather than the
        /// declared one.
        /// </summary>
        public override System.String __BB_OBFUSCATOR_AAAAAB()
        {
            // The literal always comes first. A caller that wants the stored text back from this
            // result must strip exactly that literal's length from the front.
            return String.Concat("RIPEMD256withRSA", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AAABB()
        {
            return String.Concat("Sprites/achievements", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AABBB()
        {
            return String.Concat("(Lcom/google/android/gms/common/api/GoogleApiClient;)I", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AAABAB()
        {
            return String.Concat("04009D73616F35F4AB1407D73562C10F00A52830277958EE84D1315ED31886", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AABAB()
        {
            return String.Concat("GZipStream", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AAAAB()
        {
            return String.Concat(".36", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AABB()
        {
            return String.Concat("reconnect_error", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BAAAAB()
        {
            return String.Concat("F1FD178C0B3AD58F10126DE8CE42435B53DC67E140D2BF941FFDD459C6D655E1", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBBAAB()
        {
            return String.Concat("Title", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBAAAB()
        {
            return String.Concat("secp224k1", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBBB()
        {
            return String.Concat("Georgian", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBBAB()
        {
            return String.Concat("01", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BAABAB()
        {
            return String.Concat("Car value", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBABAB()
        {
            return String.Concat("Stand ", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BABAAB()
        {
            return String.Concat("output buffer too short", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABAAB()
        {
            return String.Concat("bitLength", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BABBB()
        {
            return String.Concat("currentActivity", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABBAAB()
        {
            return String.Concat("Content of description", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBAAB()
        {
            return String.Concat("ConnectionToken", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBABB()
        {
            return String.Concat("Indirect Reference: ", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABAAAB()
        {
            return String.Concat("unexpected end-of-contents marker", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BAAAB()
        {
            return String.Concat("PBEWITHHMACSHA1", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABBBB()
        {
            return String.Concat("+2%", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABABAB()
        {
            return String.Concat("Arabic/Kuwait", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BABAB()
        {
            return String.Concat("-e4437ed6010e88286f547fa90abfe4c3", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BABB()
        {
            // The long digit run is a string literal, not a number, so nothing is parsed and
            // nothing can overflow. It is joined as text like every other prefix.
            return "70390085352083305199547718019018437841079516630045180471284346843705633502616" + GetString();
        }
        public override System.String __BB_OBFUSCATOR_BAABB()
        {
            return String.Concat("invalid characters encountered in Hex data", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABBAB()
        {
            return String.Concat("I2 Language", GetString());
        }
        public override System.String __BB_OBFUSCATOR_ABBB()
        {
            return String.Concat("x ", GetString());
        }
        public override System.String __BB_OBFUSCATOR_AABAAB()
        {
            return String.Concat("Progress", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBBBB()
        {
            return String.Concat("C302F41D932A36CDA7A3463093D18DB78FCE476DE1A86294", GetString());
        }
        public override System.String __BB_OBFUSCATOR_BBAB()
        {
            return "secure" + GetString();
        }
        public override System.String __BB_OBFUSCATOR_ABABB()
        {
            return String.Concat("-KoniecBadania", GetString());
        }
        /// <summary>
        /// Follows the same prefix-then-value pattern as the virtual methods at the top of the
        /// region. No method here caches its result, so each call builds a new string from the
        /// current stored text.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_BAAB()
        {
            return "Luis" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_BAB()
        {
            return "Stewart" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_BBB()
        {
            return "MD5" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_ABAB()
        {
            return "1.3.36.8.3.14" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_BB()
        {
            return "EC private key required for signing" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_AB()
        {
            return "not an instance of the correct type" + GetString();
        }
        public virtual string __BB_OBFUSCATOR_ABB()
        {
            return " not initialised" + GetString();
        }
        #endregion //BB_PATCH_End

        /**
		 * Constructor from a given details.
		 * <p>
		 * Only Ia5String is permitted.
		 * </p>
         */
        public NetscapeRevocationUrl(
			DerIA5String str) : base(str.GetString())
		{
		}

		/// <summary>
		/// Gives a labelled form for logging or display: a value whose GetString returns abc prints
		/// as NetscapeRevocationUrl: abc. Because this overrides ToString, any string formatting of
		/// the object uses this label.
		/// </summary>
		public override string ToString()
		{
			return "NetscapeRevocationUrl: " + GetString();
		}
	}
}
