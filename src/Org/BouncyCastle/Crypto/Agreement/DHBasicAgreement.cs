/*
 * Computes a basic Diffie-Hellman shared value. Init stores a private key and its group
 * parameters. CalculateAgreement then requires the peer key to use the same group, checks its
 * range and subgroup, and raises it to the private exponent modulo P.
 */
using Org.BouncyCastle.Crypto.Parameters;

namespace Org.BouncyCastle.Crypto.Agreement
{
    public class DHBasicAgreement : IBasicAgreement
    {
        private DHPrivateKeyParameters key;
        private DHParameters dhParams;
        virtual public Org.BouncyCastle.Math.BigInteger CalculateAgreement(ICipherParameters pubKey)
        {
            if (key == null)
            {
                throw new System.InvalidOperationException("Agreement algorithm not initialised");
            }
            DHPublicKeyParameters pub = (DHPublicKeyParameters)pubKey;
            // Both sides must work modulo the same P, so a peer key from another group is refused.
            if (!pub.Parameters.Equals(dhParams))
            {
                throw new System.ArgumentException("Diffie-Hellman public key has wrong parameters.");
            }
            Org.BouncyCastle.Math.BigInteger p = dhParams.P;
            Org.BouncyCastle.Math.BigInteger y = pub.Y;
            // Only 2 through P-2 pass, which excludes 0, 1 and P-1.
            if (y == null || y.CompareTo(Org.BouncyCastle.Math.BigInteger.One) <= 0
                || y.CompareTo(p.Subtract(Org.BouncyCastle.Math.BigInteger.One)) >= 0)
            {
                throw new System.ArgumentException("Diffie-Hellman public key is out of range.");
            }
            Org.BouncyCastle.Math.BigInteger q = dhParams.Q;
            // The subgroup check runs only when Q is known: y^Q mod P must equal 1.
            if (q != null && !y.ModPow(q, p).Equals(Org.BouncyCastle.Math.BigInteger.One))
            {
                throw new System.ArgumentException("Diffie-Hellman public key is not in the expected subgroup.");
            }
            Org.BouncyCastle.Math.BigInteger result = y.ModPow(key.X, p);
            if (result.Equals(Org.BouncyCastle.Math.BigInteger.One))
            {
                throw new System.InvalidOperationException("Shared key can't be 1");
            }
            return result;
        }

        virtual public void Init(ICipherParameters A)
        {
            // The attached random source is discarded, because this agreement never uses it.
            if ((A) is ParametersWithRandom) A = ((ParametersWithRandom)A).Parameters;
            if (!((A) is DHPrivateKeyParameters)) throw new System.ArgumentException("DHEngine expects DHPrivateKeyParameters");
            key = (DHPrivateKeyParameters)A;
            dhParams = key.Parameters;
        }

        virtual public int GetFieldSize()
        {
            // This is the byte length of P, rounded up: a 2048-bit P gives (2048+7)/8 = 256.
            return (key.Parameters.P.BitLength + 7) / 8;
        }
    }
}
