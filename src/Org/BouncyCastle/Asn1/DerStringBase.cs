/*
 * Base for ASN.1 string types whose ToString and hash code both come from the subclass's
 * GetString.
 */
namespace Org.BouncyCastle.Asn1
{
    public abstract class DerStringBase
        : Asn1Object, IAsn1String
    {
        public abstract string GetString();

        public override string ToString()
        {
            return GetString();
        }

        protected override int Asn1GetHashCode()
        {
            return GetString().GetHashCode();
        }
    }
}
