// Stand-in for the Unity engine's vectors, rotations and Mathf, with Unity's rules for rotations.
// System.Numerics does the quaternion work.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }

		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3 (0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		private System.Numerics.Quaternion value;

		private Quaternion (System.Numerics.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity { get { return new Quaternion (System.Numerics.Quaternion.Identity); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			System.Numerics.Vector3 unit = System.Numerics.Vector3.Normalize (new System.Numerics.Vector3 (axis.x, axis.y, axis.z));
			return new Quaternion (System.Numerics.Quaternion.CreateFromAxisAngle (unit, angle * Mathf.Deg2Rad));
		}

		// Turns about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.value * b.value); }

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (v.x, v.y, v.z), q.value);
			return new Vector3 (turned.X, turned.Y, turned.Z);
		}

		// Each angle in [0, 360); x comes from asin, and near x = +-90 the turn about z goes into y.
		public Vector3 eulerAngles {
			get {
				float qx = value.X, qy = value.Y, qz = value.Z, qw = value.W;
				float m02 = 2f * (qx * qz + qy * qw), m12 = 2f * (qy * qz - qx * qw), m22 = 1f - 2f * (qx * qx + qy * qy);
				float m10 = 2f * (qx * qy + qz * qw), m11 = 1f - 2f * (qx * qx + qz * qz);
				float m00 = 1f - 2f * (qy * qy + qz * qz), m20 = 2f * (qx * qz - qy * qw);
				// asin (-m12), worked out as an atan2 that keeps its precision near +-90.
				float x = Mathf.Atan2 (-m12, (float)Math.Sqrt (m02 * m02 + m22 * m22));
				if (Math.Abs (m12) > 0.9999f) {
					return Degrees (x, Mathf.Atan2 (-m20, m00), 0f);
				}
				return Degrees (x, Mathf.Atan2 (m02, m22), Mathf.Atan2 (m10, m11));
			}
		}

		private static Vector3 Degrees (float x, float y, float z)
		{
			return new Vector3 (Turn (x), Turn (y), Turn (z));
		}

		private static float Turn (float radians)
		{
			float degrees = (radians * Mathf.Rad2Deg) % 360f;
			// Adding 0 turns -0 into 0.
			return degrees < 0f ? degrees + 360f : degrees + 0f;
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;

		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }

		public static float Max (float a, float b) { return Math.Max (a, b); }
	}
}
