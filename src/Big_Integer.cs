/*
 * Wraps an immutable System.Numerics.BigInteger so whole numbers of any size can be built from
 * int, long, ulong or bytes, then added, subtracted, divided, raised to powers, compared and
 * converted through IConvertible. Every operation returns a new instance and never changes the
 * wrapped value.
 */
using System;
using System.Globalization;
using System.Numerics;

[Serializable]
public class Big_Integer : IConvertible
{
	private readonly BigInteger value;

	/// <summary>
	/// Bytes are read as little-endian two's complement, the same format getBytes writes, so
	/// getBytes output round-trips.
	/// </summary>
	public Big_Integer(byte[] bytes)
	{
		value = new BigInteger(bytes);
	}

	public Big_Integer(ulong value)
	{
		this.value = value;
	}

	private Big_Integer(BigInteger value)
	{
		this.value = value;
	}

	public byte[] getBytes()
	{
		return value.ToByteArray();
	}

	/// <summary>
	/// Throws OverflowException beyond the decimal range of about 7.9e28.
	/// </summary>
	public static decimal ConvertToDecimal(Big_Integer value)
	{
		return (decimal)value.value;
	}

	/// <summary>
	/// A negative exponent throws ArgumentOutOfRangeException; e.g. Pow(10, 3) gives 1000.
	/// </summary>
	public static Big_Integer Pow(Big_Integer value, int exponent)
	{
		return new Big_Integer(BigInteger.Pow(value.value, exponent));
	}

	public override string ToString()
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	public static implicit operator Big_Integer(int value)
	{
		return new Big_Integer(new BigInteger(value));
	}

	public static implicit operator Big_Integer(long value)
	{
		return new Big_Integer(new BigInteger(value));
	}

	public static implicit operator Big_Integer(ulong value)
	{
		return new Big_Integer(value);
	}

	public static Big_Integer operator +(Big_Integer a, Big_Integer b)
	{
		return new Big_Integer(a.value + b.value);
	}

	public static Big_Integer operator -(Big_Integer a, Big_Integer b)
	{
		return new Big_Integer(a.value - b.value);
	}

	/// <summary>
	/// Truncates toward zero, so 7 / 2 is 3 and -7 / 2 is -3; a zero divisor throws
	/// DivideByZeroException.
	/// </summary>
	public static Big_Integer operator /(Big_Integer a, Big_Integer b)
	{
		return new Big_Integer(a.value / b.value);
	}

	public static bool operator <(Big_Integer a, Big_Integer b)
	{
		return a.value < b.value;
	}

	public static bool operator >(Big_Integer a, Big_Integer b)
	{
		return a.value > b.value;
	}

	public static bool operator <=(Big_Integer a, Big_Integer b)
	{
		return a.value <= b.value;
	}

	public static bool operator >=(Big_Integer a, Big_Integer b)
	{
		return a.value >= b.value;
	}

	public TypeCode GetTypeCode()
	{
		return TypeCode.Object;
	}

	/// <summary>
	/// Zero is false; any other value, negative included, is true.
	/// </summary>
	public bool ToBoolean(IFormatProvider provider)
	{
		return !value.IsZero;
	}

	/// <summary>
	/// The integral and decimal conversions in this interface throw OverflowException when the
	/// value does not fit the target, e.g. 300 to byte.
	/// </summary>
	public byte ToByte(IFormatProvider provider)
	{
		return (byte)value;
	}

	public char ToChar(IFormatProvider provider)
	{
		return (char)value;
	}

	public DateTime ToDateTime(IFormatProvider provider)
	{
		throw new InvalidCastException();
	}

	public decimal ToDecimal(IFormatProvider provider)
	{
		return (decimal)value;
	}

	public double ToDouble(IFormatProvider provider)
	{
		return (double)value;
	}

	public short ToInt16(IFormatProvider provider)
	{
		return (short)value;
	}

	public int ToInt32(IFormatProvider provider)
	{
		return (int)value;
	}

	public long ToInt64(IFormatProvider provider)
	{
		return (long)value;
	}

	public sbyte ToSByte(IFormatProvider provider)
	{
		return (sbyte)value;
	}

	public float ToSingle(IFormatProvider provider)
	{
		return (float)value;
	}

	public string ToString(IFormatProvider provider)
	{
		return value.ToString(provider);
	}

	/// <summary>
	/// Converts to decimal first, so a value outside the decimal range throws before
	/// Convert.ChangeType runs.
	/// </summary>
	public object ToType(Type conversionType, IFormatProvider provider)
	{
		return Convert.ChangeType((decimal)value, conversionType, provider);
	}

	public ushort ToUInt16(IFormatProvider provider)
	{
		return (ushort)value;
	}

	public uint ToUInt32(IFormatProvider provider)
	{
		return (uint)value;
	}

	public ulong ToUInt64(IFormatProvider provider)
	{
		return (ulong)value;
	}
}
