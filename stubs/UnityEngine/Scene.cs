// Stand-in for Unity's rendering, physics and application parts that the scripts call: Texture,
// Material, Renderer, Camera, CharacterController, PlayerPrefs and Application.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f, 1f);

		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Camera : Behaviour
	{
		// The scene's camera.
		public static Camera main
		{
			get { return (Camera)EngineHost.Components.Find(component => component is Camera); }
		}
	}

	public class CharacterController : Component
	{
		// The physics' answer, set by Collide.
		public bool isGrounded;

		// For the host: the scene's colliders; moves the controller out of them and says if it stands on the ground.
		public static System.Func<CharacterController, bool> Collide;

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			isGrounded = Collide != null && Collide(this);
		}
	}

	// Values kept for the player between runs, as Unity keeps them: in one file in the user's
	// application-data folder, read on first use and written on each change.
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values;

		private static string FilePath
		{
			get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData, System.Environment.SpecialFolderOption.Create), "Yanderetale", "PlayerPrefs"); }
		}

		private static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] pair = line.Split('=');
							values[pair[0]] = int.Parse(pair[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		private static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	// Tells the host to stop, or to build the scene again.
	public static class Application
	{
		public static int loadedLevel;

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		public static void LoadLevel(int index)
		{
			EngineHost.LoadRequested = true;
		}
	}
}
