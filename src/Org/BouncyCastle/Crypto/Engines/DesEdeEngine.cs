using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Crypto.Engines
{
	/// <summary>
	/// a DES EDE Engine.
	/// </summary>
	public class DesEdeEngine
		: DesEngine
	{
		private int[]	workingKey1 = null;
		private int[]	workingKey2 = null;
		private int[]	workingKey3 = null;
		private bool	forEncryption;

		public override void Reset()
		{
		}

		/**
		* initialise a DES EDE cipher.
		*
		* @param forEncryption whether or not we are for encryption.
		* @param params the parameters required to set up the cipher.
		* @exception ArgumentException if the params argument is
		* inappropriate.
		*/
		public override void Init(bool encrypting, ICipherParameters parameters)
		{
			if (!(parameters is KeyParameter))
			{
				throw new System.ArgumentException("invalid parameter passed to DESede init - " + Platform.GetTypeName(parameters));
			}

			byte[] keyMaster = ((KeyParameter)parameters).GetKey();

			if (keyMaster.Length != 24 && keyMaster.Length != 16)
			{
				throw new System.ArgumentException("key size must be 16 or 24 bytes.");
			}

			this.forEncryption = encrypting;

			byte[] key1 = new byte[8];
			System.Array.Copy(keyMaster, 0, key1, 0, key1.Length);
			this.workingKey1 = GenerateWorkingKey(encrypting, key1);

			byte[] key2 = new byte[8];
			System.Array.Copy(keyMaster, 8, key2, 0, key2.Length);
			// The middle stage runs in the opposite direction to the outer two, giving
			// encrypt-decrypt-encrypt when encrypting.
			this.workingKey2 = GenerateWorkingKey(!encrypting, key2);

			if (keyMaster.Length == 24)
			{
				byte[] key3 = new byte[8];
				System.Array.Copy(keyMaster, 16, key3, 0, key3.Length);
				workingKey3 = GenerateWorkingKey(encrypting, key3);
			}
			else
			{
				// A 16-byte key is the two-key form, so the third stage reuses the first part's
				// schedule.
				workingKey3 = workingKey1;
			}
		}

		public override int GetBlockSize()
		{
			return 8;
		}

		/**
		* return the algorithm name.
		*
		* @return the algorithm name.
		*/
		public override string AlgorithmName
		{
			get { return "DESede"; }
		}

		/**
		* the DES engine.
		*/
		public override int ProcessBlock(byte[] inBytes, int inOff, byte[] outBytes, int outOff)
		{
			// Init sets all three schedules together, so checking the first is enough.
			if (workingKey1 == null)
			{
				throw new System.InvalidOperationException("DESede engine not initialised");
			}

			Check.DataLength(inBytes, inOff, 8, "input buffer too short");
			Check.OutputLength(outBytes, outOff, 8, "output buffer too short");

			// Only the first pass reads the input and only the last writes the output, so both may
			// share one array.
			byte[] temp = new byte[8];

			if (forEncryption)
			{
				DesFunc(workingKey1, inBytes, inOff, temp, 0);
				DesFunc(workingKey2, temp, 0, temp, 0);
				DesFunc(workingKey3, temp, 0, outBytes, outOff);
			}
			else
			{
				// Decryption runs the stages in reverse order, using schedules Init already built
				// for decrypting.
				DesFunc(workingKey3, inBytes, inOff, temp, 0);
				DesFunc(workingKey2, temp, 0, temp, 0);
				DesFunc(workingKey1, temp, 0, outBytes, outOff);
			}

			return 8;
		}
	}
}
