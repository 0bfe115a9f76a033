/*
 * Streams a DER SET by buffering each element's encoding in memory and writing the whole SET to
 * the target stream only at the finishing call. The element writers and GetRawOutputStream all
 * feed the same _bOut, so the order of calls fixes the order of elements; nothing here sorts them.
 * Close and the other parameterless finishers read _bOut.ToArray() at that moment and pass the
 * bytes to WriteDerEncoded. Every addition must therefore come before the finishing call.
 */
using System.IO;

namespace Org.BouncyCastle.Asn1
{
    public class DerSetGenerator
        : DerGenerator
    {
        public virtual Stream __BB_OBFUSCATOR_BBABB()
        {
            return _bOut;
        }

        public virtual Stream __BB_OBFUSCATOR_ABB()
        {
            return _bOut;
        }

        public virtual void __BB_OBFUSCATOR_AABAB()
        {
            WriteDerEncoded(18, _bOut.ToArray());
        }

        public virtual Stream __BB_OBFUSCATOR_AAAB()
        {
            return _bOut;
        }

        public virtual Stream __BB_OBFUSCATOR_BABB()
        {
            return _bOut;
        }

        public virtual void __BB_OBFUSCATOR_ABBB()
        {
            WriteDerEncoded(83, _bOut.ToArray());
        }

        /// <summary>
        /// Each call wraps _bOut in a fresh DerOutputStream and writes obj's DER encoding,
        /// appending it after the earlier elements.
        /// </summary>
        public override void AddObject(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).WriteObject(obj);
        }

        public virtual void __BB_OBFUSCATOR_BBAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_AABAAB(obj);
        }

        public virtual Stream __BB_OBFUSCATOR_ABAB()
        {
            return _bOut;
        }

        public virtual void __BB_OBFUSCATOR_BBB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_BBBBAB(obj);
        }

        public virtual void __BB_OBFUSCATOR_ABBAB()
        {
            WriteDerEncoded(124, _bOut.ToArray());
        }

        public virtual void __BB_OBFUSCATOR_BAABB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_BBBBAB(obj);
        }

        public virtual void __BB_OBFUSCATOR_BAB()
        {
            WriteDerEncoded(120, _bOut.ToArray());
        }

        public virtual void __BB_OBFUSCATOR_AAAAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_BBBAB(obj);
        }

        public virtual void __BB_OBFUSCATOR_AABBB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_BAABAAB(obj);
        }

        public virtual void __BB_OBFUSCATOR_BABBB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_AABBB(obj);
        }

        public virtual void __BB_OBFUSCATOR_BABAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_BBBAB(obj);
        }

        public virtual void __BB_OBFUSCATOR_BBBAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_BBBAB(obj);
        }

        public virtual Stream __BB_OBFUSCATOR_ABBBB()
        {
            return _bOut;
        }

        public virtual void __BB_OBFUSCATOR_ABABB()
        {
            WriteDerEncoded(11, _bOut.ToArray());
        }

        public virtual Stream __BB_OBFUSCATOR_AABB()
        {
            return _bOut;
        }

        /// <summary>
        /// Created with the instance and kept for its lifetime, so it exists before either
        /// constructor body runs; no method here clears it.
        /// </summary>
        private readonly MemoryStream _bOut = new MemoryStream();

        /// <summary>
        /// outStream, tagNo and isExplicit are passed to DerGenerator unchanged; this class does
        /// not read them itself.
        /// </summary>
        public DerSetGenerator(Stream outStream, int tagNo, bool isExplicit)
            : base(outStream, tagNo, isExplicit)
        {
        }

        public virtual void __BB_OBFUSCATOR_BAAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_AABBB(obj);
        }

        public virtual void __BB_OBFUSCATOR_AAABB()
        {
            WriteDerEncoded(76, _bOut.ToArray());
        }

        public DerSetGenerator(Stream outStream)
            : base(outStream)
        {
        }

        public virtual void __BB_OBFUSCATOR_BAAAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_AABAAB(obj);
        }

        public virtual void __BB_OBFUSCATOR_BBBB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_BAAABB(obj);
        }

        /// <summary>
        /// Frames the buffered element bytes as a constructed SET (tag 0x31) through
        /// WriteDerEncoded. If no elements were added, the contents are zero bytes long.
        /// </summary>
        public override void Close()
        {
            WriteDerEncoded(Asn1Tags.Set | Asn1Tags.Constructed, _bOut.ToArray());
        }

        /// <summary>
        /// Gives callers the same buffer the element writers use. Bytes written here land among the
        /// elements in call order, so they must already be complete DER encodings.
        /// </summary>
        public override Stream GetRawOutputStream()
        {
            return _bOut;
        }

        public virtual void __BB_OBFUSCATOR_ABAAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).__BB_OBFUSCATOR_AABBAAB(obj);
        }

        public virtual void __BB_OBFUSCATOR_BBAAB(Asn1Encodable obj)
        {
            new DerOutputStream(_bOut).WriteObject(obj);
        }
    }
}
