/*
 * Drives bricks in a small level: Scenes builds the level and bricks, Fire and EndTurn come from
 * PlayingLevelTests, and Scenes.Collide and Scenes.Trigger send contacts with the fired ball. Each
 * test checks what the contacts leave behind after a number of frames: the score, a brick's hit
 * count or enabled state, ghosts and the gauge, the casket, or the pitch of the hit sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayingLevelTests;

public class BricksAndScoreTests : GameTest
{
	/// <summary>
	/// The bricks move under the group before Wake, so the BrickGroup already holds them when it
	/// wakes; reparenting keeps their world positions.
	/// </summary>
	static GameObject Group(params Brick[] bricks)
	{
		GameObject group = Scenes.Make("Group", Vector3.zero);
		group.AddComponent<BrickGroup>();
		foreach (Brick b in bricks) b.transform.parent = group.transform;
		return Scenes.Wake(group);
	}

	/// <summary>
	/// A single-hit brick at (x, -1) that starts out already gold.
	/// </summary>
	public static Brick1Hit Gold(float x)
	{
		Brick1Hit brick = Scenes.Brick<Brick1Hit>(new Vector3(x, -1, 0));
		brick.alreadyGold = true;
		return brick;
	}

	// A level with two gold bricks, a brick of kind T with its shield or outline, and a ball.
	static T Shielded<T>(out GameObject ball) where T : Brick
	{
		Scenes.Level(nbGold: 0);
		// Gold bricks at x = 3 and -3, away from the tested brick at the origin and never touched
		// by the ball.
		Gold(3); Gold(-3);
		GameObject shield = new GameObject("Shield");
		shield.AddComponent<Renderer>();
		T brick = Scenes.Brick<T>(Vector3.zero);
		// T must be Brick3Hit or Brick1HitReverse; for any other kind the as cast yields null.
		if (brick is Brick3Hit) (brick as Brick3Hit).visualProtectionToInstantiate = shield;
		else (brick as Brick1HitReverse).visualReverseToInstantiate = shield;
		ball = Fire();
		// Two contacts in the same frame: the tests expect only the first to count, with the
		// second falling inside the brick's cooldown.
		Scenes.Collide(brick.gameObject, ball);
		Scenes.Collide(brick.gameObject, ball);
		return brick;
	}

	static void Rest(Brick brick, GameObject ball)
	{
		// Sixty stay contacts, each followed by a frame, model the ball resting on the brick.
		for (int i = 0; i < 60; i++) { Scenes.Collide(brick.gameObject, ball, "OnCollisionStay2D"); Host.Frame(); }
	}

	[Fact]
	public void GroupHitsScoreWithTheGoldMultiplierAndAGoldGhostFillsTheGauge()
	{
		Scenes.Level(nbGold: 0);
		Brick plain = Scenes.Brick<Brick1Hit>(Vector3.zero), gold = Gold(1);
		GameObject lit = Group(plain, gold), unlit = Group(Gold(3));
		GameObject ball = Fire();
		// part names the brick within the group that the ball touched.
		Scenes.Collide(lit, ball, part: plain.gameObject);
		Host.Frame();
		// A plain brick scores 100 at multiplier 1x, shown on the newest BrickScore clone's text.
		Assert.Equal(100, Score.GetScore());
		Assert.Equal("1x 100", Host.FindAll<TextMesh>().Last(t => t.transform.parent.name == "BrickScore(Clone)").text);
		Scenes.Collide(lit, ball, part: gold.gameObject);
		// The gold brick in the same group adds 1000, bringing the total to 1100.
		Assert.Equal(1100, Score.GetScore());
		EndTurn();
		// Ending the turn removes the hit group and its gold brick but not the untouched group,
		// and leaves one ghost; that ghost is gone after 400 frames, having raised the gauge to
		// between 0.05 and 0.125.
		Assert.False(gold || lit);
		Assert.True(unlit);
		Assert.Single(Host.FindAll<Ghost>());
		Host.Frames(400);
		Assert.Empty(Host.FindAll<Ghost>());
		Assert.InRange(Host.FindAll<GhostBox>()[0].visualGauge.transform.localScale.y, 0.05f, 0.125f);
	}

	[Fact]
	public void AThreeHitBrickCountsHitsAfterItsCooldownAndAfterResting()
	{
		GameObject ball;
		Brick3Hit brick = Shielded<Brick3Hit>(out ball);
		Assert.Equal(1, brick.GetNbTouched());
		// Twenty frames clear the cooldown, so this contact counts as the second hit.
		Host.Frames(20);
		Scenes.Collide(brick.gameObject, ball);
		Assert.Equal(2, brick.GetNbTouched());
		Rest(brick, ball);
		Assert.True(brick.IsEnable());
		Assert.Equal(300, Score.GetScore());
	}

	[Fact]
	public void AReverseBrickFlipsOnSpacedHitsAndLocksAfterALongContact()
	{
		GameObject ball;
		Brick1HitReverse brick = Shielded<Brick1HitReverse>(out ball);
		// After the two quick hits the reverse brick is still enabled; a spaced hit turns it off,
		// and after the long rest a further hit turns it on again.
		Assert.True(brick.IsEnable());
		Host.Frames(20);
		Scenes.Collide(brick.gameObject, ball);
		Assert.False(brick.IsEnable());
		Rest(brick, ball);
		Scenes.Collide(brick.gameObject, ball);
		Assert.True(brick.IsEnable());
	}

	[Fact]
	public void ACasketTakesTheBallGivesTheShotBackAndReopensTwoTurnsLater()
	{
		LevelManager level = Scenes.Level(nbGold: 0);
		GameObject box = Scenes.Make("Casket", new Vector3(2, -3, 0)), open = Scenes.Make("Open", Vector3.zero, box.transform), shut = Scenes.Make("Close", Vector3.zero, box.transform);
		open.AddComponent<ParticleSystem>();
		shut.AddComponent<ParticleSystem>();
		Casket casket = box.AddComponent<Casket>();
		casket.gameObjectOpen = casket.dustPartOpen = open;
		casket.gameObjectClose = casket.dustPartClose = shut;
		GameObject mouth = Scenes.Make("Casket_Trigger", Vector3.zero, box.transform);
		mouth.AddComponent<BoxCollider2D>().isTrigger = true;
		mouth.AddComponent<Casket_Trigger>().casket = Scenes.Wake(box);
		GameObject ball = Fire();
		Assert.True(casket.IsOpen());
		Scenes.Trigger(mouth, ball);
		Host.Frames(60);
		// Sixty frames after the trigger the ball is gone and the casket has closed.
		Assert.False(ball || casket.IsOpen());
		// The ball taken by the casket is given back, so the shot count reads 10.
		Assert.Equal(10, level.GetNbProjectiles());
		// A further shot and the end of that turn reopen the casket.
		Fire();
		EndTurn();
		Assert.True(casket.IsOpen());
	}

	[Fact]
	public void HitSoundsRiseInPitchWithinATurnAndResetAtItsEnd()
	{
		FXManager.SetFXEnable(true);
		Scenes.Level(nbGold: 0);
		Brick[] bricks = { Scenes.Brick<Brick1Hit>(Vector3.zero), Scenes.Brick<Brick1Hit>(Vector3.one) };
		GameObject ball = Fire();
		// Hit sound sources are found by their clone name; the test relies on at least three of
		// them.
		AudioSource[] hits = Host.FindAll<AudioSource>().Where(a => a.name == "Hit(Clone)").ToArray();
		foreach (Brick b in bricks) Scenes.Collide(b.gameObject, ball);
		Assert.True(hits[0].isPlaying && hits[1].isPlaying);
		// Two hits in one turn leave the third source's pitch at about 1.189, compared to two
		// decimal places; ending the turn sets it back to exactly 1.
		Assert.Equal(1.189f, hits[2].pitch, 2);
		EndTurn();
		Assert.Equal(1f, hits[2].pitch);
	}
}
