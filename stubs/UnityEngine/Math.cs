// Stand-in for the Unity engine: vectors, rotations, Mathf, Random and Color, with Unity's
// conventions (Y up, Z forward, left-handed, angles in degrees).
using System;
using System.Globalization;

namespace UnityEngine
{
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		internal System.Numerics.Vector3 ToNumerics()
		{
			return new System.Numerics.Vector3(x, y, z);
		}

		internal static Vector3 FromNumerics(System.Numerics.Vector3 v)
		{
			return new Vector3(v.X, v.Y, v.Z);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	// Quaternion arithmetic is System.Numerics'; Unity's Euler order (Z, then X, then Y) is its yaw-pitch-roll
	public struct Quaternion
	{
		internal System.Numerics.Quaternion value;

		Quaternion(System.Numerics.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity { get { return new Quaternion(System.Numerics.Quaternion.Identity); } }

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}

		// Euler angles in degrees, each in [0, 360)
		public Vector3 eulerAngles
		{
			get
			{
				System.Numerics.Quaternion q = value;
				float x = (float)Math.Asin(Mathf.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float y = (float)Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = (float)Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(float radians)
		{
			float degrees = radians / Mathf.Deg2Rad;
			return degrees - 360 * (float)Math.Floor(degrees / 360);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		// the rotation whose Z axis is forward and whose Y axis leans to upwards
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			if (forward.magnitude < 1e-5f)
			{
				return identity;
			}
			System.Numerics.Vector3 z = System.Numerics.Vector3.Normalize(forward.ToNumerics());
			System.Numerics.Vector3 x = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(upwards.ToNumerics(), z));
			System.Numerics.Vector3 y = System.Numerics.Vector3.Cross(z, x);
			System.Numerics.Matrix4x4 axes = new System.Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return new Quaternion(System.Numerics.Quaternion.CreateFromRotationMatrix(axes));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(System.Numerics.Quaternion.Slerp(a.value, b.value, Mathf.Clamp(t, 0, 1)));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(System.Numerics.Quaternion.Lerp(a.value, b.value, Mathf.Clamp(t, 0, 1)));
		}

		internal Quaternion Inverse()
		{
			return new Quaternion(System.Numerics.Quaternion.Inverse(value));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.value * b.value);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return Vector3.FromNumerics(System.Numerics.Vector3.Transform(point.ToNumerics(), rotation.value));
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// min and max included
		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so this stub never returns max itself, unlike Unity, whose
			// float Range can return both ends.
			return min + (float)random.NextDouble() * (max - min);
		}

		// max excluded
		public static int Range(int min, int max)
		{
			return max > min ? random.Next(min, max) : min;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}
}
