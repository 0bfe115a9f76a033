/*
 * Holds a DSA seed, counter and usage index, copying the seed array both when it is stored and
 * when it is read, so changes to either array leave the stored seed unchanged. Equality and
 * hashing use only the counter and the seed contents. The two-argument constructor sets the usage
 * index to -1.
 */
using Org.BouncyCastle.Utilities;
using System;

namespace Org.BouncyCastle.Crypto.Parameters
{
    public class DsaValidationParameters
    {
        private readonly byte[] seed;
        private readonly int counter;
        private readonly int usageIndex;

        /// <summary>
        /// Each call returns a fresh copy, so callers cannot alter the stored seed.
        /// </summary>
        public virtual byte[] GetSeed() => (byte[])this.seed.Clone();

        protected virtual bool Equals(DsaValidationParameters other)
        {
            // Seeds are compared by content; usageIndex is ignored, so instances differing only in
            // usage index are equal.
            return this.counter == other.counter && Arrays.AreEqual(this.seed, other.seed);
        }

        public virtual int UsageIndex => this.usageIndex;

        /// <summary>
        /// Uses the same two fields as Equals, keeping equal instances' hashes equal.
        /// </summary>
        public override int GetHashCode() => this.counter.GetHashCode() ^ Arrays.GetHashCode(this.seed);

        public virtual int Counter => this.counter;

        public DsaValidationParameters(byte[] seed, int counter, int usageIndex)
        {
            if (seed == null)
                throw new ArgumentNullException(nameof(seed));
            this.seed = (byte[])seed.Clone();
            this.counter = counter;
            this.usageIndex = usageIndex;
        }

        public override bool Equals(object obj)
        {
            if (obj == (object)this)
                return true;
            DsaValidationParameters other = obj as DsaValidationParameters;
            if (other == null)
                return false;
            return this.Equals(other);
        }

        public DsaValidationParameters(byte[] seed, int counter)
          : this(seed, counter, -1)
        {
        }
    }
}
