// Stand-in for the Bouncy Castle utilities the src/Org fragments use: Platform, Check, Arrays, Strings, the
// FilterStream PushbackStream derives from, and the zlib ZStream and InfBlocks that InfCodes decodes through
// (InfBlocks here reads block headers and decodes fixed-Huffman blocks; stored and dynamic blocks, and the real
// InfTree, are not part of this stand-in).
using System;
using System.IO;
using System.Text;

namespace Org.BouncyCastle.Utilities
{
	internal static class Platform
	{
		internal static readonly string B = Environment.NewLine;

		internal static string GetTypeName(object obj)
		{
			return obj == null ? "null" : obj.GetType().FullName;
		}

		internal static void Dispose(IDisposable d)
		{
			d.Dispose();
		}
	}

	internal static class Check
	{
		internal static void DataLength(byte[] buf, int off, int len, string msg)
		{
			if (off > buf.Length - len)
			{
				throw new ArgumentException(msg);
			}
		}

		internal static void OutputLength(byte[] buf, int off, int len, string msg)
		{
			if (off > buf.Length - len)
			{
				throw new ArgumentException(msg);
			}
		}
	}

	public abstract class Arrays
	{
		public static bool AreEqual(byte[] a, byte[] b)
		{
			return a == b || (a != null && b != null && a.AsSpan().SequenceEqual(b));
		}

		public static byte[] Clone(byte[] data)
		{
			return data == null ? null : (byte[])data.Clone();
		}

		public static int GetHashCode(byte[] data)
		{
			if (data == null)
			{
				return 0;
			}
			int i = data.Length, hc = i + 1;
			while (--i >= 0)
			{
				hc *= 257;
				hc ^= data[i];
			}
			return hc;
		}
	}

	public abstract class Strings
	{
		/// <summary>Each byte becomes the character with that code (0-255).</summary>
		public static string FromByteArray(byte[] bs)
		{
			return Encoding.Latin1.GetString(bs);
		}

		public static string FromAsciiByteArray(byte[] bytes)
		{
			return Encoding.ASCII.GetString(bytes);
		}

		public static byte[] ToAsciiByteArray(string s)
		{
			return Encoding.ASCII.GetBytes(s);
		}
	}
}

namespace Org.BouncyCastle.Utilities.IO
{
	/// <summary>A stream that passes every call on to the stream it wraps.</summary>
	public class FilterStream : Stream
	{
		protected readonly Stream s;

		public FilterStream(Stream s)
		{
			this.s = s;
		}

		public override bool CanRead { get { return s.CanRead; } }
		public override bool CanSeek { get { return s.CanSeek; } }
		public override bool CanWrite { get { return s.CanWrite; } }
		public override long Length { get { return s.Length; } }
		public override long Position { get { return s.Position; } set { s.Position = value; } }
		public override void Flush() { s.Flush(); }
		public override int Read(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public override int ReadByte() { return s.ReadByte(); }
		public override long Seek(long offset, SeekOrigin origin) { return s.Seek(offset, origin); }
		public override void SetLength(long value) { s.SetLength(value); }
		public override void Write(byte[] buffer, int offset, int count) { s.Write(buffer, offset, count); }

		// Aliases of ReadByte and Read on the wrapped stream, overridden or called (base.) by PushbackStream's padding.
		public virtual int __BB_OBFUSCATOR_AAAABB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AAABAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AAABB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AABABB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AABAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AABB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AABBAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AABBB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_ABABAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_ABBAAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_ABBBAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BAAAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BABAAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BABB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BABBAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BABBB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BBAABB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BBABAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BBABB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BBBAAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_BBBBAB() { return s.ReadByte(); }
		public virtual int __BB_OBFUSCATOR_AAAAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_AAAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_AAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_AABAAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_AABBAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_ABAAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_ABABB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_ABBAAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_ABBAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_ABBB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_BAABAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_BABAAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_BABAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_BBAB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_BBB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_BBBB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
		public virtual int __BB_OBFUSCATOR_BBBBB(byte[] buffer, int offset, int count) { return s.Read(buffer, offset, count); }
	}
}

namespace Org.BouncyCastle.Utilities.Zlib
{
	/// <summary>Input and output buffers of an inflate run, with their positions and counts.</summary>
	public sealed class ZStream
	{
		public byte[] next_in;
		public int next_in_index;
		public int avail_in;
		public long total_in;
		public byte[] next_out;
		public int next_out_index;
		public int avail_out;
		public long total_out;
		public string msg;
	}

	/// <summary>
	/// The block layer of inflate (RFC 1951, 3.2.3): keeps the bit buffer and the sliding window InfCodes decodes
	/// into, reads each block header and hands fixed-Huffman blocks to InfCodes with the fixed code tables.
	/// </summary>
	internal sealed class InfBlocks
	{
		private const int Z_OK = 0, Z_STREAM_END = 1, Z_DATA_ERROR = -3, Z_BUF_ERROR = -5;

		internal int AAAAAB;     // bit buffer
		internal int BBBBB;      // bits in the bit buffer
		internal byte[] ABAAAB;  // sliding window
		internal int BBAAAB;     // window end
		internal int AABAAB;     // read position: next byte to copy out
		internal int BABAAB;     // write position: next byte to decode into

		private static readonly int[] FixedTl = BuildFixedTable(288, 9, true), FixedTd = BuildFixedTable(32, 5, false);
		private InfCodes codes;
		private bool last;

		internal InfBlocks(int windowSize)
		{
			ABAAAB = new byte[windowSize];
			BBAAAB = windowSize;
		}

		/// <summary>Inflates from z until the input runs out (Z_OK) or the last block ends (Z_STREAM_END).</summary>
		internal int proc(ZStream z, int r)
		{
			while (true)
			{
				if (codes != null)
				{
					r = codes.proc(this, z, r);
					if (r != Z_STREAM_END)
					{
						return r;
					}
					codes = null;
					if (last)
					{
						return Z_STREAM_END;
					}
					r = Z_OK;
				}
				while (BBBBB < 3)
				{
					if (z.avail_in == 0)
					{
						return inflate_flush(z, r);
					}
					z.avail_in--;
					z.total_in++;
					AAAAAB |= (z.next_in[z.next_in_index++] & 0xff) << BBBBB;
					BBBBB += 8;
				}
				int header = AAAAAB & 7;
				AAAAAB >>= 3;
				BBBBB -= 3;
				last = (header & 1) != 0;
				if (header >> 1 != 1)
				{
					z.msg = "only fixed-Huffman blocks are decoded by this stand-in";
					return Z_DATA_ERROR;
				}
				codes = new InfCodes();
				codes.init(9, 5, FixedTl, 0, FixedTd, 0, z);
			}
		}

		/// <summary>Copies decoded bytes from the window to z.next_out: up to the write position or the window end, then from the window start.</summary>
		internal int inflate_flush(ZStream z, int r)
		{
			for (int pass = 0; pass < 2; pass++)
			{
				int n = System.Math.Min((AABAAB <= BABAAB ? BABAAB : BBAAAB) - AABAAB, z.avail_out);
				if (n != 0 && r == Z_BUF_ERROR)
				{
					r = Z_OK;
				}
				Array.Copy(ABAAAB, AABAAB, z.next_out, z.next_out_index, n);
				z.next_out_index += n;
				z.avail_out -= n;
				z.total_out += n;
				AABAAB += n;
				if (AABAAB != BBAAAB)
				{
					break;
				}
				AABAAB = 0;
				if (BABAAB == BBAAAB)
				{
					BABAAB = 0;
				}
			}
			return r;
		}

		/// <summary>
		/// The fixed code (RFC 1951, 3.2.6) as a one-level table of (op, bits, value) triples indexed by the next
		/// bits input bits: op 0 a literal, 96 end of block, 80 + extra bits a length or distance base, 192 invalid.
		/// </summary>
		private static int[] BuildFixedTable(int symbols, int bits, bool literals)
		{
			int[] table = new int[(1 << bits) * 3];
			int code = 0;
			for (int len = 1; len <= bits; len++)
			{
				for (int sym = 0; sym < symbols; sym++)
				{
					int symLen = !literals ? 5 : sym < 144 ? 8 : sym < 256 ? 9 : sym < 280 ? 7 : 8;
					if (symLen != len)
					{
						continue;
					}
					int op, value;
					if (literals && sym < 256)
					{
						op = 0;
						value = sym;
					}
					else if (literals && sym == 256)
					{
						op = 96;
						value = 0;
					}
					else
					{
						int i = literals ? sym - 257 : sym;
						int extra = literals ? (i < 8 || i == 28 ? 0 : (i - 4) / 4) : (i < 2 ? 0 : i / 2 - 1);
						value = literals ? (i < 8 ? i + 3 : i == 28 ? 258 : ((4 + i % 4) << extra) + 3) : (i < 2 ? i + 1 : ((2 + i % 2) << extra) + 1);
						op = i < (literals ? 29 : 30) ? 80 + extra : 192;
					}
					int reversed = 0;
					for (int b = 0; b < len; b++)
					{
						reversed |= ((code >> b) & 1) << (len - 1 - b);
					}
					for (int index = reversed; index < 1 << bits; index += 1 << len)
					{
						table[index * 3] = op;
						table[index * 3 + 1] = len;
						table[index * 3 + 2] = value;
					}
					code++;
				}
				code <<= 1;
			}
			return table;
		}
	}
}
