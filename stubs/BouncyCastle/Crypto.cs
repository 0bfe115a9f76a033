// Stand-in for the Bouncy Castle crypto API the src/Org/BouncyCastle/Crypto fragments build on: cipher and agreement
// interfaces, key and domain parameters, the DES core under DesEdeEngine (System.Security.Cryptography's DES does the
// block work), the VMPC keystream under VmpcKsa3Engine, DSA with RFC 6979 nonces under TlsDssSigner, the TLS context
// and compression types, and SecureRandom. Only what the fragments and their jobs use.
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Security
{
	/// <summary>Random numbers from the system's cryptographic generator.</summary>
	public class SecureRandom : Random
	{
		/// <summary>
		/// Only NextBytes draws on the system generator here; Next, NextDouble and the other Random
		/// members keep System.Random's own generator, unlike Bouncy Castle's SecureRandom, which
		/// routes them through its cryptographic source.
		/// </summary>
		public override void NextBytes(byte[] buffer)
		{
			RandomNumberGenerator.Fill(buffer);
		}
	}
}

namespace Org.BouncyCastle.Crypto
{
	public interface ICipherParameters
	{
	}

	public interface IStreamCipher
	{
		string AlgorithmName { get; }
		void Init(bool forEncryption, ICipherParameters parameters);
		byte ReturnByte(byte input);
		void ProcessBytes(byte[] input, int inOff, int length, byte[] output, int outOff);
		void Reset();
	}

	public interface IBasicAgreement
	{
		void Init(ICipherParameters parameters);
		int GetFieldSize();
		BigInteger CalculateAgreement(ICipherParameters pubKey);
	}

	public interface IDsa
	{
		void Init(bool forSigning, ICipherParameters parameters);
		BigInteger[] GenerateSignature(byte[] message);
		bool VerifySignature(byte[] message, BigInteger r, BigInteger s);
	}

	/// <summary>A hash function, named as System.Security.Cryptography names it.</summary>
	public interface IDigest
	{
		string AlgorithmName { get; }
		int GetDigestSize();
	}

	public interface ISigner
	{
	}

	public abstract class AsymmetricKeyParameter : ICipherParameters
	{
		private readonly bool privateKey;

		protected AsymmetricKeyParameter(bool privateKey)
		{
			this.privateKey = privateKey;
		}

		public bool IsPrivate { get { return privateKey; } }

		protected bool Equals(AsymmetricKeyParameter other)
		{
			return privateKey == other.privateKey;
		}

		public override int GetHashCode()
		{
			return privateKey.GetHashCode();
		}
	}
}

namespace Org.BouncyCastle.Crypto.Parameters
{
	public class KeyParameter : ICipherParameters
	{
		private readonly byte[] key;

		public KeyParameter(byte[] key)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			this.key = (byte[])key.Clone();
		}

		public byte[] GetKey()
		{
			return (byte[])key.Clone();
		}
	}

	public class ParametersWithIV : ICipherParameters
	{
		private readonly ICipherParameters parameters;
		private readonly byte[] iv;

		public ParametersWithIV(ICipherParameters parameters, byte[] iv)
		{
			this.parameters = parameters;
			// A null IV throws NullReferenceException here from Clone, where Bouncy Castle throws
			// ArgumentNullException.
			this.iv = (byte[])iv.Clone();
		}

		public ICipherParameters Parameters { get { return parameters; } }

		public byte[] GetIV()
		{
			return (byte[])iv.Clone();
		}
	}

	public class ParametersWithRandom : ICipherParameters
	{
		private readonly ICipherParameters parameters;
		private readonly SecureRandom random;

		public ParametersWithRandom(ICipherParameters parameters, SecureRandom random)
		{
			this.parameters = parameters;
			this.random = random;
		}

		public ICipherParameters Parameters { get { return parameters; } }
		public SecureRandom Random { get { return random; } }
	}

	/// <summary>Diffie-Hellman group: prime p, generator g and, if known, the order q of g's subgroup.</summary>
	public class DHParameters : ICipherParameters
	{
		private readonly BigInteger p, g, q;

		public DHParameters(BigInteger p, BigInteger g)
			: this(p, g, null)
		{
		}

		public DHParameters(BigInteger p, BigInteger g, BigInteger q)
		{
			this.p = p;
			this.g = g;
			this.q = q;
		}

		public BigInteger P { get { return p; } }
		public BigInteger G { get { return g; } }
		public BigInteger Q { get { return q; } }

		public override bool Equals(object obj)
		{
			DHParameters other = obj as DHParameters;
			return other != null && p.Equals(other.p) && g.Equals(other.g) && object.Equals(q, other.q);
		}

		public override int GetHashCode()
		{
			return p.GetHashCode() ^ g.GetHashCode() ^ (q == null ? 0 : q.GetHashCode());
		}
	}

	public abstract class DHKeyParameters : AsymmetricKeyParameter
	{
		private readonly DHParameters parameters;

		protected DHKeyParameters(bool isPrivate, DHParameters parameters)
			: base(isPrivate)
		{
			this.parameters = parameters;
		}

		public DHParameters Parameters { get { return parameters; } }
	}

	public class DHPrivateKeyParameters : DHKeyParameters
	{
		private readonly BigInteger x;

		public DHPrivateKeyParameters(BigInteger x, DHParameters parameters)
			: base(true, parameters)
		{
			this.x = x;
		}

		public BigInteger X { get { return x; } }
	}

	public class DHPublicKeyParameters : DHKeyParameters
	{
		private readonly BigInteger y;

		public DHPublicKeyParameters(BigInteger y, DHParameters parameters)
			: base(false, parameters)
		{
			this.y = y;
		}

		public BigInteger Y { get { return y; } }
	}

	/// <summary>DSA domain parameters: primes p and q (q divides p - 1) and the generator g of order q.</summary>
	public class DsaParameters : ICipherParameters
	{
		private readonly BigInteger p, q, g;

		public DsaParameters(BigInteger p, BigInteger q, BigInteger g)
		{
			this.p = p;
			this.q = q;
			this.g = g;
		}

		public BigInteger P { get { return p; } }
		public BigInteger Q { get { return q; } }
		public BigInteger G { get { return g; } }

		public override bool Equals(object obj)
		{
			DsaParameters other = obj as DsaParameters;
			return other != null && p.Equals(other.p) && q.Equals(other.q) && g.Equals(other.g);
		}

		public override int GetHashCode()
		{
			return p.GetHashCode() ^ q.GetHashCode() ^ g.GetHashCode();
		}
	}

	public abstract class DsaKeyParameters : AsymmetricKeyParameter
	{
		private readonly DsaParameters parameters;

		protected DsaKeyParameters(bool isPrivate, DsaParameters parameters)
			: base(isPrivate)
		{
			this.parameters = parameters;
		}

		public DsaParameters Parameters { get { return parameters; } }

		public override bool Equals(object obj)
		{
			DsaKeyParameters other = obj as DsaKeyParameters;
			return other != null && Equals(other);
		}

		protected bool Equals(DsaKeyParameters other)
		{
			return object.Equals(parameters, other.parameters) && base.Equals(other);
		}

		public override int GetHashCode()
		{
			return (parameters == null ? 0 : parameters.GetHashCode()) ^ base.GetHashCode();
		}
	}

	public class DsaPrivateKeyParameters : DsaKeyParameters
	{
		private readonly BigInteger x;

		public DsaPrivateKeyParameters(BigInteger x, DsaParameters parameters)
			: base(true, parameters)
		{
			this.x = x;
		}

		public BigInteger X { get { return x; } }
	}
}

namespace Org.BouncyCastle.Crypto.Engines
{
	/// <summary>
	/// DES (FIPS 46-3). A working key holds the direction and the eight key bytes; DesFunc runs one block through
	/// System.Security.Cryptography's DES, which refuses the 16 weak and semi-weak DES keys.
	/// </summary>
	public class DesEngine
	{
		private int[] workingKey;

		public virtual string AlgorithmName { get { return "DES"; } }

		public virtual void Init(bool forEncryption, ICipherParameters parameters)
		{
			if (!(parameters is KeyParameter))
			{
				throw new ArgumentException("invalid parameter passed to DES init");
			}
			// A key longer than eight bytes is silently cut to its first eight here, because
			// GenerateWorkingKey reads only those, where Bouncy Castle's DesEngine rejects it with
			// an ArgumentException; a shorter key fails here with IndexOutOfRangeException.
			workingKey = GenerateWorkingKey(forEncryption, ((KeyParameter)parameters).GetKey());
		}

		public virtual int GetBlockSize()
		{
			return 8;
		}

		public virtual int ProcessBlock(byte[] input, int inOff, byte[] output, int outOff)
		{
			if (workingKey == null)
			{
				throw new InvalidOperationException("DES engine not initialised");
			}
			DesFunc(workingKey, input, inOff, output, outOff);
			return 8;
		}

		public virtual void Reset()
		{
		}

		protected static int[] GenerateWorkingKey(bool encrypting, byte[] key)
		{
			int[] wKey = new int[9];
			wKey[0] = encrypting ? 1 : 0;
			for (int i = 0; i < 8; i++)
			{
				wKey[i + 1] = key[i];
			}
			return wKey;
		}

		internal static void DesFunc(int[] wKey, byte[] input, int inOff, byte[] outBytes, int outOff)
		{
			byte[] key = new byte[8];
			for (int i = 0; i < 8; i++)
			{
				key[i] = (byte)wKey[i + 1];
			}
			using (DES des = DES.Create())
			{
				des.Key = key;
				ReadOnlySpan<byte> block = new ReadOnlySpan<byte>(input, inOff, 8);
				byte[] result = wKey[0] == 1 ? des.EncryptEcb(block, PaddingMode.None) : des.DecryptEcb(block, PaddingMode.None);
				Array.Copy(result, 0, outBytes, outOff, 8);
			}
		}
	}

	/// <summary>
	/// VMPC stream cipher: keystream generation over the permutation s, with n the running index and counter the
	/// step counter. The key schedule is the subclass's (VmpcKsa3Engine).
	/// </summary>
	public abstract class VmpcEngine : IStreamCipher
	{
		protected byte n;
		protected byte[] s;
		protected byte counter;
		private byte[] workingKey, workingIV;

		public virtual string AlgorithmName { get { return "VMPC"; } }

		/// <summary>Takes a ParametersWithIV holding a KeyParameter and an IV of 1 to 768 bytes.</summary>
		public virtual void Init(bool forEncryption, ICipherParameters parameters)
		{
			ParametersWithIV ivParams = parameters as ParametersWithIV;
			if (ivParams == null || !(ivParams.Parameters is KeyParameter))
			{
				throw new ArgumentException("VMPC Init parameters must include a key and an IV");
			}
			workingIV = ivParams.GetIV();
			if (workingIV.Length < 1 || workingIV.Length > 768)
			{
				throw new ArgumentException("VMPC requires 1 to 768 bytes of IV");
			}
			workingKey = ((KeyParameter)ivParams.Parameters).GetKey();
			InitKey(workingKey, workingIV);
		}

		protected abstract void InitKey(byte[] keyBytes, byte[] ivBytes);

		public virtual byte ReturnByte(byte input)
		{
			n = s[(n + s[counter]) & 0xff];
			byte z = s[(s[s[n]] + 1) & 0xff];
			byte temp = s[counter];
			s[counter] = s[n];
			s[n] = temp;
			counter = (byte)(counter + 1);
			return (byte)(input ^ z);
		}

		public virtual void ProcessBytes(byte[] input, int inOff, int length, byte[] output, int outOff)
		{
			if (inOff + length > input.Length || outOff + length > output.Length)
			{
				throw new ArgumentException("buffer too short");
			}
			for (int i = 0; i < length; i++)
			{
				output[outOff + i] = ReturnByte(input[inOff + i]);
			}
		}

		public virtual void Reset()
		{
			InitKey(workingKey, workingIV);
		}
	}
}

namespace Org.BouncyCastle.Crypto.Paddings
{
	public interface IBlockCipherPadding
	{
		void Init(SecureRandom random);
		string PaddingName { get; }
		int AddPadding(byte[] input, int inOff);
		int PadCount(byte[] input);
	}
}

namespace Org.BouncyCastle.Crypto.Signers
{
	/// <summary>Deterministic DSA nonces (RFC 6979, 3.2), with HMAC over the given digest.</summary>
	public class HMacDsaKCalculator
	{
		private readonly HashAlgorithmName hash;
		private readonly int size;
		private byte[] k, v;
		private BigInteger n;

		public HMacDsaKCalculator(IDigest digest)
		{
			hash = new HashAlgorithmName(digest.AlgorithmName);
			size = digest.GetDigestSize();
		}

		public virtual void Init(BigInteger n, BigInteger d, byte[] message)
		{
			this.n = n;
			BigInteger m = BitsToInt(message);
			if (m.CompareTo(n) >= 0)
			{
				m = m.Subtract(n);
			}
			int len = (n.BitLength + 7) / 8;
			byte[] x = d.ToByteArrayUnsigned(len), h = m.ToByteArrayUnsigned(len);
			v = new byte[size];
			Array.Fill(v, (byte)1);
			k = new byte[size];
			k = Mac(v, new byte[] { 0 }, x, h);
			v = Mac(v);
			k = Mac(v, new byte[] { 1 }, x, h);
			v = Mac(v);
		}

		public virtual BigInteger NextK()
		{
			byte[] t = new byte[(n.BitLength + 7) / 8];
			while (true)
			{
				for (int off = 0; off < t.Length; off += v.Length)
				{
					v = Mac(v);
					Array.Copy(v, 0, t, off, System.Math.Min(v.Length, t.Length - off));
				}
				BigInteger candidate = BitsToInt(t);
				if (candidate.SignValue > 0 && candidate.CompareTo(n) < 0)
				{
					return candidate;
				}
				k = Mac(v, new byte[] { 0 });
				v = Mac(v);
			}
		}

		private byte[] Mac(params byte[][] parts)
		{
			MemoryStream data = new MemoryStream();
			foreach (byte[] part in parts)
			{
				data.Write(part, 0, part.Length);
			}
			return CryptographicOperations.HmacData(hash, k, data.ToArray());
		}

		private BigInteger BitsToInt(byte[] t)
		{
			BigInteger value = new BigInteger(1, t);
			int excess = t.Length * 8 - n.BitLength;
			return excess > 0 ? value.ShiftRight(excess) : value;
		}
	}

	/// <summary>DSA (FIPS 186-4, 4.6 and 4.7) with nonces from the k calculator.</summary>
	public class DsaSigner : IDsa
	{
		private readonly HMacDsaKCalculator kCalculator;
		private DsaKeyParameters key;

		public DsaSigner(HMacDsaKCalculator kCalculator)
		{
			this.kCalculator = kCalculator;
		}

		public virtual void Init(bool forSigning, ICipherParameters parameters)
		{
			if (parameters is ParametersWithRandom)
			{
				parameters = ((ParametersWithRandom)parameters).Parameters;
			}
			if (forSigning ? !(parameters is DsaPrivateKeyParameters) : !(parameters is DsaPublicKeyParameters))
			{
				throw new ArgumentException("DSA " + (forSigning ? "private" : "public") + " key required");
			}
			key = (DsaKeyParameters)parameters;
		}

		public virtual BigInteger[] GenerateSignature(byte[] message)
		{
			DsaParameters p = key.Parameters;
			BigInteger x = ((DsaPrivateKeyParameters)key).X;
			kCalculator.Init(p.Q, x, message);
			BigInteger k = kCalculator.NextK();
			BigInteger r = p.G.ModPow(k, p.P).Mod(p.Q);
			BigInteger s = k.ModInverse(p.Q).Multiply(CalculateE(p.Q, message).Add(x.Multiply(r))).Mod(p.Q);
			return new BigInteger[] { r, s };
		}

		public virtual bool VerifySignature(byte[] message, BigInteger r, BigInteger s)
		{
			DsaParameters p = key.Parameters;
			if (r.SignValue <= 0 || r.CompareTo(p.Q) >= 0 || s.SignValue <= 0 || s.CompareTo(p.Q) >= 0)
			{
				return false;
			}
			BigInteger w = s.ModInverse(p.Q);
			BigInteger u1 = CalculateE(p.Q, message).Multiply(w).Mod(p.Q);
			BigInteger u2 = r.Multiply(w).Mod(p.Q);
			BigInteger v = p.G.ModPow(u1, p.P).Multiply(((DsaPublicKeyParameters)key).Y.ModPow(u2, p.P)).Mod(p.P).Mod(p.Q);
			return v.Equals(r);
		}

		private static BigInteger CalculateE(BigInteger q, byte[] message)
		{
			// Keeps only the first q.BitLength / 8 whole bytes of the message, where Bouncy Castle
			// shifts the whole message right to exactly q's bit length; the two agree only when
			// q's bit length is a multiple of 8, as with a 160-bit q.
			return new BigInteger(1, message, 0, System.Math.Min(message.Length, q.BitLength / 8));
		}
	}
}

namespace Org.BouncyCastle.Crypto.Tls
{
	public abstract class SignatureAlgorithm
	{
		public const byte dsa = 2;
	}

	public abstract class TlsUtilities
	{
		/// <summary>The digest for a TLS HashAlgorithm code: 1 MD5, 2 SHA-1, 4 SHA-256, 5 SHA-384, 6 SHA-512.</summary>
		public static IDigest CreateHash(byte hashAlgorithm)
		{
			// Code 3 (SHA-224) falls through to the exception here, where Bouncy Castle's
			// TlsUtilities returns a SHA-224 digest for it.
			switch (hashAlgorithm)
			{
				case 1: return new Digest("MD5", 16);
				case 2: return new Digest("SHA1", 20);
				case 4: return new Digest("SHA256", 32);
				case 5: return new Digest("SHA384", 48);
				case 6: return new Digest("SHA512", 64);
			}
			throw new ArgumentException("unknown HashAlgorithm", "hashAlgorithm");
		}

		private sealed class Digest : IDigest
		{
			private readonly string name;
			private readonly int size;

			internal Digest(string name, int size)
			{
				this.name = name;
				this.size = size;
			}

			public string AlgorithmName { get { return name; } }

			public int GetDigestSize()
			{
				return size;
			}
		}
	}

	/// <summary>
	/// TLS DSA-family signer: signs and checks a hash with the subclass's DSA implementation (SHA-1 nonces, as for
	/// TLS 1.0 and 1.1); the signature is DER SEQUENCE { r, s }.
	/// </summary>
	public abstract class TlsDsaSigner
	{
		protected abstract byte SignatureAlgorithm { get; }

		public abstract bool IsValidPublicKey(AsymmetricKeyParameter publicKey);

		protected abstract IDsa CreateDsaImpl(byte hashAlgorithm);

		public virtual byte[] GenerateRawSignature(AsymmetricKeyParameter privateKey, byte[] hash)
		{
			IDsa dsa = CreateDsaImpl(2);
			dsa.Init(true, privateKey);
			// The whole hash goes to the DSA signer here; Bouncy Castle's TlsDsaSigner, when no
			// signature algorithm is given (TLS 1.0 and 1.1), signs only the 20 SHA-1 bytes at
			// offset 16 of the combined MD5 and SHA-1 hash.
			BigInteger[] rs = dsa.GenerateSignature(hash);
			return new DerSequence(new DerInteger(rs[0]), new DerInteger(rs[1])).GetEncoded();
		}

		public virtual bool VerifyRawSignature(byte[] sigBytes, AsymmetricKeyParameter publicKey, byte[] hash)
		{
			Asn1Sequence seq = Asn1Sequence.GetInstance(sigBytes);
			IDsa dsa = CreateDsaImpl(2);
			dsa.Init(false, publicKey);
			return dsa.VerifySignature(hash, ((DerInteger)seq[0]).Value, ((DerInteger)seq[1]).Value);
		}
	}

	public class SecurityParameters
	{
	}

	public interface TlsClientContext
	{
		SecureRandom SecureRandom { get; }
		SecurityParameters SecurityParameters { get; }
		bool IsServer { get; }
	}

	internal abstract class AbstractTlsContext
	{
		private readonly SecureRandom secureRandom;
		private readonly SecurityParameters securityParameters;

		internal AbstractTlsContext(SecureRandom secureRandom, SecurityParameters securityParameters)
		{
			this.secureRandom = secureRandom;
			this.securityParameters = securityParameters;
		}

		public virtual SecureRandom SecureRandom { get { return secureRandom; } }
		public virtual SecurityParameters SecurityParameters { get { return securityParameters; } }

		public abstract bool IsServer { get; }
	}

	public interface TlsCompression
	{
		Stream Compress(Stream output);
		Stream Decompress(Stream output);
	}

	public interface ICertificateVerifyer
	{
		bool IsValid(Uri targetUri, X509CertificateStructure[] certs);
	}
}
