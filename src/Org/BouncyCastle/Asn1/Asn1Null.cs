/*
 * Gives every ASN.1 NULL value the same text form, "NULL", when printed.
 */
namespace Org.BouncyCastle.Asn1
{
    public abstract class Asn1Null : Asn1Object
    {
        internal Asn1Null()
        {
        }

        public override string ToString()
        {
            return "NULL";
        }
    }
}
