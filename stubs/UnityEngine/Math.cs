// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Color, Rect, Mathf, Random), with
// the members the scripts use.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return "(" + x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ", " + y.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ")";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public void Set(float newX, float newY, float newZ)
		{
			x = newX;
			y = newY;
			z = newZ;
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
	}

	public struct Quaternion
	{
		public float x, y, z, w;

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

		/// <summary>Rotates z degrees about z, then x about x, then y about y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * System.Math.PI / 360.0;
			float s = (float)System.Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)System.Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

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

		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color operator *(Color a, Color b)
		{
			return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// These edges are read-only here; Unity's Rect lets each be set, moving that edge.
		/// </summary>
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}

		public static float Floor(float f)
		{
			return (float)System.Math.Floor(f);
		}

		public static int CeilToInt(float f)
		{
			return (int)System.Math.Ceiling(f);
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : value > 1f ? 1f : value;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			// Seeds System.Random, so a seed gives its own sequence, not the one Unity's generator
			// gives for that seed.
			generator = new System.Random(seed);
		}

		/// <summary>Inclusive of both ends.</summary>
		public static float Range(float min, float max)
		{
			return min + generator.Next(0, 16777217) / 16777216f * (max - min);
		}

		/// <summary>Exclusive of max.</summary>
		public static int Range(int min, int max)
		{
			return max > min ? generator.Next(min, max) : min;
		}
	}
}
