using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The battle as the example runs it: its scene, stepped frame by frame with keys, and what it wrote.
public class Play
{
	public StringWriter Output = new StringWriter();

	public Game Game;

	// The tests keep their PlayerPrefs file apart from the player's.
	static Play()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName);
	}

	public Play()
	{
		// Every play starts with no saved flags, so a test that needs a flag sets it after this.
		PlayerPrefs.DeleteAll();
		Game = new Game(Output);
	}

	public BattleSceneScript Battle
	{
		get { return Game.Battle; }
	}

	public string[] Lines
	{
		// Blank entries are dropped, so Skip and Take count only the lines that were written.
		get { return Output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); }
	}

	public void Frames(int count, params string[] keys)
	{
		for (int i = 0; i < count; i++)
		{
			Game.Frame(keys);
		}
	}

	// One frame with the key down, between frames with it up.
	public void Press(string key)
	{
		// A key-up frame first makes the next frame a fresh press even if the last frame held the
		// key.
		Game.Frame();
		Game.Frame(key);
		Game.Frame();
	}

	// Steps until done, pressing z every tenth frame when asked to; fails past a limit.
	public void Until(Func<bool> done, bool pressZ = false, int limit = 60000)
	{
		for (int frame = 0; !done(); frame++)
		{
			Assert.True(frame < limit, "not reached");
			// Nine frames without z between presses, so each z counts as a new press.
			Game.Frame(pressZ && frame % 10 == 0 ? new[] { "z" } : new string[0]);
		}
	}

	// The objects of the scene with that name (prefabs left out).
	public static GameObject[] Objects(string name)
	{
		return EngineHost.Components.OfType<Transform>().Select(t => t.gameObject).Where(o => o.name == name && !o.isPrefab).ToArray();
	}
}
