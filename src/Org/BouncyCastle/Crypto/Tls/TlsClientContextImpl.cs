/*
 * Client-side TLS context that keeps the base context state and reports itself as not the server.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	internal class TlsClientContextImpl
		: AbstractTlsContext, TlsClientContext
	{
		/// <summary>
		/// Passes the random source and security parameters straight to the base context.
		/// </summary>
		internal TlsClientContextImpl(Org.BouncyCastle.Security.SecureRandom secureRandom, SecurityParameters
			 securityParameters)
			: base(secureRandom, securityParameters)
		{
		}

		public override bool IsServer
		{
			get
			{
				return false;
			}
		}
	}
}
