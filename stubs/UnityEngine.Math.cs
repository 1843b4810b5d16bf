// Stand-in for Unity's math types (UnityEngine): only the members the game's scripts call, with real math.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		// The angle from one vector to another, negative when the turn about axis goes the other way.
		public static float SignedAngle (Vector3 from, Vector3 to, Vector3 axis)
		{
			Vector3 cross = Cross (from, to);
			return axis.x * cross.x + axis.y * cross.y + axis.z * cross.z < 0 ? -Angle (from, to) : Angle (from, to);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Angle (Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths < 1e-15f)
				return 0;
			float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
			return (float)(Math.Acos (Math.Clamp (cos, -1f, 1f)) * 180 / Math.PI);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// The turn about the vertical axis, then the tilt, with no roll: the rotation that looks along forward.
		public static Quaternion LookRotation (Vector3 forward)
		{
			double yaw = Math.Atan2 (forward.x, forward.z) / 2;
			double pitch = -Math.Atan2 (forward.y, Math.Sqrt (forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion ((float)(Math.Cos (yaw) * Math.Sin (pitch)), (float)(Math.Sin (yaw) * Math.Cos (pitch)),
				(float)(-Math.Sin (yaw) * Math.Sin (pitch)), (float)(Math.Cos (yaw) * Math.Cos (pitch)));
		}

		// Turns v by the rotation q.
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var axis = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (axis, v) * 2;
			return v + t * q.w + Vector3.Cross (axis, t);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			double sign = dot < 0 ? -1 : 1;
			double theta = Math.Acos (Math.Min (1, Math.Abs (dot)));
			double wa = 1 - t, wb = t;
			if (theta > 1e-4) {
				wa = Math.Sin ((1 - t) * theta) / Math.Sin (theta);
				wb = Math.Sin (t * theta) / Math.Sin (theta);
			}
			wb *= sign;
			var q = new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float length = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan2 (float y, float x)
		{
			return (float)Math.Atan2 (y, x);
		}

		public static int FloorToInt (float f)
		{
			return (int)Math.Floor (f);
		}

		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return max > min ? random.Next (min, max) : min;
		}

		public static float Range (float min, float max)
		{
			// Unity's float Range can return max itself; NextDouble stays below 1, so here max
			// never comes out.
			return min + (float)random.NextDouble () * (max - min);
		}
	}
}
