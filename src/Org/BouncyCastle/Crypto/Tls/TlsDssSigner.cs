/*
 * Adapts the DSA signer for TLS: it reports the DSA algorithm code, accepts only DSA public keys
 * and builds deterministic-nonce signers.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;

namespace Org.BouncyCastle.Crypto.Tls
{
    public class TlsDssSigner
        : TlsDsaSigner
    {
	    protected override byte SignatureAlgorithm
	    {
		    get { return Tls.SignatureAlgorithm.dsa; }
	    }

	    public override bool IsValidPublicKey(AsymmetricKeyParameter A) {
		    return A is DsaPublicKeyParameters;
	    }

        protected override IDsa CreateDsaImpl(byte A)
        {
            // Nonce k comes from an HMAC over the hash chosen by A, not from randomness.
            return new DsaSigner(new HMacDsaKCalculator(TlsUtilities.CreateHash(A)));
        }
    }
}
