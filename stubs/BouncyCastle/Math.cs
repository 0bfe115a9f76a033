// Stand-in for Bouncy Castle's maths the src/Org fragments use: BigInteger (the arithmetic is System.Numerics'),
// the fixed-length word arithmetic Nat/Nat224 under SecP224K1Field, and the prime-field elliptic-curve base types
// under FpCurve (field elements, points with affine addition and doubling, point encoding and decoding).
using System;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.Field;
using N = System.Numerics.BigInteger;

namespace Org.BouncyCastle.Math
{
	/// <summary>An immutable integer of any size.</summary>
	public class BigInteger
	{
		public static readonly BigInteger Zero = new BigInteger(N.Zero);
		public static readonly BigInteger One = new BigInteger(N.One);
		public static readonly BigInteger Two = new BigInteger(new N(2));

		internal readonly N Value;

		internal BigInteger(N value)
		{
			Value = value;
		}

		public BigInteger(string value)
			: this(value, 10)
		{
		}

		/// <summary>From decimal (radix 10) or hexadecimal (radix 16) digits, with an optional leading '-'.</summary>
		public BigInteger(string value, int radix)
		{
			bool negative = value.StartsWith("-");
			string digits = negative ? value.Substring(1) : value;
			N v = radix == 16 ? N.Parse("0" + digits, System.Globalization.NumberStyles.HexNumber) : N.Parse(digits);
			Value = negative ? -v : v;
		}

		/// <summary>From two's complement bytes, most significant first.</summary>
		public BigInteger(byte[] bytes)
		{
			Value = new N(bytes, false, true);
		}

		/// <summary>From an unsigned magnitude, most significant byte first, with sign -1, 0 or 1.</summary>
		public BigInteger(int sign, byte[] magnitude)
			: this(sign, magnitude, 0, magnitude.Length)
		{
		}

		public BigInteger(int sign, byte[] magnitude, int offset, int length)
		{
			Value = sign * new N(new ReadOnlySpan<byte>(magnitude, offset, length), true, true);
		}

		/// <summary>A random number in [0, 2^sizeInBits).</summary>
		public BigInteger(int sizeInBits, Random random)
		{
			byte[] bytes = new byte[(sizeInBits + 7) / 8];
			random.NextBytes(bytes);
			Value = new N(bytes, true, true) >> (bytes.Length * 8 - sizeInBits);
		}

		public static BigInteger ValueOf(long value)
		{
			return new BigInteger(new N(value));
		}

		/// <summary>Bits in the shortest two's complement form, not counting the sign bit.</summary>
		public int BitLength { get { return (int)Value.GetBitLength(); } }
		public int SignValue { get { return Value.Sign; } }
		public BigInteger Abs() { return new BigInteger(N.Abs(Value)); }
		public BigInteger Add(BigInteger value) { return new BigInteger(Value + value.Value); }
		public BigInteger Subtract(BigInteger value) { return new BigInteger(Value - value.Value); }
		public BigInteger Multiply(BigInteger value) { return new BigInteger(Value * value.Value); }
		public BigInteger Negate() { return new BigInteger(-Value); }
		public BigInteger ShiftLeft(int n) { return new BigInteger(Value << n); }
		public BigInteger ShiftRight(int n) { return new BigInteger(Value >> n); }
		public bool TestBit(int n) { return !(Value >> n).IsEven; }

		/// <summary>The residue in [0, m).</summary>
		public BigInteger Mod(BigInteger m)
		{
			N r = N.Remainder(Value, m.Value);
			return new BigInteger(r.Sign < 0 ? r + m.Value : r);
		}

		/// <summary>this^e mod m in [0, m); a negative e uses the inverse.</summary>
		public BigInteger ModPow(BigInteger e, BigInteger m)
		{
			if (e.SignValue < 0)
			{
				return ModInverse(m).ModPow(e.Negate(), m);
			}
			return new BigInteger(N.ModPow(Mod(m).Value, e.Value, m.Value));
		}

		/// <summary>The x in [0, m) with this * x = 1 (mod m), by the extended Euclidean algorithm.</summary>
		public BigInteger ModInverse(BigInteger m)
		{
			N a = Mod(m).Value, b = m.Value, x = N.One, y = N.Zero;
			while (!b.IsZero)
			{
				N q = N.DivRem(a, b, out N r);
				a = b;
				b = r;
				N t = x - q * y;
				x = y;
				y = t;
			}
			if (!a.IsOne)
			{
				throw new ArithmeticException("Not invertible.");
			}
			return new BigInteger(x).Mod(m);
		}

		/// <summary>Two's complement bytes, most significant first, as short as the value allows.</summary>
		public byte[] ToByteArray()
		{
			return Value.ToByteArray(false, true);
		}

		/// <summary>The magnitude, most significant byte first, with no sign byte.</summary>
		public byte[] ToByteArrayUnsigned()
		{
			return N.Abs(Value).ToByteArray(true, true);
		}

		/// <summary>The magnitude right-aligned in exactly length bytes.</summary>
		internal byte[] ToByteArrayUnsigned(int length)
		{
			byte[] mag = ToByteArrayUnsigned(), result = new byte[length];
			int n = System.Math.Min(mag.Length, length);
			Array.Copy(mag, mag.Length - n, result, length - n, n);
			return result;
		}

		public int CompareTo(BigInteger value)
		{
			return Value.CompareTo(value.Value);
		}

		public override bool Equals(object obj)
		{
			BigInteger other = obj as BigInteger;
			return other != null && Value == other.Value;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		/// <summary>Digits in radix 10 or 16 (lower case, no leading zeros).</summary>
		public string ToString(int radix)
		{
			if (radix != 16)
			{
				return ToString();
			}
			string hex = N.Abs(Value).ToString("x").TrimStart('0');
			return (Value.Sign < 0 ? "-" : "") + (hex.Length == 0 ? "0" : hex);
		}
	}
}

namespace Org.BouncyCastle.Math.Raw
{
	/// <summary>
	/// Unsigned arithmetic on numbers held as little-endian uint words. Each member reads its words as one number,
	/// lets System.Numerics do the sum or product, writes the low words back and returns what did not fit: the
	/// carry, or -1 for a borrow.
	/// </summary>
	internal static class Nat
	{
		internal static N Get(uint[] x, int off, int len)
		{
			N v = N.Zero;
			for (int i = len - 1; i >= 0; i--)
			{
				v = (v << 32) | x[off + i];
			}
			return v;
		}

		internal static N Put(uint[] z, int off, int len, N v)
		{
			for (int i = 0; i < len; i++)
			{
				z[off + i] = (uint)(v & uint.MaxValue);
				v >>= 32;
			}
			return v;
		}

		internal static uint Add(int len, uint[] x, uint[] y, uint[] z) { return (uint)Put(z, 0, len, Get(x, 0, len) + Get(y, 0, len)); }
		internal static uint Add33To(int len, uint x, uint[] z) { return (uint)Put(z, 0, len, Get(z, 0, len) + (N.One << 32) + x); }
		internal static uint AddTo(int len, uint[] x, uint[] z) { return (uint)Put(z, 0, len, Get(z, 0, len) + Get(x, 0, len)); }
		internal static int DecAt(int len, uint[] z, int zPos) { return (int)Put(z, zPos, len - zPos, Get(z, zPos, len - zPos) - 1); }
		internal static bool Gte(int len, uint[] x, uint[] y) { return Get(x, 0, len) >= Get(y, 0, len); }
		internal static uint Inc(int len, uint[] x, uint[] z) { return (uint)Put(z, 0, len, Get(x, 0, len) + 1); }
		internal static uint IncAt(int len, uint[] z, int zPos) { return (uint)Put(z, zPos, len - zPos, Get(z, zPos, len - zPos) + 1); }
		internal static int Sub(int len, uint[] x, uint[] y, uint[] z) { return (int)Put(z, 0, len, Get(x, 0, len) - Get(y, 0, len)); }
		internal static int Sub33From(int len, uint x, uint[] z) { return (int)Put(z, 0, len, Get(z, 0, len) - (N.One << 32) - x); }
		internal static int SubFrom(int len, uint[] x, uint[] z) { return (int)Put(z, 0, len, Get(z, 0, len) - Get(x, 0, len)); }

		/// <summary>z = x shifted down one bit, with c's low bit entering at the top; returns x's low bit as bit 31.</summary>
		internal static uint ShiftDownBit(int len, uint[] x, uint c, uint[] z)
		{
			N v = Get(x, 0, len);
			Put(z, 0, len, (v >> 1) | ((N)(c & 1) << (32 * len - 1)));
			return (uint)(v & 1) << 31;
		}

		internal static uint ShiftDownBit(int len, uint[] z, uint c)
		{
			return ShiftDownBit(len, z, c, z);
		}

		/// <summary>z = x shifted up one bit, with c's top bit entering at the bottom; returns x's top bit.</summary>
		internal static uint ShiftUpBit(int len, uint[] x, uint c, uint[] z)
		{
			return (uint)Put(z, 0, len, (Get(x, 0, len) << 1) | (c >> 31));
		}
	}

	/// <summary>Nat for 224-bit numbers: 7 words, 14 for double-length products.</summary>
	internal static class Nat224
	{
		private static readonly N Two32 = N.One << 32;

		internal static uint Add(uint[] x, uint[] y, uint[] z) { return Nat.Add(7, x, y, z); }
		internal static uint[] CreateExt() { return new uint[14]; }
		internal static bool Gte(uint[] x, uint[] y) { return Nat.Gte(7, x, y); }
		internal static bool IsZero(uint[] x) { return Nat.Get(x, 0, 7).IsZero; }
		internal static void Mul(uint[] x, uint[] y, uint[] zz) { Nat.Put(zz, 0, 14, Nat.Get(x, 0, 7) * Nat.Get(y, 0, 7)); }
		internal static uint MulAddTo(uint[] x, uint[] y, uint[] zz) { return (uint)Nat.Put(zz, 0, 14, Nat.Get(zz, 0, 14) + Nat.Get(x, 0, 7) * Nat.Get(y, 0, 7)); }
		internal static void Square(uint[] x, uint[] zz) { Mul(x, x, zz); }
		internal static int Sub(uint[] x, uint[] y, uint[] z) { return Nat.Sub(7, x, y, z); }
		internal static int SubFrom(uint[] x, uint[] z) { return Nat.SubFrom(7, x, z); }
		internal static void Zero(uint[] z) { Array.Clear(z, 0, 7); }

		/// <summary>z = x * (2^32 + w) + y over 7 words at the given offsets; returns the high part.</summary>
		internal static ulong Mul33Add(uint w, uint[] x, int xOff, uint[] y, int yOff, uint[] z, int zOff)
		{
			return (ulong)Nat.Put(z, zOff, 7, Nat.Get(x, xOff, 7) * (Two32 + w) + Nat.Get(y, yOff, 7));
		}

		/// <summary>Adds y * (2^32 + x) into z from word zOff up; returns the carry out of word 6.</summary>
		internal static uint Mul33DWordAdd(uint x, ulong y, uint[] z, int zOff)
		{
			return (uint)Nat.Put(z, zOff, 7 - zOff, Nat.Get(z, zOff, 7 - zOff) + y * (Two32 + x));
		}

		internal static uint Mul33WordAdd(uint x, uint y, uint[] z, int zOff)
		{
			return Mul33DWordAdd(x, y, z, zOff);
		}

		internal static uint[] FromBigInteger(BigInteger x)
		{
			if (x.SignValue < 0 || x.BitLength > 224)
			{
				throw new ArgumentException("value out of range", "x");
			}
			uint[] z = new uint[7];
			Nat.Put(z, 0, 7, x.Value);
			return z;
		}
	}
}

namespace Org.BouncyCastle.Math.Field
{
	/// <summary>The field GF(p) a curve is defined over.</summary>
	public class PrimeField
	{
		private readonly BigInteger characteristic;

		public PrimeField(BigInteger characteristic)
		{
			this.characteristic = characteristic;
		}

		public BigInteger Characteristic { get { return characteristic; } }
	}
}

namespace Org.BouncyCastle.Math.EC
{
	public abstract class ECFieldElement
	{
		public abstract BigInteger ToBigInteger();
		public abstract int FieldSize { get; }
		public abstract ECFieldElement Add(ECFieldElement b);
		public abstract ECFieldElement Subtract(ECFieldElement b);
		public abstract ECFieldElement Multiply(ECFieldElement b);
		public abstract ECFieldElement Divide(ECFieldElement b);
		public abstract ECFieldElement Negate();
		public abstract ECFieldElement Square();
		public abstract ECFieldElement Invert();

		/// <summary>A square root, or null when there is none.</summary>
		public abstract ECFieldElement Sqrt();

		public virtual bool IsZero { get { return ToBigInteger().SignValue == 0; } }

		public override bool Equals(object obj)
		{
			ECFieldElement other = obj as ECFieldElement;
			return other != null && ToBigInteger().Equals(other.ToBigInteger());
		}

		public override int GetHashCode()
		{
			return ToBigInteger().GetHashCode();
		}

		public override string ToString()
		{
			return ToBigInteger().ToString(16);
		}
	}

	/// <summary>An element of GF(q): an integer in [0, q).</summary>
	public class FpFieldElement : ECFieldElement
	{
		private readonly BigInteger q, r, x;

		public FpFieldElement(BigInteger q, BigInteger x)
			: this(q, CalculateResidue(q), x)
		{
		}

		internal FpFieldElement(BigInteger q, BigInteger r, BigInteger x)
		{
			if (x == null || x.SignValue < 0 || x.CompareTo(q) >= 0)
			{
				throw new ArgumentException("value invalid in Fp field element", "x");
			}
			this.q = q;
			this.r = r;
			this.x = x;
		}

		/// <summary>2^bits - q for a q whose top 64 bits are all ones (fast reduction), else null.</summary>
		internal static BigInteger CalculateResidue(BigInteger p)
		{
			int bitLength = p.BitLength;
			if (bitLength >= 96 && p.ShiftRight(bitLength - 64).Equals(BigInteger.One.ShiftLeft(64).Subtract(BigInteger.One)))
			{
				return BigInteger.One.ShiftLeft(bitLength).Subtract(p);
			}
			return null;
		}

		public virtual BigInteger Q { get { return q; } }

		public override BigInteger ToBigInteger() { return x; }
		public override int FieldSize { get { return q.BitLength; } }
		public override ECFieldElement Add(ECFieldElement b) { return Of(x.Add(b.ToBigInteger())); }
		public override ECFieldElement Subtract(ECFieldElement b) { return Of(x.Subtract(b.ToBigInteger())); }
		public override ECFieldElement Multiply(ECFieldElement b) { return Of(x.Multiply(b.ToBigInteger())); }
		public override ECFieldElement Divide(ECFieldElement b) { return Of(x.Multiply(b.ToBigInteger().ModInverse(q))); }
		public override ECFieldElement Negate() { return Of(x.Negate()); }
		public override ECFieldElement Square() { return Of(x.Multiply(x)); }
		public override ECFieldElement Invert() { return Of(x.ModInverse(q)); }

		/// <summary>Tonelli-Shanks.</summary>
		public override ECFieldElement Sqrt()
		{
			BigInteger one = BigInteger.One, qMinus1 = q.Subtract(one), half = qMinus1.ShiftRight(1);
			if (IsZero || q.Equals(BigInteger.Two))
			{
				return this;
			}
			if (!x.ModPow(half, q).Equals(one))
			{
				return null;
			}
			int m = 0;
			BigInteger t = qMinus1;
			while (!t.TestBit(0))
			{
				t = t.ShiftRight(1);
				m++;
			}
			BigInteger z = BigInteger.Two;
			while (z.ModPow(half, q).Equals(one))
			{
				z = z.Add(one);
			}
			BigInteger c = z.ModPow(t, q), root = x.ModPow(t.Add(one).ShiftRight(1), q), u = x.ModPow(t, q);
			while (!u.Equals(one))
			{
				int i = 0;
				for (BigInteger u2 = u; !u2.Equals(one); u2 = u2.Multiply(u2).Mod(q))
				{
					i++;
				}
				BigInteger b = c;
				for (int j = 0; j < m - i - 1; j++)
				{
					b = b.Multiply(b).Mod(q);
				}
				root = root.Multiply(b).Mod(q);
				c = b.Multiply(b).Mod(q);
				u = u.Multiply(c).Mod(q);
				m = i;
			}
			return Of(root);
		}

		private ECFieldElement Of(BigInteger v)
		{
			return new FpFieldElement(q, r, v.Mod(q));
		}
	}

	/// <summary>
	/// A point (x, y), with Z coordinates when the curve's coordinate system is projective (1 homogeneous,
	/// 2-4 Jacobian); null coordinates make the point at infinity. Arithmetic works on the affine form.
	/// </summary>
	public abstract class ECPoint
	{
		protected readonly ECCurve m_curve;
		protected readonly ECFieldElement m_x, m_y;
		protected readonly ECFieldElement[] m_zs;
		protected readonly bool m_withCompression;

		protected ECPoint(ECCurve curve, ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
		{
			m_curve = curve;
			m_x = x;
			m_y = y;
			m_zs = zs ?? (curve.CoordinateSystem == 0 || x == null ? new ECFieldElement[0] : new ECFieldElement[] { curve.FromBigInteger(BigInteger.One) });
			m_withCompression = withCompression;
		}

		public ECCurve Curve { get { return m_curve; } }
		public bool IsInfinity { get { return m_x == null || m_y == null; } }
		public bool IsCompressed { get { return m_withCompression; } }
		public ECFieldElement RawXCoord { get { return m_x; } }
		public ECFieldElement RawYCoord { get { return m_y; } }
		public ECFieldElement AffineXCoord { get { return Normalize().m_x; } }
		public ECFieldElement AffineYCoord { get { return Normalize().m_y; } }

		public ECFieldElement GetZCoord(int index)
		{
			return index < 0 || index >= m_zs.Length ? null : m_zs[index];
		}

		public abstract ECPoint Add(ECPoint b);
		public abstract ECPoint Twice();
		public abstract ECPoint Negate();

		/// <summary>The same point with Z = 1: x / Z and y / Z (homogeneous), or x / Z^2 and y / Z^3 (Jacobian).</summary>
		public virtual ECPoint Normalize()
		{
			if (IsInfinity || m_zs.Length == 0 || m_zs[0].ToBigInteger().Equals(BigInteger.One))
			{
				return this;
			}
			ECFieldElement zInv = m_zs[0].Invert();
			ECFieldElement zx = m_curve.CoordinateSystem == 1 ? zInv : zInv.Square();
			ECFieldElement zy = m_curve.CoordinateSystem == 1 ? zInv : zx.Multiply(zInv);
			return m_curve.CreateRawPoint(m_x.Multiply(zx), m_y.Multiply(zy), m_withCompression);
		}

		/// <summary>k times this point, by double-and-add.</summary>
		public virtual ECPoint Multiply(BigInteger k)
		{
			ECPoint p = k.SignValue < 0 ? Negate() : this, result = m_curve.Infinity;
			BigInteger e = k.Abs();
			for (int i = e.BitLength - 1; i >= 0; i--)
			{
				result = result.Twice();
				if (e.TestBit(i))
				{
					result = result.Add(p);
				}
			}
			return result;
		}

		/// <summary>SEC 1, 2.3.3: 0x00 for infinity, else 0x02/0x03 and x (compressed), or 0x04, x and y.</summary>
		public virtual byte[] GetEncoded(bool compressed)
		{
			if (IsInfinity)
			{
				return new byte[1];
			}
			ECPoint p = Normalize();
			int len = (m_curve.FieldSize + 7) / 8;
			byte[] result = new byte[compressed ? len + 1 : 2 * len + 1];
			result[0] = (byte)(!compressed ? 4 : p.m_y.ToBigInteger().TestBit(0) ? 3 : 2);
			p.m_x.ToBigInteger().ToByteArrayUnsigned(len).CopyTo(result, 1);
			if (!compressed)
			{
				p.m_y.ToBigInteger().ToByteArrayUnsigned(len).CopyTo(result, 1 + len);
			}
			return result;
		}

		public override bool Equals(object obj)
		{
			ECPoint other = obj as ECPoint;
			if (other == null || IsInfinity || other.IsInfinity)
			{
				return other != null && IsInfinity == other.IsInfinity;
			}
			ECPoint a = Normalize(), b = other.Normalize();
			return a.m_x.Equals(b.m_x) && a.m_y.Equals(b.m_y);
		}

		public override int GetHashCode()
		{
			return IsInfinity ? 0 : AffineXCoord.GetHashCode() ^ AffineYCoord.GetHashCode();
		}

		public override string ToString()
		{
			return IsInfinity ? "INF" : "(" + AffineXCoord + "," + AffineYCoord + ")";
		}
	}

	public class FpPoint : ECPoint
	{
		public FpPoint(ECCurve curve, ECFieldElement x, ECFieldElement y)
			: this(curve, x, y, false)
		{
		}

		public FpPoint(ECCurve curve, ECFieldElement x, ECFieldElement y, bool withCompression)
			: base(curve, x, y, null, withCompression)
		{
		}

		internal FpPoint(ECCurve curve, ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
			: base(curve, x, y, zs, withCompression)
		{
		}

		/// <summary>Chord rule: lambda = (y2 - y1) / (x2 - x1), x3 = lambda^2 - x1 - x2, y3 = lambda (x1 - x3) - y1.</summary>
		public override ECPoint Add(ECPoint b)
		{
			if (IsInfinity)
			{
				return b;
			}
			if (b.IsInfinity)
			{
				return this;
			}
			ECPoint p = Normalize(), q = b.Normalize();
			ECFieldElement x1 = p.RawXCoord, y1 = p.RawYCoord, x2 = q.RawXCoord, y2 = q.RawYCoord;
			if (x1.Equals(x2))
			{
				return y1.Equals(y2) ? Twice() : m_curve.Infinity;
			}
			ECFieldElement lambda = y2.Subtract(y1).Divide(x2.Subtract(x1));
			ECFieldElement x3 = lambda.Square().Subtract(x1).Subtract(x2);
			return new FpPoint(m_curve, x3, lambda.Multiply(x1.Subtract(x3)).Subtract(y1), m_withCompression);
		}

		/// <summary>Tangent rule: lambda = (3 x^2 + a) / 2y.</summary>
		public override ECPoint Twice()
		{
			if (IsInfinity)
			{
				return this;
			}
			ECPoint p = Normalize();
			ECFieldElement x1 = p.RawXCoord, y1 = p.RawYCoord;
			if (y1.IsZero)
			{
				return m_curve.Infinity;
			}
			ECFieldElement xx = x1.Square();
			ECFieldElement lambda = xx.Add(xx).Add(xx).Add(m_curve.A).Divide(y1.Add(y1));
			ECFieldElement x3 = lambda.Square().Subtract(x1.Add(x1));
			return new FpPoint(m_curve, x3, lambda.Multiply(x1.Subtract(x3)).Subtract(y1), m_withCompression);
		}

		public override ECPoint Negate()
		{
			return IsInfinity ? this : new FpPoint(m_curve, m_x, m_y.Negate(), m_zs, m_withCompression);
		}
	}

	/// <summary>A curve y^2 = x^3 + a x + b over a prime field; aav..aaz hold a, b, order, cofactor, coordinate system.</summary>
	public abstract class ECCurve
	{
		protected ECFieldElement aav, aaw;
		protected BigInteger aax, aay;
		protected int aaz;
		private readonly PrimeField primeField;

		protected ECCurve(PrimeField field)
		{
			primeField = field;
		}

		public virtual PrimeField Field { get { return primeField; } }
		public virtual ECFieldElement A { get { return aav; } }
		public virtual ECFieldElement B { get { return aaw; } }
		public virtual BigInteger Order { get { return aax; } }
		public virtual BigInteger Cofactor { get { return aay; } }
		public virtual int CoordinateSystem { get { return aaz; } }

		public abstract int FieldSize { get; }
		public abstract ECPoint Infinity { get; }
		public abstract ECFieldElement FromBigInteger(BigInteger x);
		protected abstract ECCurve CloneCurve();
		protected internal abstract ECPoint CreateRawPoint(ECFieldElement x, ECFieldElement y, bool withCompression);
		protected internal abstract ECPoint CreateRawPoint(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression);

		public virtual bool SupportsCoordinateSystem(int coord)
		{
			return coord == 0;
		}

		/// <summary>A copy of this curve working in another supported coordinate system.</summary>
		public virtual ECCurve UseCoordinateSystem(int coord)
		{
			if (!SupportsCoordinateSystem(coord))
			{
				throw new InvalidOperationException("unsupported coordinate system");
			}
			ECCurve c = CloneCurve();
			c.aaz = coord;
			return c;
		}

		public virtual ECPoint CreatePoint(BigInteger x, BigInteger y)
		{
			return CreateRawPoint(FromBigInteger(x), FromBigInteger(y), false);
		}

		/// <summary>The same point on this curve (through its affine coordinates).</summary>
		public virtual ECPoint ImportPoint(ECPoint p)
		{
			if (this == p.Curve)
			{
				return p;
			}
			if (p.IsInfinity)
			{
				return Infinity;
			}
			p = p.Normalize();
			return CreateRawPoint(FromBigInteger(p.RawXCoord.ToBigInteger()), FromBigInteger(p.RawYCoord.ToBigInteger()), p.IsCompressed);
		}

		/// <summary>Reads a point encoded as GetEncoded writes it, checking that it lies on the curve.</summary>
		public virtual ECPoint DecodePoint(byte[] encoded)
		{
			int len = (FieldSize + 7) / 8;
			if (encoded.Length == 1 && encoded[0] == 0)
			{
				return Infinity;
			}
			ECFieldElement x = FromBigInteger(new BigInteger(1, encoded, 1, len)), y;
			if ((encoded[0] == 2 || encoded[0] == 3) && encoded.Length == len + 1)
			{
				y = x.Square().Add(A).Multiply(x).Add(B).Sqrt();
				if (y == null)
				{
					throw new ArgumentException("Invalid point compression");
				}
				if (y.ToBigInteger().TestBit(0) != (encoded[0] == 3))
				{
					y = y.Negate();
				}
			}
			else if (encoded[0] == 4 && encoded.Length == 2 * len + 1)
			{
				y = FromBigInteger(new BigInteger(1, encoded, 1 + len, len));
			}
			else
			{
				throw new ArgumentException("Invalid point encoding 0x" + encoded[0].ToString("x2"));
			}
			if (!y.Square().Equals(x.Square().Add(A).Multiply(x).Add(B)))
			{
				throw new ArgumentException("Invalid point coordinates");
			}
			return CreateRawPoint(x, y, false);
		}
	}

	public abstract class AbstractFpCurve : ECCurve
	{
		protected AbstractFpCurve(BigInteger q)
			: base(new PrimeField(q))
		{
		}
	}
}
