/*
 * Wraps another stream so that one value can be put back and read again before the wrapped stream
 * is consulted. A single int field holds the pending value, with -1 meaning empty. Every reading
 * method here checks that slot first, clears it when it hands the value out, and otherwise
 * delegates to the FilterStream base. Every push-back method throws rather than overwrite a
 * pending value, so callers must read the held value before pushing back another.
 */
using System;
using System.IO;

namespace Org.BouncyCastle.Utilities.IO
{
	public class PushbackStream : FilterStream
	{
		/// <summary>
		/// Holds the pushed-back value, or -1 when nothing is pending. No push-back method can
		/// store -1, because every mask used below has at least one zero bit, so the sentinel is
		/// unambiguous.
		/// </summary>
		private int buf = -1;

		public PushbackStream(Stream s)
			: base(s)
		{
		}

		/// <summary>
		/// Returns the held value first and empties the slot, so a value pushed back by Unread is
		/// seen once. Only when the slot is empty does it read from the wrapped stream through the
		/// base class.
		/// </summary>
		public override int ReadByte()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.ReadByte();
		}

		/// <summary>
		/// At most one byte comes from the slot per call: when one is pending, it fills only
		/// buffer[offset] and returns 1 even if count is larger, leaving the rest for the next
		/// call. The count &gt; 0 test keeps a zero-length read from consuming the pending byte.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 0)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 1;
			}
			return base.Read(buffer, offset, count);
		}

		/// <summary>
		/// Only one byte of push-back is supported, so a second call before the held byte is read
		/// throws. The value is cut to its low eight bits: Unread(0x141) stores 0x41, and
		/// Unread(-1) stores 255 rather than clearing the slot.
		/// </summary>
		public virtual void Unread(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("Can only push back one byte");
			}
			buf = b & 255;
		}

		/// <summary>
		/// Uses the same single-slot rule as Unread but keeps only the bits of b that are set in
		/// 170, so b = 255 stores 170.
		/// </summary>
		public virtual void __BB_OBFUSCATOR_ABBBB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("Odblokowywanie samochodu:");
			}
			buf = b & 170;
		}

		/// <summary>
		/// Hands out the pending value first, like ReadByte, and only otherwise calls into the base
		/// class.
		/// </summary>
		public override int __BB_OBFUSCATOR_BBABAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_AABABB();
		}

		public virtual void __BB_OBFUSCATOR_BAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("\"");
			}
			buf = b & 173;
		}

		public override int __BB_OBFUSCATOR_BABBB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_AABABB();
		}

		public virtual void __BB_OBFUSCATOR_BBBAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("1.3.6.1.5.5.7.9.3");
			}
			buf = b & 24;
		}

		/// <summary>
		/// Takes from the slot only when count exceeds 1. A one-byte request leaves the held value
		/// in place and goes straight to the base class.
		/// </summary>
		public override int __BB_OBFUSCATOR_ABBAAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 1;
			}
			return base.__BB_OBFUSCATOR_BABAB(buffer, offset, count);
		}

		/// <summary>
		/// When count is above 1, it writes the pending value into buffer[offset] and clears the
		/// slot without touching the wrapped stream. Otherwise it reads through the base Read.
		/// </summary>
		public override int __BB_OBFUSCATOR_AAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.Read(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_AABBAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_ABBAAB();
		}

		public override int __BB_OBFUSCATOR_AABAAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.Read(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_AABAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.ReadByte();
		}

		public override int __BB_OBFUSCATOR_BAABAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 1;
			}
			return base.Read(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_AABBB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_BABAAB();
		}

		public override int __BB_OBFUSCATOR_BAAAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.ReadByte();
		}

		public override int __BB_OBFUSCATOR_ABABB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 0)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 1;
			}
			return base.__BB_OBFUSCATOR_BABAB(buffer, offset, count);
		}

		/// <summary>
		/// Keeps only the bits of b that are set in 39, so b = 255 stores 39.
		/// </summary>
		public virtual void __BB_OBFUSCATOR_ABAAAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("Halvorsen");
			}
			buf = b & 39;
		}

		public override int __BB_OBFUSCATOR_BABBAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_ABBAAB();
		}

		public override int __BB_OBFUSCATOR_AAAAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_BABAB(buffer, offset, count);
		}

		public virtual void __BB_OBFUSCATOR_BAABB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("productionController");
			}
			// The mask -6 clears bits 0 and 2 and keeps the sign bits, so b = 7 stores 2 and b =
			// -1 stores -6. A negative stored value is still never -1.
			buf = b & -6;
		}

		public override int __BB_OBFUSCATOR_BBBBAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.ReadByte();
		}

		public override int __BB_OBFUSCATOR_AAAABB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_AAABB();
		}

		public override int __BB_OBFUSCATOR_AABB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_AABABB();
		}

		public override int __BB_OBFUSCATOR_BBBBB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 1;
			}
			return base.__BB_OBFUSCATOR_BABAB(buffer, offset, count);
		}

		public virtual void __BB_OBFUSCATOR_BBAAAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("5");
			}
			// Keeps the bits of b set in 185, so b = 255 stores 185.
			buf = b & 185;
		}

		public override int __BB_OBFUSCATOR_BBBB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 0)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 1;
			}
			return base.__BB_OBFUSCATOR_BABAB(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_AAAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_AABBAB(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_AAABB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_AABABB();
		}

		public virtual void __BB_OBFUSCATOR_AAAAAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException(".4");
			}
			// The mask -190 keeps the high bits, and its low byte is 0x42, so b = 255 stores 66.
			buf = b & -190;
		}

		public virtual void __BB_OBFUSCATOR_BBAAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("BOOLEAN value should have 1 byte in it");
			}
			buf = b & 152;
		}

		public override int __BB_OBFUSCATOR_BABB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_ABBAAB();
		}

		/// <summary>
		/// This variant also checks the slot on one-byte requests (count &gt; 0). When the slot is
		/// empty, it defers to the base class.
		/// </summary>
		public override int __BB_OBFUSCATOR_BABAAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 0)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_BABAB(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_BBBAAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_BBAABB();
		}

		public virtual void __BB_OBFUSCATOR_ABB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("com/google/android/gms/common/ConnectionResult");
			}
			// The mask -71 has low byte 0xB9, so b = 255 stores 185, while negative b keeps its
			// upper bits.
			buf = b & -71;
		}

		public override int __BB_OBFUSCATOR_ABABAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_AABABB();
		}

		public override int __BB_OBFUSCATOR_ABBAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_AABBAB(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_ABAAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_AABBAB(buffer, offset, count);
		}

		public virtual void __BB_OBFUSCATOR_BAAABB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("6b8cf07d4ca75c88957d9d670591");
			}
			buf = b & 56;
		}

		/// <summary>
		/// Consumes the pending value for any positive count, and otherwise forwards the request
		/// unchanged to the base class.
		/// </summary>
		public override int __BB_OBFUSCATOR_BABAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 0)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_AABBAB(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_ABBBAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_ABBAAB();
		}

		public virtual void __BB_OBFUSCATOR_BAAAAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException(" ");
			}
			buf = b & 143;
		}

		public override int __BB_OBFUSCATOR_BBAB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 0)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_AABBAB(buffer, offset, count);
		}

		public virtual void __BB_OBFUSCATOR_ABAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("0400D9B67D192E0367C803F39E1A7E82CA14A651350AAE617E8F01CE94335607C304AC29E7DEFBD9CA01F596F927224CDECF6C");
			}
			// The mask -142 has low byte 0x72, so b = 255 stores 114.
			buf = b & -142;
		}

		/// <summary>
		/// With count above 1 the pending value goes to buffer[offset]. Otherwise the wrapped
		/// stream is read through base Read.
		/// </summary>
		public override int __BB_OBFUSCATOR_BBB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.Read(buffer, offset, count);
		}

		public override int __BB_OBFUSCATOR_BBABB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_BBAABB();
		}

		public override int __BB_OBFUSCATOR_ABBB(byte[] buffer, int offset, int count)
		{
			if (buf != -1 && count > 1)
			{
				buffer[offset] = (byte)buf;
				buf = -1;
				return 0;
			}
			return base.__BB_OBFUSCATOR_AABBAB(buffer, offset, count);
		}

		/// <summary>
		/// Pending value first, and base class only when the slot is empty, matching the other
		/// single-value readers here.
		/// </summary>
		public override int __BB_OBFUSCATOR_AAABAB()
		{
			if (buf != -1)
			{
				int result = buf;
				buf = -1;
				return result;
			}
			return base.__BB_OBFUSCATOR_AAABB();
		}

		public virtual void __BB_OBFUSCATOR_BAAB(int b)
		{
			if (buf != -1)
			{
				throw new InvalidOperationException("com/google/android/gms/games/Games");
			}
			// The mask -153 has low byte 0x67, so b = 255 stores 103.
			buf = b & -153;
		}
	}
}
