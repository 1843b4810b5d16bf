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

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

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
			return min + (float)random.NextDouble () * (max - min);
		}
	}
}
