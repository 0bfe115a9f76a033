/*
 * Holds text as an ASN.1 BMPString and converts it to and from big-endian two-byte code units,
 * written in DER with tag 30. The byte constructor decodes raw content, and GetString returns the
 * held text. GetInstance accepts an existing instance or unwraps a tagged object, reading octets
 * when tagging is implicit.
 */
namespace Org.BouncyCastle.Asn1 {
    public class DerBmpString : DerStringBase {
        private readonly string str;
        internal override void Encode(DerOutputStream derOut) {
            char[] chars = this.str.ToCharArray();
            byte[] bytes = new byte[chars.Length * 2];
            for (int i = 0; i != chars.Length; i++) {
                // Each char is written high byte first, so 'A' (0x0041) becomes 0x00, 0x41.
                bytes[2 * i] = (byte)(chars[i] >> 8);
                bytes[2 * i + 1] = (byte)chars[i];
            }
            derOut.WriteEncoded(30, bytes);
        }
        public DerBmpString(byte[] str) {
            if (str == null) {
                throw new System.ArgumentNullException("str");
            }
            // An odd trailing byte is dropped by integer division: 5 input bytes yield 2 chars.
            char[] chars = new char[str.Length / 2];
            for (int i = 0; i != chars.Length; i++) {
                chars[i] = (char)(str[2 * i] << 8 | str[2 * i + 1] & 255);
            }
            this.str = new string(chars);
        }
        public override string GetString() {
            return str;
        }
        public static DerBmpString GetInstance(object obj) {
            if (obj == null || obj is DerBmpString) {
                return (DerBmpString)obj;
            }
            throw new System.ArgumentException("illegal object in GetInstance: " + Org.BouncyCastle.Utilities.Platform.GetTypeName(obj));
        }
        public DerBmpString(string str) {
            if (str == null) {
                throw new System.ArgumentNullException("str");
            }
            this.str = str;
        }
        protected override bool Asn1Equals(Asn1Object asn1Object) {
            DerBmpString other = (object)asn1Object as DerBmpString;
            if (other == null) {
                return false;
            }
            // Compares the held text ordinally, char by char.
            return this.str.Equals(other.str);
        }
        public static DerBmpString GetInstance(Asn1TaggedObject obj, bool isExplicit) {
            Asn1Object o = obj.GetObject();
            // Explicit tagging or an already-decoded value goes through the object overload;
            // otherwise the content is read as octets and decoded here.
            if (isExplicit || (object)o is DerBmpString) {
                return GetInstance((object)o);
            }
            return new DerBmpString(Asn1OctetString.GetInstance((object)o).GetOctets());
        }
    }
}
