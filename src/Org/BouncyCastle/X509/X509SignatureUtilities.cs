/*
 * Builds a readable signature algorithm name from an X.509 AlgorithmIdentifier. GetSignatureName
 * checks whether parameters are present and not DER NULL. For RSASSA-PSS and ECDSA with SHA-2 it
 * pulls the digest OID out of those parameters and passes it to GetDigestAlgName, which maps known
 * digest OIDs to short names. Every other case returns the algorithm's dotted OID string.
 */
using System;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Oiw;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.X509
{
	internal class X509SignatureUtilities
	{
	    internal static string GetSignatureName(AlgorithmIdentifier sigAlgId)
        {
            Asn1Encodable parameters = sigAlgId.Parameters;
            // Missing parameters and an explicit DER NULL both carry no digest, so they fall
            // through to the raw OID.
            if (parameters != null && !derNull.Equals(parameters))
            {
                if (sigAlgId.Algorithm.Equals(PkcsObjectIdentifiers.IdRsassaPss))
                {
                    RsassaPssParameters rsassaPssParams = RsassaPssParameters.GetInstance(parameters);
                    // Only the hash field is read; for example, a SHA-256 hash OID yields
                    // "SHA256withRSAandMGF1", whatever the MGF and salt settings.
                    return X509SignatureUtilities.GetDigestAlgName(rsassaPssParams.HashAlgorithm.Algorithm) + "withRSAandMGF1";
                }
                if (sigAlgId.Algorithm.Equals(X9ObjectIdentifiers.ECDsaWithSha2))
                {
                    Asn1Sequence ecDsaParams = Asn1Sequence.GetInstance(parameters);
                    // The first sequence element is cast straight to an OID, so a non-OID element
                    // throws InvalidCastException.
                    return X509SignatureUtilities.GetDigestAlgName((DerObjectIdentifier) ecDsaParams[0]) + "withECDSA";
                }
            }
            // Also reached for parameterised algorithms other than the two handled above.
            return sigAlgId.Algorithm.Id;
        }

        private static string GetDigestAlgName(DerObjectIdentifier digestAlgOid)
        {
            if (PkcsObjectIdentifiers.MD5.Equals(digestAlgOid))
            {
                return "MD5";
            }
            if (OiwObjectIdentifiers.IdSha1.Equals(digestAlgOid))
            {
                return "SHA1";
            }
            if (NistObjectIdentifiers.IdSha224.Equals(digestAlgOid))
            {
                return "SHA224";
            }
            if (NistObjectIdentifiers.IdSha256.Equals(digestAlgOid))
            {
                return "SHA256";
            }
            if (NistObjectIdentifiers.IdSha384.Equals(digestAlgOid))
            {
                return "SHA384";
            }
            if (NistObjectIdentifiers.IdSha512.Equals(digestAlgOid))
            {
                return "SHA512";
            }
            if (TeleTrusTObjectIdentifiers.RipeMD128.Equals(digestAlgOid))
            {
                return "RIPEMD128";
            }
            if (TeleTrusTObjectIdentifiers.RipeMD160.Equals(digestAlgOid))
            {
                return "RIPEMD160";
            }
            if (TeleTrusTObjectIdentifiers.RipeMD256.Equals(digestAlgOid))
            {
                return "RIPEMD256";
            }
            if (CryptoProObjectIdentifiers.GostR3411.Equals(digestAlgOid))
            {
                return "GOST3411";
            }
            // Unrecognised digests come back as their dotted OID string.
            return digestAlgOid.Id;
        }

		internal static void SetSignatureParameters(ISigner signer, Asn1Encodable parameters)
		{
		    if (parameters != null && !derNull.Equals(parameters)) { } 
		}
		
		private static readonly Asn1Null derNull = DerNull.Instance;
    }
}
