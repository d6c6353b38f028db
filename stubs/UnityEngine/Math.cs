// Stand-in for the engine's math types: Vector2, Vector3, Quaternion, Mathf, Color and Random, computed with the
// engine's conventions (left-handed, degrees, Euler order Z then X then Y, t of Lerp clamped to 0..1).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A 2D vector or point.
	/// </summary>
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

		#region Properties

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public float sqrMagnitude
		{
			get { return this.x * this.x + this.y * this.y; }
		}

		public float magnitude
		{
			get { return MathF.Sqrt(this.sqrMagnitude); }
		}

		/// <summary>
		/// This vector with length 1, or the zero vector when it is too short to normalize.
		/// </summary>
		public Vector2 normalized
		{
			get
			{
				float length = this.magnitude;
				return length > 1e-5f ? this / length : zero;
			}
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Interpolates from a to b; t is clamped to 0..1.
		/// </summary>
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>
		/// The unsigned angle in degrees between the vectors; 0 when either is near zero length.
		/// </summary>
		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = MathF.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (lengths < 1e-15f)
			{
				return 0f;
			}
			return MathF.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / lengths, -1f, 1f)) * Mathf.Rad2Deg;
		}

		#endregion

		#region Operators

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator /(Vector2 a, float d)
		{
			return new Vector2(a.x / d, a.y / d);
		}

		#endregion

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", this.x, this.y);
		}
	}

	/// <summary>
	/// A 3D vector or point.
	/// </summary>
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

		#region Properties

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		public static Vector3 right
		{
			get { return new Vector3(1f, 0f, 0f); }
		}

		public float sqrMagnitude
		{
			get { return this.x * this.x + this.y * this.y + this.z * this.z; }
		}

		public float magnitude
		{
			get { return MathF.Sqrt(this.sqrMagnitude); }
		}

		/// <summary>
		/// This vector with length 1, or the zero vector when it is too short to normalize.
		/// </summary>
		public Vector3 normalized
		{
			get
			{
				float length = this.magnitude;
				return length > 1e-5f ? this / length : zero;
			}
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Interpolates from a to b; t is clamped to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>
		/// The unsigned angle in degrees between the vectors; 0 when either is near zero length.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = MathF.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (lengths < 1e-15f)
			{
				return 0f;
			}
			return MathF.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1f, 1f)) * Mathf.Rad2Deg;
		}

		/// <summary>
		/// The part of the vector along onNormal; zero when onNormal has no length.
		/// </summary>
		public static Vector3 Project(Vector3 vector, Vector3 onNormal)
		{
			float sqrLength = onNormal.sqrMagnitude;
			return sqrLength < 1e-15f ? zero : onNormal * (Dot(vector, onNormal) / sqrLength);
		}

		#endregion

		#region Operators

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		#endregion

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", this.x, this.y, this.z);
		}
	}

	/// <summary>
	/// A rotation as a unit quaternion.
	/// </summary>
	[Serializable]
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		/// <summary>
		/// The rotation as Euler angles in degrees, each in 0..360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix entries of R = Ry * Rx * Rz.
				float m12 = 2f * (this.y * this.z - this.w * this.x);
				float sinX = Mathf.Clamp(-m12, -1f, 1f);
				float ex = MathF.Asin(sinX);
				float ey;
				float ez;
				if (MathF.Abs(sinX) < 0.99999f)
				{
					ey = MathF.Atan2(2f * (this.x * this.z + this.w * this.y), 1f - 2f * (this.x * this.x + this.y * this.y));
					ez = MathF.Atan2(2f * (this.x * this.y + this.w * this.z), 1f - 2f * (this.x * this.x + this.z * this.z));
				}
				else
				{
					// Gimbal lock: the Z turn is folded into Y.
					ey = MathF.Atan2(-2f * (this.x * this.z - this.w * this.y), 1f - 2f * (this.y * this.y + this.z * this.z));
					ez = 0f;
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float degrees)
		{
			degrees %= 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}

		#region Static methods

		/// <summary>
		/// The rotation that turns z degrees around the z axis, then x around the x axis, then y around the y axis.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>
		/// The rotation of angle degrees around the axis.
		/// </summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float s = MathF.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			float sqrLength = rotation.x * rotation.x + rotation.y * rotation.y + rotation.z * rotation.z + rotation.w * rotation.w;
			return sqrLength < 1e-15f ? identity : new Quaternion(-rotation.x / sqrLength, -rotation.y / sqrLength, -rotation.z / sqrLength, rotation.w / sqrLength);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>
		/// The rotation whose forward axis points along forward and whose up axis leans toward upwards;
		/// identity for a zero forward.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f)
			{
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r.sqrMagnitude == 0f)
			{
				// forward is parallel to upwards.
				Vector3 axis = MathF.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward;
				r = (axis - f * Vector3.Dot(axis, f)).normalized;
			}
			Vector3 u = Vector3.Cross(f, r);
			// Columns of the rotation matrix are r, u, f.
			float trace = r.x + u.y + f.z;
			if (trace > 0f)
			{
				float s = MathF.Sqrt(trace + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = MathF.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = MathF.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = MathF.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
		}

		#endregion

		#region Operators

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		/// <summary>
		/// Rotates the point.
		/// </summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 t = Vector3.Cross(axis, point) * 2f;
			return point + t * rotation.w + Vector3.Cross(axis, t);
		}

		#endregion
	}

	/// <summary>
	/// Float helpers.
	/// </summary>
	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		/// <summary>
		/// Rounds to the nearest integer; halves go to the even one.
		/// </summary>
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	/// <summary>
	/// An RGBA color, each component in 0..1.
	/// </summary>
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

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}
	}

	/// <summary>
	/// The engine's random numbers, from one shared generator.
	/// </summary>
	public static class Random
	{
		const int Steps = 1 << 24;
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// A random number in 0..1, both ends included.
		/// </summary>
		public static float value
		{
			get { return generator.Next(Steps + 1) / (float)Steps; }
		}

		/// <summary>
		/// A random float between min and max, both included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>
		/// A random int from min included to max excluded; equal bounds give min. With max below min the range is
		/// above max up to min included.
		/// </summary>
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			return min < max ? generator.Next(min, max) : max + 1 + generator.Next(min - max);
		}

		/// <summary>
		/// A random point inside or on the circle of radius 1.
		/// </summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, 2f * MathF.PI);
				float radius = MathF.Sqrt(value);
				return new Vector2(MathF.Cos(angle) * radius, MathF.Sin(angle) * radius);
			}
		}

		/// <summary>
		/// A random point on the sphere of radius 1.
		/// </summary>
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = Range(0f, 2f * MathF.PI);
				float radius = MathF.Sqrt(1f - z * z);
				return new Vector3(MathF.Cos(angle) * radius, MathF.Sin(angle) * radius, z);
			}
		}

		/// <summary>
		/// A random point inside or on the sphere of radius 1.
		/// </summary>
		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * MathF.Cbrt(value); }
		}

		/// <summary>
		/// A random rotation.
		/// </summary>
		public static Quaternion rotation
		{
			get { return rotationUniform; }
		}

		/// <summary>
		/// A random rotation, uniformly distributed over all rotations.
		/// </summary>
		public static Quaternion rotationUniform
		{
			get
			{
				float u1 = value;
				float u2 = Range(0f, 2f * MathF.PI);
				float u3 = Range(0f, 2f * MathF.PI);
				float a = MathF.Sqrt(1f - u1);
				float b = MathF.Sqrt(u1);
				return new Quaternion(a * MathF.Sin(u2), a * MathF.Cos(u2), b * MathF.Sin(u3), b * MathF.Cos(u3));
			}
		}
	}
}
