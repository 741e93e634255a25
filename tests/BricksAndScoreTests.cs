using System.Linq;
using UnityEngine;
using Xunit;

public class BricksAndScoreTests : GameTest
{
	static GameObject Group(Vector3 at, params Brick[] bricks)
	{
		GameObject group = Scenes.Make("Group", at);
		group.AddComponent<BrickGroup>();
		foreach (Brick b in bricks) b.transform.parent = group.transform;
		return Scenes.Wake(group);
	}

	static Brick Gold(Vector3 at)
	{
		Brick1Hit brick = Scenes.Brick<Brick1Hit>(at);
		brick.alreadyGold = true;
		return brick;
	}

	static T Shielded<T>() where T : Brick
	{
		GameObject shield = new GameObject("Shield");
		shield.AddComponent<Renderer>();
		T brick = Scenes.Brick<T>(new Vector3(0, -1, 0));
		if (brick is Brick3Hit) (brick as Brick3Hit).visualProtectionToInstantiate = shield;
		else (brick as Brick1HitReverse).visualReverseToInstantiate = shield;
		return brick;
	}

	[Fact]
	public void GroupHitsScoreWithTheGoldMultiplierAndAGoldGhostFillsTheGauge()
	{
		Scenes.Level(nbGold: 0);
		Brick plain = Scenes.Brick<Brick1Hit>(new Vector3(-1, -1, 0));
		Brick gold = Gold(new Vector3(1, -1, 0));
		GameObject lit = Group(Vector3.zero, plain, gold);
		GameObject unlit = Group(Vector3.zero, Gold(new Vector3(3, -1, 0)));
		Projectile ball = PlayingLevelTests.Fire(new Vector3(0, -1, 0));
		Scenes.Collide(lit, ball.gameObject, part: plain.gameObject);
		Host.Frame();
		Assert.True(plain.IsEnable());
		Assert.Equal(100, Score.GetScore());
		Assert.Equal("1x 100", Host.FindAll<TextMesh>().Last(t => t.transform.parent.name == "BrickScore(Clone)").text);
		Scenes.Collide(lit, ball.gameObject, part: gold.gameObject);
		Assert.Equal(1100, Score.GetScore());
		PlayingLevelTests.EndTurn(ball);
		Assert.False(gold);
		Assert.False(lit);
		Assert.True(unlit);
		Transform gauge = Host.FindAll<GhostBox>().Single().visualGauge.transform;
		Assert.Single(Host.FindAll<Ghost>());
		Host.Frames(400);
		Assert.Empty(Host.FindAll<Ghost>());
		Assert.InRange(gauge.localScale.y, 0.05f, 0.125f);
	}

	[Fact]
	public void AThreeHitBrickCountsHitsAfterItsCooldownAndAfterResting()
	{
		Scenes.Level(nbGold: 0);
		Brick3Hit brick = Shielded<Brick3Hit>();
		Gold(new Vector3(3, -1, 0));
		GameObject ball = PlayingLevelTests.Fire(Vector3.zero).gameObject;
		Scenes.Collide(brick.gameObject, ball);
		Scenes.Collide(brick.gameObject, ball);
		Assert.Equal(1, brick.GetNbTouched());
		Host.Frames(20);
		Scenes.Collide(brick.gameObject, ball);
		Assert.Equal(2, brick.GetNbTouched());
		for (int i = 0; i < 60 && !brick.IsEnable(); i++)
		{
			Scenes.Collide(brick.gameObject, ball, "OnCollisionStay2D");
			Host.Frame();
		}
		Assert.Equal(3, brick.GetNbTouched());
		Assert.Equal(300, Score.GetScore());
	}

	[Fact]
	public void AReverseBrickFlipsOnSpacedHitsAndLocksAfterALongContact()
	{
		Scenes.Level(nbGold: 0);
		Brick1HitReverse brick = Shielded<Brick1HitReverse>();
		GameObject ball = PlayingLevelTests.Fire(Vector3.zero).gameObject;
		Scenes.Collide(brick.gameObject, ball);
		Scenes.Collide(brick.gameObject, ball);
		Assert.True(brick.IsEnable());
		Host.Frames(20);
		Scenes.Collide(brick.gameObject, ball);
		Assert.False(brick.IsEnable());
		for (int i = 0; i < 60; i++)
		{
			Scenes.Collide(brick.gameObject, ball, "OnCollisionStay2D");
			Host.Frame();
		}
		Assert.True(brick.IsEnable());
		Scenes.Collide(brick.gameObject, ball);
		Assert.True(brick.IsEnable());
	}

	[Fact]
	public void ACasketTakesTheBallGivesTheShotBackAndReopensTwoTurnsLater()
	{
		LevelManager level = Scenes.Level(nbGold: 0);
		GameObject box = Scenes.Make("Casket", new Vector3(2, -3, 0));
		Casket casket = box.AddComponent<Casket>();
		foreach (string part in new[] { "Open", "Close", "DustOpen", "DustClose" })
			Scenes.Make(part, box.transform.position, box.transform).AddComponent<ParticleSystem>();
		casket.gameObjectOpen = box.transform.GetChild(0).gameObject;
		casket.gameObjectClose = box.transform.GetChild(1).gameObject;
		casket.dustPartOpen = box.transform.GetChild(2).gameObject;
		casket.dustPartClose = box.transform.GetChild(3).gameObject;
		GameObject mouth = Scenes.Make("Casket_Trigger", box.transform.position, box.transform);
		mouth.AddComponent<BoxCollider2D>().isTrigger = true;
		mouth.AddComponent<Casket_Trigger>().casket = box;
		Scenes.Wake(box);
		Projectile ball = PlayingLevelTests.Fire(Vector3.zero);
		Assert.True(casket.IsOpen());
		Scenes.Trigger(mouth, ball.gameObject);
		Host.Frames(60);
		Assert.False(ball);
		Assert.False(casket.IsOpen());
		Assert.Equal(10, level.GetNbProjectiles());
		PlayingLevelTests.EndTurn(PlayingLevelTests.Fire(Vector3.zero));
		Assert.True(casket.IsOpen());
	}

	[Fact]
	public void HitSoundsRiseInPitchWithinATurnAndResetAtItsEnd()
	{
		FXManager.SetFXEnable(true);
		Scenes.Level(nbGold: 0);
		Brick[] bricks = { Scenes.Brick<Brick1Hit>(new Vector3(-1, -1, 0)), Scenes.Brick<Brick1Hit>(new Vector3(1, -1, 0)) };
		Projectile ball = PlayingLevelTests.Fire(Vector3.zero);
		AudioSource[] hits = Host.FindAll<AudioSource>().Where(a => a.name == "Hit(Clone)").ToArray();
		foreach (Brick b in bricks) Scenes.Collide(b.gameObject, ball.gameObject);
		Assert.True(hits[0].isPlaying && hits[1].isPlaying);
		Assert.Equal(1.189f, hits[2].pitch, 2);
		PlayingLevelTests.EndTurn(ball);
		Assert.Equal(1f, hits[2].pitch);
	}
}
