// Stand-in for the Bouncy Castle X.509 structures and object-identifier tables the src/Org fragments use
// (ResponderID, CrlDistPoint, AlwaysValidVerifyer, X509SignatureUtilities): X.509 names, distribution points,
// algorithm identifiers, RSASSA-PSS parameters and the OIDs X509SignatureUtilities names. Each is reduced to the
// members those fragments and their jobs need.
using System;
using System.Text;
using Org.BouncyCastle.Asn1.Oiw;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1.X509
{
	/// <summary>
	/// A distinguished name: SEQUENCE OF SET OF SEQUENCE { type OID, value }. Built from text such as
	/// "CN=Test,O=Example" (one attribute per RDN, no escaping; values are written as UTF8String).
	/// </summary>
	public class X509Name : Asn1Encodable
	{
		private static readonly string[] Keys = { "C", "2.5.4.6", "O", "2.5.4.10", "OU", "2.5.4.11", "CN", "2.5.4.3", "L", "2.5.4.7", "ST", "2.5.4.8" };

		private readonly Asn1Sequence seq;

		public X509Name(string dirName)
		{
			Asn1EncodableVector rdns = new Asn1EncodableVector();
			foreach (string part in dirName.Split(','))
			{
				string[] kv = part.Split(new char[] { '=' }, 2);
				string key = kv[0].Trim().ToUpperInvariant();
				int i = Array.IndexOf(Keys, key);
				if (i < 0 || i % 2 != 0 || kv.Length != 2)
				{
					throw new ArgumentException("Unknown object id - " + key + " - passed to distinguished name");
				}
				rdns.Add(new DerSet(new DerSequence(new DerObjectIdentifier(Keys[i + 1]), new DerUtf8String(kv[1].Trim()))));
			}
			seq = new DerSequence(rdns);
		}

		private X509Name(Asn1Sequence seq)
		{
			this.seq = seq;
		}

		public static X509Name GetInstance(object obj)
		{
			if (obj == null || obj is X509Name)
			{
				return (X509Name)obj;
			}
			return new X509Name(Asn1Sequence.GetInstance(obj));
		}

		public static X509Name GetInstance(Asn1TaggedObject obj, bool explicitly)
		{
			return GetInstance(Asn1Sequence.GetInstance(obj, explicitly));
		}

		// Alias of GetInstance(Asn1TaggedObject, bool), called by ResponderID's padding.
		public static X509Name __BB_OBFUSCATOR_AAABAB(Asn1TaggedObject obj, bool explicitly) { return GetInstance(obj, explicitly); }

		public override Asn1Object ToAsn1Object()
		{
			return seq;
		}

		/// <summary>The attributes as "KEY=value" joined by commas, in order; an unknown type shows its OID.</summary>
		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();
			foreach (Asn1Encodable rdn in seq)
			{
				foreach (Asn1Encodable atv in (Asn1Set)rdn.ToAsn1Object())
				{
					Asn1Sequence pair = Asn1Sequence.GetInstance(atv);
					string oid = ((DerObjectIdentifier)pair[0]).Id;
					int i = Array.IndexOf(Keys, oid);
					buf.Append(buf.Length == 0 ? "" : ",").Append(i > 0 ? Keys[i - 1] : oid).Append('=').Append(((IAsn1String)pair[1]).GetString());
				}
			}
			return buf.ToString();
		}
	}

	/// <summary>
	/// A CRL distribution point, reduced to the common form whose full name is one URI:
	/// SEQUENCE { [0] EXPLICIT DistributionPointName { [0] IMPLICIT GeneralNames { [6] IMPLICIT IA5String } } }.
	/// </summary>
	public class DistributionPoint : Asn1Encodable
	{
		private readonly Asn1Sequence seq;

		public DistributionPoint(string uri)
			: this(new DerSequence(new DerTaggedObject(true, 0, new DerTaggedObject(false, 0, new DerSequence(new DerTaggedObject(false, 6, new DerIA5String(uri)))))))
		{
		}

		private DistributionPoint(Asn1Sequence seq)
		{
			this.seq = seq;
		}

		public static DistributionPoint GetInstance(object obj)
		{
			if (obj == null || obj is DistributionPoint)
			{
				return (DistributionPoint)obj;
			}
			return new DistributionPoint(Asn1Sequence.GetInstance(obj));
		}

		// Aliases of GetInstance, called by CrlDistPoint's padding.
		public static DistributionPoint __BB_OBFUSCATOR_AAABBB(object obj) { return GetInstance(obj); }
		public static DistributionPoint __BB_OBFUSCATOR_AABAAB(object obj) { return GetInstance(obj); }
		public static DistributionPoint __BB_OBFUSCATOR_AABAB(object obj) { return GetInstance(obj); }
		public static DistributionPoint __BB_OBFUSCATOR_ABAAAAB(object obj) { return GetInstance(obj); }
		public static DistributionPoint __BB_OBFUSCATOR_ABBAB(object obj) { return GetInstance(obj); }
		public static DistributionPoint __BB_OBFUSCATOR_ABBB(object obj) { return GetInstance(obj); }

		/// <summary>The full name's URI, from a built or a parsed point alike.</summary>
		public string Uri
		{
			get
			{
				Asn1TaggedObject fullName = (Asn1TaggedObject)((Asn1TaggedObject)seq[0]).GetObject();
				Asn1Object uri = ((Asn1TaggedObject)Asn1Sequence.GetInstance(fullName, false)[0]).GetObject();
				return uri is DerIA5String ? ((DerIA5String)uri).GetString() : Strings.FromAsciiByteArray(((Asn1OctetString)uri).GetOctets());
			}
		}

		public override Asn1Object ToAsn1Object()
		{
			return seq;
		}

		public override string ToString()
		{
			return "DistributionPoint: [" + Uri + "]";
		}
	}

	public class AlgorithmIdentifier : Asn1Encodable
	{
		private readonly DerObjectIdentifier algorithm;
		private readonly Asn1Encodable parameters;

		public AlgorithmIdentifier(DerObjectIdentifier algorithm)
			: this(algorithm, null)
		{
		}

		public AlgorithmIdentifier(DerObjectIdentifier algorithm, Asn1Encodable parameters)
		{
			this.algorithm = algorithm;
			this.parameters = parameters;
		}

		public static AlgorithmIdentifier GetInstance(object obj)
		{
			if (obj == null || obj is AlgorithmIdentifier)
			{
				return (AlgorithmIdentifier)obj;
			}
			Asn1Sequence seq = Asn1Sequence.GetInstance(obj);
			return new AlgorithmIdentifier((DerObjectIdentifier)seq[0], seq.Count > 1 ? seq[1] : null);
		}

		public virtual DerObjectIdentifier Algorithm { get { return algorithm; } }
		public virtual Asn1Encodable Parameters { get { return parameters; } }

		public override Asn1Object ToAsn1Object()
		{
			return parameters == null ? new DerSequence(algorithm) : new DerSequence(algorithm, parameters);
		}
	}

	/// <summary>Certificates are only passed through (AlwaysValidVerifyer never looks at them).</summary>
	public class X509CertificateStructure
	{
	}
}

namespace Org.BouncyCastle.Asn1.Pkcs
{
	public abstract class PkcsObjectIdentifiers
	{
		public static readonly DerObjectIdentifier MD5 = new DerObjectIdentifier("1.2.840.113549.2.5");
		public static readonly DerObjectIdentifier IdRsassaPss = new DerObjectIdentifier("1.2.840.113549.1.1.10");
	}

	/// <summary>
	/// RSASSA-PSS-params (RFC 4055), reduced to its hash algorithm ([0], SHA-1 by default); the mask generation,
	/// salt length and trailer fields are left at their defaults.
	/// </summary>
	public class RsassaPssParameters : Asn1Encodable
	{
		public static readonly AlgorithmIdentifier DefaultHashAlgorithm = new AlgorithmIdentifier(OiwObjectIdentifiers.IdSha1, DerNull.Instance);

		private readonly AlgorithmIdentifier hashAlgorithm;

		public RsassaPssParameters(AlgorithmIdentifier hashAlgorithm)
		{
			this.hashAlgorithm = hashAlgorithm ?? DefaultHashAlgorithm;
		}

		public static RsassaPssParameters GetInstance(object obj)
		{
			if (obj == null || obj is RsassaPssParameters)
			{
				return (RsassaPssParameters)obj;
			}
			AlgorithmIdentifier hash = null;
			foreach (Asn1TaggedObject field in Asn1Sequence.GetInstance(obj))
			{
				if (field.TagNo == 0)
				{
					hash = AlgorithmIdentifier.GetInstance(field.GetObject());
				}
			}
			return new RsassaPssParameters(hash);
		}

		public AlgorithmIdentifier HashAlgorithm { get { return hashAlgorithm; } }

		public override Asn1Object ToAsn1Object()
		{
			return new DerSequence(new DerTaggedObject(true, 0, hashAlgorithm));
		}
	}
}

namespace Org.BouncyCastle.Asn1.Oiw
{
	public abstract class OiwObjectIdentifiers
	{
		public static readonly DerObjectIdentifier IdSha1 = new DerObjectIdentifier("1.3.14.3.2.26");
	}
}

namespace Org.BouncyCastle.Asn1.Nist
{
	public abstract class NistObjectIdentifiers
	{
		public static readonly DerObjectIdentifier IdSha256 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.1");
		public static readonly DerObjectIdentifier IdSha384 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.2");
		public static readonly DerObjectIdentifier IdSha512 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.3");
		public static readonly DerObjectIdentifier IdSha224 = new DerObjectIdentifier("2.16.840.1.101.3.4.2.4");
	}
}

namespace Org.BouncyCastle.Asn1.TeleTrust
{
	public abstract class TeleTrusTObjectIdentifiers
	{
		public static readonly DerObjectIdentifier RipeMD160 = new DerObjectIdentifier("1.3.36.3.2.1");
		public static readonly DerObjectIdentifier RipeMD128 = new DerObjectIdentifier("1.3.36.3.2.2");
		public static readonly DerObjectIdentifier RipeMD256 = new DerObjectIdentifier("1.3.36.3.2.3");
	}
}

namespace Org.BouncyCastle.Asn1.CryptoPro
{
	public abstract class CryptoProObjectIdentifiers
	{
		public static readonly DerObjectIdentifier GostR3411 = new DerObjectIdentifier("1.2.643.2.2.9");
	}
}

namespace Org.BouncyCastle.Asn1.X9
{
	public abstract class X9ObjectIdentifiers
	{
		public static readonly DerObjectIdentifier ECDsaWithSha2 = new DerObjectIdentifier("1.2.840.10045.4.3");
	}
}
