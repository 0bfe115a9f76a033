/*
 * Computes an Adler-32 checksum, holding two running sums in one long value, so data can be fed in
 * pieces by passing each result back in as the next starting value.
 */
namespace Org.BouncyCastle.Utilities.Zlib
{
    internal sealed class Adler32
    {
        // largest prime smaller than 65536
        private const int A = 65521;
        // NMAX is the largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1
        private const int B = 5552;
        // Update a running Adler-32 checksum with the bytes buf[off..(off+len-1)] and
        // return the updated checksum. If buf is null, return the initial value.
        internal long adler32(long A, byte[] B, int AB, int BB)
        {
            // A null buffer returns 1, the starting value (a = 1, b = 0), and ignores the running
            // checksum passed in.
            if (B == null)
            {
                return 1L;
            }
            // The low 16 bits of the running checksum hold sum a and the next 16 bits hold sum b.
            long a = A & unchecked(unchecked((long)0xffffL));
            long b = (A >> (int)(16)) & 
				unchecked((long)0xffffL);
            // If the length is zero or negative, the loop is skipped and the input checksum comes
            // back rebuilt from its two halves.
            while (BB > 0)
            {
                // Each chunk is at most 5552 bytes, so the sums are reduced before passing the
                // bound given above; for example, 6000 bytes run as chunks of 5552 and 448.
                int d = BB < Adler32.B ? BB : Adler32.B;
                BB -= d;
                for (; d >= 16; d -= 16)
                {
                    a += (B[AB++] & unchecked((int)0xff));
                    // b adds the new a after every byte, so earlier bytes count more times in b.
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                    a += (B[AB++] & unchecked((int)0xff));
                    b += a;
                }
                // This handles the last fewer than 16 bytes of the chunk one at a time.
                if (d != 0)
                {
                    do
                    {
                        a += (B[AB++] & unchecked((int)0xff));
                        b += a;
                    }
                    while (--d != 0);
                }
                a %= Adler32.A;
                b %= Adler32.A;
            }
            // b goes in the high half and a in the low half; starting from 1 with the single byte
            // 97, a = 98 and b = 98, which gives 6422626.
            return (b << (int)(16)) | a;
        }
    }
}
