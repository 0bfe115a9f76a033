// The Bouncy Castle fragments' own jobs (src/Org), each on input with a known answer.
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
using Xunit;
using ECPoint = Org.BouncyCastle.Math.EC.ECPoint;

namespace Security.Tests
{
	public class BouncyCastleTests
	{
		private static byte[] Ascii(string s) { return Encoding.ASCII.GetBytes(s); }
		/// <summary>
		/// Convert.ToHexString produces uppercase hex with no separators, which is the form every
		/// expected vector in this class uses.
		/// </summary>
		private static byte[] Hex(string s) { return Convert.FromHexString(s); }
		private static string Hex(byte[] b) { return Convert.ToHexString(b); }
		/// <summary>
		/// Builds the BigInteger from decimal digits, which keeps the small DH, curve and DER
		/// values readable.
		/// </summary>
		private static BigInteger Big(string decimalDigits) { return new BigInteger(decimalDigits); }

		/// <summary>
		/// Runs a stream cipher's ProcessBytes over the whole input into a new buffer of the same
		/// length at offset 0. The cipher keeps its state between calls, so two calls continue one
		/// keystream unless Reset is called in between.
		/// </summary>
		private static byte[] Process(Action<byte[], int, int, byte[], int> process, byte[] input)
		{
			byte[] output = new byte[input.Length];
			process(input, 0, input.Length, output, 0);
			return output;
		}

		// Ciphers (RC4Engine, VmpcKsa3Engine, DesEdeEngine)

		[Fact]
		public void RC4_EncryptsKnownVector_AndResetDecrypts()
		{
			RC4Engine rc4 = new RC4Engine();
			// RC4 with key "Key" on "Plaintext" is the widely published vector BBF316E8D940AF0AD3.
			rc4.Init(true, new KeyParameter(Ascii("Key")));
			byte[] cipher = Process(rc4.ProcessBytes, Ascii("Plaintext"));
			// Reset returns the engine to its keyed start state, so the next keystream byte is the
			// first one again.
			rc4.Reset();

			Assert.Equal("BBF316E8D940AF0AD3", Hex(cipher));
			// ReturnByte XORs its input with the next keystream byte. With input 0 it yields the
			// first keystream byte, which equals cipher[0] XOR 'P', and the state moves on by one
			// byte.
			Assert.Equal(cipher[0] ^ (byte)'P', rc4.ReturnByte(0));
			// Because one keystream byte is already used, decrypting cipher bytes 1 to 8 lines up
			// with the keystream and gives "laintext".
			Assert.Equal("laintext", Encoding.ASCII.GetString(Process(rc4.ProcessBytes, cipher.AsSpan(1).ToArray())));
			Assert.Equal("RC4", rc4.AlgorithmName);
		}

		[Fact]
		public void VmpcKsa3_GivesPublishedKeystream_AndDecrypts()
		{
			VmpcKsa3Engine vmpc = new VmpcKsa3Engine();
			// Encrypting 102400 zero bytes turns the output into raw keystream. The expected
			// keystream values are checked at offsets 0, 252, 1020 and 102396.
			vmpc.Init(true, new ParametersWithIV(new KeyParameter(Hex("9661410AB797D8A9EB767C21172DF6C7")), Hex("4B5C2F003E67F39557A8D26F3DA2B155")));
			byte[] stream = Process(vmpc.ProcessBytes, new byte[102400]);

			Assert.Equal("B6EBAEFE", Hex(stream.AsSpan(0, 4).ToArray()));
			Assert.Equal("48172473", Hex(stream.AsSpan(252, 4).ToArray()));
			Assert.Equal("1DAEC35A", Hex(stream.AsSpan(1020, 4).ToArray()));
			Assert.Equal("1DA7E1DC", Hex(stream.AsSpan(102396, 4).ToArray()));
			// Reset rekeys with the same key and IV, so the encryption and the decryption that
			// follow each start from the same keystream.
			vmpc.Reset();
			byte[] cipher = Process(vmpc.ProcessBytes, Ascii("secret"));
			vmpc.Reset();
			Assert.Equal("secret", Encoding.ASCII.GetString(Process(vmpc.ProcessBytes, cipher)));
			Assert.Equal("VMPC-KSA3", vmpc.AlgorithmName);
		}

		[Fact]
		public void DesEde_ThreeKeyVector_TwoKeyIsK1K2K1_AndDecrypts()
		{
			// key3 holds three distinct 8-byte DES keys, and key2 holds only the first two of
			// them.
			byte[] key3 = Hex("0123456789ABCDEF23456789ABCDEF01456789ABCDEF0123"), key2 = Hex("0123456789ABCDEF23456789ABCDEF01");
			byte[] plain = Ascii("The qufck brown fox jump");
			DesEdeEngine des = new DesEdeEngine();

			// The 24-byte plaintext is three 8-byte blocks, processed one by one in ECB by Blocks.
			Assert.Equal("A826FD8CE53B855FCCE21C8112256FE668D5C05DD9B6B900", Hex(Blocks(des, true, key3, plain)));
			Assert.Equal(plain, Blocks(des, false, key3, Blocks(des, true, key3, plain)));
			TripleDES platform = TripleDES.Create();
			// The platform key is key2 followed by its first 8 bytes again (K1 K2 K1). Matching
			// its ECB output therefore shows that a 16-byte key is used as K1, K2, K1.
			platform.Key = Hex("0123456789ABCDEF23456789ABCDEF010123456789ABCDEF");
			Assert.Equal(platform.EncryptEcb(plain, PaddingMode.None), Blocks(des, true, key2, plain));
			Assert.Equal("DESede", des.AlgorithmName);
			Assert.Equal(8, des.GetBlockSize());
			// An 8-byte key is neither 16 nor 24 bytes long, so Init rejects it.
			Assert.Throws<ArgumentException>(() => des.Init(true, new KeyParameter(new byte[8])));
		}

		/// <summary>
		/// Re-inits the engine for the given direction and key on every call, so one engine can
		/// encrypt and then decrypt. It processes each 8-byte block at the same offset in input and
		/// output. Input length must be a multiple of 8, and every ProcessBlock call must report 8
		/// bytes done.
		/// </summary>
		private static byte[] Blocks(DesEdeEngine des, bool encrypt, byte[] key, byte[] input)
		{
			des.Init(encrypt, new KeyParameter(key));
			byte[] output = new byte[input.Length];
			for (int i = 0; i < input.Length; i += 8)
			{
				Assert.Equal(8, des.ProcessBlock(input, i, output, i));
			}
			return output;
		}

		// TbcPadding, Base64, Adler32, InfCodes, PushbackStream

		[Fact]
		public void TbcPadding_ComplementsLastDataBit_AndCountsPad()
		{
			TbcPadding tbc = new TbcPadding();
			// Both blocks hold five data bytes followed by three slots to pad; the 9s get
			// overwritten.
			byte[] odd = { 1, 2, 3, 4, 5, 9, 9, 9 }, even = { 1, 2, 3, 4, 6, 9, 9, 9 };

			// AddPadding(block, 5) fills from offset 5 to the end and returns 3. The last data
			// byte decides the fill: 5 ends in bit 1, so the pad is 00; 6 ends in bit 0, so the
			// pad is FF, the complement of that bit.
			Assert.Equal(3, tbc.AddPadding(odd, 5));
			Assert.Equal(3, tbc.AddPadding(even, 5));
			Assert.Equal("0102030405000000", Hex(odd));
			Assert.Equal("0102030406FFFFFF", Hex(even));
			// PadCount recovers the 3 from the padded block alone, whichever fill was used.
			Assert.Equal(3, tbc.PadCount(odd));
			Assert.Equal(3, tbc.PadCount(even));
			Assert.Equal("TBC", tbc.PaddingName);
		}

		[Fact]
		public void Base64_EncodesKnownText_AndDecodesBack()
		{
			MemoryStream output = new MemoryStream();

			Assert.Equal("SGVsbG8sIFdvcmxkIQ==", Base64.ToBase64String(Ascii("Hello, World!")));
			// Encode returns the number of characters written. The 13 input bytes make five 3-byte
			// groups, the last one partial, so 5 × 4 = 20 characters including two '=' pads.
			Assert.Equal(20, Base64.Encode(Ascii("Hello, World!"), output));
			Assert.Equal("Hello, World!", Encoding.ASCII.GetString(Base64.Decode(output.ToArray())));
			// Decode also accepts a string; "TWFu" is the common three-character example.
			Assert.Equal("Man", Encoding.ASCII.GetString(Base64.Decode("TWFu")));
		}

		[Fact]
		public void Adler32_KnownChecksums()
		{
			Adler32 adler = new Adler32();
			byte[] big = new byte[20000];
			// Reference Adler-32 computed directly: a starts at 1, b at 0, both are kept mod
			// 65521, and the result is (b << 16) | a. The 20000 bytes of (i * 7) truncated to a
			// byte make the running sums wrap the modulus many times.
			long a = 1, b = 0;
			for (int i = 0; i < big.Length; i++)
			{
				big[i] = (byte)(i * 7);
				a = (a + big[i]) % 65521;
				b = (b + a) % 65521;
			}

			Assert.Equal(0x11E60398L, adler.adler32(1, Ascii("Wikipedia"), 0, 9));
			// A null buffer of length 0 leaves the seed 1 unchanged.
			Assert.Equal(1L, adler.adler32(1, null, 0, 0));
			Assert.Equal((b << 16) | a, adler.adler32(1, big, 0, big.Length));
		}

		[Fact]
		public void InfCodes_InflatesFixedHuffmanZlibStream_InSmallOutputSteps()
		{
			string text = string.Concat(System.Linq.Enumerable.Repeat("The quick brown fox jumps over the lazy dog. ", 3)) + "Pack my box with five dozen liquor jugs! 0123456789 " + string.Concat(System.Linq.Enumerable.Repeat("abc", 40));
			byte[] zlib = Hex("78010BC94855282CCD4CCE56482ACA2FCF5348CBAF50C82ACD2D2856C82F4B2D5228014AE72456552AA4E4A7EB2984D04C714022505D6EA54212505179664986425A66592A50AA2A354F2127B3B034BF08A837BD5851C1C0D0C8D8C4D4CCDCC252213129794010002F336F3D");
			// Input starts at index 2 to step over the 2-byte zlib header, which InfBlocks is
			// never given. It decodes only the deflate blocks.
			ZStream z = new ZStream { next_in = zlib, next_in_index = 2, avail_in = zlib.Length - 2 };
			// 32768 is the size of the sliding window that back-references copy from.
			InfBlocks blocks = new InfBlocks(32768);
			MemoryStream output = new MemoryStream();
			int r = 0;
			// proc returns 0 while it has more to give. Each pass hands it a fresh 7-byte output
			// buffer, so decoding has to stop and resume many times inside a block. The bytes
			// produced (next_out_index) are appended before the next pass, and the loop ends on 1,
			// stream end.
			while (r == 0)
			{
				z.next_out = new byte[7];
				z.next_out_index = 0;
				z.avail_out = 7;
				// The previous result goes back in as proc's r argument; every call made here
				// passes 0.
				r = blocks.proc(z, r);
				output.Write(z.next_out, 0, z.next_out_index);
			}

			Assert.Equal(1, r);
			Assert.Equal(text, Encoding.ASCII.GetString(output.ToArray()));
			// Stopping at zlib.Length - 4 leaves the 4-byte Adler-32 trailer unread. The next line
			// recomputes the checksum over the inflated text and expects the value in those last
			// four bytes.
			Assert.Equal(zlib.Length - 4, z.next_in_index);
			Assert.Equal(0x2F336F3DL, new Adler32().adler32(1, output.ToArray(), 0, (int)output.Length));
		}

		[Fact]
		public void PushbackStream_UnreadByteComesBackFirst_OnlyOne()
		{
			PushbackStream push = new PushbackStream(new MemoryStream(Ascii("AB")));
			byte[] buffer = new byte[4];

			// Only the low 8 bits of an unread value are kept, so 0x1FF comes back as 0xFF. A
			// second Unread while a byte is still pending throws.
			push.Unread(0x1FF);
			Assert.Throws<InvalidOperationException>(() => push.Unread(1));
			Assert.Equal(0xFF, push.ReadByte());
			push.Unread('Z');
			// A Read right after Unread returns only the pushed-back byte, even when more is asked
			// for and available. The next Read gets "AB" from the underlying stream, and after
			// that ReadByte gives -1.
			Assert.Equal(1, push.Read(buffer, 0, 4));
			Assert.Equal((byte)'Z', buffer[0]);
			Assert.Equal(2, push.Read(buffer, 0, 4));
			Assert.Equal(-1, push.ReadByte());
		}

		// DER strings, set, generator, parsers, null, lazy input stream, output stream

		[Fact]
		public void DerStrings_EncodeKnownBytes_AndParseBack()
		{
			// A BMP string takes two bytes per character, so five characters give a 10-byte body;
			// each Polish letter fits in one 16-bit unit.
			Assert.Equal("1E0A017B00F3014200770020", Hex(new DerBmpString("Żółw ").GetEncoded()));
			Assert.Equal("19024869", Hex(new DerGraphicString(Ascii("Hi")).GetEncoded()));
			Assert.Equal("15024869", Hex(new DerVideotexString(Ascii("Hi")).GetEncoded()));
			Assert.Equal("1A024869", Hex(new DerVisibleString("Hi").GetEncoded()));
			Assert.Equal("Żółw ", ((DerBmpString)Asn1Object.FromByteArray(Hex("1E0A017B00F3014200770020"))).GetString());
			Assert.Equal("Hi", DerGraphicString.GetInstance(Hex("19024869")).GetString());
			Assert.Equal("Hi", DerVideotexString.GetInstance(Hex("15024869")).GetString());
			Assert.Equal(new DerVisibleString("Hi"), Asn1Object.FromByteArray(Hex("1A024869")));
			// A context tag [0] with body "Hi". Each implicit GetInstance below reads that same
			// body as its own string type.
			Asn1TaggedObject implicitTag = (Asn1TaggedObject)Asn1Object.FromByteArray(Hex("80024869"));
			Assert.Equal("Hi", DerVisibleString.GetInstance(implicitTag, false).GetString());
			Assert.Equal("Hi", DerGraphicString.GetInstance(implicitTag, false).GetString());
			// A BMP string reads the two bytes 0x48 and 0x69 as one character, U+4869.
			Assert.Equal("\u4869", DerBmpString.GetInstance(implicitTag, false).GetString());
			Assert.Throws<ArgumentException>(() => DerVisibleString.GetInstance(new DerInteger(Big("1"))));
		}

		[Fact]
		public void DerSet_SortsIntoDerOrder_AndParsesBack()
		{
			// Elements are given as 2, NULL, 1, but the expected encoding orders them 1, 2, NULL.
			// That is, they are sorted by their encodings, as DER sets require, and argument order
			// does not matter.
			DerSet set = new DerSet(new DerInteger(Big("2")), DerNull.Instance, new DerInteger(Big("1")));

			Assert.Equal("31080201010201020500", Hex(set.GetEncoded()));
			Assert.Equal(set, Asn1Object.FromByteArray(set.GetEncoded()));
			Assert.Equal("3100", Hex(DerSet.Empty.GetEncoded()));
			// An empty vector gives back the shared DerSet.Empty instance, not a new set.
			Assert.Same(DerSet.Empty, DerSet.FromVector(new Asn1EncodableVector()));
			Assert.Equal("3106020101020102", Hex(DerSet.FromVector(new Asn1EncodableVector(new DerInteger(Big("2")), new DerInteger(Big("1")))).GetEncoded()));
			Assert.Equal("NULL", DerNull.Instance.ToString());
			Assert.Equal("0500", Hex(DerNull.Instance.GetEncoded()));
		}

		[Fact]
		public void DerSetGenerator_WritesInAddedOrder_PlainOrTagged()
		{
			// The generator keeps add order (2 then 1) instead of sorting like DerSet. An explicit
			// tag [1] wraps a whole set, while an implicit tag [1] replaces the set tag.
			Assert.Equal("3106020102020101", Hex(Generate(o => new DerSetGenerator(o))));
			Assert.Equal("A1083106020102020101", Hex(Generate(o => new DerSetGenerator(o, 1, true))));
			Assert.Equal("A106020102020101", Hex(Generate(o => new DerSetGenerator(o, 1, false))));
		}

		/// <summary>
		/// Adds INTEGER 2 through AddObject, then writes INTEGER 1, already encoded, through the
		/// raw output stream straight into the set body. Close completes the set, so the stream is
		/// read only after it.
		/// </summary>
		private static byte[] Generate(Func<Stream, DerSetGenerator> create)
		{
			MemoryStream output = new MemoryStream();
			DerSetGenerator gen = create(output);
			gen.AddObject(new DerInteger(Big("2")));
			gen.GetRawOutputStream().Write(new DerInteger(Big("1")).GetEncoded());
			gen.Close();
			return output.ToArray();
		}

		[Fact]
		public void DerSetAndSequenceParsers_ReadOneThenTheRest()
		{
			// The stream parser returns a sequence parser without building its elements.
			// ReadObject then yields them one at a time and null after the last.
			DerSequenceParser seq = (DerSequenceParser)new Asn1StreamParser(Hex("300B0201073106020102020101")).ReadObject();

			Assert.Equal(new DerInteger(Big("7")), seq.ReadObject());
			DerSetParser set = (DerSetParser)seq.ReadObject();
			Assert.Null(seq.ReadObject());
			Assert.Equal(new DerInteger(Big("2")), set.ReadObject().ToAsn1Object());
			// After one element has been read from the set parser, ToAsn1Object builds a set from
			// what remains, here just INTEGER 1.
			Assert.Equal("3103020101", Hex(set.ToAsn1Object().GetEncoded()));
			// A fresh parser turned straight into an object gives back the whole encoding.
			Assert.Equal("3006020102020101", Hex(((DerSequenceParser)new Asn1StreamParser(Hex("3006020102020101")).ReadObject()).ToAsn1Object().GetEncoded()));
		}

		[Fact]
		public void LazyAsn1InputStream_ParsesSequencesAndSetsOnFirstUse()
		{
			byte[] encoding = Hex("300B0201073106020102020101");
			LazyDerSequence seq = (LazyDerSequence)new LazyAsn1InputStream(new MemoryStream(encoding)).ReadObject();

			// LazyAsn1InputStream returns a sequence whose body is parsed only on first use;
			// reading Count triggers it.
			Assert.False(seq.IsParsed);
			Assert.Equal(2, seq.Count);
			Assert.True(seq.IsParsed);
			// The nested set is lazy as well, and indexing into it parses it.
			Assert.IsType<LazyDerSet>(seq[1]);
			Assert.Equal(new DerInteger(Big("1")), ((Asn1Set)seq[1])[1]);
			// Re-encoding gives back exactly the original bytes.
			Assert.Equal(encoding, seq.GetEncoded());
		}

		[Fact]
		public void Asn1OutputStream_WritesObjectsNullsAndRejectsOthers()
		{
			MemoryStream output = new MemoryStream();
			Asn1OutputStream aos = new Asn1OutputStream(output);

			aos.WriteObject(new DerSequence(new DerInteger(Big("5"))));
			// A null object is written as DER NULL.
			aos.WriteObject((object)null);
			// CrlNumber is written as its INTEGER encoding.
			aos.WriteObject(new CrlNumber(Big("1")));
			Assert.Equal("3003020105" + "0500" + "020101", Hex(output.ToArray()));
			// A plain string is not an ASN.1 object, so WriteObject throws IOException.
			Assert.Throws<IOException>(() => aos.WriteObject((object)"text"));
		}

		// X.509: CrlDistPoint, CrlNumber, ResponderID, NetscapeRevocationUrl, VerisignCzagExtension

		[Fact]
		public void CrlDistPoint_RoundTripsPointsThroughDer()
		{
			CrlDistPoint cdp = new CrlDistPoint(new[] { new DistributionPoint("http://a/1.crl"), new DistributionPoint("http://b/2.crl") });
			byte[] encoding = cdp.GetEncoded();
			CrlDistPoint parsed = CrlDistPoint.GetInstance(Asn1Object.FromByteArray(encoding));
			string nl = Environment.NewLine;

			// Only the leading bytes are pinned; the full encoding is checked by the round trip
			// below.
			Assert.Equal("302C3014A012A010860E68747470", Hex(encoding).Substring(0, 28));
			Assert.Equal(new[] { "http://a/1.crl", "http://b/2.crl" }, Array.ConvertAll(parsed.GetDistributionPoints(), p => p.Uri));
			// ToString prints a header line and then one indented line per point, each ending in
			// Environment.NewLine, so the expected text follows the platform's line ending.
			Assert.Equal("CRLDistPoint:" + nl + "    DistributionPoint: [http://a/1.crl]" + nl + "    DistributionPoint: [http://b/2.crl]" + nl, parsed.ToString());
			// With explicit true, GetInstance unwraps the [3] tag and returns the same points.
			Assert.Equal(encoding, CrlDistPoint.GetInstance(new DerTaggedObject(true, 3, cdp), true).GetEncoded());
			Assert.Throws<ArgumentException>(() => CrlDistPoint.GetInstance(new DerInteger(Big("1"))));
		}

		[Fact]
		public void CrlNumber_IsUnsignedInteger()
		{
			CrlNumber number = new CrlNumber(Big("255"));

			// 255 has its high bit set, so DER adds a leading 00 to keep it positive, giving
			// 020200FF.
			Assert.Equal("020200FF", Hex(number.GetEncoded()));
			Assert.Equal(Big("255"), number.Number);
			Assert.Equal("CRLNumber: 255", number.ToString());
			// The lone body byte FF is −1 as a signed integer, while PositiveValue reads it as
			// unsigned and gives 255.
			Assert.Equal(Big("255"), ((DerInteger)Asn1Object.FromByteArray(Hex("0201FF"))).PositiveValue);
		}

		[Fact]
		public void ResponderID_ByNameOrKeyHash_RoundTripsThroughDer()
		{
			byte[] keyHash = SHA1.HashData(Ascii("key"));
			byte[] byName = new ResponderID(new X509Name("CN=OCSP,O=Example")).GetEncoded();
			// A name gives context tag [1] (A1). A key hash gives tag [2] (A2) around an OCTET
			// STRING: 0x14 = 20 bytes of SHA-1, and 0x16 = 22 counting the inner tag and length.
			byte[] byKey = new ResponderID(new DerOctetString(keyHash)).GetEncoded();

			Assert.Equal("A1", Hex(byName).Substring(0, 2));
			Assert.Equal("A2160414" + Hex(keyHash), Hex(byKey));
			ResponderID name = ResponderID.GetInstance(Asn1Object.FromByteArray(byName)), key = ResponderID.GetInstance(Asn1Object.FromByteArray(byKey));
			Assert.Equal("CN=OCSP,O=Example", name.Name.ToString());
			// Each form answers null for the other form's accessor.
			Assert.Null(name.GetKeyHash());
			Assert.Equal(keyHash, key.GetKeyHash());
			Assert.Null(key.Name);
		}

		[Fact]
		public void NetscapeAndVerisignExtensions_LabelTheirIA5Text()
		{
			DerIA5String url = (DerIA5String)Asn1Object.FromByteArray(Hex("1609687474703A2F2F612F"));

			Assert.Equal("NetscapeRevocationUrl: http://a/", new NetscapeRevocationUrl(url).ToString());
			Assert.Equal("VerisignCzagExtension: http://a/", new VerisignCzagExtension(url).ToString());
			// The extension's encoding is just that of the wrapped string.
			Assert.Equal("1609687474703A2F2F612F", Hex(new NetscapeRevocationUrl(url).GetEncoded()));
		}

		// DH agreement (DHBasicAgreement)

		[Fact]
		public void DHBasicAgreement_AgreesOnKnownSecret_AndChecksPublicKey()
		{
			// p = 23, g = 5. Alice's private key 4 gives public key 5^4 mod 23 = 4, and Bob's
			// private key 3 gives 5^3 mod 23 = 10. Alice computes 10^4 mod 23 = 18, and Bob
			// computes 4^3 = 64 mod 23 = 18.
			DHParameters group = new DHParameters(Big("23"), Big("5"));
			DHBasicAgreement alice = new DHBasicAgreement(), bob = new DHBasicAgreement();
			alice.Init(new DHPrivateKeyParameters(Big("4"), group));
			// A key wrapped in ParametersWithRandom is accepted, and the private key inside is
			// used.
			bob.Init(new ParametersWithRandom(new DHPrivateKeyParameters(Big("3"), group), new SecureRandom()));

			Assert.Equal(Big("18"), alice.CalculateAgreement(new DHPublicKeyParameters(Big("10"), group)));
			Assert.Equal(Big("18"), bob.CalculateAgreement(new DHPublicKeyParameters(Big("4"), group)));
			// 23 needs 5 bits, so the field size is one byte.
			Assert.Equal(1, alice.GetFieldSize());
			// The public value 1 is rejected.
			Assert.Throws<ArgumentException>(() => alice.CalculateAgreement(new DHPublicKeyParameters(Big("1"), group)));
			// A public key built on different parameters (g = 7) is rejected too.
			Assert.Throws<ArgumentException>(() => alice.CalculateAgreement(new DHPublicKeyParameters(Big("10"), new DHParameters(Big("23"), Big("7")))));
			// q = 11 restricts keys to the subgroup of order 11. 8 = 2^3 lies in it because 2^11
			// mod 23 = 1, so Carol's 8^3 = 512 mod 23 = 6. 5^11 mod 23 = 22, not 1, so 5 is
			// outside the subgroup and is rejected.
			DHParameters subgroup = new DHParameters(Big("23"), Big("2"), Big("11"));
			DHBasicAgreement carol = new DHBasicAgreement();
			carol.Init(new DHPrivateKeyParameters(Big("3"), subgroup));
			Assert.Equal(Big("6"), carol.CalculateAgreement(new DHPublicKeyParameters(Big("8"), subgroup)));
			Assert.Throws<ArgumentException>(() => carol.CalculateAgreement(new DHPublicKeyParameters(Big("5"), subgroup)));
		}

		// TLS (TlsDssSigner)

		// The signer's own part: DSA keys only, and nonces from the message (RFC 6979), so a signature repeats.
		[Fact]
		public void TlsDssSigner_TakesDsaKeysOnly_AndSignsWithDeterministicNonces()
		{
			// The platform generates a 1024-bit DSA key. BigInteger(1, bytes) reads each field as
			// unsigned big-endian.
			DSAParameters k = DSA.Create(1024).ExportParameters(true);
			DsaParameters group = new DsaParameters(new BigInteger(1, k.P), new BigInteger(1, k.Q), new BigInteger(1, k.G));
			DsaPrivateKeyParameters priv = new DsaPrivateKeyParameters(new BigInteger(1, k.X), group);
			byte[] hash = SHA1.HashData(Ascii("params"));
			TlsDssSigner signer = new TlsDssSigner();

			Assert.Equal(signer.GenerateRawSignature(priv, hash), signer.GenerateRawSignature(priv, hash));
			Assert.True(signer.IsValidPublicKey(new DsaPublicKeyParameters(new BigInteger(1, k.Y), group)));
			// An RSA key is refused as a public key for this signer.
			Assert.False(signer.IsValidPublicKey(new RsaKeyParameters(false, Big("3233"), Big("17"))));
		}

		// EC: FpCurve and SecP224K1Field

		[Fact]
		public void FpCurve_SupportsFourCoordinateSystems_AndImportsPoints()
		{
			// The curve is y² = x³ + 2x + 2 over F17 with order 19 and cofactor 1. (5,1) lies on
			// it: 125 + 10 + 2 = 137 ≡ 1 = 1².
			FpCurve curve = new FpCurve(Big("17"), Big("2"), Big("2"), Big("19"), Big("1"));
			ECPoint g = curve.CreatePoint(Big("5"), Big("1"));

			// 17 needs 5 bits.
			Assert.Equal(5, curve.FieldSize);
			Assert.True(curve.SupportsCoordinateSystem(2));
			Assert.False(curve.SupportsCoordinateSystem(3));
			// This curve has no order or cofactor. ImportPoint attaches the point to it with the
			// same coordinates.
			FpCurve other = new FpCurve(Big("17"), Big("2"), Big("2"));
			ECPoint imported = other.ImportPoint(g);
			Assert.Same(other, imported.Curve);
			Assert.Equal("(5,1)", imported.ToString());
			// Doubling (5,1): λ = (3·25 + 2)/(2·1) = 77/2 ≡ 9·9 = 81 ≡ 13, x = 169 − 10 = 159 ≡ 6,
			// y = 13·(5 − 6) − 1 = −14 ≡ 3. Imported into coordinate system 2, the point still
			// prints as (6,3).
			Assert.Equal("(6,3)", curve.UseCoordinateSystem(2).ImportPoint(g.Twice()).ToString());
		}

		[Fact]
		public void SecP224K1Field_MatchesBigIntegerModP()
		{
			// p = 2^224 − 2^32 − 6803. Extended 14-word results are compared modulo p².
			BigInteger p = BigInteger.One.ShiftLeft(224).Subtract(BigInteger.One.ShiftLeft(32)).Subtract(Big("6803"));
			BigInteger pp = p.Multiply(p);
			SecureRandom random = new SecureRandom();
			for (int i = 0; i < 50; i++)
			{
				// The first pass uses b = p − 1, the largest reduced value, to push sums and
				// products to the reduction edge; later passes use random values below p.
				BigInteger a = new BigInteger(224, random).Mod(p), b = i == 0 ? p.Subtract(BigInteger.One) : new BigInteger(224, random).Mod(p);
				uint[] x = SecP224K1Field.FromBigInteger(a), y = SecP224K1Field.FromBigInteger(b), z = new uint[7];
				SecP224K1Field.Add(x, y, z);
				Assert.Equal(a.Add(b).Mod(p), Words(z));
				SecP224K1Field.Subtract(x, y, z);
				Assert.Equal(a.Subtract(b).Mod(p), Words(z));
				SecP224K1Field.Multiply(x, y, z);
				Assert.Equal(a.Multiply(b).Mod(p), Words(z));
				// Squaring three times gives a^(2³) = a^8.
				SecP224K1Field.SquareN(x, 3, z);
				Assert.Equal(a.ModPow(Big("8"), p), Words(z));
				SecP224K1Field.Negate(x, z);
				Assert.Equal(a.Negate().Mod(p), Words(z));
				// Half multiplies by the inverse of 2 mod p.
				SecP224K1Field.Half(x, z);
				Assert.Equal(a.Multiply(Big("2").ModInverse(p)).Mod(p), Words(z));
				SecP224K1Field.Twice(x, z);
				Assert.Equal(a.ShiftLeft(1).Mod(p), Words(z));
				SecP224K1Field.AddOne(x, z);
				Assert.Equal(a.Add(BigInteger.One).Mod(p), Words(z));
				// A zeroed 14-word buffer: MultiplyAddToExt adds a·b into it, and AddExt then
				// doubles it in place.
				uint[] zz = new uint[14];
				SecP224K1Field.MultiplyAddToExt(x, y, zz);
				SecP224K1Field.AddExt(zz, zz, zz);
				Assert.Equal(a.Multiply(b).ShiftLeft(1).Mod(pp), Words(zz));
				// Subtracting from zero negates modulo p². Reduce then folds the 14 words back to
				// 7 words modulo p.
				SecP224K1Field.SubtractExt(new uint[14], zz, zz);
				Assert.Equal(a.Multiply(b).ShiftLeft(1).Negate().Mod(pp), Words(zz));
				SecP224K1Field.Reduce(zz, z);
				Assert.Equal(a.Multiply(b).ShiftLeft(1).Negate().Mod(p), Words(z));
			}
			// FromBigInteger reduces an input of p or more, so p + 5 becomes 5.
			Assert.Equal(Big("5"), Words(SecP224K1Field.FromBigInteger(p.Add(Big("5")))));
		}

		/// <summary>
		/// Reads 32-bit words little-endian, with index 0 least significant. Walking from the top,
		/// each step shifts the total up 32 bits before adding the next word.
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

		// X509SignatureUtilities

		[Fact]
		public void X509SignatureUtilities_NamesSignatureAlgorithms()
		{
			AlgorithmIdentifier sha256 = new AlgorithmIdentifier(NistObjectIdentifiers.IdSha256, DerNull.Instance);

			// With a SHA-256 hash parameter, RSASSA-PSS is named with that digest and MGF1.
			Assert.Equal("SHA256withRSAandMGF1", Name(new AlgorithmIdentifier(PkcsObjectIdentifiers.IdRsassaPss, new RsassaPssParameters(sha256))));
			// Empty PSS parameters fall back to SHA-1.
			Assert.Equal("SHA1withRSAandMGF1", Name(new AlgorithmIdentifier(PkcsObjectIdentifiers.IdRsassaPss, new DerSequence())));
			// ECDSA with SHA-2 takes its digest from the OID inside its parameter sequence.
			Assert.Equal("SHA512withECDSA", Name(new AlgorithmIdentifier(X9ObjectIdentifiers.ECDsaWithSha2, new DerSequence(NistObjectIdentifiers.IdSha512))));
			// Identifiers that get no name here come back as their dotted OID string, with or
			// without NULL parameters.
			Assert.Equal("1.2.840.113549.1.1.11", Name(new AlgorithmIdentifier(new DerObjectIdentifier("1.2.840.113549.1.1.11"), DerNull.Instance)));
			Assert.Equal("1.2.840.10045.4.3.2", Name(new AlgorithmIdentifier(new DerObjectIdentifier("1.2.840.10045.4.3.2"))));
		}

		/// <summary>
		/// Encodes the identifier and parses it back before naming it, so the name is taken from
		/// the DER form.
		/// </summary>
		private static string Name(AlgorithmIdentifier id)
		{
			return X509SignatureUtilities.GetSignatureName(AlgorithmIdentifier.GetInstance(Asn1Object.FromByteArray(id.GetEncoded())));
		}
	}
}
