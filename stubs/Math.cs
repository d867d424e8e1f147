// Stand-in for Unity's math types, Time and Random: System.Numerics does the math.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);
		public static readonly Vector3 up = new Vector3(0, 1, 0), back = new Vector3(0, 0, -1);

		internal N.Vector3 v { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.v + b.v); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.v - b.v); }
		public static Vector3 operator *(Vector3 a, float d) { return From(a.v * d); }
		public static Vector3 operator *(float d, Vector3 a) { return From(a.v * d); }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.v, b.v); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return From(N.Vector3.Lerp(a.v, b.v, System.Math.Clamp(t, 0, 1))); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>Rotations; Euler angles in degrees, applied z, then x, then y as Unity does.</summary>
	public struct Quaternion
	{
		internal N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = System.MathF.PI / 180;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				float sinX = System.Math.Clamp(2 * (w * x - y * z), -1, 1);
				return new Vector3(Deg(System.MathF.Asin(sinX)),
					Deg(System.MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Deg(System.MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}
		static float Deg(float r) { float d = r * 180 / System.MathF.PI; return d < 0 ? d + 360 : d; }

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			N.Vector3 f = N.Vector3.Normalize(forward.v), right = N.Vector3.Cross(upwards.v, f);
			if (right.LengthSquared() < 1e-8f) right = N.Vector3.Cross(N.Vector3.UnitZ, f);
			right = N.Vector3.Normalize(right);
			N.Vector3 u = N.Vector3.Cross(f, right);
			var m = new N.Matrix4x4(right.X, right.Y, right.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)));
		}

		public static Quaternion Inverse(Quaternion r) { return new Quaternion(N.Quaternion.Inverse(r.q)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator *(Quaternion r, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.v, r.q)); }
		public override string ToString() { return eulerAngles.ToString(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	/// <summary>Game time, in fixed frames of 1/60 s run by <see cref="Engine.Frame"/>.</summary>
	public static class Time
	{
		public const float step = 1f / 60;
		public static int frameCount { get; internal set; }
		public static float time { get { return frameCount * step; } }
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, so time and deltaTime never follow the real clock
		/// as Unity's do.
		/// </summary>
		public static float deltaTime { get { return step; } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>Max left out.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max never comes back, where Unity's float Range includes
		/// it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static float value { get { return (float)random.NextDouble(); } }
	}
}
