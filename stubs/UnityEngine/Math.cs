// Stand-in for the Unity engine: vectors, rotations, rects, colours and random numbers, as real math.
using System;

namespace UnityEngine {
	public struct Vector2 {
		/// <summary>
		/// x and y are internal here, so game code can neither read nor set them; in Unity they are
		/// public fields.
		/// </summary>
		internal float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b){
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public override string ToString(){
			return string.Format("({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y){
			this.x = x;
			this.y = y;
			this.z = 0;
		}

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		/// <summary>
		/// up and one are internal here; Unity exposes both as public static properties.
		/// </summary>
		internal static Vector3 up { get { return new Vector3(0, 1, 0); } }
		internal static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t){
			t = Mathf.Clamp01(t);
			return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		}

		public static float Distance(Vector3 a, Vector3 b){
			return Magnitude(a - b);
		}

		/// <summary>Degrees between the two directions, 0 when either is (nearly) zero.</summary>
		public static float Angle(Vector3 from, Vector3 to){
			float m = Magnitude(from) * Magnitude(to);
			if (m < 1e-15f) {
				return 0;
			}
			double c = Math.Max(-1.0, Math.Min(1.0, Dot(from, to) / m));
			return (float)(Math.Acos(c) * 180.0 / Math.PI);
		}

		internal static float Dot(Vector3 a, Vector3 b){
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static float Magnitude(Vector3 a){
			return (float)Math.Sqrt(Dot(a, a));
		}

		internal static Vector3 Normalize(Vector3 a){
			float m = Magnitude(a);
			return m > 1e-5f ? a * (1 / m) : zero;
		}

		internal static Vector3 Scale(Vector3 a, Vector3 b){
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public override string ToString(){
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>Unity's conventions: Euler applies z, then x, then y; positive yaw turns forward toward right.</summary>
	public struct Quaternion {
		/// <summary>
		/// The components and the constructor are internal here, though public in Unity, so game
		/// code cannot read a quaternion's components or build one from them.
		/// </summary>
		internal float x, y, z, w;

		internal Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis){
			Vector3 n = Vector3.Normalize(axis);
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z){
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler){
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion LookRotation(Vector3 forward){
			Vector3 f = Vector3.Normalize(forward);
			// A zero forward silently gives identity here; Unity also logs that the look rotation
			// viewing vector is zero.
			if (Vector3.Magnitude(f) < 0.5f) {
				return identity;
			}
			Vector3 r = Vector3.Normalize(Vector3.Cross(Vector3.up, f));
			if (Vector3.Magnitude(r) < 0.5f) {
				r = Vector3.right;
			}
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		public static Quaternion Slerp(Quaternion from, Quaternion to, float t){
			t = Mathf.Clamp01(t);
			float d = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
			if (d < 0) {
				d = -d;
				to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
			}
			float a = 1 - t, b = t;
			if (d < 0.9995f) {
				double th = Math.Acos(d), s = Math.Sin(th);
				a = (float)(Math.Sin((1 - t) * th) / s);
				b = (float)(Math.Sin(t * th) / s);
			}
			return Normalize(new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w));
		}

		internal static Quaternion Normalize(Quaternion q){
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-6f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		internal static Quaternion Inverse(Quaternion q){
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f){
			// Columns r, u, f of a rotation matrix.
			float tr = r.x + u.y + f.z;
			if (tr > 0) {
				float s = (float)Math.Sqrt(tr + 1) * 2;
				return Normalize(new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4));
			} else if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return Normalize(new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s));
			} else if (u.y > f.z) {
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return Normalize(new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s));
			}
			float s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return Normalize(new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2));
		}

		/// <summary>Euler angles in degrees, each in [0, 360), the inverse of Euler.</summary>
		internal static Vector3 ToEuler(Quaternion q){
			Vector3 r = Rotate(q, Vector3.right), u = Rotate(q, Vector3.up), f = Rotate(q, Vector3.forward);
			// Matrix entries: m12 = f.y, m02 = f.x, m22 = f.z, m10 = r.y, m11 = u.y.
			double sx = Math.Max(-1.0, Math.Min(1.0, -f.y));
			double ex = Math.Asin(sx), ey, ez;
			if (Math.Abs(sx) < 0.9999) {
				ey = Math.Atan2(f.x, f.z);
				ez = Math.Atan2(r.y, u.y);
			} else {
				ey = Math.Atan2(-r.z, r.x);
				ez = 0;
			}
			return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
		}

		static float Wrap(double rad){
			float d = (float)(rad * 180.0 / Math.PI) % 360f;
			if (d < 0) {
				d += 360f;
			}
			return d >= 359.9999f ? 0 : d;
		}
	}

	public struct Ray {
		/// <summary>
		/// The fields and constructor are internal here; in Unity they are public, so there game
		/// code can build a Ray and read it.
		/// </summary>
		internal Vector3 origin, direction;

		internal Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = Vector3.Normalize(direction);
		}
	}

	public static class Mathf {
		public static float Clamp01(float value){
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}

		public static float Lerp(float from, float to, float t){
			return from + (to - from) * Clamp01(t);
		}

		public static float Min(float a, float b){
			return a < b ? a : b;
		}

		public static float Sin(float f){
			return (float)Math.Sin(f);
		}

		public static float Cos(float f){
			return (float)Math.Cos(f);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float left, float top, float width, float height){
			x = left;
			y = top;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		/// <summary>
		/// Contains is internal and takes two floats here; Unity's public Contains takes a Vector2
		/// or Vector3.
		/// </summary>
		internal bool Contains(float px, float py){
			return px >= xMin && px < xMax && py >= yMin && py < yMax;
		}

		public override string ToString(){
			return string.Format("({0:F0}, {1:F0}, {2:F0}x{3:F0})", x, y, width, height);
		}
	}

	public struct Color {
		public float r, g, b;
		/// <summary>
		/// a is internal here, though public in Unity.
		/// </summary>
		internal float a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString(){
			return string.Format("rgba({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();
		static int current_seed;

		public static int seed {
			get { return current_seed; }
			set { current_seed = value; generator = new System.Random(value); }
		}

		/// <summary>An int in [min, max); min when max is not above it.</summary>
		public static int Range(int min, int max){
			return max <= min ? min : generator.Next(min, max);
		}

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max){
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
