/*
 * Arithmetic modulo the 7-word prime P on little-endian uint arrays, with 14-word values holding
 * double-width products. Multiply and Square build a full product in a new 14-word buffer and pass
 * it to Reduce, which folds the high half down with PInv33. Single-width operations correct a
 * carry, or a result at or above P, with one Add33To step. The Ext methods keep 14-word values
 * below PExt by adding or subtracting PExtInv.
 */
using System;
using Org.BouncyCastle.Math.Raw;

namespace Org.BouncyCastle.Math.EC.Custom.Sec
{
	internal class SecP224K1Field
	{
		internal static readonly uint[] P;

		internal static readonly uint[] PExt;

		private static readonly uint[] PExtInv;

		private const uint P6 = 4294967295u;

		private const uint PExt13 = 4294967295u;

		private const uint PInv33 = 6803u;

		public static void SubtractExt(uint[] x, uint[] y, uint[] z)
		{
			int num = Nat.Sub(14, x, y, z);
			// A borrow from the 14-word subtraction is undone by subtracting PExtInv. A further
			// borrow past its 9 words is pushed into the upper words by DecAt.
			if (num != 0 && Nat.SubFrom(SecP224K1Field.PExtInv.Length, SecP224K1Field.PExtInv, z) != 0)
			{
				Nat.DecAt(14, z, SecP224K1Field.PExtInv.Length);
			}
		}

		public static void Negate(uint[] x, uint[] z)
		{
			// Zero maps to zero rather than to P, so the result stays below P.
			if (Nat224.IsZero(x))
			{
				Nat224.Zero(z);
			}
			else
			{
				Nat224.Sub(SecP224K1Field.P, x, z);
			}
		}

		public static void SquareN(uint[] x, int n, uint[] z)
		{
			uint[] c = Nat224.CreateExt();
			Nat224.Square(x, c);
			Reduce(c, z);
			// n counts every squaring including the first, so an n of 1 or less squares once.
			while (--n > 0)
			{
				Nat224.Square(z, c);
				Reduce(c, z);
			}
		}

		public static void Multiply(uint[] x, uint[] y, uint[] z)
		{
			uint[] c = Nat224.CreateExt();
			Nat224.Mul(x, y, c);
			Reduce(c, z);
		}

		public static void MultiplyAddToExt(uint[] x, uint[] y, uint[] zz)
		{
			uint num = Nat224.MulAddTo(x, y, zz);
			// The zz[13] test lets Gte run only when the top word could make zz reach PExt.
			if (num != 0 || (zz[13] == uint.MaxValue && Nat.Gte(14, zz, SecP224K1Field.PExt)))
			{
				if (Nat.AddTo(SecP224K1Field.PExtInv.Length, SecP224K1Field.PExtInv, zz) != 0)
				{
					Nat.IncAt(14, zz, SecP224K1Field.PExtInv.Length);
				}
			}
		}

		public static void AddExt(uint[] xx, uint[] yy, uint[] zz)
		{
			uint num = Nat.Add(14, xx, yy, zz);
			if (num != 0 || (zz[13] == uint.MaxValue && Nat.Gte(14, zz, SecP224K1Field.PExt)))
			{
				if (Nat.AddTo(SecP224K1Field.PExtInv.Length, SecP224K1Field.PExtInv, zz) != 0)
				{
					Nat.IncAt(14, zz, SecP224K1Field.PExtInv.Length);
				}
			}
		}

		public static void Half(uint[] x, uint[] z)
		{
			// An even x halves by a plain shift. An odd x is first made even by adding P, and the
			// carry from that add becomes the new top bit.
			if ((x[0] & 1u) == 0)
			{
				Nat.ShiftDownBit(7, x, 0u, z);
				return;
			}
			uint num = Nat224.Add(x, SecP224K1Field.P, z);
			Nat.ShiftDownBit(7, z, num);
		}

		public static void Subtract(uint[] x, uint[] y, uint[] z)
		{
			int num = Nat224.Sub(x, y, z);
			// A borrow is corrected by subtracting the 33-bit fold constant, which adds P back
			// within 7 words.
			if (num != 0)
			{
				Nat.Sub33From(7, PInv33, z);
			}
		}

		static SecP224K1Field()
		{
			SecP224K1Field.P = new uint[7]
			{
				4294960493u, 4294967294u, 4294967295u, 4294967295u, 4294967295u, 4294967295u, 4294967295u
			};
			SecP224K1Field.PExt = new uint[14]
			{
				46280809u, 13606u, 1u, 0u, 0u, 0u, 0u, 4294953690u, 4294967293u, 4294967295u, 
				4294967295u, 4294967295u, 4294967295u, 4294967295u
			};
			SecP224K1Field.PExtInv = new uint[9]
			{
				4248686487u, 4294953689u, 4294967294u, 4294967295u, 4294967295u, 4294967295u, 4294967295u, 13605u, 
				2u
			};
		}

		public static void Reduce32(uint x, uint[] z)
		{
			// x is a word above the top of z, added back through PInv33; a carry or a result at or
			// above P takes off one more P.
			if ((x != 0 && Nat224.Mul33WordAdd(PInv33, x, z, 0) != 0) || (z[6] == uint.MaxValue && Nat224.Gte(z, SecP224K1Field.P)))
			{
				Nat.Add33To(7, PInv33, z);
			}
		}

		public static void Add(uint[] x, uint[] y, uint[] z)
		{
			uint num = Nat224.Add(x, y, z);
			if (num != 0 || (z[6] == uint.MaxValue && Nat224.Gte(z, SecP224K1Field.P)))
			{
				Nat.Add33To(7, PInv33, z);
			}
		}

		public static void Square(uint[] x, uint[] z)
		{
			uint[] c = Nat224.CreateExt();
			Nat224.Square(x, c);
			Reduce(c, z);
		}

		public static void Twice(uint[] x, uint[] z)
		{
			uint num = Nat.ShiftUpBit(7, x, 0u, z);
			if (num != 0 || (z[6] == uint.MaxValue && Nat224.Gte(z, SecP224K1Field.P)))
			{
				Nat.Add33To(7, PInv33, z);
			}
		}

		public static uint[] FromBigInteger(BigInteger x)
		{
			uint[] array = Nat224.FromBigInteger(x);
			if (array[6] == uint.MaxValue && Nat224.Gte(array, SecP224K1Field.P))
			{
				Nat224.SubFrom(SecP224K1Field.P, array);
			}
			return array;
		}

		public static void AddOne(uint[] x, uint[] z)
		{
			uint num = Nat.Inc(7, x, z);
			if (num != 0 || (z[6] == uint.MaxValue && Nat224.Gte(z, SecP224K1Field.P)))
			{
				Nat.Add33To(7, PInv33, z);
			}
		}

		public static void Reduce(uint[] xx, uint[] z)
		{
			// The upper 7 words times the 33-bit constant are added to the lower 7. The leftover
			// carry is folded in once more before the final conditional step.
			ulong num = Nat224.Mul33Add(PInv33, xx, 7, xx, 0, z, 0);
			uint num2 = Nat224.Mul33DWordAdd(PInv33, num, z, 0);
			if (num2 != 0 || (z[6] == uint.MaxValue && Nat224.Gte(z, SecP224K1Field.P)))
			{
				Nat.Add33To(7, PInv33, z);
			}
		}
	}
}
