// The Bouncy Castle fragments (src/Org): each one's own job, run on input made here, one line each.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Misc;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Tls;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.EC.Custom.Sec;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.Utilities.IO;
using Org.BouncyCastle.Utilities.Zlib;
using Org.BouncyCastle.X509;
using ECPoint = Org.BouncyCastle.Math.EC.ECPoint;

/// <summary>
/// Run chains independent checks, mostly round trips: encrypt then decrypt, or encode then parse
/// back. The private helpers apply an engine call to a whole array and convert between bytes,
/// 32-bit words and BigInteger.
/// </summary>
public static class BouncyCastleExample
{
	public static void Run()
	{
		// Ciphers: RC4 and VMPC-KSA3 encrypt and decrypt back, DES-EDE on the SP 800-67 example.
		RC4Engine rc4 = new RC4Engine();
		rc4.Init(true, new KeyParameter(Ascii("Key")));
		byte[] rc4Out = Run(rc4.ProcessBytes, Ascii("Plaintext"));
		// Reset returns the engine to its freshly keyed state. RC4 XORs data with a keystream, so
		// the ciphertext run through the same keystream from its start gives the plaintext back.
		// Without Reset, decryption would continue the keystream and produce garbage.
		rc4.Reset();
		Console.WriteLine("RC4(Key, Plaintext) = " + Hex(rc4Out) + ", decrypted: " + Text(Run(rc4.ProcessBytes, rc4Out)));

		VmpcKsa3Engine vmpc = new VmpcKsa3Engine();
		vmpc.Init(true, new ParametersWithIV(new KeyParameter(Convert.FromHexString("9661410AB797D8A9EB767C21172DF6C7")), Convert.FromHexString("4B5C2F003E67F39557A8D26F3DA2B155")));
		// Encrypting four zero bytes outputs the keystream itself, since x XOR 0 = x. Reset before
		// each later use restarts that keystream from the key and IV.
		byte[] keystream = Run(vmpc.ProcessBytes, new byte[4]);
		vmpc.Reset();
		byte[] vmpcOut = Run(vmpc.ProcessBytes, Ascii("Attack at dawn"));
		vmpc.Reset();
		Console.WriteLine(vmpc.AlgorithmName + ": keystream starts " + Hex(keystream) + ", 'Attack at dawn' -> " + Hex(vmpcOut) + ", decrypted: " + Text(Run(vmpc.ProcessBytes, vmpcOut)));

		DesEdeEngine des = new DesEdeEngine();
		// The 24-byte key is three 8-byte DES keys, and the 24-character text is exactly three
		// 8-byte blocks, as Blocks requires.
		des.Init(true, new KeyParameter(Convert.FromHexString("0123456789ABCDEF23456789ABCDEF01456789ABCDEF0123")));
		byte[] desOut = Blocks(des, Ascii("The qufck brown fox jump"));
		// A block engine takes its direction from Init, so decrypting needs Init(false) with the
		// same key.
		des.Init(false, new KeyParameter(Convert.FromHexString("0123456789ABCDEF23456789ABCDEF01456789ABCDEF0123")));
		Console.WriteLine(des.AlgorithmName + "('The qufck brown fox jump') = " + Hex(desOut) + ", decrypted: " + Text(Blocks(des, desOut)));

		// TBC padding, Base64, Adler-32, and InfCodes inflating a zlib stream ("hello hello hello hello").
		TbcPadding tbc = new TbcPadding();
		byte[] block = { 1, 2, 3, 4, 5, 0, 0, 0 };
		// Five data bytes in an 8-byte block leave three bytes to pad from offset 5; PadCount then
		// reads the padding length back from the same block.
		int added = tbc.AddPadding(block, 5);
		Console.WriteLine(tbc.PaddingName + " padding: added " + added + " -> " + Hex(block) + ", counted " + tbc.PadCount(block));
		string b64 = Base64.ToBase64String(Ascii("Hello, World!"));
		Console.WriteLine("Base64: " + b64 + " -> " + Text(Base64.Decode(b64)));
		Console.WriteLine("Adler-32('Wikipedia') = " + new Adler32().adler32(1, Ascii("Wikipedia"), 0, 9).ToString("X8"));
		byte[] zlib = Convert.FromHexString("789CCB48CDC9C957C8402701680308B1");
		// next_in_index = 2 and avail_in = length - 2 skip the two-byte zlib header (CMF, FLG), so
		// InfBlocks starts at the deflate data; the 64-byte output buffer is larger than the text
		// needs.
		ZStream z = new ZStream { next_in = zlib, next_in_index = 2, avail_in = zlib.Length - 2, next_out = new byte[64], avail_out = 64 };
		int r = new InfBlocks(32768).proc(z, 0);
		string inflated = Encoding.ASCII.GetString(z.next_out, 0, z.next_out_index);
		long adler = new Adler32().adler32(1, z.next_out, 0, z.next_out_index);
		// next_in_index - 2 is the number of deflate bytes consumed. The four bytes right after
		// them are the zlib trailer, the big-endian Adler-32 of the output, so the two printed hex
		// values should match.
		Console.WriteLine("InfCodes inflated " + (z.next_in_index - 2) + " bytes to '" + inflated + "' (r=" + r + "), Adler-32 " + adler.ToString("X8") + " = trailer " + Hex(zlib, z.next_in_index, 4));

		PushbackStream push = new PushbackStream(new MemoryStream(Ascii("AB")));
		int first = push.ReadByte();
		// Unread pushes the byte back, so the next ReadByte returns 'A' again before 'B'.
		push.Unread(first);
		Console.WriteLine("PushbackStream: read " + (char)first + ", unread, read " + (char)push.ReadByte() + (char)push.ReadByte());

		// DER strings, set, null and the parsers and streams; each encoding is parsed back.
		foreach (Asn1Object str in new Asn1Object[] { new DerBmpString("Hi"), new DerGraphicString(Ascii("Hi")), new DerVideotexString(Ascii("Hi")), new DerVisibleString("Hi") })
		{
			// Each string type is encoded, decoded again with FromByteArray and printed through
			// its ToString.
			Console.WriteLine(str.GetType().Name + ": " + Hex(str.GetEncoded()) + " -> '" + Asn1Object.FromByteArray(str.GetEncoded()) + "'");
		}
		// Sorted by encoded bytes, INTEGER 1 (020101) comes before INTEGER 2 (020102), and both
		// come before NULL (0500); Equals then compares the set with its parsed copy.
		DerSet set = new DerSet(new DerInteger(new BigInteger("2")), DerNull.Instance, new DerInteger(new BigInteger("1")));
		Console.WriteLine("DerSet (sorted): " + Hex(set.GetEncoded()) + ", parsed back equal: " + set.Equals(Asn1Object.FromByteArray(set.GetEncoded())) + ", " + DerNull.Instance + " = " + Hex(DerNull.Instance.GetEncoded()));
		MemoryStream genOut = new MemoryStream();
		DerSetGenerator gen = new DerSetGenerator(genOut);
		gen.AddObject(new DerInteger(new BigInteger("2")));
		gen.AddObject(new DerInteger(new BigInteger("1")));
		// The bytes are read only after Close, which ends the set the generator is writing.
		gen.Close();
		Console.WriteLine("DerSetGenerator: " + Hex(genOut.ToArray()));
		DerSetParser setParser = (DerSetParser)new Asn1StreamParser(genOut.ToArray()).ReadObject();
		// ReadObject returns the first element, and ToAsn1Object builds an object from what the
		// parser still holds.
		Console.WriteLine("DerSetParser: first " + setParser.ReadObject() + ", rest " + Hex(setParser.ToAsn1Object().GetEncoded()));
		byte[] seqBytes = new DerSequence(new DerInteger(new BigInteger("7")), new DerSet(new DerVisibleString("x"))).GetEncoded();
		DerSequenceParser seqParser = (DerSequenceParser)new Asn1StreamParser(seqBytes).ReadObject();
		// The second ReadObject shows which type a nested SET is read as.
		Console.WriteLine("DerSequenceParser over " + Hex(seqBytes) + ": first " + seqParser.ReadObject() + ", then a " + seqParser.ReadObject().GetType().Name);
		Asn1Sequence lazy = (Asn1Sequence)new LazyAsn1InputStream(seqBytes).ReadObject();
		Console.WriteLine("LazyAsn1InputStream: " + lazy.GetType().Name + " of " + lazy.Count + " elements, set inside: " + lazy[1].GetType().Name);
		MemoryStream aOut = new MemoryStream();
		Asn1OutputStream asn1Out = new Asn1OutputStream(aOut);
		asn1Out.WriteObject(set);
		// A null Asn1Encodable is written after the set, so the output shows what the stream emits
		// for null.
		asn1Out.WriteObject((Asn1Encodable)null);
		Console.WriteLine("Asn1OutputStream: set then null -> " + Hex(aOut.ToArray()));

		// X.509 and OCSP structures, built, encoded and read back.
		CrlDistPoint cdp = new CrlDistPoint(new[] { new DistributionPoint("http://crl.example.com/ca.crl") });
		// ToString spreads the structure over lines indented by four spaces; Replace and Trim fold
		// it onto one line.
		Console.WriteLine(CrlDistPoint.GetInstance(Asn1Object.FromByteArray(cdp.GetEncoded())).ToString().Replace(Environment.NewLine + "    ", " ").Trim());
		CrlNumber crlNumber = new CrlNumber(new BigInteger("255"));
		// 255 has its high bit set, so its DER INTEGER needs a leading zero byte: 02 02 00 FF.
		// PositiveValue reads 255 back.
		Console.WriteLine(crlNumber + ", encoded " + Hex(crlNumber.GetEncoded()) + ", read back " + ((DerInteger)Asn1Object.FromByteArray(crlNumber.GetEncoded())).PositiveValue);
		ResponderID byName = ResponderID.GetInstance(Asn1Object.FromByteArray(new ResponderID(new X509Name("CN=OCSP Responder,O=Example")).GetEncoded()));
		// These are the two ResponderID choices, by X.509 name and by a 20-byte SHA-1 key hash,
		// each encoded and parsed back.
		ResponderID byKey = ResponderID.GetInstance(Asn1Object.FromByteArray(new ResponderID(new DerOctetString(SHA1.HashData(Ascii("key")))).GetEncoded()));
		Console.WriteLine("ResponderID by name: " + byName.Name + "; by key hash: " + Hex(byKey.GetKeyHash()));
		DerIA5String url = (DerIA5String)Asn1Object.FromByteArray(new DerIA5String("https://example.com/revoked?").GetEncoded());
		Console.WriteLine(new NetscapeRevocationUrl(url) + "; " + new VerisignCzagExtension(new DerIA5String("czag")));

		// Key parameters, DH agreement, TLS pieces.
		DSA dsa = DSA.Create(1024);
		// DSAParameters holds unsigned big-endian byte arrays, which Big converts to BigInteger;
		// passing true exports the private X, which is used later for signing.
		DSAParameters dp = dsa.ExportParameters(true);
		DsaParameters dsaParams = new DsaParameters(Big(dp.P), Big(dp.Q), Big(dp.G));
		DsaPublicKeyParameters dsaPub = new DsaPublicKeyParameters(Big(dp.Y), dsaParams);
		DsaValidationParameters validation = new DsaValidationParameters(new byte[] { 1, 2, 3 }, 42);
		Console.WriteLine("DSA public key equals a copy: " + dsaPub.Equals(new DsaPublicKeyParameters(Big(dp.Y), dsaParams)) + ", validation counter " + validation.Counter + " seed " + Hex(validation.GetSeed()));
		RsaKeyParameters rsa = new RsaKeyParameters(false, new BigInteger("3233"), new BigInteger("17"));
		// With the textbook key n = 3233 = 61 * 53 and e = 17, 65^17 mod 3233 = 2790.
		Console.WriteLine("RSA key n=" + rsa.Modulus + " e=" + rsa.Exponent + ": 65^e mod n = " + new BigInteger("65").ModPow(rsa.Exponent, rsa.Modulus));

		// The DH group reuses the DSA prime P, generator G and subgroup order Q.
		DHParameters dh = new DHParameters(dsaParams.P, dsaParams.G, dsaParams.Q);
		// A random 159-bit value plus 2 keeps each private exponent at least 2.
		DHPrivateKeyParameters alice = new DHPrivateKeyParameters(new BigInteger(159, new SecureRandom()).Add(BigInteger.Two), dh);
		DHPrivateKeyParameters bob = new DHPrivateKeyParameters(new BigInteger(159, new SecureRandom()).Add(BigInteger.Two), dh);
		DHBasicAgreement agreeA = new DHBasicAgreement(), agreeB = new DHBasicAgreement();
		agreeA.Init(alice);
		// Bob's agreement is initialised with ParametersWithRandom and Alice's with the bare key,
		// so both Init forms are used.
		agreeB.Init(new ParametersWithRandom(bob, new SecureRandom()));
		// Each public key is computed directly as G^x mod P. Both sides then arrive at G^(ab) mod
		// P, so the two secrets must be equal.
		BigInteger secretA = agreeA.CalculateAgreement(new DHPublicKeyParameters(dh.G.ModPow(bob.X, dh.P), dh));
		BigInteger secretB = agreeB.CalculateAgreement(new DHPublicKeyParameters(dh.G.ModPow(alice.X, dh.P), dh));
		// GetFieldSize is in bytes, so a 1024-bit P gives 128.
		Console.WriteLine("DH agreement (" + agreeA.GetFieldSize() + "-byte field): both sides agree " + secretA.Equals(secretB));

		TlsDssSigner dss = new TlsDssSigner();
		byte[] hash = SHA1.HashData(Ascii("ServerKeyExchange params"));
		byte[] signature = dss.GenerateRawSignature(new DsaPrivateKeyParameters(Big(dp.X), dsaParams), hash);
		// .NET verifies the signature in RFC 3279 DER-sequence form, so the raw signature is an
		// encoded (r, s) pair. IsValidPublicKey is then asked about both a DSA key and an RSA key.
		Console.WriteLine("TLS DSS signature " + signature.Length + " bytes: verifies " + dss.VerifyRawSignature(signature, dsaPub, hash) + ", by .NET DSA " + dsa.VerifySignature(hash, signature, DSASignatureFormat.Rfc3279DerSequence) + ", DSA key valid " + dss.IsValidPublicKey(dsaPub) + ", RSA key valid " + dss.IsValidPublicKey(rsa));
		TlsClientContextImpl context = new TlsClientContextImpl(new SecureRandom(), new SecurityParameters());
		Stream plain = new MemoryStream();
		Console.WriteLine("TLS client context IsServer " + context.IsServer + "; null compression passes the stream through " + ReferenceEquals(new TlsNullCompression().Compress(plain), plain) + "; AlwaysValidVerifyer accepts " + new AlwaysValidVerifyer().IsValid(new Uri("https://example.com"), new X509CertificateStructure[0]));

		// EC: y^2 = x^3 + 2x + 2 over F17 with G = (5, 1) of order 19; SecP224K1Field checked against BigInteger.
		FpCurve curve = new FpCurve(new BigInteger("17"), new BigInteger("2"), new BigInteger("2"), new BigInteger("19"), BigInteger.One);
		ECPoint g = curve.CreatePoint(new BigInteger("5"), BigInteger.One);
		// The compressed encoding is 03 for an odd y followed by x in one byte, here 0305;
		// DecodePoint recomputes y from x.
		ECPoint decoded = curve.DecodePoint(g.GetEncoded(true));
		Console.WriteLine("FpCurve over F" + curve.Q + ": G=" + g + ", 2G=" + g.Twice() + ", G+2G=" + g.Add(g.Twice()) + ", 19G=" + g.Multiply(new BigInteger("19")) + ", decoded " + Hex(g.GetEncoded(true)) + " -> " + decoded + ", imported into a Jacobian copy " + curve.UseCoordinateSystem(2).ImportPoint(g.Twice()));
		BigInteger p224 = new BigInteger("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFE56D", 16);
		// Values below 2^223 are already below the 224-bit prime, so FromBigInteger receives
		// reduced inputs; the product is checked against plain BigInteger arithmetic mod p224.
		BigInteger a = new BigInteger(223, new SecureRandom()), b = new BigInteger(223, new SecureRandom());
		uint[] product = new uint[7];
		SecP224K1Field.Multiply(SecP224K1Field.FromBigInteger(a), SecP224K1Field.FromBigInteger(b), product);
		Console.WriteLine("SecP224K1Field: a*b mod p matches BigInteger " + Words(product).Equals(a.Multiply(b).Mod(p224)));

		// X.509 signature names, from algorithm identifiers read back from DER.
		AlgorithmIdentifier pss = new AlgorithmIdentifier(PkcsObjectIdentifiers.IdRsassaPss, new RsassaPssParameters(new AlgorithmIdentifier(NistObjectIdentifiers.IdSha256, DerNull.Instance)));
		AlgorithmIdentifier ecdsa = new AlgorithmIdentifier(X9ObjectIdentifiers.ECDsaWithSha2, new DerSequence(NistObjectIdentifiers.IdSha384));
		// This identifier is given as a dotted string rather than a named constant;
		// 1.2.840.113549.1.1.11 is PKCS #1 sha256WithRSAEncryption.
		AlgorithmIdentifier plainRsa = new AlgorithmIdentifier(new DerObjectIdentifier("1.2.840.113549.1.1.11"), DerNull.Instance);
		Console.WriteLine("X509SignatureUtilities: " + Name(pss) + ", " + Name(ecdsa) + ", " + Name(plainRsa));
	}

	/// <summary>
	/// Matches ProcessBytes(input, inOff, length, output, outOff) and processes the whole input in
	/// one call into an array of equal length, since a stream cipher outputs one byte per input
	/// byte.
	/// </summary>
	private static byte[] Run(Action<byte[], int, int, byte[], int> process, byte[] input)
	{
		byte[] output = new byte[input.Length];
		process(input, 0, input.Length, output, 0);
		return output;
	}

	/// <summary>
	/// Steps 8 bytes at a time, the DES block size, so the input length must be a multiple of 8.
	/// </summary>
	private static byte[] Blocks(DesEdeEngine engine, byte[] input)
	{
		byte[] output = new byte[input.Length];
		for (int i = 0; i < input.Length; i += 8)
		{
			engine.ProcessBlock(input, i, output, i);
		}
		return output;
	}

	/// <summary>
	/// Encodes and re-parses the identifier first, so the name comes from a DER-decoded
	/// AlgorithmIdentifier.
	/// </summary>
	private static string Name(AlgorithmIdentifier id)
	{
		return X509SignatureUtilities.GetSignatureName(AlgorithmIdentifier.GetInstance(Asn1Object.FromByteArray(id.GetEncoded())));
	}

	/// <summary>
	/// Sign 1 reads the bytes as an unsigned magnitude, so a leading high bit never makes the value
	/// negative.
	/// </summary>
	private static BigInteger Big(byte[] unsigned)
	{
		return new BigInteger(1, unsigned);
	}

	/// <summary>
	/// x[0] is the least significant word. For example, {1, 2} gives 2 * 2^32 + 1 = 8,589,934,593.
	/// </summary>
	private static BigInteger Words(uint[] x)
	{
		BigInteger v = BigInteger.Zero;
		for (int i = x.Length - 1; i >= 0; i--)
		{
			v = v.ShiftLeft(32).Add(BigInteger.ValueOf(x[i]));
		}
		return v;
	}

	private static byte[] Ascii(string s)
	{
		return Encoding.ASCII.GetBytes(s);
	}

	private static string Text(byte[] b)
	{
		return Encoding.ASCII.GetString(b);
	}

	private static string Hex(byte[] b)
	{
		return Convert.ToHexString(b);
	}

	private static string Hex(byte[] b, int offset, int length)
	{
		return Convert.ToHexString(b, offset, length);
	}
}
