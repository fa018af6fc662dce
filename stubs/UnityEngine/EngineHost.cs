// Stand-in for Unity's player loop: the host steps the scene one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Every component of the scene and of the prefabs, in the order they were added.
		public static List<Component> Components = new List<Component>();

		public static List<Object> Destroyed = new List<Object>();

		public static bool QuitRequested;

		public static bool LoadRequested;

		// One frame: each enabled behaviour on an object active in the hierarchy gets Start once before
		// its first Update, then Update, in the order they were added; then the frame's Destroys happen.
		public static void Step(float deltaTime, IEnumerable<string> keys)
		{
			Time.deltaTime = deltaTime;
			Input.SetKeys(keys);
			Component[] components = Components.ToArray();
			foreach (Component component in components)
			{
				if (component is Behaviour behaviour && !behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (Component component in components)
			{
				if (component is Behaviour behaviour && behaviour.started && Runs(behaviour))
				{
					Call(behaviour, "Update");
				}
			}
			foreach (Object obj in Destroyed.ToArray())
			{
				Remove((GameObject)obj);
			}
			Destroyed.Clear();
		}

		// Empties the scene, before it is built again.
		public static void Clear()
		{
			Components.Clear();
			Destroyed.Clear();
			QuitRequested = false;
			LoadRequested = false;
		}

		private static Dictionary<(System.Type, string), System.Reflection.MethodInfo> methods = new Dictionary<(System.Type, string), System.Reflection.MethodInfo>();

		// Unity's messages (Awake, Start, Update) are called by name, where the script has them.
		internal static void Call(Object target, string message)
		{
			(System.Type, string) key = (target.GetType(), message);
			if (!methods.TryGetValue(key, out System.Reflection.MethodInfo method))
			{
				method = methods[key] = key.Item1.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			}
			method?.Invoke(target, null);
		}

		private static bool Runs(Behaviour behaviour)
		{
			Transform root = behaviour.transform;
			while (root.parent != null)
			{
				root = root.parent;
			}
			return behaviour.enabled && behaviour.gameObject.active && !root.gameObject.isPrefab && !behaviour.destroyed;
		}

		// The scripts destroy whole objects: the object goes with its children.
		private static void Remove(GameObject gameObject)
		{
			gameObject.transform.SetParent(null);
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
				Components.Remove(component);
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Remove(child.gameObject);
			}
		}
	}
}
