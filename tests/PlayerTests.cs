/*
 * Drives the battle with z taps to a chosen attack and phase, then checks the heart's movement in
 * floating and platformer modes, slams into each side, wall strikes and damage. InAttack stops at
 * the first frame where the attack and phase match, and each test plays its own frames from there.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The heart (PlayerScript) in the arena of the scene the example builds.
public class PlayerTests
{
	/// <summary>
	/// Returns the heart once the attack and phase first match. Attack 1, phase 9 has it floating
	/// and attack 2, phase 3 on platforms.
	/// </summary>
	private static PlayerScript InAttack(Play play, int attack, int phase)
	{
		play.Until(() => play.Battle.Attack == attack && play.Battle.Phase == phase, true);
		return play.Battle.Player;
	}

	[Fact]
	public void FloaterMovesWithTheArrowKeysBothWays()
	{
		Play play = new Play();
		PlayerScript heart = InAttack(play, 1, 9);
		Assert.False(heart.Platformer);
		Vector3 start = heart.transform.localPosition;
		// Holding right and up for five frames moves it up and right. Holding left and down brings
		// it back on both axes.
		play.Frames(5, "right", "up");
		Vector3 moved = heart.transform.localPosition;
		Assert.True(moved.x > start.x && moved.y > start.y);
		play.Frames(5, "left", "down");
		Assert.True(heart.transform.localPosition.x < moved.x && heart.transform.localPosition.y < moved.y);
	}

	/// <summary>
	/// Waits until the heart is grounded, presses up for one frame, then steps with up held or not
	/// until it lands. Returns the highest y it reached.
	/// </summary>
	private static float Jump(Play play, bool hold)
	{
		play.Until(() => play.Battle.Player.controller.isGrounded);
		play.Frames(1, "up");
		float peak = play.Battle.Player.transform.localPosition.y;
		while (!play.Battle.Player.controller.isGrounded)
		{
			play.Frames(1, hold ? "up" : null);
			peak = Math.Max(peak, play.Battle.Player.transform.localPosition.y);
		}
		return peak;
	}

	[Fact]
	public void PlatformerWalksJumpsAndAHeldUpJumpsLonger()
	{
		Play play = new Play();
		PlayerScript heart = InAttack(play, 2, 3);
		Assert.True(heart.Platformer);
		play.Until(() => heart.controller.isGrounded);
		float floor = heart.transform.localPosition.y;
		float x = heart.transform.localPosition.x;
		// Five frames right, then ten left, so it ends left of where it began.
		play.Frames(5, "right");
		Assert.True(heart.transform.localPosition.x > x);
		play.Frames(10, "left");
		Assert.True(heart.transform.localPosition.x < x);
		float tapped = Jump(play, false);
		Assert.True(tapped > floor);
		// Holding up keeps the jump rising longer, so it peaks above a tapped jump.
		Assert.True(Jump(play, true) > tapped);
	}

	[Fact]
	public void SlamThrowsTheHeartUntilItStrikesThatSide()
	{
		Play play = new Play();
		PlayerScript heart = InAttack(play, 2, 3);
		// Directions 1 and 3 are checked on y and 2 and 4 on x. With this arena size, direction 2
		// ends at x = 0.045 and direction 4 at x = -0.045.
		play.Battle.ResizeArenaImmediately(0.05f);
		float[] sides = { -0.005f, 0.045f, -0.1f, -0.045f };
		for (int direction = 1; direction <= 4; direction++)
		{
			// Clearing ShakeCamera first shows that each strike sets it again.
			play.Battle.ShakeCamera = false;
			heart.SlamDirection = direction;
			heart.Slam = true;
			// A limit of 60 frames means the slam must end within a second.
			play.Until(() => !heart.Slam, false, 60);
			Vector3 at = heart.transform.localPosition;
			Assert.Equal(sides[direction - 1], direction % 2 == 1 ? at.y : at.x, 4);
			Assert.True(play.Battle.ShakeCamera);
		}
	}

	[Fact]
	public void StrikeWallPlaysTheSlamAndShakesTheCamera()
	{
		Play play = new Play();
		PlayerScript heart = InAttack(play, 2, 3);
		// Waiting for the shake to stop shows that the shake after this comes from StrikeWall.
		play.Until(() => !play.Battle.ShakeCamera);
		heart.StrikeWall();
		Assert.Contains(EngineHost.Components.OfType<AudioSource>(), source => source.clip == heart.SlamClip && source.isPlaying);
		Assert.Equal(1f, play.Battle.Intensity);
		play.Frames(1);
		Assert.True(Camera.main.transform.position.x != 0f || Camera.main.transform.position.y != 0f);
	}

	[Fact]
	public void TakeDamageCostsOnePointThatTheBarAndLabelShow()
	{
		Play play = new Play();
		PlayerScript heart = InAttack(play, 2, 3);
		// One hit leaves 98 of 99. The bar's x scale is health over 99, about 0.9899, and the next
		// frame writes the health line.
		heart.TakeDamage();
		play.Frames(1);
		Assert.Equal(98, heart.Health);
		Assert.Equal(98f / 99f, heart.HealthBar.localScale.x, 5);
		Assert.Equal("Health 98 / 99", play.Lines.Last());
	}

	[Fact]
	public void TakeDamageCountsOnceAFrameNotWhileInvincibleAndStopsAtZero()
	{
		Play play = new Play();
		PlayerScript heart = InAttack(play, 2, 3);
		// A second hit in the same frame does not count, and neither does a hit while Invincible.
		// At 0 health a hit keeps it at 0, shows 0 / 99 and starts game over.
		heart.TakeDamage();
		heart.TakeDamage();
		Assert.Equal(98, heart.Health);
		play.Frames(1);
		heart.Invincible = true;
		heart.TakeDamage();
		Assert.Equal(98, heart.Health);
		heart.Invincible = false;
		heart.Health = 0;
		heart.TakeDamage();
		Assert.Equal(0, heart.Health);
		Assert.Equal("0 / 99", heart.HealthLabel.text);
		Assert.True(play.Battle.GameOverSequence);
	}
}
