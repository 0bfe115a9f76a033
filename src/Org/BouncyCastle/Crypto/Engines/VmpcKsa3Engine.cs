/*
 * Builds the VMPC-KSA3 key schedule: an identity permutation of 256 bytes is scrambled by three
 * 768-step swap passes, mixing in the key, then the IV, then the key again, before the counter is
 * reset.
 */
using Org.BouncyCastle.Crypto.Parameters;

namespace Org.BouncyCastle.Crypto.Engines
{
	/// <summary>
	/// Implementation of the VMPC-KSA3 variant of the Variably Modified Permutation Composition cipher.
	/// </summary>
	public class VmpcKsa3Engine
		: VmpcEngine
	{
		protected override void InitKey(byte[] keyBytes, byte[] ivBytes)
		{
			n = 0;

			s = new byte[256];
			for (int i = 0; i < 256; i++)
			{
				s[i] = (byte)i;
			}

			for (int m = 0; m < 768; m++)
			{
				// The additions bind before the mask, so the whole sum is taken mod 256, and 768
				// steps visit each index of s three times.
				n = s[n + s[m & 0xff] + keyBytes[m % keyBytes.Length] & 0xff];
				byte c = s[m & 0xff];
				s[m & 0xff] = s[n & 0xff];
				s[n & 0xff] = c;
			}

			for (int m = 0; m < 768; m++)
			{
				n = s[n + s[m & 0xff] + ivBytes[m % ivBytes.Length] & 0xff];
				byte c = s[m & 0xff];
				s[m & 0xff] = s[n & 0xff];
				s[n & 0xff] = c;
			}

			// The third pass reuses the key on the permutation the IV pass left.
			for (int m = 0; m < 768; m++)
			{
				n = s[n + s[m & 0xff] + keyBytes[m % keyBytes.Length] & 0xff];
				byte c = s[m & 0xff];
				s[m & 0xff] = s[n & 0xff];
				s[n & 0xff] = c;
			}

			counter = 0;
		}

		public override string AlgorithmName
		{
			get { return "VMPC-KSA3"; }
		}

		public VmpcKsa3Engine()
		{
		}
	}
}
