// Stand-in for Unity's maths types: Vector2, Vector3, Quaternion, Color, Color32, Rect, Bounds, Mathf and Random.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);

		public static Vector2 one => new Vector2(1f, 1f);

		public static Vector2 up => new Vector2(0f, 1f);

		public static Vector2 right => new Vector2(1f, 0f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y);

		public Vector2 normalized => magnitude > 1E-05f ? this / magnitude : zero;

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);

		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

		public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);

		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1E-05f;

		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

		public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) => Vector3.MoveTowards(current, target, maxDistanceDelta);

		public override bool Equals(object other) => other is Vector2 v && this == v;

		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);

		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	[Serializable]
	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0f;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public static Vector3 up => new Vector3(0f, 1f, 0f);

		public static Vector3 down => new Vector3(0f, -1f, 0f);

		public static Vector3 left => new Vector3(-1f, 0f, 0f);

		public static Vector3 right => new Vector3(1f, 0f, 0f);

		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public static Vector3 back => new Vector3(0f, 0f, -1f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public float sqrMagnitude => x * x + y * y + z * z;

		public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;

		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float distance = delta.magnitude;
			if (distance <= maxDistanceDelta || distance == 0f)
			{
				return target;
			}
			return current + delta / distance * maxDistanceDelta;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public static float Angle(Vector3 from, Vector3 to)
		{
			float denominator = from.magnitude * to.magnitude;
			if (denominator < 1E-15f)
			{
				return 0f;
			}
			float dot = Mathf.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / denominator, -1f, 1f);
			return (float)Math.Acos(dot) * Mathf.Rad2Deg;
		}

		public override bool Equals(object other) => other is Vector3 v && this == v;

		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	// Rotations about the z axis are all a 2D game makes; the Euler angles are kept as they are given.
	[Serializable]
	public struct Quaternion
	{
		public float x;

		public float y;

		public float z;

		public float w;

		private Vector3 euler;

		public static Quaternion identity => new Quaternion { w = 1f };

		public Vector3 eulerAngles
		{
			// eulerAngles gives back the stored angles wrapped into 0 to 360. It does not derive
			// them from x, y, z and w as Unity does, so a quaternion made by setting those fields
			// directly reads as 0, 0, 0 here.
			get { return new Vector3(Mathf.Repeat(euler.x, 360f), Mathf.Repeat(euler.y, 360f), Mathf.Repeat(euler.z, 360f)); }
			set { this = Euler(value); }
		}

		/// <summary>
		/// Only the z angle goes into z and w here, while x and y are just kept for eulerAngles.
		/// Unity builds a full rotation from all three angles.
		/// </summary>
		public static Quaternion Euler(Vector3 euler)
		{
			double rz = euler.z * Mathf.Deg2Rad / 2.0;
			return new Quaternion { z = (float)Math.Sin(rz), w = (float)Math.Cos(rz), euler = euler };
		}

		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));

		/// <summary>
		/// This turns the point about the z axis only, by the stored z angle, and leaves point.z as
		/// it is. Unity's operator applies the full 3D rotation.
		/// </summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			double a = rotation.eulerAngles.z * Mathf.Deg2Rad;
			return new Vector3((float)(point.x * Math.Cos(a) - point.y * Math.Sin(a)), (float)(point.x * Math.Sin(a) + point.y * Math.Cos(a)), point.z);
		}
	}

	[Serializable]
	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white => new Color(1f, 1f, 1f);

		public static Color black => new Color(0f, 0f, 0f);

		public static Color red => new Color(1f, 0f, 0f);

		public static Color green => new Color(0f, 1f, 0f);

		public static Color blue => new Color(0f, 0f, 1f);

		public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f);

		public static Color gray => new Color(0.5f, 0.5f, 0.5f);

		public static Color grey => gray;

		public static Color clear => new Color(0f, 0f, 0f, 0f);

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	[Serializable]
	public struct Color32
	{
		public byte r;

		public byte g;

		public byte b;

		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c) => new Color32((byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f));
	}

	[Serializable]
	public struct Rect
	{
		public float x;

		public float y;

		public float width;

		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size
		{
			get { return new Vector2(width, height); }
			set { width = value.x; height = value.y; }
		}

		public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
	}

	[Serializable]
	public struct Bounds
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; }

		public Vector3 extents => size * 0.5f;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public struct Mathf
	{
		public const float PI = (float)Math.PI;

		public const float Deg2Rad = PI / 180f;

		public const float Rad2Deg = 180f / PI;

		public const float Infinity = float.PositiveInfinity;

		public static float Abs(float f) => Math.Abs(f);

		public static int Abs(int value) => Math.Abs(value);

		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static float Floor(float f) => (float)Math.Floor(f);

		public static float Ceil(float f) => (float)Math.Ceiling(f);

		public static float Round(float f) => (float)Math.Round(f);

		public static int FloorToInt(float f) => (int)Math.Floor(f);

		public static int CeilToInt(float f) => (int)Math.Ceiling(f);

		public static int RoundToInt(float f) => (int)Math.Round(f);

		public static float Min(float a, float b) => a < b ? a : b;

		public static int Min(int a, int b) => a < b ? a : b;

		public static float Max(float a, float b) => a > b ? a : b;

		public static int Max(int a, int b) => a > b ? a : b;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0f;

		public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;

		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);

		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}

		public static float Pow(float f, float p) => (float)Math.Pow(f, p);

		public static float Sqrt(float f) => (float)Math.Sqrt(f);

		public static float Sin(float f) => (float)Math.Sin(f);

		public static float Cos(float f) => (float)Math.Cos(f);

		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

		public static float Log10(float f) => (float)Math.Log10(f);

		public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// NextDouble lies in [0, 1), so 1 is never returned. Unity's value can return 1.
		/// </summary>
		public static float value => (float)random.NextDouble();

		/// <summary>
		/// The maximum is never reached here because NextDouble stays below 1. Unity's float Range
		/// treats it as inclusive.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

		public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = random.NextDouble() * 2 * Math.PI;
				double radius = Math.Sqrt(random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}
