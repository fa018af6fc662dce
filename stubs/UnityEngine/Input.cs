// Stand-in for Unity's Time and Input: the host sets the frame's time and the keys held in it
// (by name: "z", "x", "n", "escape", "up", "down", "left", "right"); only the members the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode
	{
		UpArrow
	}

	public static class Input
	{
		private static HashSet<string> held = new HashSet<string>();

		private static HashSet<string> down = new HashSet<string>();

		public static bool anyKeyDown
		{
			get { return down.Count > 0; }
		}

		// A key is down only in the frame it goes down.
		internal static void SetKeys(IEnumerable<string> keys)
		{
			HashSet<string> now = new HashSet<string>(keys);
			down = new HashSet<string>(now);
			down.ExceptWith(held);
			held = now;
		}

		public static float GetAxis(string axisName)
		{
			string plus = axisName == "Horizontal" ? "right" : "up";
			string minus = axisName == "Horizontal" ? "left" : "down";
			return (held.Contains(plus) ? 1f : 0f) - (held.Contains(minus) ? 1f : 0f);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(Name(key));
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKeyDown(Name(key));
		}

		public static bool GetKeyDown(string name)
		{
			return down.Contains(name);
		}

		private static string Name(KeyCode key)
		{
			return key.ToString().Replace("Arrow", string.Empty).ToLowerInvariant();
		}
	}
}
