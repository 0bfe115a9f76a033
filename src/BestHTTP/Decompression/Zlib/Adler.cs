/*
 * Computes the zlib Adler-32 checksum over a byte range, continuing from a previous checksum so
 * data can be fed in pieces.
 */
using System.Runtime.CompilerServices;
namespace BestHTTP.Decompression.Zlib
{
	public sealed class Adler
	{
		
		public static uint Adler32(uint adler, byte[] buf, int index, int len)
		{
			// A null buffer returns 1, the Adler-32 starting value, which callers can use to seed
			// a new checksum.
			if (buf == null)
			{
				return 1u;
			}
			uint s1 = (adler & 65535u);
			uint s2 = (adler >> 16 & 65535u);
			while (len > 0)
			{
				// Blocks of at most NMAX bytes keep s2 from overflowing 32 bits before the modulo
				// reduces both sums.
				int k = (len < Adler.NMAX) ? len : Adler.NMAX;
				len -= k;
				// Unrolled to sixteen bytes per pass; fewer than sixteen leftover bytes fall
				// through to the loop below.
				while (k >= 16)
				{
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					s1 += (uint)buf[index++];
					s2 += s1;
					k -= 16;
				}
				if (k != 0)
				{
					int remaining;
					do
					{
						s1 += (uint)buf[index++];
						s2 += s1;
						remaining = k - 1;
						k = remaining;
					}
					while (remaining != 0);
				}
				s1 %= Adler.BASE;
				s2 %= Adler.BASE;
			}
			// Packs s2 high and s1 low: from 1, the byte 97 gives s1 = 98 and s2 = 98, so
			// 0x00620062.
			return s2 << 16 | s1;
		}

		private static readonly uint BASE = 65521u;
		private static readonly int NMAX = 5552;

		
		public Adler()
		{
		}
	}
}
