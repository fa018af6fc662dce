/*
 * Plays the battle through Play from its start and checks what BattleSceneScript shows, types and
 * writes at each stage: the opening, the first attack, the menu loop, the skips that PlayerPrefs
 * flags unlock, the transformation, the ending, game over and the effects key. Each test builds a
 * new Play, whose constructor clears PlayerPrefs, so flags one test earns do not reach the next.
 * Until with pressZ taps z to move the talk on. Expected output is matched by its position in
 * Play.Lines.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle (BattleSceneScript), played from its start as the example plays it.
public class BattleTests
{
	[Fact]
	public void OpeningFadesInThenTypesOkasLinesWithHerFaces()
	{
		Play play = new Play();
		play.Frames(1);
		// After one frame the darkness overlay is still nearly opaque; by the time the typewriter
		// shows its first character it has faded to zero alpha.
		Assert.True(play.Battle.Darkness.color.a > 0.9f);
		play.Until(() => play.Battle.Typewriter.mCurrentOffset > 0);
		Assert.Equal(0f, play.Battle.Darkness.color.a);
		Assert.StartsWith(play.Battle.Typewriter.mLabel.text, "Line 0");
		Assert.False(play.Battle.Typewriter.Finished);
		play.Press("z");
		Assert.Equal("Line 0", play.Battle.Typewriter.mLabel.text);
		Assert.True(play.Battle.Typewriter.Finished);
		play.Press("z");
		Assert.Equal(1, play.Battle.CurrentLine);
		// OkaFaceIDs maps a line number to an index into OkaFaces, and the head shows that face.
		Assert.Same(play.Battle.OkaFaces[play.Battle.OkaFaceIDs[1]], play.Battle.OkaHead.mainTexture);
		play.Until(() => play.Battle.Typewriter.Finished);
		// Skip(2) passes over the first two output lines. Each typed line is written with the name
		// of the face shown for it.
		Assert.Equal(new[] { "Darkness hidden", "Oka (OkaFace0): Line 0", "Oka (OkaFace1): Line 1" }, play.Lines.Skip(2));
	}

	[Fact]
	public void FirstAttackRunsPhaseByPhaseThenTheTalkGoesOn()
	{
		Play play = new Play();
		play.Until(() => play.Battle.CurrentLine == 3, true);
		Assert.True(play.Battle.Flashing);
		// In attack 1, phase 3, Oka's torso shows texture 8 and the heart is in platformer mode.
		play.Until(() => play.Battle.Attack == 1 && play.Battle.Phase == 3);
		Assert.Same(play.Battle.OkaTorsos[8], play.Battle.OkaTorso.mainTexture);
		Assert.True(play.Battle.Player.Platformer);
		play.Until(() => play.Battle.CurrentLine == 4);
		Assert.Equal(new[] { "Arena shown", "Heart shown", "Darkness shown", "Darkness hidden", "Oka (OkaFace0): Line 3", "Enemy 0 spawned", "Enemy 1 spawned", "Enemy 2 spawned", "Enemy 3 spawned", "Enemy 4 spawned", "Enemy 3 spawned", "Enemy 5 spawned" }, play.Lines.SkipWhile(line => line != "Oka (OkaFace2): Line 2").Skip(1));
		// Ending the first attack clears FirstAttack and saves CanSkip1, which unlocks the first
		// skip in later plays.
		Assert.False(play.Battle.FirstAttack);
		Assert.Equal(1, PlayerPrefs.GetInt("CanSkip1"));
	}

	[Fact]
	public void BattleLoopOpensTheMenuAttacksThenOkaAttacks()
	{
		Play play = new Play();
		play.Until(() => play.Battle.CurrentLine == 5 && play.Battle.Typewriter.Finished, true);
		play.Press("z");
		play.Until(() => play.Battle.MenuTypewriter.Finished);
		// The right wall stands at 0.176 for the menu and at 0.12 in attack 2, phase 3, so the
		// arena changes size between them.
		Assert.Equal(0.176f, play.Battle.RightWall.localPosition.x);
		Assert.Equal("* Menu 1", play.Battle.MenuTypewriter.mLabel.text);
		play.Press("z");
		Assert.True(play.Battle.AttackAnimation.active);
		play.Until(() => play.Battle.Oka.localPosition.x < -10f);
		play.Until(() => play.Battle.CurrentLine == 6);
		Assert.Equal(0f, play.Battle.Oka.localPosition.x);
		Assert.Equal(new[] { "Heart hidden", "Menu: * Menu 1", "AttackAnimation shown", "AttackAnimation hidden", "Miss shown", "Miss hidden", "Heart shown" }, play.Lines.SkipWhile(line => line != "Oka (OkaFace2): Line 5").Skip(1));
		play.Until(() => play.Battle.Typewriter.Finished);
		play.Press("z");
		Assert.Equal(2, play.Battle.Attack);
		play.Until(() => play.Battle.Phase == 3);
		Assert.Equal(0.12f, play.Battle.RightWall.localPosition.x);
		Assert.Equal("Enemy 6 spawned", play.Lines.Last());
		// Finished stays true from the first menu until ResetToBeginning, so ShowMenu and enabled
		// are checked with it to catch the second menu.
		play.Until(() => play.Battle.ShowMenu && play.Battle.MenuTypewriter.enabled && play.Battle.MenuTypewriter.Finished);
		Assert.Equal(new[] { "Enemy 6 spawned", "Heart hidden", "Menu: * Menu 2" }, play.Lines.TakeLast(3));
	}

	[Fact]
	public void SkipsTakeTheBattlePastWhatAnEarlierPlayUnlocked()
	{
		// The flags are set after the Play constructor's DeleteAll, so they last for this test.
		Play play = new Play();
		PlayerPrefs.SetInt("CanSkip1", 1);
		PlayerPrefs.SetInt("CanSkip2", 1);
		PlayerPrefs.SetInt("CanSkip3", 1);
		play.Until(() => play.Battle.SpeechBubble.active);
		// With CanSkip1 set, x while the speech bubble shows jumps straight into attack 1 with the
		// arena up.
		play.Press("x");
		Assert.Equal(1, play.Battle.Attack);
		Assert.True(play.Battle.Arena.active && play.Battle.Combat);
		play.Until(() => play.Battle.CurrentLine == 18, true);
		play.Press("x");
		Assert.Equal(33, play.Battle.CurrentLine);
		Assert.True(play.Battle.ShowMenu);
		play.Until(() => play.Battle.Cutscene, true);
		play.Press("x");
		Assert.Equal(42, play.Battle.CurrentLine);
		Assert.Equal(15, play.Battle.Attack);
		Assert.Same(play.Battle.OkaTorsos[11], play.Battle.OkaTorso.mainTexture);
	}

	[Fact]
	public void SkipsDoNothingUntilTheirFlagIsSet()
	{
		Play play = new Play();
		play.Until(() => play.Battle.SpeechBubble.active);
		play.Press("x");
		Assert.Equal(0, play.Battle.Attack);
		play.Until(() => play.Battle.CurrentLine == 18, true);
		play.Press("x");
		Assert.Equal(18, play.Battle.CurrentLine);
		play.Until(() => play.Battle.Cutscene, true);
		play.Press("x");
		Assert.Equal(34, play.Battle.CurrentLine);
		Assert.Equal(14, play.Battle.Attack);
	}

	[Fact]
	public void TransformationGoesOnByItselfThenTheSlamsShakeTheCamera()
	{
		Play play = new Play();
		play.Until(() => play.Battle.Cutscene, true);
		// The cutscene switches the battle's clip to CutsceneMusic.
		Assert.Same(play.Battle.CutsceneMusic, play.Battle.audio.clip);
		play.Until(() => play.Battle.CurrentLine == 42);
		Assert.Contains("Beam shown", play.Lines);
		Assert.Same(play.Battle.OkaTorsos[11], play.Battle.OkaTorso.mainTexture);
		Assert.Same(play.Battle.OkaLegs[2], play.Battle.OkaLeg.mainTexture);
		Assert.True(play.Battle.OkaDemonArms[1].transform.localScale.y > 0f);
		Assert.True(play.Battle.TorsoMovement.enabled && play.Battle.LegMovement.enabled && play.Battle.HeadMovement.enabled);
		// By the time a slam in attack 19 shakes the camera, the Slam flag is already clear. One
		// more frame moves the camera off its origin.
		play.Until(() => play.Battle.Attack == 19 && play.Battle.ShakeCamera, true);
		Assert.False(play.Battle.Player.Slam);
		play.Frames(1);
		Assert.True(Camera.main.transform.position.x != 0f || Camera.main.transform.position.y != 0f);
		// Getting this far has saved CanSkip3.
		Assert.Equal(1, PlayerPrefs.GetInt("CanSkip3"));
	}

	[Fact]
	public void EndingShowsTheDefeatThenTheLogoAndYouWin()
	{
		Play play = new Play();
		play.Until(() => play.Game.Quit, true);
		string[] end = play.Lines.SkipWhile(line => line != "Oka (OkaFace1): Line 52").ToArray();
		Assert.Equal(new[] { "Menu: * Menu 24", "AttackAnimation shown", "AttackAnimation hidden", "Oka hidden", "Arena hidden", "NineNineNineNine shown", "DefeatedOka shown", "Oka (OkaFace2): Line 53" }, end.Skip(1).Take(8));
		Assert.Equal(new[] { "Oka (OkaFace0): Line 69", "Darkness shown", "Oka (OkaFace1): Line 70", "Yanderetale shown", "YouWin shown", "Quit" }, end.TakeLast(6));
	}

	[Fact]
	public void GameOverBreaksTheHeartThenZRetries()
	{
		Play play = new Play();
		play.Until(() => play.Battle.Attack == 2 && play.Battle.Phase == 3, true);
		// With health at 1 one hit ends it. TakeDamage starts game over at once, hiding the arena,
		// HUD, Oka, spawn point and arms but not the heart.
		play.Battle.Player.Health = 1;
		play.Battle.Player.TakeDamage();
		Assert.False(play.Battle.Arena.active || play.Battle.HUD.active || play.Battle.Oka.gameObject.active || play.Battle.SpawnPoint.gameObject.active || play.Battle.OkaDemonArms[1].gameObject.active);
		Assert.True(play.Battle.Player.gameObject.active);
		// After 90 frames the heart shows its broken texture. After 60 more it is gone, and one
		// HeartbreakEffect is left.
		play.Frames(90);
		Assert.Same(play.Battle.Player.HeartbrokenTexture, play.Battle.Player.MyRenderer.material.mainTexture);
		play.Frames(60);
		Assert.False(play.Battle.Player.gameObject.active);
		Assert.Single(Play.Objects("HeartbreakEffect"));
		// Then YouLose shows, with the game-over music playing and the Heartbroken picture fully
		// opaque.
		play.Until(() => play.Battle.YouLose.active);
		Assert.Same(play.Battle.GameOverMusic, play.Battle.audio.clip);
		Assert.True(play.Battle.Heartbroken.color.a > 0.99f);
		play.Press("z");
		play.Until(() => play.Lines.Last() == "Reload");
		Assert.Equal(new[] { "YouLose shown", "YouLose hidden", "Heartbroken hidden", "Reload" }, play.Lines.TakeLast(4));
		Assert.Equal(0, play.Battle.CurrentLine);
		Assert.Equal(1, PlayerPrefs.GetInt("CanSkip1"));
	}

	[Fact]
	public void GameOverEscapeQuits()
	{
		Play play = new Play();
		play.Frames(1);
		// GameOver is called directly after the first frame, with no loss.
		play.Battle.GameOver();
		// In frames of 0.03 s, which do not fall on its window's ends, the picture still fades in whole and waits for the choice.
		for (int frame = 0; frame < 340; frame++)
		{
			EngineHost.Step(0.03f, new string[0]);
		}
		// 340 frames of 0.03 s make 10.2 s, enough for YouLose to show. Without a key nothing is
		// loaded or quit.
		Assert.True(play.Battle.YouLose.active);
		Assert.False(EngineHost.LoadRequested || EngineHost.QuitRequested);
		// Escape hides the pictures and quits instead of reloading.
		play.Press("escape");
		play.Until(() => play.Game.Quit);
		Assert.Equal(new[] { "YouLose hidden", "Heartbroken hidden", "Quit" }, play.Lines.TakeLast(3));
	}

	[Fact]
	public void NTurnsBloomAndVignettingOnAndOffTogether()
	{
		Play play = new Play();
		// Each n press flips both effects together, from off to on and back.
		play.Press("n");
		Assert.True(play.Battle.BloomEffect.enabled && play.Battle.VignettingEffect.enabled);
		play.Press("n");
		Assert.False(play.Battle.BloomEffect.enabled || play.Battle.VignettingEffect.enabled);
	}
}
