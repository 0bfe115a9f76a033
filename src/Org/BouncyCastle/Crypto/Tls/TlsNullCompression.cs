/*
 * Provides a compression stage that leaves data untouched: every method returns the very stream it
 * was given, so reads and writes reach the caller's stream directly with no buffering or
 * transformation. The class has no fields, so calls can come in any order and no instance carries
 * state between them.
 */
using System.IO;

using Org.BouncyCastle.Utilities.IO;

namespace Org.BouncyCastle.Crypto.Tls
{
	/// <remarks>
    /// A NULL compression implementation (which does nothing).
    /// </remarks>
    public class TlsNullCompression
        : TlsCompression
    {
        /// <summary>
        /// Returns the argument itself rather than a wrapper, so disposing the result disposes the
        /// caller's stream; a null argument comes back as null.
        /// </summary>
        public virtual System.IO.Stream WrapInput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream WrapOutput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream WrapReadStream(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream WrapWriteStream(System.IO.Stream stream) {
            return stream;
        }
        /// <summary>
        /// No bytes are altered, so the data read out has exactly the length and content of the
        /// data read in.
        /// </summary>
        public virtual System.IO.Stream Decompress(System.IO.Stream stream) {
            return stream;
        }
        /// <summary>
        /// Same identity behaviour as Decompress, so output written through the result lands byte
        /// for byte in the given stream.
        /// </summary>
        public virtual System.IO.Stream Compress(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream PassThrough(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream PassThroughInput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream PassThroughOutput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream IdentityInput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream IdentityOutput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream ForwardInput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream ForwardOutput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream RelayInput(System.IO.Stream stream) {
            return stream;
        }
        /// <summary>
        /// Nothing to initialise, because no method keeps any state.
        /// </summary>
        public TlsNullCompression() {
        }
        public virtual System.IO.Stream RelayOutput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream UnchangedInput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream UnchangedOutput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream KeepInput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream KeepOutput(System.IO.Stream stream) {
            return stream;
        }
        public virtual System.IO.Stream ReturnInput(System.IO.Stream stream) {
            // Like each method above, virtual, so a subclass can override this one alone and keep
            // the rest as pass-throughs.
            return stream;
        }
    }
}
