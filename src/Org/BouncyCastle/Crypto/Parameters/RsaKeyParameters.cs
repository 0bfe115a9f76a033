/*
 * Holds an RSA key as a modulus and exponent, flagged public or private by the base class, and
 * rejects null or non-positive values when built. Equality and hashing use all three values, so
 * equal numbers with different flags differ.
 */
using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto.Parameters
{
	public class RsaKeyParameters : AsymmetricKeyParameter
	{
		private readonly Org.BouncyCastle.Math.BigInteger modulus;

		private readonly Org.BouncyCastle.Math.BigInteger exponent;

		public BigInteger Modulus => modulus;

		public BigInteger Exponent => exponent;

		public RsaKeyParameters(bool isPrivate, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger exponent)
			: base(isPrivate)
		{
			if (modulus == null)
			{
				throw new global::System.ArgumentNullException("modulus");
			}
			if (exponent == null)
			{
				throw new global::System.ArgumentNullException("exponent");
			}
			// SignValue is -1, 0 or 1, so these checks reject zero and negative values.
			if (modulus.SignValue <= 0)
			{
				throw new global::System.ArgumentException("Not a valid RSA modulus", "modulus");
			}
			if (exponent.SignValue <= 0)
			{
				throw new global::System.ArgumentException("Not a valid RSA exponent", "exponent");
			}
			this.modulus = modulus;
			this.exponent = exponent;
		}

		public override bool Equals(object obj)
		{
			RsaKeyParameters other = obj as RsaKeyParameters;
			if (other == null)
			{
				return false;
			}
			// Compares by value, so separately built keys with equal numbers and flag are equal.
			return other.IsPrivate == IsPrivate && other.Modulus.Equals(modulus) && other.Exponent.Equals(exponent);
		}

		public override int GetHashCode()
		{
			// Equal instances have equal parts, so this XOR stays consistent with Equals.
			return modulus.GetHashCode() ^ exponent.GetHashCode() ^ IsPrivate.GetHashCode();
		}
	}
}
