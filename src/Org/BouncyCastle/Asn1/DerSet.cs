/*
 * Models a DER SET whose elements are written out as one constructed SET value. Constructors copy
 * elements in through AddObject and then, unless told otherwise, call Sort, so iteration yields
 * the order the encoders emit. The static factories return the shared Empty instance when the
 * vector's count, or the value another vector method returns, is under their threshold; otherwise
 * they build a new set. Each encoding method writes every element into a private memory buffer
 * through its own DerOutputStream, then hands the finished bytes to the caller's stream in one
 * call.
 */
using System;
using System.IO;

using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
    /// <summary>
    /// Relies on Asn1Set for AddObject, Sort and enumeration, and adds only the construction paths
    /// and the encoding.
    /// </summary>
    public class DerSet
        : Asn1Set
    {
        /**
		 * create an empty SET
		 */
        public static readonly DerSet Empty = new DerSet();

        /**
         * create a set containing one object
         *
         * @param obj - a DER encodable object.
         */
        public DerSet(Asn1Encodable obj)
            : base(1)
        {
            // The base is given 1 to match the single element. A lone element needs no Sort, since
            // there is nothing to order it against.
            AddObject(obj);
        }

        /// <summary>
        /// Encodes each element into bOut in iteration order, which after Sort is the sorted order.
        /// The concatenated bytes become the contents of one SET. For example, a set of two
        /// INTEGERs gives contents made of two complete encodings, written by WriteEncoded under
        /// tag byte 0x31, which is Set 0x11 combined with Constructed 0x20.
        /// </summary>
        internal override void Encode(DerOutputStream derOut)
        {
            // The contents are built in a separate buffer first because DER's definite length must
            // be known before the SET header can be written.
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);

            foreach (Asn1Encodable o in this)
            {
                dOut.WriteObject(o);
            }

            // dOut is disposed before bOut is read, so ToArray runs only after every element has
            // been written through it.
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.WriteEncoded(Asn1Tags.Set | Asn1Tags.Constructed, bytes);
        }

        /**
		 * create an empty SET
		 */
        public DerSet()
            : base(0)
        {
        }

        internal static DerSet __BB_OBFUSCATOR_BBBBB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BBBBAB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        public static DerSet __BB_OBFUSCATOR_BAAAAB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_ABABB() < 1
                ? Empty
                : new DerSet(v);
        }

        public static DerSet __BB_OBFUSCATOR_ABBBB(Asn1EncodableVector v)
        {
            return v.Count < 1
                ? Empty
                : new DerSet(v);
        }

        /// <summary>
        /// Internal path for callers that know whether v is already in DER order. A vector with no
        /// entries maps to the shared Empty. For example, with three entries and needsSorting
        /// false, the set keeps the three in the order v gave them.
        /// </summary>
        internal static DerSet FromVector(Asn1EncodableVector v, bool needsSorting)
        {
            return v.Count < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_AABAAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BBBBBB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        public static DerSet __BB_OBFUSCATOR_AAABB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_ABABB() < 1
                ? Empty
                : new DerSet(v);
        }

        internal virtual void __BB_OBFUSCATOR_BBABAB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_AABAAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_BBAAB(-47, bytes);
        }

        internal virtual void __BB_OBFUSCATOR_BBAB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_AABBAAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_ABABAB(93, bytes);
        }

        internal static DerSet __BB_OBFUSCATOR_ABAAAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BAABBB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_AABBAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BAABBB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_ABBAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BBBBBB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_BABB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BAABBB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        /**
         * create a set containing a vector of objects.
         */
        public DerSet(Asn1EncodableVector v) : this(v, true)
        {
        }

        public static DerSet __BB_OBFUSCATOR_BBABB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_BBBBAB() < 0
                ? Empty
                : new DerSet(v);
        }

        public static DerSet __BB_OBFUSCATOR_AABAB(Asn1EncodableVector v)
        {
            return v.Count < 0
                ? Empty
                : new DerSet(v);
        }

        public static DerSet __BB_OBFUSCATOR_ABABAB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_BBBBBB() < 0
                ? Empty
                : new DerSet(v);
        }

        internal static DerSet __BB_OBFUSCATOR_ABABB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BABBAB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal virtual void __BB_OBFUSCATOR_BBBAB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_AAABAAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_BBBBB(44, bytes);
        }

        internal virtual void __BB_OBFUSCATOR_AABBB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_AAAAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_BBBBB(-12, bytes);
        }

        public static DerSet __BB_OBFUSCATOR_BBBB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_BAABBB() < 1
                ? Empty
                : new DerSet(v);
        }

        internal virtual void __BB_OBFUSCATOR_ABBBAB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_AABBB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_ABABAB(-36, bytes);
        }

        internal static DerSet __BB_OBFUSCATOR_BBAAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BAABBB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        public static DerSet __BB_OBFUSCATOR_BBBAAB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_BBBBBB() < 1
                ? Empty
                : new DerSet(v);
        }

        internal static DerSet __BB_OBFUSCATOR_ABAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BAABBB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        public static DerSet __BB_OBFUSCATOR_AAAAB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_ABABB() < 1
                ? Empty
                : new DerSet(v);
        }

        internal static DerSet __BB_OBFUSCATOR_BABAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_ABABB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal virtual void __BB_OBFUSCATOR_BBAAAB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_BAABAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_ABAAB(-38, bytes);
        }

        public static DerSet __BB_OBFUSCATOR_BAABAB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_AAABB() < 0
                ? Empty
                : new DerSet(v);
        }

        internal virtual void __BB_OBFUSCATOR_BAAB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_AAAAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_BBAAB(1, bytes);
        }

        internal virtual void __BB_OBFUSCATOR_BABBB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_BAABAAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_BBBBBB(89, bytes);
        }

        internal static DerSet __BB_OBFUSCATOR_BAAABB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BABBAB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_ABBAAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BABBAB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal virtual void __BB_OBFUSCATOR_AABB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.WriteObject(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_ABBBBB(-38, bytes);
        }

        internal static DerSet __BB_OBFUSCATOR_BAAAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_ABABB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        /**
         * create a set containing an array of objects.
         */
        public DerSet(params Asn1Encodable[] v)
            : base(v.Length)
        {
            // base(v.Length) sizes the set to the array. A null array would throw at v.Length
            // before any element is added.
            foreach (Asn1Encodable obj in v)
            {
                AddObject(obj);
            }

            // Unlike the vector constructor, this path sorts unconditionally; there is no flag to
            // keep the given order.
            Sort();
        }

        internal virtual void __BB_OBFUSCATOR_AAABAB(DerOutputStream derOut)
        {
            var bOut = new MemoryStream();
            var dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable o in this)
            {
                dOut.__BB_OBFUSCATOR_AAABAAB(o);
            }

            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.__BB_OBFUSCATOR_BBBBB(-21, bytes);
        }

        /// <summary>
        /// Shared by the public vector constructor, which passes true, and by
        /// DerSetParser.ToAsn1Object, which passes false so that decoded elements stay in the order
        /// they were read. A null v would throw at v.Count before the body runs.
        /// </summary>
        internal DerSet(Asn1EncodableVector v, bool needsSorting)
            : base(v.Count)
        {
            foreach (Asn1Encodable obj in v)
            {
                AddObject(obj);
            }

            // Skipping Sort leaves elements in the vector's order, so the encoders emit them
            // exactly as given. The DER output then depends on v already being in sorted order.
            if (needsSorting)
            {
                Sort();
            }
        }

        internal static DerSet __BB_OBFUSCATOR_BABBAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BABBAB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_AAAABB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_AAABB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        /// <summary>
        /// Public factory for a sorted set. No entries give the shared Empty, so callers cannot
        /// count on a fresh instance; one or more entries go through DerSet(v), which sorts.
        /// </summary>
        public static DerSet FromVector(Asn1EncodableVector v)
        {
            return v.Count < 1
                ? Empty
                : new DerSet(v);
        }

        internal static DerSet __BB_OBFUSCATOR_ABAAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_ABABB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_BAABB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BBBBAB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        internal static DerSet __BB_OBFUSCATOR_ABBB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BAABBB() < 0
                ? Empty
                : new DerSet(v, needsSorting);
        }

        public static DerSet __BB_OBFUSCATOR_BBBBAB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_BBBBBB() < 1
                ? Empty
                : new DerSet(v);
        }

        internal static DerSet __BB_OBFUSCATOR_AAAAAB(Asn1EncodableVector v, bool needsSorting)
        {
            return v.__BB_OBFUSCATOR_BBBBBB() < 1
                ? Empty
                : new DerSet(v, needsSorting);
        }

        public static DerSet __BB_OBFUSCATOR_BABAAB(Asn1EncodableVector v)
        {
            return v.__BB_OBFUSCATOR_ABABB() < 1
                ? Empty
                : new DerSet(v);
        }
    }
}
