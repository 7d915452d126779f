// Stand-in for the Unity engine's value types and maths (Vector3, Vector2, Quaternion, Color,
// Bounds, Mathf, Random), not Unity itself. Written from the calls this repository makes.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Value types and maths used by the scripts, built as plain structs and static helpers;
	/// Quaternion keeps Euler angles, and Bounds backs the collider and ray tests.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		/// <summary>
		/// Unlike Unity, which clamps t to the range 0 to 1, this Lerp extrapolates when t falls
		/// outside that range.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;
	}

	/// <summary>
	/// Holds a rotation as Euler angles in degrees, applied z, then x, then y, as the engine does.
	/// </summary>
	public struct Quaternion
	{
		private Vector3 _euler;

		public static Quaternion identity { get { return new Quaternion(); } }
		public Vector3 eulerAngles { get { return _euler; } }

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion q = new Quaternion();
			q._euler = euler;
			return q;
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double z = q._euler.z * Math.PI / 180, x = q._euler.x * Math.PI / 180, y = q._euler.y * Math.PI / 180;
			double ax = v.x * Math.Cos(z) - v.y * Math.Sin(z), ay = v.x * Math.Sin(z) + v.y * Math.Cos(z), az = v.z;
			double by = ay * Math.Cos(x) - az * Math.Sin(x), bz = ay * Math.Sin(x) + az * Math.Cos(x);
			return new Vector3((float)(ax * Math.Cos(y) + bz * Math.Sin(y)), (float)by, (float)(-ax * Math.Sin(y) + bz * Math.Cos(y)));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }

		/// <summary>
		/// t is not clamped here, unlike Unity's Color.Lerp.
		/// </summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	/// <summary>
	/// An axis-aligned box; min and max are inclusive.
	/// </summary>
	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		public bool Contains(Vector3 p)
		{
			return Intersects(new Bounds(p, Vector3.zero));
		}

		internal bool Intersects(Bounds o)
		{
			return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}

		/// <summary>
		/// Slab test: true when the ray from origin along direction meets the box.
		/// </summary>
		internal bool IntersectRay(Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for(int i = 0; i < 3; ++i)
			{
				if(d[i] == 0)
				{
					if(o[i] < lo[i] || o[i] > hi[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far;
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
		/// <summary>
		/// Uses a fixed absolute tolerance of 1e-6, where Unity scales its tolerance with the
		/// larger magnitude.
		/// </summary>
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) < 1e-6f; }
	}

	public static class Random
	{
		private static System.Random _rng = new System.Random();

		/// <summary>
		/// Setting a seed makes the following draws repeat from run to run.
		/// </summary>
		public static int seed { set { _rng = new System.Random(value); } }

		/// <summary>
		/// The upper bound is excluded; equal bounds give that value.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : min + _rng.Next(max - min);
		}

		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
			// return max.
			return min + (float)_rng.NextDouble() * (max - min);
		}
	}
}
