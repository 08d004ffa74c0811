// Stands in for the Unity engine: Vector3 and Quaternion, with only the operators and functions that the scripts use.
using Numerics = System.Numerics;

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

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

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

		public static Vector3 operator *(float d, Vector3 a)
		{
			return a * d;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return Numerics.Vector3.Distance(a.numerics(), b.numerics());
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = System.Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}

		internal Numerics.Vector3 numerics()
		{
			return new Numerics.Vector3(x, y, z);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		private Quaternion(Numerics.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		/// <summary>
		/// identity is internal in this stub, so scripts cannot read Quaternion.identity, unlike
		/// Unity, where it is public.
		/// </summary>
		internal static Quaternion identity
		{
			get { return new Quaternion(Numerics.Quaternion.Identity); }
		}

		// Degrees, turned about Z, then X, then Y.
		public static Quaternion Euler(Vector3 euler)
		{
			float rad = System.MathF.PI / 180f;
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * rad, euler.x * rad, euler.z * rad));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(Numerics.Quaternion.Slerp(a.numerics(), b.numerics(), System.Math.Clamp(t, 0f, 1f)));
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 v = Numerics.Vector3.Transform(point.numerics(), rotation.numerics());
			return new Vector3(v.X, v.Y, v.Z);
		}

		private Numerics.Quaternion numerics()
		{
			return new Numerics.Quaternion(x, y, z, w);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
		}
	}
}
