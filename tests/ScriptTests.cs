/*
 * Checks the small scripts on the built scene's objects and prefabs: texture animation, the
 * demon-head spawner, timed removal, straight movement, the figure eight, head bob and the demon
 * arm. Prefabs are copied with Object.Instantiate, so each copy's references point at its own
 * children, and the same frames that run the battle step the copies. Started plays one frame so
 * every behaviour has had its Start before a test changes anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The small scripts and Oka's moving parts, on the objects and prefabs of the scene the example builds.
public class ScriptTests
{
	private static Play Started()
	{
		Play play = new Play();
		play.Frames(1);
		return play;
	}

	private static GameObject Spawn(GameObject prefab, Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
	}

	[Fact]
	public void AnimateTextureStepsTheMissFramesOnceThenHidesIt()
	{
		Play play = Started();
		AnimateTextureScript miss = play.Battle.Miss.transform.GetComponent<AnimateTextureScript>();
		play.Battle.Miss.SetActive(true);
		// The Miss moves to the next texture every 7 frames: texture 1 after 7 frames, still shown
		// after 19 steps and hidden by the 20th.
		play.Frames(7);
		Assert.Same(miss.Textures[1], miss.Sprite.mainTexture);
		play.Frames(7 * 18);
		Assert.True(play.Battle.Miss.active);
		play.Frames(7);
		Assert.False(play.Battle.Miss.active);
	}

	[Fact]
	public void AnimateTextureOnARendererLoops()
	{
		Play play = Started();
		// With no sprite, the script sets the renderer's material texture. With two textures it
		// wraps back to the first at 14 frames and stays shown.
		AnimateTextureScript frames = new GameObject("Frames").AddComponent<AnimateTextureScript>();
		frames.MyRenderer = frames.gameObject.AddComponent<Renderer>();
		frames.Textures = new[] { new Texture(), new Texture() };
		play.Frames(7);
		Assert.Same(frames.Textures[1], frames.MyRenderer.material.mainTexture);
		play.Frames(7);
		Assert.Same(frames.Textures[0], frames.MyRenderer.material.mainTexture);
		Assert.True(frames.gameObject.active);
	}

	[Fact]
	public void SpawnerSpawnsDemonHeadsAtABottomPointThenAnotherInTurnAndGoes()
	{
		Play play = Started();
		// This is a copy of Enemy 6 at (3, 4). Its spawn points must be its own children, because
		// Instantiate remaps them.
		GameObject enemy = Spawn(play.Battle.Enemy[6], new Vector3(3f, 4f, 0f));
		Transform[] points = enemy.transform.GetComponent<SideDemonHeadSpawnerScript>().SpawnPoints;
		Assert.All(points, point => Assert.Same(enemy.transform, point.parent));
		HashSet<GameObject> seen = new HashSet<GameObject>();
		List<int> spawnedAt = new List<int>();
		for (int frame = 0; frame < 590; frame++)
		{
			play.Frames(1);
			// Each new DemonHead is matched to the spawn point whose world x and y equal its own,
			// or to -1 if none does.
			foreach (GameObject head in Play.Objects("DemonHead").Where(seen.Add))
			{
				spawnedAt.Add(Array.FindIndex(points, point => point.position.x == head.transform.position.x && point.position.y == head.transform.position.y));
			}
		}
		// In 590 frames nine heads spawn. Even-numbered heads come from point 2 or 5, and each
		// odd-numbered head from a point other than the one before it. The spawner is then gone
		// within 20 frames.
		Assert.Equal(9, spawnedAt.Count);
		for (int i = 0; i < spawnedAt.Count; i++)
		{
			Assert.True(i % 2 == 0 ? spawnedAt[i] == 2 || spawnedAt[i] == 5 : spawnedAt[i] != spawnedAt[i - 1] && spawnedAt[i] >= 0);
		}
		Assert.Single(Play.Objects("Enemy 6"));
		play.Frames(20);
		Assert.Empty(Play.Objects("Enemy 6"));
	}

	[Fact]
	public void TimedDeathRemovesTheHeartbreakEffectAfterItsLimit()
	{
		Play play = Started();
		// At 60 frames a second the effect lasts about 2 s: it is there after 119 frames and gone
		// after 121.
		Spawn(play.Battle.HeartbreakEffect, new Vector3(0f, 0f, 0f));
		play.Frames(119);
		Assert.Single(Play.Objects("HeartbreakEffect"));
		play.Frames(2);
		Assert.Empty(Play.Objects("HeartbreakEffect"));
	}

	[Fact]
	public void TimedDisappearRemovesTheBeamAfterOneSecond()
	{
		Play play = Started();
		// Showing the Beam starts its 1 s timer: it is there after 59 frames and gone after 61.
		play.Battle.Beam.SetActive(true);
		play.Frames(59);
		Assert.Single(Play.Objects("Beam"));
		play.Frames(2);
		Assert.Empty(Play.Objects("Beam"));
	}

	/// <summary>
	/// Copies the DemonHead prefab that Enemy 0's spawner holds, at the origin.
	/// </summary>
	private static TranslateScript DemonHead(Play play)
	{
		GameObject prefab = play.Battle.Enemy[0].transform.GetComponent<SideDemonHeadSpawnerScript>().DemonHead;
		return Spawn(prefab, new Vector3(0f, 0f, 0f)).transform.GetComponent<TranslateScript>();
	}

	[Fact]
	public void TranslateMovesTheDemonHeadThenRemovesItPastItsLimit()
	{
		Play play = Started();
		TranslateScript head = DemonHead(play);
		// In 60 frames the head moves 10 on x and 5 on y. It is removed between frames 239 and
		// 241, around x = 40.
		head.SpeedY = 5f;
		play.Frames(60);
		Assert.Equal(10f, head.transform.position.x, 3);
		Assert.Equal(5f, head.transform.position.y, 3);
		play.Frames(179);
		Assert.Single(Play.Objects("DemonHead"));
		play.Frames(2);
		Assert.Empty(Play.Objects("DemonHead"));
	}

	[Fact]
	public void TranslateMovingLeftGoesPastALimitBelow()
	{
		Play play = Started();
		TranslateScript head = DemonHead(play);
		// At a speed of -10 it crosses -5 at 0.5 s, so it is there after 29 frames and gone after
		// 31.
		head.Speed = -10f;
		head.Limit = -5f;
		play.Frames(29);
		Assert.Single(Play.Objects("DemonHead"));
		play.Frames(2);
		Assert.Empty(Play.Objects("DemonHead"));
	}

	[Fact]
	public void FigureEightMovesTheTorsoAlongAFigureEightWhileEnabled()
	{
		Play play = Started();
		FigureEightScript torso = play.Battle.TorsoMovement;
		Vector3 origin = torso.transform.localPosition;
		torso.enabled = true;
		List<Vector3> path = new List<Vector3>();
		// Over π / m_Speed seconds the path reaches x + Width and y ± Height and ends near its
		// starting x. Once disabled, it holds still.
		for (float t = 0f; t < Math.PI / torso.m_Speed; t += 1f / 60f)
		{
			play.Frames(1);
			path.Add(torso.transform.localPosition);
		}
		Assert.Equal(origin.x + torso.Width, path.Max(p => p.x), 2);
		Assert.Equal(origin.y + torso.Height, path.Max(p => p.y), 2);
		Assert.Equal(origin.y - torso.Height, path.Min(p => p.y), 2);
		Assert.True(Math.Abs(path.Last().x - origin.x) < torso.Width / 10f);
		torso.enabled = false;
		play.Frames(10);
		Assert.Equal(path.Last().x, torso.transform.localPosition.x);
	}

	[Fact]
	public void HeadBobMovesTheHeadUpAndDownOnly()
	{
		Play play = Started();
		HeadBobScript head = play.Battle.HeadMovement;
		Vector3 origin = head.transform.localPosition;
		head.enabled = true;
		// Its x never changes, while y rises over the first 20 frames and is below its start 30
		// frames later.
		play.Frames(20);
		Assert.True(head.transform.localPosition.y > origin.y);
		play.Frames(30);
		Assert.True(head.transform.localPosition.y < origin.y);
		Assert.Equal(origin.x, head.transform.localPosition.x);
	}

	[Fact]
	public void DemonArmGrowsOutThenFlexesUntilResizeStops()
	{
		Play play = Started();
		OkaDemonArmScript arm = play.Battle.OkaDemonArms[1];
		// The arm starts flat. Once enabled it grows to FullSize, where Grow turns false, then
		// shrinks. With Resize off, its height stays put.
		Assert.Equal(0f, arm.transform.localScale.y);
		arm.enabled = true;
		play.Until(() => !arm.Grow);
		Assert.Equal(arm.FullSize, arm.transform.localScale.y);
		play.Frames(10);
		Assert.True(arm.transform.localScale.y < arm.FullSize);
		play.Until(() => arm.Grow);
		arm.Resize = false;
		float size = arm.transform.localScale.y;
		play.Frames(10);
		Assert.Equal(size, arm.transform.localScale.y);
	}
}
