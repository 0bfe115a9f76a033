/*
 * Implements the RC4 stream cipher: Init takes the key via GetKey and runs key scheduling in
 * SetKey, which fills a 256-byte permutation and zeroes the indices x and y. ProcessBytes and
 * ReturnByte share that state, advancing x and y and swapping entries to make one keystream byte
 * per input byte, which is XORed in, so encryption and decryption are the same operation. Reset
 * reruns SetKey on the stored key, so Init must come first.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Crypto.Engines
{
	public class RC4Engine: IStreamCipher
	{
		private static readonly int STATE_LENGTH = 256;

		private byte[]
			engineState,
			workingKey;
		private int
			y,
			x;

		/// <summary>
		/// forEncryption is ignored because XOR with the same keystream undoes itself.
		/// </summary>
		public virtual void Init(bool forEncryption, ICipherParameters parameters)
		{
			if(parameters is KeyParameter)
			{
				workingKey = ((KeyParameter)parameters).GetKey();
				SetKey(workingKey);
			}
			else
				throw new System.ArgumentException("invalid parameter passed to RC4 init - " + Org.BouncyCastle.Utilities.Platform.GetTypeName(parameters));
		}

		public virtual void ProcessBytes(
				byte[]	input,
				int		inOff,
				int		length,
				byte[]	output,
				int		outOff)
		{
			Check.DataLength(input, inOff, length, "input buffer too short");
			Check.OutputLength(output, outOff, length, "output buffer too short");

			for (int a = 0; a < length; ++a)
			{

				x = (x + 1) & 0xff;
				y = (engineState[x] + y) & 0xff;

				byte z = engineState[x];
				engineState[x] = engineState[y];
				engineState[y] = z;

				output[a + outOff] = (byte)(input[a + inOff] ^ engineState[(engineState[x] + engineState[y]) & 0xff]);
			}
		}

		public virtual void Reset()
		{
			SetKey(workingKey);
		}

		public RC4Engine()
		{

		}

		private void SetKey(byte[] keyBytes)
		{
			workingKey = keyBytes;

			x = 0;
			y = 0;

			if (engineState == null)
			{
				engineState = new byte[STATE_LENGTH];
			}

			// reset the state of the cipher
			for (int a = 0; a < engineState.Length; a++)
			{
				engineState[a] = (byte)a;
			}

			int j = 0;
			int I = 0;
			byte b;

			for (int c = 0; c < STATE_LENGTH; ++c)
			{
				// The key repeats cyclically, e.g. a 5-byte key supplies bytes 0 to 4, then byte 0
				// again at c = 5; an empty key throws at keyBytes[0].
				I = ((keyBytes[j] & 0xff) + engineState[c] + I) & 0xff;

				b = engineState[c];
				engineState[c] = engineState[I];
				engineState[I] = b;

				j = (j + 1) % keyBytes.Length;
			}
		}

		public virtual byte ReturnByte(byte input)
		{
			x = (x + 1) & 0xff;
			y = (engineState[x] + y) & 0xff;

			byte a = engineState[x];
			engineState[x] = engineState[y];
			engineState[y] = a;

			return (byte)(input ^ engineState[(engineState[x] + engineState[y]) & 0xff]);
		}

		public virtual string AlgorithmName
		{
			get { return "RC4"; }
		}
	}
}
