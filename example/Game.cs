// The engine's part of the battle scene, which the Unity scene held: it builds the objects with
// placeholder text and blank art, steps frames of 1/60 s with the keys held, and writes what the
// screen shows as it changes, a line each.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Game
{
	public BattleSceneScript Battle;

	public bool Quit;

	private TextWriter Output;

	/// <summary>
	/// Watches and Seen are parallel lists. Seen[i] keeps the last string Watches[i] gave, so Frame
	/// writes a line only on a change. Build empties both together so the indexes stay paired.
	/// </summary>
	private List<Func<string>> Watches = new List<Func<string>>();

	private List<string> Seen = new List<string>();

	public Game(TextWriter output)
	{
		Output = output;
		Build();
	}

	/// <summary>
	/// Steps the engine one 60th of a second with the named keys held. It then writes each watched
	/// string that changed since the last frame, in the order the watches were added. A quit
	/// request wins over a reload, and a reload rebuilds the whole scene with fresh watches.
	/// </summary>
	public void Frame(params string[] keys)
	{
		EngineHost.Step(1f / 60f, keys);
		for (int i = 0; i < Watches.Count; i++)
		{
			string now = Watches[i]();
			// A null means nothing to show, so nothing is written, but Seen still takes the null.
			// The same text showing up again later is then written again.
			if (now != Seen[i] && now != null)
			{
				Output.WriteLine(now);
			}
			Seen[i] = now;
		}
		if (EngineHost.QuitRequested)
		{
			Output.WriteLine("Quit");
			Quit = true;
		}
		else if (EngineHost.LoadRequested)
		{
			Output.WriteLine("Reload");
			Build();
		}
	}

	private void Build()
	{
		// Clearing the engine first drops every component of a previous build, so the old scene
		// stops running before the new objects are made.
		EngineHost.Clear();
		Watches.Clear();
		Seen.Clear();
		GameObject battle = new GameObject("BattleScene");
		Battle = battle.AddComponent<BattleSceneScript>();
		battle.AddComponent<AudioSource>();
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		Battle.BloomEffect = camera.AddComponent<Bloom>();
		Battle.VignettingEffect = camera.AddComponent<Vignetting>();
		// Bloom and Vignetting sit on the camera, and these two watches write on or off whenever
		// the battle toggles them.
		Watch("Bloom", () => Battle.BloomEffect.enabled);
		Watch("Vignetting", () => Battle.VignettingEffect.enabled);

		// Oka, with her moving parts and demon arms; arm 0 is never used by the script.
		Battle.Oka = Make("Oka", null, true).transform;
		Battle.OkaTorso = Make("OkaTorso", Battle.Oka, true).AddComponent<UITexture>();
		Battle.TorsoMovement = Disabled(Battle.OkaTorso.gameObject.AddComponent<FigureEightScript>());
		Battle.OkaHead = Make("OkaHead", Battle.Oka, true).AddComponent<UITexture>();
		Battle.HeadMovement = Disabled(Battle.OkaHead.gameObject.AddComponent<HeadBobScript>());
		Battle.OkaLeg = Make("OkaLeg", Battle.Oka, true).AddComponent<UITexture>();
		Battle.LegMovement = Disabled(Battle.OkaLeg.gameObject.AddComponent<FigureEightScript>());
		Battle.OkaDemonArms = new OkaDemonArmScript[5];
		for (int i = 1; i < Battle.OkaDemonArms.Length; i++)
		{
			Battle.OkaDemonArms[i] = Disabled(Make("OkaDemonArm" + i, Battle.Oka, true).AddComponent<OkaDemonArmScript>());
		}
		Battle.OkaTorsos = Textures("OkaTorso", 12);
		Battle.OkaFaces = Textures("OkaFace", 5);
		Battle.OkaLegs = Textures("OkaLeg", 3);
		Battle.OkaTorso.mainTexture = Battle.OkaTorsos[0];
		Battle.OkaHead.mainTexture = Battle.OkaFaces[0];
		Battle.OkaLeg.mainTexture = Battle.OkaLegs[0];
		// This watch reads only Oka's own active flag, so hiding one of her parts by itself writes
		// nothing.
		Watch("Oka", Battle.Oka.gameObject);

		// The speech bubble and Oka's lines, with a face each.
		Battle.SpeechBubble = Make("SpeechBubble", null, false);
		Battle.Typewriter = Typewriter("Speech", Battle.SpeechBubble.transform);
		Battle.OkaLines = new string[71];
		Battle.OkaFaceIDs = new int[71];
		for (int i = 0; i < Battle.OkaLines.Length; i++)
		{
			Battle.OkaLines[i] = "Line " + i;
			Battle.OkaFaceIDs[i] = i % 3;
		}
		// Writes Oka's line only once the typewriter has finished and its object is active. The
		// line takes the form "Oka (face texture name): full text", using whatever face the head
		// shows at that moment.
		Watch(() => Battle.Typewriter.Finished && Battle.Typewriter.gameObject.active ? "Oka (" + Battle.OkaHead.mainTexture.name + "): " + Battle.Typewriter.mFullText : null);

		// The arena: its parent's scale fits the heart's speeds to the walls' small local positions.
		Transform stage = Make("Stage", null, true).transform;
		// The stage's scale turns the walls' ±0.05 into ±2.5 world units, while Collide works in
		// the arena's small local units.
		stage.localScale = new Vector3(50f, 50f, 1f);
		Battle.Arena = Make("Arena", stage, false);
		Transform arena = Battle.Arena.transform;
		Battle.LeftWall = Make("LeftWall", arena, true).transform;
		Battle.LeftWall.localPosition = new Vector3(-0.05f, 0f, 0f);
		Battle.RightWall = Make("RightWall", arena, true).transform;
		Battle.RightWall.localPosition = new Vector3(0.05f, 0f, 0f);
		Battle.MenuTypewriter = Disabled(Typewriter("Menu", arena));
		Battle.MenuLines = new string[30];
		for (int i = 0; i < Battle.MenuLines.Length; i++)
		{
			Battle.MenuLines[i] = "Menu " + i;
		}
		// Unlike the speech watch, this one also needs the typewriter enabled, because Build
		// leaves it disabled on an active object.
		Watch(() => Battle.MenuTypewriter.Finished && Battle.MenuTypewriter.enabled && Battle.MenuTypewriter.gameObject.active ? "Menu: " + Battle.MenuTypewriter.mFullText : null);
		Watch("Arena", Battle.Arena);
		Battle.SpawnPoint = Make("SpawnPoint", null, true).transform;
		Battle.SpawnPoint.localPosition = new Vector3(0f, -2.5f, 0f);
		// The watch compares by text, so a new enemy with the same name as the last one gives no
		// line. While NewEnemy is null, nothing is written.
		Watch(() => Battle.NewEnemy == null ? null : Battle.NewEnemy.name + " spawned");

		// The heart, with the HUD that shows its health.
		GameObject heart = Make("Heart", arena, true);
		// The heart starts at local y -0.05, inside the band from -0.1 to -0.005 that Collide
		// keeps, which is world y -2.5 under the stage's scale.
		heart.transform.localPosition = new Vector3(0f, -0.05f, 0f);
		Battle.Player = heart.AddComponent<PlayerScript>();
		Battle.Player.BattleScene = Battle;
		heart.AddComponent<CharacterController>();
		Battle.Player.MyRenderer = heart.AddComponent<Renderer>();
		heart.AddComponent<AudioSource>();
		Battle.Player.HeartbrokenTexture = new Texture { name = "HeartbrokenTexture" };
		Battle.Player.SlamClip = new AudioClip { name = "SlamClip" };
		Battle.HUD = Make("HUD", null, true);
		Battle.Player.HealthBar = Make("HealthBar", Battle.HUD.transform, true).transform;
		Battle.Player.HealthLabel = Make("HealthLabel", Battle.HUD.transform, true).AddComponent<UILabel>();
		Battle.Player.HealthLabel.text = "99 / 99";
		Watch("Heart", heart);
		Watch("HUD", Battle.HUD);
		Watch(() => "Health " + Battle.Player.HealthLabel.text);
		// Static hook: every CharacterController.Move now calls this Game's Collide, and each
		// rebuild sets it again.
		CharacterController.Collide = Collide;

		// What the battle shows later, and what fades in and out.
		Battle.Darkness = Make("Darkness", null, true).AddComponent<UISprite>();
		// Darkness starts opaque, so its first state is shown; Heartbroken starts transparent, so
		// its first state is hidden.
		Battle.Darkness.color = new Color(0f, 0f, 0f, 1f);
		Watch(() => "Darkness " + (Battle.Darkness.color.a > 0f ? "shown" : "hidden"));
		Battle.Heartbroken = Make("Heartbroken", null, true).AddComponent<UITexture>();
		Battle.Heartbroken.color = new Color(1f, 1f, 1f, 0f);
		Watch(() => "Heartbroken " + (Battle.Heartbroken.color.a > 0f ? "shown" : "hidden"));
		Battle.Beam = Hidden("Beam");
		Battle.Beam.AddComponent<TimedDisappearScript>();
		// Miss shows long enough for Oka's dodge to bring her back.
		Battle.Miss = Frames(Hidden("Miss"), 20);
		Battle.AttackAnimation = Frames(Hidden("AttackAnimation"), 5);
		Battle.NineNineNineNine = Hidden("NineNineNineNine");
		Battle.DefeatedOka = Hidden("DefeatedOka");
		Battle.DefeatedOkaHead = Make("DefeatedOkaHead", Battle.DefeatedOka.transform, true).AddComponent<UITexture>();
		Battle.Yanderetale = Hidden("Yanderetale");
		Battle.YouWin = Hidden("YouWin");
		Battle.YouLose = Hidden("YouLose");

		// Sounds, and the prefabs the battle spawns.
		foreach (System.Reflection.FieldInfo field in typeof(BattleSceneScript).GetFields())
		{
			// GetFields with no flags returns the public fields. Each public AudioClip field gets
			// a clip named after the field, so none of them stays null.
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(Battle, new AudioClip { name = field.Name });
			}
		}
		Battle.HeartbreakEffect = Prefab("HeartbreakEffect");
		Battle.HeartbreakEffect.AddComponent<TimedDeathScript>().Limit = 2f;
		Battle.DirectionalHazard = new GameObject[5];
		for (int i = 0; i < Battle.DirectionalHazard.Length; i++)
		{
			Battle.DirectionalHazard[i] = Prefab("DirectionalHazard " + i);
			Battle.DirectionalHazard[i].AddComponent<TimedDeathScript>().Limit = 2f;
		}
		GameObject demonHead = Prefab("DemonHead");
		demonHead.AddComponent<TranslateScript>();
		Battle.Enemy = new GameObject[29];
		for (int i = 0; i < Battle.Enemy.Length; i++)
		{
			Battle.Enemy[i] = Prefab("Enemy " + i);
			SideDemonHeadSpawnerScript spawner = Battle.Enemy[i].AddComponent<SideDemonHeadSpawnerScript>();
			spawner.DemonHead = demonHead;
			spawner.DemonHeadSpawn = new AudioClip { name = "DemonHeadSpawn" };
			spawner.SpawnPoints = new Transform[6];
			for (int j = 0; j < spawner.SpawnPoints.Length; j++)
			{
				spawner.SpawnPoints[j] = Make("SpawnPoint " + j, Battle.Enemy[i].transform, true).transform;
				// The spawn points form two columns of three. j / 3 is integer division, so j 0 to
				// 2 sit at x -8 and j 3 to 5 at x -10, while y steps 0, -1.5, -3 by j % 3; for
				// example, j 4 gives (-10, -1.5).
				spawner.SpawnPoints[j].localPosition = new Vector3(-8f - j / 3 * 2f, j % 3 * -1.5f, 0f);
			}
		}
		// The battle shows this one itself once it is spawned.
		Battle.Enemy[21].SetActive(false);
	}

	// The arena's physics: the heart stays between the walls, under the ceiling and over the floor.
	private bool Collide(CharacterController controller)
	{
		Transform heart = controller.transform;
		// Only a heart directly under the arena is confined. Any other controller keeps its move
		// unchanged and is never grounded.
		if (heart.parent != Battle.Arena.transform)
		{
			return false;
		}
		// Clamps in the arena's local units. x stays 0.005 inside each wall, so with walls at
		// ±0.05 it ranges from -0.045 to 0.045. y stays between the floor at -0.1 and the ceiling
		// at -0.005, and z is left unchanged.
		heart.localPosition = new Vector3(Math.Clamp(heart.localPosition.x, Battle.LeftWall.localPosition.x + 0.005f, Battle.RightWall.localPosition.x - 0.005f), Math.Clamp(heart.localPosition.y, -0.1f, -0.005f), heart.localPosition.z);
		// Grounded only when the heart sits exactly on the floor. Clamping stores -0.1f exactly,
		// whereas a heart at -0.0999 still counts as in the air.
		return heart.localPosition.y == -0.1f;
	}

	// What the screen shows, written when it changes (null: nothing to write).
	private void Watch(Func<string> state)
	{
		// Reads the state once right away into Seen, so the first frame writes only what changed
		// after building.
		Watches.Add(state);
		Seen.Add(state());
	}

	private void Watch(string name, GameObject shown)
	{
		// Shown needs the object active and its transform still among the engine's components, so
		// a destroyed object reads hidden. Only the object's own active flag counts, not its
		// parents'.
		Watch(() => name + (shown.active && EngineHost.Components.Contains(shown.transform) ? " shown" : " hidden"));
	}

	private void Watch(string name, Func<bool> on)
	{
		Watch(() => name + (on() ? " on" : " off"));
	}

	/// <summary>
	/// Setting parent through the property keeps the new object's world position at the origin. A
	/// parented object therefore starts at whatever local position maps to world zero, until the
	/// caller sets localPosition.
	/// </summary>
	private static GameObject Make(string name, Transform parent, bool shown)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.SetActive(shown);
		return made;
	}

	private GameObject Hidden(string name)
	{
		GameObject hidden = Make(name, null, false);
		Watch(name, hidden);
		return hidden;
	}

	private static GameObject Prefab(string name)
	{
		GameObject prefab = Make(name, null, true);
		// EngineHost checks the root's prefab flag, so no behaviour on the prefab or on its
		// children, such as the spawn points, ever runs.
		prefab.isPrefab = true;
		return prefab;
	}

	/// <summary>
	/// Returns the same behaviour, so disabling fits into an assignment; EngineHost skips it until
	/// something enables it.
	/// </summary>
	private static T Disabled<T>(T behaviour) where T : Behaviour
	{
		behaviour.enabled = false;
		return behaviour;
	}

	private static Texture[] Textures(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
		{
			textures[i] = new Texture { name = name + i };
		}
		return textures;
	}

	// Plays its blank frames once and hides itself.
	private static GameObject Frames(GameObject shown, int count)
	{
		AnimateTextureScript frames = shown.AddComponent<AnimateTextureScript>();
		frames.Sprite = shown.AddComponent<UITexture>();
		// The blank textures are named after the object and numbered from 0; for example, Miss0 to
		// Miss19 for 20 frames.
		frames.Textures = Textures(shown.name, count);
		frames.Loop = false;
		return shown;
	}

	private static TypewriterEffect Typewriter(string name, Transform parent)
	{
		GameObject label = Make(name, parent, true);
		TypewriterEffect typewriter = label.AddComponent<TypewriterEffect>();
		typewriter.mLabel = label.AddComponent<UILabel>();
		label.AddComponent<AudioSource>();
		return typewriter;
	}
}
