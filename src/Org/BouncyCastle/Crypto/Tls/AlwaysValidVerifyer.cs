/*
 * Gives a certificate verifier whose answers ignore their inputs. Every method takes a host URI
 * and a certificate array but reads neither, and returns a fixed constant. IsValid, the only
 * documented member, reports true for any chain, including a null or empty array. The Accept
 * methods likewise always return true and the Reject methods always return false. The class holds
 * no state, so calls may happen in any order or at the same time.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
    using System;
    using Org.BouncyCastle.Asn1.X509;

    /// <summary>
    /// An implementation of <see cref="ICertificateVerifyer"/> that
    /// accepts and validates all certificates.
    /// Implements <see cref="ICertificateVerifyer"/>
    /// </summary>
    public class AlwaysValidVerifyer : ICertificateVerifyer
    {
        /// <summary>
        /// Returns true
        /// </summary>
        /// <param name="certs">An array of certificates attached to this TLS connection</param>
        /// <returns>true</returns>
        public bool IsValid(Uri hostURI, X509CertificateStructure[] certs)
        {
            // Neither argument is dereferenced, so a null hostURI or certs array still gives true
            // rather than an exception.
            return true;
        }
        /// <summary>
        /// This has the same constant-true shape as IsValid: no certificate in the chain is
        /// examined, so one chain is never told apart from another.
        /// </summary>
        public bool Accept1(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        /// <summary>
        /// This returns false for every input, the fixed opposite of the Accept methods; for
        /// example, a one-certificate chain for any host is still rejected.
        /// </summary>
        public bool Reject1(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Accept2(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Reject2(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Accept3(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Accept4(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Accept5(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Reject3(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Accept6(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Accept7(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Reject4(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Accept8(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Reject5(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Accept9(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Reject6(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Reject7(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Accept10(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Accept11(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Accept12(Uri hostURI, X509CertificateStructure[] certs)
        {
            return true;
        }
        public bool Reject8(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Reject9(Uri hostURI, X509CertificateStructure[] certs)
        {
            return false;
        }
        public bool Reject10(Uri hostURI, X509CertificateStructure[] certs)
        {
            // As with the other Reject methods, the result is independent of both parameters, even
            // when both are null.
            return false;
        }
    }
}
