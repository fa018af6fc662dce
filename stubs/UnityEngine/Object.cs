// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): only the members the scripts call, plus what the host (EngineHost) needs to run them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Takes effect at the end of the frame, as in Unity; a second Destroy is harmless.
		public static void Destroy(Object obj)
		{
			EngineHost.Destroyed.Add(obj);
		}

		// Copies a GameObject with its children and its components' field values, points references
		// inside the copy at the copy's own parts, places it at position and adds it to the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here; Unity also accepts a component, but here this
			// cast throws.
			GameObject copy = ((GameObject)original).Copy(copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				for (Type type = pair.Key.GetType(); type != typeof(Component) && type != typeof(Transform) && type != typeof(GameObject); type = type.BaseType)
				{
					foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		private static object Remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object[] array)
			{
				Object[] mapped = (Object[])array.Clone();
				for (int i = 0; i < mapped.Length; i++)
				{
					mapped[i] = (Object)Remap(mapped[i], copies);
				}
				return mapped;
			}
			return value is Object obj && copies.TryGetValue(obj, out Object copy) ? copy : value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal bool destroyed;

		public Transform transform { get { return gameObject.transform; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)gameObject.GetComponent(typeof(T));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		// For the host: an object kept as a prefab (with its children) is not in the scene and not stepped.
		public bool isPrefab;

		public bool activeSelf = true;

		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		// Unity's old member: active only when it and all its parents are.
		public bool active
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Add(new T());
			EngineHost.Call(component, "Awake");
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		internal T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			EngineHost.Components.Add(component);
			return component;
		}

		internal GameObject Copy(Dictionary<Object, Object> copies)
		{
			// The copy keeps the original's name, where Unity appends (Clone); the tests find
			// spawned objects by that name.
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component component in components)
			{
				if (component != transform)
				{
					copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copies).transform.SetParent(copy.transform);
			}
			return copy;
		}
	}
}
