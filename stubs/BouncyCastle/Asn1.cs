// Stand-in for the core of Bouncy Castle's ASN.1 library, the base types the src/Org/BouncyCastle/Asn1 fragments
// derive from and call. DER only: definite lengths and tag numbers below 31. Only members the fragments (or the
// members below) use are here; __BB_OBFUSCATOR_* members exist only because the fragments' padding calls or
// overrides them, and each does the plain thing its callers imply.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
	public interface IAsn1Convertible
	{
		Asn1Object ToAsn1Object();
	}

	public interface IAsn1String
	{
		string GetString();
	}

	public interface IAsn1Choice
	{
	}

	public interface Asn1SequenceParser : IAsn1Convertible
	{
		IAsn1Convertible ReadObject();
	}

	public interface Asn1SetParser : IAsn1Convertible
	{
		IAsn1Convertible ReadObject();
	}

	public class Asn1Tags
	{
		public const int Integer = 0x02;
		public const int OctetString = 0x04;
		public const int Null = 0x05;
		public const int ObjectIdentifier = 0x06;
		public const int Utf8String = 0x0c;
		public const int Sequence = 0x10;
		public const int Set = 0x11;
		public const int VideotexString = 0x15;
		public const int IA5String = 0x16;
		public const int GraphicString = 0x19;
		public const int VisibleString = 0x1a;
		public const int BmpString = 0x1e;
		public const int Constructed = 0x20;
		public const int Tagged = 0x80;
	}

	public abstract class Asn1Encodable : IAsn1Convertible
	{
		public abstract Asn1Object ToAsn1Object();

		/// <summary>The DER encoding: tag, length and content.</summary>
		public byte[] GetEncoded()
		{
			MemoryStream bOut = new MemoryStream();
			new DerOutputStream(bOut).WriteObject(this);
			return bOut.ToArray();
		}

		public override bool Equals(object obj)
		{
			IAsn1Convertible other = obj as IAsn1Convertible;
			return obj == this || (other != null && ToAsn1Object().CallAsn1Equals(other.ToAsn1Object()));
		}

		public override int GetHashCode()
		{
			return ToAsn1Object().CallAsn1GetHashCode();
		}
	}

	public abstract class Asn1Object : Asn1Encodable
	{
		public sealed override Asn1Object ToAsn1Object()
		{
			return this;
		}

		/// <summary>Reads one DER-encoded object.</summary>
		public static Asn1Object FromByteArray(byte[] data)
		{
			return new Asn1InputStream(data).ReadObject();
		}

		internal abstract void Encode(DerOutputStream derOut);

		protected abstract bool Asn1Equals(Asn1Object asn1Object);

		protected abstract int Asn1GetHashCode();

		internal bool CallAsn1Equals(Asn1Object obj)
		{
			return obj != null && Asn1Equals(obj);
		}

		internal int CallAsn1GetHashCode()
		{
			return Asn1GetHashCode();
		}
	}

	/// <summary>Writes DER: each object's Encode calls back WriteEncoded with its tag and content.</summary>
	public class DerOutputStream : IDisposable
	{
		private readonly Stream s;

		public DerOutputStream(Stream os)
		{
			s = os;
		}

		internal void Write(byte[] bytes)
		{
			s.Write(bytes, 0, bytes.Length);
		}

		internal void WriteEncoded(int tag, byte[] bytes)
		{
			s.WriteByte((byte)tag);
			if (bytes.Length < 128)
			{
				s.WriteByte((byte)bytes.Length);
			}
			else
			{
				int size = 0;
				for (int v = bytes.Length; v != 0; v >>= 8)
				{
					size++;
				}
				s.WriteByte((byte)(0x80 | size));
				for (int i = size - 1; i >= 0; i--)
				{
					s.WriteByte((byte)(bytes.Length >> (8 * i)));
				}
			}
			Write(bytes);
		}

		internal void WriteNull()
		{
			WriteEncoded(Asn1Tags.Null, new byte[0]);
		}

		[Obsolete("Use version taking an Asn1Encodable arg instead")]
		public virtual void WriteObject(object obj)
		{
			WriteAny(obj);
		}

		public virtual void WriteObject(Asn1Encodable obj)
		{
#pragma warning disable 618
			WriteObject((object)obj);
#pragma warning restore 618
		}

		private void WriteAny(object obj)
		{
			if (obj == null)
			{
				WriteNull();
			}
			else if (obj is Asn1Encodable)
			{
				((Asn1Encodable)obj).ToAsn1Object().Encode(this);
			}
			else
			{
				throw new IOException("object not Asn1Encodable");
			}
		}

		public void Dispose()
		{
			s.Dispose();
		}

		// Aliases of WriteObject, overridden by Asn1OutputStream or called by DerSet and DerSetGenerator.
		public virtual void __BB_OBFUSCATOR_AAAAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AAAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AAABAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AAABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AABAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AABAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AABBAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AABBB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_AB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_ABAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_ABAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_ABABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_ABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_ABBAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_ABBB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_ABBBB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAAAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAAABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAABAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAABAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BABAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BABBB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBAAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBABB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBBAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBBB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBBBAB(object obj) { WriteAny(obj); }
		public virtual void __BB_OBFUSCATOR_BBBBB(object obj) { WriteAny(obj); }

		// Aliases of WriteNull, called by Asn1OutputStream for a null argument.
		public void __BB_OBFUSCATOR_AAAAAAB() { WriteNull(); }
		public void __BB_OBFUSCATOR_ABAAAB() { WriteNull(); }
		public void __BB_OBFUSCATOR_ABBAB() { WriteNull(); }
		public void __BB_OBFUSCATOR_BAAAB() { WriteNull(); }
		public void __BB_OBFUSCATOR_BABAAAB() { WriteNull(); }
		public void __BB_OBFUSCATOR_BABBAAB() { WriteNull(); }

		// Aliases of WriteEncoded, called by the string and set fragments' padding.
		public void __BB_OBFUSCATOR_AAABBB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_ABAAB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_ABABAB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_ABBBBB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_BABBB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_BBAAAAB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_BBAAB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_BBABAAB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_BBBBB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
		public void __BB_OBFUSCATOR_BBBBBB(int tag, byte[] bytes) { WriteEncoded(tag, bytes); }
	}

	/// <summary>The content octets of one definite-length element, read from the stream in full.</summary>
	internal class DefiniteLengthInputStream
	{
		private byte[] data;

		internal DefiniteLengthInputStream(Stream s, int length)
		{
			data = new byte[length];
			// The content is read from the stream in full when this is constructed, so truncated
			// input throws EndOfStreamException here; Bouncy Castle's class reads from the stream
			// as the content is consumed and reports truncation then.
			s.ReadExactly(data, 0, length);
		}

		/// <summary>Returns the content not yet taken.</summary>
		internal byte[] ToArray()
		{
			byte[] result = data;
			data = new byte[0];
			return result;
		}

		// Aliases of ToArray, called by LazyAsn1InputStream's padding.
		internal byte[] __BB_OBFUSCATOR_AAAAB() { return ToArray(); }
		internal byte[] __BB_OBFUSCATOR_AABAB() { return ToArray(); }
		internal byte[] __BB_OBFUSCATOR_ABABB() { return ToArray(); }
		internal byte[] __BB_OBFUSCATOR_BBBAAB() { return ToArray(); }
		internal byte[] __BB_OBFUSCATOR_BBBB() { return ToArray(); }
	}

	/// <summary>Reads DER objects one after another; SEQUENCE and SET go through the virtual Create members.</summary>
	public class Asn1InputStream
	{
		private readonly Stream s;

		public Asn1InputStream(Stream inputStream)
		{
			s = inputStream;
		}

		public Asn1InputStream(byte[] input)
			: this(new MemoryStream(input, false))
		{
		}

		/// <summary>The next object, or null at the end of the stream.</summary>
		public Asn1Object ReadObject()
		{
			int tag = s.ReadByte();
			if (tag < 0)
			{
				return null;
			}
			DefiniteLengthInputStream dIn = new DefiniteLengthInputStream(s, ReadLength(s));
			if (tag == (Asn1Tags.Sequence | Asn1Tags.Constructed))
			{
				return CreateDerSequence(dIn);
			}
			if (tag == (Asn1Tags.Set | Asn1Tags.Constructed))
			{
				return CreateDerSet(dIn);
			}
			return BuildObject(tag, dIn.ToArray());
		}

		internal static int ReadLength(Stream s)
		{
			int length = s.ReadByte();
			if (length < 0)
			{
				throw new EndOfStreamException("EOF found when length expected");
			}
			if (length == 0x80)
			{
				throw new IOException("indefinite-length encoding is not DER");
			}
			if (length > 0x80)
			{
				int size = length & 0x7f;
				length = 0;
				// Bouncy Castle throws IOException for a length field of more than four bytes and
				// for a length past its input limit; this stub checks neither and shifts each
				// length byte into the int as it is read.
				for (int i = 0; i < size; i++)
				{
					int b = s.ReadByte();
					if (b < 0)
					{
						throw new EndOfStreamException("EOF found reading length");
					}
					length = (length << 8) | b;
				}
			}
			return length;
		}

		/// <summary>
		/// Builds the object for a tag and its content. A context, application or private tag gives a tagged
		/// object: primitive content is kept as an octet string (implicit tagging), one constructed element is
		/// read as explicit tagging, several as an implicitly tagged SEQUENCE.
		/// </summary>
		internal static Asn1Object BuildObject(int tag, byte[] c)
		{
			// Application-class tags (0x40) are read here as tagged objects like context and
			// private tags; Bouncy Castle's reader gives a DerApplicationSpecific for them.
			if ((tag & 0xc0) != 0)
			{
				int tagNo = tag & 0x1f;
				if ((tag & Asn1Tags.Constructed) == 0)
				{
					return new DerTaggedObject(false, tagNo, new DerOctetString(c));
				}
				Asn1EncodableVector v = ReadAll(new Asn1InputStream(c));
				return v.Count == 1 ? new DerTaggedObject(true, tagNo, v[0]) : new DerTaggedObject(false, tagNo, new DerSequence(v));
			}
			// Only these universal tags are known to this stub. BOOLEAN, BIT STRING, ENUMERATED,
			// PrintableString, the time types and others fall through to the IOException below,
			// while Bouncy Castle builds objects for them.
			switch (tag)
			{
				case Asn1Tags.Integer: return new DerInteger(c);
				case Asn1Tags.OctetString: return new DerOctetString(c);
				case Asn1Tags.Null: return DerNull.Instance;
				case Asn1Tags.ObjectIdentifier: return new DerObjectIdentifier(c);
				case Asn1Tags.Utf8String: return new DerUtf8String(Encoding.UTF8.GetString(c));
				case Asn1Tags.VideotexString: return new DerVideotexString(c);
				case Asn1Tags.IA5String: return new DerIA5String(Strings.FromAsciiByteArray(c));
				case Asn1Tags.GraphicString: return new DerGraphicString(c);
				case Asn1Tags.VisibleString: return new DerVisibleString(c);
				case Asn1Tags.BmpString: return new DerBmpString(c);
			}
			// For an unknown primitive tag Bouncy Castle returns a DerUnknownTag holding the
			// content rather than throwing as this stub does.
			throw new IOException("unknown tag " + tag + " encountered");
		}

		internal static Asn1EncodableVector ReadAll(Asn1InputStream aIn)
		{
			Asn1EncodableVector v = new Asn1EncodableVector();
			Asn1Object o;
			while ((o = aIn.ReadObject()) != null)
			{
				v.Add(o);
			}
			return v;
		}

		internal virtual DerSequence CreateDerSequence(DefiniteLengthInputStream dIn)
		{
			return new DerSequence(ReadAll(new Asn1InputStream(dIn.ToArray())));
		}

		internal virtual DerSet CreateDerSet(DefiniteLengthInputStream dIn)
		{
			return new DerSet(ReadAll(new Asn1InputStream(dIn.ToArray())), false);
		}

		// Aliases of CreateDerSequence and CreateDerSet, overridden by LazyAsn1InputStream's padding.
		internal virtual DerSequence __BB_OBFUSCATOR_AAABB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_AAB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_ABAAB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_ABBAB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_BAAAB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_BAAB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_BBAAB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_BBAB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSequence __BB_OBFUSCATOR_BBB(DefiniteLengthInputStream dIn) { return CreateDerSequence(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_AAAAB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_AAAB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_AABAB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_AABB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_ABAB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_ABB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_ABBB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_BAABB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_BAB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_BABAB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_BABB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_BBBAB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
		internal virtual DerSet __BB_OBFUSCATOR_BBBB(DefiniteLengthInputStream dIn) { return CreateDerSet(dIn); }
	}

	/// <summary>
	/// Reads elements one at a time: a SEQUENCE or SET comes back as a parser over its content, anything else
	/// as its object.
	/// </summary>
	public class Asn1StreamParser
	{
		private readonly Stream s;

		public Asn1StreamParser(Stream inStream)
		{
			s = inStream;
		}

		public Asn1StreamParser(byte[] encoding)
			: this(new MemoryStream(encoding, false))
		{
		}

		/// <summary>The next element, or null at the end.</summary>
		public virtual IAsn1Convertible ReadObject()
		{
			int tag = s.ReadByte();
			if (tag < 0)
			{
				return null;
			}
			// Everything but SEQUENCE and SET comes back as a finished object. Bouncy Castle's
			// parser returns parser objects for tagged objects and for octet strings as well, so
			// code that casts ReadObject results to those parser types would fail here.
			byte[] content = new DefiniteLengthInputStream(s, Asn1InputStream.ReadLength(s)).ToArray();
			if (tag == (Asn1Tags.Sequence | Asn1Tags.Constructed))
			{
				return new DerSequenceParser(new Asn1StreamParser(content));
			}
			if (tag == (Asn1Tags.Set | Asn1Tags.Constructed))
			{
				return new DerSetParser(new Asn1StreamParser(content));
			}
			return Asn1InputStream.BuildObject(tag, content);
		}

		/// <summary>The remaining elements, as objects.</summary>
		internal Asn1EncodableVector ReadVector()
		{
			Asn1EncodableVector v = new Asn1EncodableVector();
			IAsn1Convertible obj;
			while ((obj = ReadObject()) != null)
			{
				v.Add(obj.ToAsn1Object());
			}
			return v;
		}

		// Aliases of ReadObject and ReadVector, called by DerSequenceParser's and DerSetParser's padding.
		internal IAsn1Convertible __BB_OBFUSCATOR_BAAB() { return ReadObject(); }
		internal IAsn1Convertible __BB_OBFUSCATOR_BABAB() { return ReadObject(); }
		internal IAsn1Convertible __BB_OBFUSCATOR_BABBAB() { return ReadObject(); }
		internal IAsn1Convertible __BB_OBFUSCATOR_BBAABB() { return ReadObject(); }
		internal IAsn1Convertible __BB_OBFUSCATOR_BBBAAB() { return ReadObject(); }
		internal IAsn1Convertible __BB_OBFUSCATOR_BBBAB() { return ReadObject(); }
		internal Asn1EncodableVector __BB_OBFUSCATOR_AAABAB() { return ReadVector(); }
		internal Asn1EncodableVector __BB_OBFUSCATOR_AABAB() { return ReadVector(); }
		internal Asn1EncodableVector __BB_OBFUSCATOR_BAABAB() { return ReadVector(); }
		internal Asn1EncodableVector __BB_OBFUSCATOR_BBAAB() { return ReadVector(); }
		internal Asn1EncodableVector __BB_OBFUSCATOR_BBAB() { return ReadVector(); }
		internal Asn1EncodableVector __BB_OBFUSCATOR_BBBBB() { return ReadVector(); }
	}

	public class Asn1EncodableVector : IEnumerable
	{
		private readonly List<Asn1Encodable> v = new List<Asn1Encodable>();

		public Asn1EncodableVector(params Asn1Encodable[] objs)
		{
			Add(objs);
		}

		public void Add(params Asn1Encodable[] objs)
		{
			v.AddRange(objs);
		}

		public int Count { get { return v.Count; } }
		public Asn1Encodable this[int index] { get { return v[index]; } }

		public IEnumerator GetEnumerator()
		{
			return v.GetEnumerator();
		}

		// Aliases of Count, called by DerSet's padding.
		public int __BB_OBFUSCATOR_AAABB() { return Count; }
		public int __BB_OBFUSCATOR_ABABB() { return Count; }
		public int __BB_OBFUSCATOR_BAABBB() { return Count; }
		public int __BB_OBFUSCATOR_BABBAB() { return Count; }
		public int __BB_OBFUSCATOR_BBBBAB() { return Count; }
		public int __BB_OBFUSCATOR_BBBBBB() { return Count; }
	}

	/// <summary>Element storage shared by SEQUENCE and SET: the elements in order, compared one by one.</summary>
	public abstract class Asn1Collection : Asn1Object, IEnumerable
	{
		private readonly List<Asn1Encodable> items = new List<Asn1Encodable>();
		private byte[] lazyContent;

		/// <summary>The elements; a lazy SEQUENCE or SET reads them from its content octets on first use.</summary>
		internal List<Asn1Encodable> Items
		{
			get
			{
				if (lazyContent != null)
				{
					byte[] content = lazyContent;
					lazyContent = null;
					foreach (Asn1Encodable e in Asn1InputStream.ReadAll(new LazyAsn1InputStream(content)))
					{
						items.Add(e);
					}
				}
				return items;
			}
		}

		internal bool IsParsed { get { return lazyContent == null; } }

		internal void SetLazyContent(byte[] content)
		{
			lazyContent = content;
		}
		public int Count { get { return Items.Count; } }
		public Asn1Encodable this[int index] { get { return Items[index]; } }

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		/// <summary>The elements' encodings one after another: the content of the SEQUENCE or SET.</summary>
		internal byte[] GetContents()
		{
			MemoryStream bOut = new MemoryStream();
			foreach (Asn1Encodable e in Items)
			{
				bOut.Write(e.GetEncoded());
			}
			return bOut.ToArray();
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			Asn1Collection other = asn1Object as Asn1Collection;
			if (other == null || (other is Asn1Sequence) != (this is Asn1Sequence) || other.Count != Count)
			{
				return false;
			}
			for (int i = 0; i < Count; i++)
			{
				if (!this[i].ToAsn1Object().CallAsn1Equals(other[i].ToAsn1Object()))
				{
					return false;
				}
			}
			return true;
		}

		protected override int Asn1GetHashCode()
		{
			int hc = Count;
			foreach (Asn1Encodable e in Items)
			{
				hc = hc * 257 ^ e.ToAsn1Object().CallAsn1GetHashCode();
			}
			return hc;
		}
	}

	public abstract class Asn1Sequence : Asn1Collection
	{
		public static Asn1Sequence GetInstance(object obj)
		{
			if (obj == null || obj is Asn1Sequence)
			{
				return (Asn1Sequence)obj;
			}
			if (obj is byte[])
			{
				// A byte array that does not decode lets the IOException from FromByteArray
				// through, while Bouncy Castle catches it and throws ArgumentException instead.
				return GetInstance(FromByteArray((byte[])obj));
			}
			if (obj is IAsn1Convertible && ((IAsn1Convertible)obj).ToAsn1Object() is Asn1Sequence)
			{
				return (Asn1Sequence)((IAsn1Convertible)obj).ToAsn1Object();
			}
			throw new ArgumentException("unknown object in GetInstance: " + Platform.GetTypeName(obj), "obj");
		}

		/// <summary>
		/// Explicit: the tagged object holds the SEQUENCE. Implicit: the tag replaced the SEQUENCE tag, so the
		/// tagged content is the SEQUENCE's content.
		/// </summary>
		public static Asn1Sequence GetInstance(Asn1TaggedObject obj, bool explicitly)
		{
			Asn1Object inner = obj.GetObject();
			if (explicitly)
			{
				if (!obj.IsExplicit())
				{
					throw new ArgumentException("object implicit - explicit expected.");
				}
				return GetInstance(inner);
			}
			if (obj.IsExplicit())
			{
				return new DerSequence(inner);
			}
			return GetInstance(inner);
		}
	}

	public class DerSequence : Asn1Sequence
	{
		public DerSequence()
		{
		}

		public DerSequence(params Asn1Encodable[] v)
		{
			Items.AddRange(v);
		}

		public DerSequence(Asn1EncodableVector v)
		{
			foreach (Asn1Encodable e in v)
			{
				Items.Add(e);
			}
		}

		internal override void Encode(DerOutputStream derOut)
		{
			derOut.WriteEncoded(Asn1Tags.Sequence | Asn1Tags.Constructed, GetContents());
		}
	}

	/// <summary>A SEQUENCE whose elements are read (lazily, nested ones too) from its content octets when first used.</summary>
	internal class LazyDerSequence : DerSequence
	{
		internal LazyDerSequence(byte[] encoded)
		{
			SetLazyContent(encoded);
		}
	}

	public abstract class Asn1Set : Asn1Collection
	{
		/// <summary>
		/// The capacity argument is ignored here, while Bouncy Castle uses it as the initial
		/// capacity of its element list. Elements added through AddObject behave the same either
		/// way.
		/// </summary>
		protected Asn1Set(int capacity)
		{
		}

		protected internal void AddObject(Asn1Encodable obj)
		{
			Items.Add(obj);
		}

		/// <summary>DER order (X.690, 11.6): by encoding, compared as unsigned octet strings.</summary>
		protected internal void Sort()
		{
			Items.Sort((a, b) => CompareEncodings(a.GetEncoded(), b.GetEncoded()));
		}

		private static int CompareEncodings(byte[] a, byte[] b)
		{
			for (int i = 0; i < a.Length && i < b.Length; i++)
			{
				if (a[i] != b[i])
				{
					return a[i].CompareTo(b[i]);
				}
			}
			return a.Length.CompareTo(b.Length);
		}
	}

	/// <summary>A SET whose elements are read (lazily, nested ones too) from its content octets when first used.</summary>
	internal class LazyDerSet : DerSet
	{
		internal LazyDerSet(byte[] encoded)
		{
			SetLazyContent(encoded);
		}
	}

	public abstract class Asn1TaggedObject : Asn1Object
	{
		private readonly bool explicitly;
		private readonly int tagNo;
		private readonly Asn1Encodable obj;

		protected Asn1TaggedObject(bool explicitly, int tagNo, Asn1Encodable obj)
		{
			this.explicitly = explicitly;
			this.tagNo = tagNo;
			this.obj = obj;
		}

		public int TagNo { get { return tagNo; } }

		public bool IsExplicit()
		{
			return explicitly;
		}

		public Asn1Object GetObject()
		{
			return obj.ToAsn1Object();
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			Asn1TaggedObject other = asn1Object as Asn1TaggedObject;
			return other != null && other.tagNo == tagNo && other.explicitly == explicitly && GetObject().CallAsn1Equals(other.GetObject());
		}

		protected override int Asn1GetHashCode()
		{
			return tagNo ^ GetObject().CallAsn1GetHashCode();
		}
	}

	public class DerTaggedObject : Asn1TaggedObject
	{
		public DerTaggedObject(bool explicitly, int tagNo, Asn1Encodable obj)
			: base(explicitly, tagNo, obj)
		{
		}

		/// <summary>
		/// Explicit: a constructed context tag around the object's whole encoding. Implicit: the object's encoding
		/// with its tag replaced by the context tag (keeping its constructed bit).
		/// </summary>
		internal override void Encode(DerOutputStream derOut)
		{
			byte[] inner = GetObject().GetEncoded();
			if (IsExplicit())
			{
				derOut.WriteEncoded(Asn1Tags.Tagged | Asn1Tags.Constructed | TagNo, inner);
			}
			else
			{
				inner[0] = (byte)((inner[0] & Asn1Tags.Constructed) | Asn1Tags.Tagged | TagNo);
				derOut.Write(inner);
			}
		}
	}

	public abstract class Asn1OctetString : Asn1Object
	{
		private readonly byte[] str;

		protected Asn1OctetString(byte[] str)
		{
			if (str == null)
			{
				throw new ArgumentNullException("str");
			}
			this.str = str;
		}

		public virtual byte[] GetOctets()
		{
			return str;
		}

		public static Asn1OctetString GetInstance(object obj)
		{
			if (obj == null || obj is Asn1OctetString)
			{
				return (Asn1OctetString)obj;
			}
			if (obj is IAsn1Convertible && ((IAsn1Convertible)obj).ToAsn1Object() is Asn1OctetString)
			{
				return (Asn1OctetString)((IAsn1Convertible)obj).ToAsn1Object();
			}
			throw new ArgumentException("illegal object in GetInstance: " + Platform.GetTypeName(obj), "obj");
		}

		public static Asn1OctetString GetInstance(Asn1TaggedObject obj, bool isExplicit)
		{
			// The isExplicit flag is ignored here, and the tagged content must already be an octet
			// string. Bouncy Castle, when implicit tagging hides a constructed octet string, reads
			// the content as a sequence of octet strings and joins them.
			return GetInstance(obj.GetObject());
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			Asn1OctetString other = asn1Object as Asn1OctetString;
			return other != null && Arrays.AreEqual(str, other.str);
		}

		protected override int Asn1GetHashCode()
		{
			return Arrays.GetHashCode(str);
		}
	}

	public class DerOctetString : Asn1OctetString
	{
		public DerOctetString(byte[] str)
			: base(str)
		{
		}

		internal override void Encode(DerOutputStream derOut)
		{
			derOut.WriteEncoded(Asn1Tags.OctetString, GetOctets());
		}
	}

	public class DerNull : Asn1Null
	{
		public static readonly DerNull Instance = new DerNull();

		protected internal DerNull()
		{
		}

		internal override void Encode(DerOutputStream derOut)
		{
			derOut.WriteNull();
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			return asn1Object is Asn1Null;
		}

		protected override int Asn1GetHashCode()
		{
			return -1;
		}
	}

	public class DerInteger : Asn1Object
	{
		private readonly byte[] bytes;

		public DerInteger(BigInteger value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			bytes = value.ToByteArray();
		}

		/// <summary>From the content octets: the value in two's complement, most significant byte first.</summary>
		public DerInteger(byte[] bytes)
		{
			this.bytes = (byte[])bytes.Clone();
		}

		public BigInteger Value { get { return new BigInteger(bytes); } }

		/// <summary>The content octets read as an unsigned number.</summary>
		public BigInteger PositiveValue { get { return new BigInteger(1, bytes); } }

		internal override void Encode(DerOutputStream derOut)
		{
			derOut.WriteEncoded(Asn1Tags.Integer, bytes);
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			DerInteger other = asn1Object as DerInteger;
			return other != null && Arrays.AreEqual(bytes, other.bytes);
		}

		protected override int Asn1GetHashCode()
		{
			return Arrays.GetHashCode(bytes);
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		// Aliases of PositiveValue and of ToString, called (base.) or overridden by CrlNumber's padding.
		public BigInteger __BB_OBFUSCATOR_AABB() { return PositiveValue; }
		public BigInteger __BB_OBFUSCATOR_ABBAB() { return PositiveValue; }
		public BigInteger __BB_OBFUSCATOR_BBBB() { return PositiveValue; }
		public virtual string __BB_OBFUSCATOR_AABAB() { return ToString(); }
		public virtual string __BB_OBFUSCATOR_AABBB() { return ToString(); }
		public virtual string __BB_OBFUSCATOR_ABABB() { return ToString(); }
		public virtual string __BB_OBFUSCATOR_ABBBB() { return ToString(); }
		public virtual string __BB_OBFUSCATOR_BBAAB() { return ToString(); }
	}

	public class DerObjectIdentifier : Asn1Object
	{
		private readonly string id;

		/// <summary>
		/// Only null is rejected here, while Bouncy Castle throws FormatException for a string that
		/// is not dotted decimal arcs. An invalid string passes this constructor and fails later in
		/// Encode, where long.Parse throws.
		/// </summary>
		public DerObjectIdentifier(string identifier)
		{
			if (identifier == null)
			{
				throw new ArgumentNullException("identifier");
			}
			id = identifier;
		}

		/// <summary>From the content octets: base-128 arcs, the first two packed as 40 * first + second.</summary>
		internal DerObjectIdentifier(byte[] contents)
		{
			StringBuilder sb = new StringBuilder();
			long v = 0;
			foreach (byte b in contents)
			{
				// Each arc is gathered in a long, so an arc wider than 63 bits loses its high bits
				// here, while Bouncy Castle switches to BigInteger for such arcs.
				v = (v << 7) | (uint)(b & 0x7f);
				if ((b & 0x80) != 0)
				{
					continue;
				}
				if (sb.Length == 0)
				{
					int first = v < 40 ? 0 : v < 80 ? 1 : 2;
					sb.Append(first).Append('.').Append(v - 40 * first);
				}
				else
				{
					sb.Append('.').Append(v);
				}
				v = 0;
			}
			id = sb.ToString();
		}

		public string Id { get { return id; } }

		internal override void Encode(DerOutputStream derOut)
		{
			string[] arcs = id.Split('.');
			MemoryStream bOut = new MemoryStream();
			for (int i = 1; i < arcs.Length; i++)
			{
				// Arcs are parsed as long, so an identifier with an arc above long.MaxValue throws
				// OverflowException here, while Bouncy Castle encodes such arcs through
				// BigInteger.
				long arc = i == 1 ? long.Parse(arcs[0]) * 40 + long.Parse(arcs[1]) : long.Parse(arcs[i]);
				byte[] tmp = new byte[10];
				int pos = 9;
				tmp[pos] = (byte)(arc & 0x7f);
				while ((arc >>= 7) != 0)
				{
					tmp[--pos] = (byte)(0x80 | (arc & 0x7f));
				}
				bOut.Write(tmp, pos, 10 - pos);
			}
			derOut.WriteEncoded(Asn1Tags.ObjectIdentifier, bOut.ToArray());
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			DerObjectIdentifier other = asn1Object as DerObjectIdentifier;
			return other != null && id == other.id;
		}

		protected override int Asn1GetHashCode()
		{
			return id.GetHashCode();
		}

		public override string ToString()
		{
			return id;
		}
	}

	public class DerIA5String : DerStringBase
	{
		private readonly string str;

		public DerIA5String(string str)
		{
			if (str == null)
			{
				throw new ArgumentNullException("str");
			}
			this.str = str;
		}

		public override string GetString()
		{
			return str;
		}

		internal override void Encode(DerOutputStream derOut)
		{
			derOut.WriteEncoded(Asn1Tags.IA5String, Strings.ToAsciiByteArray(str));
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			DerIA5String other = asn1Object as DerIA5String;
			return other != null && str == other.str;
		}

		// Aliases of GetString, overridden by NetscapeRevocationUrl's and VerisignCzagExtension's padding.
		public virtual string __BB_OBFUSCATOR_AAAAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_AAAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_AAABAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_AAABB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_AABAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_AABAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_AABB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_AABBB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABAAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABABAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABABB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABBAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABBAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABBB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_ABBBB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BAAAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BAAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BAABAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BAABB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BABAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BABAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BABB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BABBB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBAAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBABAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBABB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBBAAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBBAB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBBB() { return GetString(); }
		public virtual string __BB_OBFUSCATOR_BBBBB() { return GetString(); }
	}

	/// <summary>UTF8String, the string type X509Name writes its attribute values in.</summary>
	public class DerUtf8String : DerStringBase
	{
		private readonly string str;

		public DerUtf8String(string str)
		{
			if (str == null)
			{
				throw new ArgumentNullException("str");
			}
			this.str = str;
		}

		public override string GetString()
		{
			return str;
		}

		internal override void Encode(DerOutputStream derOut)
		{
			derOut.WriteEncoded(Asn1Tags.Utf8String, Encoding.UTF8.GetBytes(str));
		}

		protected override bool Asn1Equals(Asn1Object asn1Object)
		{
			DerUtf8String other = asn1Object as DerUtf8String;
			return other != null && str == other.str;
		}
	}

	/// <summary>Base of the generators: writes one element, under an optional context tag, to a stream.</summary>
	public abstract class DerGenerator
	{
		private readonly Stream outStream;
		private readonly bool tagged;
		private readonly bool isExplicit;
		private readonly int tagNo;

		protected DerGenerator(Stream outStream)
		{
			this.outStream = outStream;
		}

		protected DerGenerator(Stream outStream, int tagNo, bool isExplicit)
			: this(outStream)
		{
			this.tagged = true;
			this.tagNo = tagNo;
			this.isExplicit = isExplicit;
		}

		public abstract void AddObject(Asn1Encodable obj);

		public abstract Stream GetRawOutputStream();

		public abstract void Close();

		internal void WriteDerEncoded(int tag, byte[] bytes)
		{
			DerOutputStream dOut = new DerOutputStream(outStream);
			if (!tagged)
			{
				dOut.WriteEncoded(tag, bytes);
			}
			else if (isExplicit)
			{
				MemoryStream bOut = new MemoryStream();
				new DerOutputStream(bOut).WriteEncoded(tag, bytes);
				dOut.WriteEncoded(Asn1Tags.Tagged | Asn1Tags.Constructed | tagNo, bOut.ToArray());
			}
			else
			{
				dOut.WriteEncoded(Asn1Tags.Tagged | (tag & Asn1Tags.Constructed) | tagNo, bytes);
			}
		}
	}
}
