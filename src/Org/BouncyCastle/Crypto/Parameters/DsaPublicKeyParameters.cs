/*
 * Pairs a DSA public value y with the DSA domain parameters held by the base class, and rejects a
 * null y when constructed. Equality and hashing combine y with the base class's own comparison and
 * hash.
 */
using System;

namespace Org.BouncyCastle.Crypto.Parameters
{
    public class DsaPublicKeyParameters : DsaKeyParameters
    {
        private readonly Org.BouncyCastle.Math.BigInteger y;

        public Org.BouncyCastle.Math.BigInteger Y => this.y;

        public override bool Equals(object obj)
        {
            if (obj == (object)this)
                return true;
            DsaPublicKeyParameters other = obj as DsaPublicKeyParameters;
            if (other == null)
                return false;
            // Defers to the protected overload, which requires y and the base state to both match.
            return this.Equals(other);
        }

        public DsaPublicKeyParameters(Org.BouncyCastle.Math.BigInteger y, DsaParameters parameters)
          : base(false, parameters)
        {
            if (y == null)
                throw new ArgumentNullException(nameof(y));
            this.y = y;
        }

        protected bool Equals(DsaPublicKeyParameters other)
        {
            return this.y.Equals((object)other.y) && base.Equals((DsaKeyParameters)other);
        }

        public override int GetHashCode()
        {
            // Mixes y's hash into the base hash by XOR, covering the same two parts that Equals
            // compares.
            return this.y.GetHashCode() ^ base.GetHashCode();
        }
    }
}
