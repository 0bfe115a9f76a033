/*
 * Represents a value that is either a distinguished name (X509Name) or an octet string such as a
 * key hash, stored in one readonly field chosen at construction. Static factories turn loose ASN.1
 * input into that choice: an existing instance or null passes through, a DerOctetString is wrapped
 * directly, a tagged object is split on its tag number, and anything else is parsed as a name. The
 * overloads taking an Asn1TaggedObject ignore their isExplicit flag; they only unwrap the inner
 * object and hand it to an object-based factory. Accessors and encoders all branch on whether the
 * field holds an octet string, so name getters return null for a key and key getters return null
 * for a name.
 */
using System;
using Org.BouncyCastle.Asn1.X509;

namespace Org.BouncyCastle.Asn1.Ocsp
{
	public class ResponderID : Asn1Encodable, IAsn1Choice
	{
		/// <summary>
		/// Holds either an X509Name or an Asn1OctetString and is never null, since both
		/// constructors throw on null; every accessor tells the two apart with an "is
		/// Asn1OctetString" test.
		/// </summary>
		private readonly Asn1Encodable id;

		/// <summary>
		/// The isExplicit argument is not read; the tag's inner object is passed on, so the tag
		/// number on obj itself is never checked here.
		/// </summary>
		public static ResponderID FromTaggedImplicitName(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZeroImplicitName(obj.GetObject());
		}

		public static ResponderID FromTaggedTagOne(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagOne(obj.GetObject());
		}

		/// <summary>
		/// Picks the tag from the held kind: an octet string is wrapped under explicit tag 5, a
		/// name under implicit tag 0.
		/// </summary>
		public virtual Asn1Object ToTaggedObject1()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(true, 5, (Asn1Encodable)id);
			}
			return new DerTaggedObject(false, 0, (Asn1Encodable)id);
		}

		public virtual Asn1Object ToTaggedObject2()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(false, 0, (Asn1Encodable)id);
			}
			return new DerTaggedObject(false, 0, (Asn1Encodable)id);
		}

		/// <summary>
		/// Returns null when a key octet string is held; otherwise it re-reads the stored value
		/// through X509Name.GetInstance.
		/// </summary>
		public virtual X509Name GetName1()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual Asn1Object ToTaggedObject3()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(false, 4, (Asn1Encodable)id);
			}
			return new DerTaggedObject(false, 0, (Asn1Encodable)id);
		}

		/// <summary>
		/// Tag 0 selects the name branch, read through the X509Name helper with true; any other tag
		/// number is read as an implicitly tagged octet string. For example, a tagged object with
		/// tag 3 yields a key-based instance.
		/// </summary>
		public static ResponderID FromObjectTagZero(object obj)
		{
			if (obj == null || obj is ResponderID)
			{
				return (ResponderID)obj;
			}
			if (obj is DerOctetString)
			{
				return new ResponderID((Asn1OctetString)obj);
			}
			if (obj is Asn1TaggedObject)
			{
				Asn1TaggedObject asn1TaggedObject = (Asn1TaggedObject)obj;
				if (asn1TaggedObject.TagNo == 0)
				{
					return new ResponderID(X509Name.__BB_OBFUSCATOR_AAABAB(asn1TaggedObject, true));
				}
				return new ResponderID(Asn1OctetString.GetInstance(asn1TaggedObject, false));
			}
			// Untagged input that is not a DerOctetString goes to X509Name.GetInstance, which
			// decides whether it forms a valid name.
			return new ResponderID(X509Name.GetInstance(obj));
		}

		/// <summary>
		/// Returns the raw octets of the held octet string, or null when a name is held.
		/// </summary>
		public virtual byte[] GetKeyHashAlt1()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		public virtual X509Name GetName2()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public static ResponderID FromTaggedImplicitName2(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZeroImplicitName(obj.GetObject());
		}

		/// <summary>
		/// Key counterpart of Name: it returns the octets for a key-based instance and null for a
		/// name-based one.
		/// </summary>
		public virtual byte[] GetKeyHash()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		public virtual byte[] GetKeyHashAlt2()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		public virtual Asn1Object ToTaggedObject4()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(true, 7, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 1, (Asn1Encodable)id);
		}

		/// <summary>
		/// Same layout as FromObjectTagZero, but the flags are swapped: tag 0 goes to the X509Name
		/// helper with false, and other tags are read as an explicitly tagged octet string.
		/// </summary>
		public static ResponderID FromObjectTagZeroImplicitName(object obj)
		{
			if (obj == null || obj is ResponderID)
			{
				return (ResponderID)obj;
			}
			if (obj is DerOctetString)
			{
				return new ResponderID((Asn1OctetString)obj);
			}
			if (obj is Asn1TaggedObject)
			{
				Asn1TaggedObject asn1TaggedObject = (Asn1TaggedObject)obj;
				if (asn1TaggedObject.TagNo == 0)
				{
					return new ResponderID(X509Name.__BB_OBFUSCATOR_AAABAB(asn1TaggedObject, false));
				}
				return new ResponderID(Asn1OctetString.GetInstance(asn1TaggedObject, true));
			}
			return new ResponderID(X509Name.GetInstance(obj));
		}

		public static ResponderID FromTaggedTagOne2(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagOne(obj.GetObject());
		}

		public virtual Asn1Object ToTaggedObject5()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(true, 6, (Asn1Encodable)id);
			}
			return new DerTaggedObject(false, 0, (Asn1Encodable)id);
		}

		public virtual X509Name GetName3()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual X509Name GetName4()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual byte[] GetKeyHashAlt3()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		/// <summary>
		/// Wraps a distinguished name. A null argument throws ArgumentNullException, which keeps
		/// the field non-null for every accessor.
		/// </summary>
		public ResponderID(X509Name id)
		{
			if (id == null)
			{
				throw new ArgumentNullException("id");
			}
			this.id = id;
		}

		public static ResponderID FromTaggedImplicitName3(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZeroImplicitName(obj.GetObject());
		}

		public static ResponderID FromTaggedExplicitKey(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZeroExplicitKey(obj.GetObject());
		}

		/// <summary>
		/// Wraps an octet string such as a key hash; null throws here as it does in the name
		/// constructor.
		/// </summary>
		public ResponderID(Asn1OctetString id)
		{
			if (id == null)
			{
				throw new ArgumentNullException("id");
			}
			this.id = id;
		}

		/// <summary>
		/// Tag 0 reads a name via the helper with true; any other tag is read as an explicitly
		/// tagged octet string.
		/// </summary>
		public static ResponderID FromObjectTagZeroExplicitKey(object obj)
		{
			if (obj == null || obj is ResponderID)
			{
				return (ResponderID)obj;
			}
			if (obj is DerOctetString)
			{
				return new ResponderID((Asn1OctetString)obj);
			}
			if (obj is Asn1TaggedObject)
			{
				Asn1TaggedObject asn1TaggedObject = (Asn1TaggedObject)obj;
				if (asn1TaggedObject.TagNo == 0)
				{
					return new ResponderID(X509Name.__BB_OBFUSCATOR_AAABAB(asn1TaggedObject, true));
				}
				return new ResponderID(Asn1OctetString.GetInstance(asn1TaggedObject, true));
			}
			return new ResponderID(X509Name.GetInstance(obj));
		}

		public virtual X509Name GetName5()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual byte[] GetKeyHashAlt4()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		public static ResponderID FromTaggedTagOneExplicit(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagOneExplicit(obj.GetObject());
		}

		public virtual Asn1Object ToTaggedObject6()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(false, 5, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 1, (Asn1Encodable)id);
		}

		/// <summary>
		/// Tag 0 reads the name with X509Name.GetInstance in explicit mode; other tags are read as
		/// an implicitly tagged octet string.
		/// </summary>
		public static ResponderID FromObjectTagZeroStandardName(object obj)
		{
			if (obj == null || obj is ResponderID)
			{
				return (ResponderID)obj;
			}
			if (obj is DerOctetString)
			{
				return new ResponderID((Asn1OctetString)obj);
			}
			if (obj is Asn1TaggedObject)
			{
				Asn1TaggedObject asn1TaggedObject = (Asn1TaggedObject)obj;
				if (asn1TaggedObject.TagNo == 0)
				{
					return new ResponderID(X509Name.GetInstance(asn1TaggedObject, true));
				}
				return new ResponderID(Asn1OctetString.GetInstance(asn1TaggedObject, false));
			}
			return new ResponderID(X509Name.GetInstance(obj));
		}

		/// <summary>
		/// Behaves like GetInstance(object): tag 1 gives an explicitly tagged name, and any other
		/// tag gives an explicitly tagged octet string.
		/// </summary>
		public static ResponderID FromObjectTagOneExplicit(object obj)
		{
			if (obj == null || obj is ResponderID)
			{
				return (ResponderID)obj;
			}
			if (obj is DerOctetString)
			{
				return new ResponderID((Asn1OctetString)obj);
			}
			if (obj is Asn1TaggedObject)
			{
				Asn1TaggedObject asn1TaggedObject = (Asn1TaggedObject)obj;
				if (asn1TaggedObject.TagNo == 1)
				{
					return new ResponderID(X509Name.GetInstance(asn1TaggedObject, true));
				}
				return new ResponderID(Asn1OctetString.GetInstance(asn1TaggedObject, true));
			}
			return new ResponderID(X509Name.GetInstance(obj));
		}

		public virtual X509Name GetName6()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual X509Name GetName7()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public static ResponderID FromTaggedImplicitName4(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZeroImplicitName(obj.GetObject());
		}

		public static ResponderID FromTaggedTagOne3(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagOne(obj.GetObject());
		}

		public virtual X509Name GetName8()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public static ResponderID FromTaggedExplicitKey2(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZeroExplicitKey(obj.GetObject());
		}

		public virtual Asn1Object ToTaggedObject7()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(true, 0, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 0, (Asn1Encodable)id);
		}

		public virtual Asn1Object ToTaggedObject8()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(true, 0, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 1, (Asn1Encodable)id);
		}

		public virtual Asn1Object ToTaggedObject9()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(false, 5, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 0, (Asn1Encodable)id);
		}

		public virtual X509Name GetName9()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual Asn1Object ToTaggedObject10()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(false, 6, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 0, (Asn1Encodable)id);
		}

		/// <summary>
		/// Tag 1 selects the name through the helper with true; any other tag is read as an
		/// implicitly tagged octet string.
		/// </summary>
		public static ResponderID FromObjectTagOne(object obj)
		{
			if (obj == null || obj is ResponderID)
			{
				return (ResponderID)obj;
			}
			if (obj is DerOctetString)
			{
				return new ResponderID((Asn1OctetString)obj);
			}
			if (obj is Asn1TaggedObject)
			{
				Asn1TaggedObject asn1TaggedObject = (Asn1TaggedObject)obj;
				if (asn1TaggedObject.TagNo == 1)
				{
					return new ResponderID(X509Name.__BB_OBFUSCATOR_AAABAB(asn1TaggedObject, true));
				}
				return new ResponderID(Asn1OctetString.GetInstance(asn1TaggedObject, false));
			}
			return new ResponderID(X509Name.GetInstance(obj));
		}

		/// <summary>
		/// isExplicit is ignored, and the inner object of obj is resolved by GetInstance(object).
		/// The cast to object picks that overload instead of recursing into this one.
		/// </summary>
		public static ResponderID GetInstance(Asn1TaggedObject obj, bool isExplicit)
		{
			return GetInstance((object)obj.GetObject());
		}

		public virtual X509Name GetName10()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual Asn1Object ToTaggedObject11()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(true, 7, (Asn1Encodable)id);
			}
			return new DerTaggedObject(false, 0, (Asn1Encodable)id);
		}

		public static ResponderID FromTaggedStandardName(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZeroStandardName(obj.GetObject());
		}

		public virtual byte[] GetKeyHashAlt5()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		/// <summary>
		/// Key octets go under explicit tag 2 and a name under explicit tag 1. GetInstance(object)
		/// reads tag 1 back as a name and any other tag, including 2, as an octet string, so this
		/// output round-trips. Example: an instance built from a 20-byte octet string encodes as
		/// tag 2 around that string, then decodes back to the same 20 bytes from GetKeyHash.
		/// </summary>
		public override Asn1Object ToAsn1Object()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(true, 2, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 1, (Asn1Encodable)id);
		}

		public virtual X509Name GetName11()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		/// <summary>
		/// Null for a key-based instance, so callers must check the result before using the name.
		/// </summary>
		public virtual X509Name Name
		{
			get
			{
				if (id is Asn1OctetString)
				{
					return null;
				}
				return X509Name.GetInstance(id);
			}
		}

		/// <summary>
		/// The order of checks matters. An existing instance is returned first, so repeated calls
		/// give back the same object. Next comes a bare DER octet string, then a tagged choice, and
		/// finally a name parse for anything else. A null argument returns null rather than
		/// throwing.
		/// </summary>
		public static ResponderID GetInstance(object obj)
		{
			if (obj == null || obj is ResponderID)
			{
				return (ResponderID)obj;
			}
			if (obj is DerOctetString)
			{
				return new ResponderID((Asn1OctetString)obj);
			}
			if (obj is Asn1TaggedObject)
			{
				Asn1TaggedObject asn1TaggedObject = (Asn1TaggedObject)obj;
				// Tag 1 marks the name alternative, matching the tag ToAsn1Object writes for
				// names.
				if (asn1TaggedObject.TagNo == 1)
				{
					return new ResponderID(X509Name.GetInstance(asn1TaggedObject, true));
				}
				// Any tag other than 1 is taken as the key alternative and read as an explicitly
				// tagged octet string.
				return new ResponderID(Asn1OctetString.GetInstance(asn1TaggedObject, true));
			}
			return new ResponderID(X509Name.GetInstance(obj));
		}

		public virtual X509Name GetName12()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		public virtual byte[] GetKeyHashAlt6()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		public virtual byte[] GetKeyHashAlt7()
		{
			if (id is Asn1OctetString)
			{
				return ((Asn1OctetString)id).GetOctets();
			}
			return null;
		}

		public virtual X509Name GetName13()
		{
			if (id is Asn1OctetString)
			{
				return null;
			}
			return X509Name.GetInstance(id);
		}

		/// <summary>
		/// An octet string goes under implicit tag 1 and a name under explicit tag 1, so both kinds
		/// carry the same tag number here.
		/// </summary>
		public virtual Asn1Object ToTaggedObject12()
		{
			if (id is Asn1OctetString)
			{
				return new DerTaggedObject(false, 1, (Asn1Encodable)id);
			}
			return new DerTaggedObject(true, 1, (Asn1Encodable)id);
		}

		/// <summary>
		/// isExplicit is ignored; the inner object goes to FromObjectTagZero, where tag 0 marks the
		/// name.
		/// </summary>
		public static ResponderID FromTaggedTagZero(Asn1TaggedObject obj, bool isExplicit)
		{
			return FromObjectTagZero(obj.GetObject());
		}
	}
}
