/*
 * Checks the spell bar and each spell's projectile. Play adds one stock of each spell given, then
 * builds a level with no random gold, two gold bricks from BricksAndScoreTests.Gold and a plain
 * brick at the origin, and waits 90 frames. The level goes into a static field that Selected
 * reads. Cast clicks a spell's icon, checks that it is selected and fires it with
 * PlayingLevelTests.Fire. The tests cover selection and stock, homing steering, the spells that
 * light bricks they reach, the multi-ball split limit and gold-only dimming.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayingLevelTests;
using Type = Spell.SpellType;

public class SpellsTests : GameTest
{
	static LevelManager level;

	static Spell Icon(Type type) { return Host.FindAll<Spell>().Single(s => s.GetSpellType() == type); }

	static Type Selected() { return level.GetSpellGUI().GetSpellSelected(); }

	static void Key(KeyCode key) { Host.PressKey(key); Host.Frame(); }

	// A level with two gold bricks and a plain one, once the fade no longer hides the spell bar.
	static Brick[] Play(params Type[] stock)
	{
		foreach (Type t in stock) SavedProperties.AddStock(1, t);
		level = Scenes.Level(nbGold: 0);
		Brick[] bricks = { BricksAndScoreTests.Gold(-2), BricksAndScoreTests.Gold(2), Scenes.Brick<Brick1Hit>(Vector3.zero) };
		Host.Frames(90);
		return bricks;
	}

	static GameObject Cast(Type type)
	{
		Scenes.Click(Icon(type).transform.position);
		Assert.Equal(type, Selected());
		return Fire();
	}

	[Fact]
	public void TheBarSelectsSpellsWithStockAndASpellShotUsesOneAndCostsAStar()
	{
		Play(Type.HOMING, Type.BOMBER);
		Assert.Equal("1", Icon(Type.HOMING).textMesh.text);
		// DownArrow selects HOMING, which has stock. Clicking MULTI_BALL, with none, leaves HOMING
		// selected.
		Key(KeyCode.DownArrow);
		Assert.Equal(Type.HOMING, Selected());
		Scenes.Click(Icon(Type.MULTI_BALL).transform.position);
		Assert.Equal(Type.HOMING, Selected());
		int stars = level.GetNbStars();
		Assert.NotNull(Fire().GetComponent<ProjectileHoming>());
		// The homing shot uses its one stock, hides its count and costs one star.
		Assert.Equal(0, SavedProperties.GetStock(Type.HOMING));
		Assert.False(Icon(Type.HOMING).textMesh.gameObject.activeSelf);
		Assert.Equal(stars - 1, level.GetNbStars());
		Host.Frames(30);
		Assert.Equal(Type.HOMING, Selected());
		EndTurn();
		// The spell stays selected through the turn and returns to DEFAULT when it ends.
		Assert.Equal(Type.DEFAULT, Selected());
		Key(KeyCode.UpArrow);
		Assert.Equal(Type.BOMBER, Selected());
		// A button of the scene that is no spell: the bar's handler lets it pass.
		Scenes.Click(Scenes.Button<ButtonNav>("Other", 9, "Other", new Vector3(3, -3, 0)).transform.position);
		Assert.Equal(Type.DEFAULT, Selected());
	}

	[Fact]
	public void HomingSteersToTheGoldItsTriggerFoundUntilItIsLit()
	{
		Brick[] bricks = Play(Type.HOMING);
		GameObject ball = Cast(Type.HOMING);
		Rigidbody2D body = ball.rigidbody2D;
		GameObject sensor = ball.GetComponent<ProjectileHoming>().triggerHoming.gameObject;
		// A plain brick in the sensor leaves gravity at 1. Gold brick 0 turns gravity off and
		// sends the ball toward negative x, and hitting it restores gravity.
		Scenes.Trigger(sensor, bricks[2].gameObject);
		Host.Frame();
		Assert.Equal(1f, body.gravityScale);
		Scenes.Trigger(sensor, bricks[0].gameObject);
		Host.Frame();
		Assert.True(body.gravityScale == 0 && body.velocity.x < 0);
		Scenes.Collide(bricks[0].gameObject, ball);
		Host.Frame();
		Assert.Equal(1f, body.gravityScale);
	}

	[Fact]
	public void PassThroughLargeTouchAndBomberLightWhatTheyReach()
	{
		Brick[] bricks = Play(Type.PASS_THROUGH, Type.LARGE_TOUCH, Type.BOMBER);
		Scenes.Trigger(Cast(Type.PASS_THROUGH), bricks[0].gameObject);
		EndTurn();
		Scenes.Trigger(Cast(Type.LARGE_TOUCH).transform.GetChild(0).gameObject, bricks[2].gameObject);
		EndTurn();
		GameObject bomber = Cast(Type.BOMBER), bomb = bomber.transform.GetChild(0).gameObject;
		Scenes.Collide(bomber, bricks[1].gameObject);
		// The same hit is sent twice, yet the bomb detaches active and only one explosion is made.
		Scenes.Collide(bomber, bricks[1].gameObject);
		Assert.True(bomb.activeSelf && bomb.transform.parent == null);
		Assert.Single(Host.FindAll<ParticleSystem>().Where(p => p.name == "SpellBombExplosion(Clone)"));
		Scenes.Trigger(bomb, bricks[1].gameObject);
		// Each brick was reached: it is either destroyed or enabled.
		Assert.All(bricks, b => Assert.False(b && !b.IsEnable()));
	}

	[Fact]
	public void MultiBallSplitsOnFastHitsAtMostSixTimes()
	{
		Play(Type.MULTI_BALL);
		GameObject ball = Cast(Type.MULTI_BALL);
		// A hit at speed 2 makes no split. Seven hits at 8, each sent twice, still leave 7
		// projectiles, the ball plus six.
		foreach (float speed in new[] { 2f, 8, 8, 8, 8, 8, 8, 8 })
		{
			Collision2D hit = new Collision2D { relativeVelocity = new Vector2(0, speed) };
			ball.SendMessage("OnCollisionEnter2D", hit);
			ball.SendMessage("OnCollisionEnter2D", hit);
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
		// Selecting GOLD_ONLY sets the alpha of the linked materials to 0.5, and UpArrow moves off
		// it and restores 1.
		Assert.All(dimmed, m => Assert.Equal(0.5f, m.color.a));
		Key(KeyCode.UpArrow);
		Assert.All(dimmed, m => Assert.Equal(1f, m.color.a));
	}
}
