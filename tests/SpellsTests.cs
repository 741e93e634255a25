using System.Linq;
using UnityEngine;
using Xunit;
using Type = Spell.SpellType;

public class SpellsTests : GameTest
{
	static LevelManager level;

	static Spell Icon(Type type) { return Host.FindAll<Spell>().Single(s => s.GetSpellType() == type); }

	static Type Selected() { return level.GetSpellGUI().GetSpellSelected(); }

	static Brick[] Play(params Type[] stock)
	{
		foreach (Type t in stock) SavedProperties.AddStock(1, t);
		level = Scenes.Level(nbGold: 0);
		Brick1Hit[] bricks = { Scenes.Brick<Brick1Hit>(new Vector3(-2, -1, 0)), Scenes.Brick<Brick1Hit>(new Vector3(2, -1, 0)), Scenes.Brick<Brick1Hit>(new Vector3(0, -2, 0)) };
		bricks[0].alreadyGold = bricks[1].alreadyGold = true;
		Host.Frames(90);
		return bricks;
	}

	// Selects the spell's icon with a click and shoots it.
	static GameObject Cast(Type type)
	{
		Scenes.Click(Icon(type).transform.position);
		Assert.Equal(type, Selected());
		return PlayingLevelTests.Fire(Vector3.zero).gameObject;
	}

	[Fact]
	public void TheBarSelectsSpellsWithStockAndASpellShotUsesOneAndCostsAStar()
	{
		Play(Type.HOMING, Type.BOMBER);
		Assert.Equal("1", Icon(Type.HOMING).textMesh.text);
		Host.PressKey(KeyCode.DownArrow);
		Host.Frame();
		Assert.Equal(Type.HOMING, Selected());
		Scenes.Click(Icon(Type.MULTI_BALL).transform.position);
		Assert.Equal(Type.HOMING, Selected());
		int stars = level.GetNbStars();
		Assert.NotNull(PlayingLevelTests.Fire(Vector3.zero) as ProjectileHoming);
		Assert.Equal(0, SavedProperties.GetStock(Type.HOMING));
		Assert.False(Icon(Type.HOMING).textMesh.gameObject.activeSelf);
		Assert.Equal(stars - 1, level.GetNbStars());
		Host.Frames(30);
		Assert.Equal(Type.HOMING, Selected());
		PlayingLevelTests.EndTurn(PlayingLevelTests.Ball());
		Assert.Equal(Type.DEFAULT, Selected());
		Scenes.Click(Icon(Type.BOMBER).transform.position);
		Assert.Equal(Type.BOMBER, Selected());
	}

	[Fact]
	public void HomingSteersToTheGoldItsTriggerFoundUntilItIsLit()
	{
		Brick[] bricks = Play(Type.HOMING);
		GameObject ball = Cast(Type.HOMING);
		Rigidbody2D body = ball.rigidbody2D;
		GameObject sensor = ball.GetComponent<ProjectileHoming>().triggerHoming.gameObject;
		Scenes.Trigger(sensor, bricks[2].gameObject);
		Host.Frame();
		Assert.Equal(1f, body.gravityScale);
		Scenes.Trigger(sensor, bricks[0].gameObject);
		Host.Frame();
		Assert.Equal(0f, body.gravityScale);
		Assert.True(body.velocity.x < 0);
		Scenes.Collide(bricks[0].gameObject, ball);
		Host.Frame();
		Assert.Equal(1f, body.gravityScale);
	}

	[Fact]
	public void PassThroughLargeTouchAndBomberLightWhatTheyReach()
	{
		Brick[] bricks = Play(Type.PASS_THROUGH, Type.LARGE_TOUCH, Type.BOMBER);
		Scenes.Trigger(Cast(Type.PASS_THROUGH), bricks[0].gameObject);
		Assert.True(bricks[0].IsEnable());
		PlayingLevelTests.EndTurn(PlayingLevelTests.Ball());
		Scenes.Trigger(Cast(Type.LARGE_TOUCH).transform.GetChild(0).gameObject, bricks[2].gameObject);
		Assert.True(bricks[2].IsEnable());
		PlayingLevelTests.EndTurn(PlayingLevelTests.Ball());
		GameObject bomber = Cast(Type.BOMBER);
		GameObject bomb = bomber.transform.GetChild(0).gameObject;
		Scenes.Collide(bomber, bricks[1].gameObject);
		Scenes.Collide(bomber, bricks[1].gameObject);
		Assert.True(bomb.activeSelf && bomb.transform.parent == null);
		Assert.Single(Host.FindAll<ParticleSystem>().Where(p => p.name == "SpellBombExplosion(Clone)"));
		Scenes.Trigger(bomb, bricks[1].gameObject);
		Assert.True(bricks[1].IsEnable());
	}

	[Fact]
	public void MultiBallSplitsOnFastHitsAtMostSixTimes()
	{
		Brick[] bricks = Play(Type.MULTI_BALL);
		GameObject ball = Cast(Type.MULTI_BALL);
		foreach (float speed in new[] { 2f, 8f, 8f, 8f, 8f, 8f, 8f, 8f, 8f })
		{
			ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = bricks[2].gameObject, relativeVelocity = new Vector2(0, speed) });
			ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = bricks[2].gameObject, relativeVelocity = new Vector2(0, speed) });
			Host.Frames(20);
		}
		Assert.Equal(7, Host.FindAll<Projectile>().Count);
	}

	[Fact]
	public void GoldOnlyDimsTheOtherMaterialsWhileSelected()
	{
		Play(Type.GOLD_ONLY);
		Material[] dimmed = level.GetSpellGUI().matLinkToGoldOnly;
		Scenes.Click(Icon(Type.GOLD_ONLY).transform.position);
		Assert.All(dimmed, m => Assert.Equal(0.5f, m.color.a));
		Scenes.Click(Icon(Type.DEFAULT).transform.position);
		Assert.All(dimmed, m => Assert.Equal(1f, m.color.a));
	}
}
