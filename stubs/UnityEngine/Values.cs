// Stand-in for Unity's value types and math helpers (Vector3, Quaternion, Color, Mathf, Random):
// only the members the scripts call.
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

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 step = target + current * -1f;
			float distance = (float)System.Math.Sqrt(step.x * step.x + step.y * step.y + step.z * step.z);
			return distance <= maxDistanceDelta ? target : current + step * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// This Quaternion holds no components, so identity here carries no rotation at all, unlike
		/// Unity, where identity is the quaternion (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity = new Quaternion();
	}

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
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return System.Math.Abs(target - current) <= maxDelta ? target : current + System.Math.Sign(target - current) * maxDelta;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
		}

		public static float Sin(float f)
		{
			return (float)System.Math.Sin(f);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		// max excluded
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		// both ends included
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}
}
