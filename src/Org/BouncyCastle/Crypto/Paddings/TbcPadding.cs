/*
 * Fills the rest of a block with a byte whose low bit is the opposite of the last data byte's low
 * bit, and recovers the pad length by counting the run of equal trailing bytes.
 */
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Paddings
{
	/// <summary>
	/// A padder that adds Trailing-Bit-Compliment padding to a block.
	/// </summary>
	public class TbcPadding
		: IBlockCipherPadding
	{
		public virtual void Init(SecureRandom random)
		{
			// nothing to do.
		}

		public virtual int AddPadding(
			byte[]  input,
			int		inOff)
		{
		    int	padCount = input.Length - inOff;
			byte	padByte;
			
			if (inOff > 0)
			{
			    // For example, a last data byte of 0x34 (even) gives pad 0xff, and an odd one
			    // gives 0x00.
			    padByte = (byte)((input[inOff - 1] & 1) == 0 ? 0xff : 0x00);
			}
			else
			{
			    // With no data bytes, the block's own final byte decides, read before it is
			    // overwritten.
			    padByte = (byte)((input[input.Length - 1] & 1) == 0 ? 0xff : 0x00);
			}
			
			while (inOff < input.Length)
			{
			    input[inOff] = padByte;
			    inOff++;
			}

			return padCount;
		}

		public virtual int PadCount(byte[] input)
		{
		    byte	code = input[input.Length - 1];
			int		index = input.Length - 1;

			// Stops at index 0, so a block of one repeated byte reports its full length.
			while ((index > 0) && input[index - 1] == code)
			{
			    index--;
			}

			return input.Length - index;
		}
		
		public string PaddingName
		{
			get { return "TBC"; }
		}
	}
}
