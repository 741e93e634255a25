/*
 * Plays a level through helpers that SpellsTests also uses. Fire waits 30 frames, shoots downward
 * and returns the ball one frame later. EndTurn sends the ball into the single TriggerEnd and
 * waits 120 frames. The tests check what a level sets up, a full turn, how the cannon aims and
 * when a release fires, and the lose menu after the last shot.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = LevelManager.LevelState;

public class PlayingLevelTests : GameTest
{
	public static Projectile Ball() { return Host.FindAll<Projectile>().SingleOrDefault(); }

	// Past the first second: a shot, then the frame the ball starts in, before physics reaches it.
	public static GameObject Fire()
	{
		Host.Frames(30);
		Scenes.Shoot(new Vector3(0, -1, 0));
		Host.Frame();
		// Ball is null when there is no projectile, and SingleOrDefault throws when there is more
		// than one.
		return Ball() ? Ball().gameObject : null;
	}

	public static void EndTurn()
	{
		Scenes.Trigger(Host.FindAll<TriggerEnd>().Single().gameObject, Ball().gameObject);
		Host.Frames(120);
	}

	static int N<T>() where T : Component { return Host.FindAll<T>().Count; }

	[Fact]
	public void SetupThenATurnUsesAShotClearsLitBricksAndReloads()
	{
		FXManager.SetMusicEnable(true);
		LevelManager level = Scenes.Level(nbGold: 2, level: "Level_025");
		// Four plain bricks at x -2 to 1, of which nbGold 2 makes two gold.
		for (int i = 0; i < 4; i++) Scenes.Brick<Brick1Hit>(new Vector3(i - 2, -1, 0));
		Host.Frames(2);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { N<WallsTrigger>(), N<ProjectilesHUD>(), N<SpellGUI>(), N<GhostBox>(), N<Score>(), N<TargetMgr>() });
		Assert.Equal("Bg_01(Clone)", Host.FindAll<Bg>().Single().name);
		Assert.True(Host.FindAll<FadeAudio>().Single(a => a.name == "Stage2(Clone)").audio.isPlaying);
		Assert.Equal(2, Host.FindAll<Brick>().Count(b => b.IsGold()));
		GameObject ball = Fire();
		Assert.Equal(State.IN_TURN, level.GetCurrentLevelState());
		Brick lit = Host.FindAll<Brick>().First(b => !b.IsGold());
		Scenes.Collide(lit.gameObject, ball);
		EndTurn();
		// The default 10 projectiles minus the one shot leaves 9.
		Assert.Equal(9, level.GetNbProjectiles());
		Assert.False(lit);
		// Only the lit brick is removed, leaving 3 of the 4.
		Assert.Equal(3, N<Brick>());
		Assert.Equal(State.BEGIN_TURN, level.GetCurrentLevelState());
		Assert.False(Host.FindAll<TrajectoryCannon>()[0].isCannonShot());
	}

	[Fact]
	public void TheCannonTurnsTowardTheMouseAndOnlyALaterReleaseOffTheSpellBarShoots()
	{
		LevelManager level = Scenes.Level();
		Scenes.Brick<Brick1Hit>(Vector3.zero);
		Host.Frame();
		Transform cannon = Host.FindAll<TrajectoryCannon>()[0].transform;
		Host.MoveMouse(Camera.main.WorldToScreenPoint(new Vector3(4, 4, 0)));
		Host.Frames(3);
		// Aiming toward (4, 4) turns the cannon between 1 and 10 degrees within 3 frames.
		Assert.InRange(cannon.eulerAngles.z, 1f, 10f);
		Host.Release();
		Host.Frame();
		// A release with no press before it fires nothing, and the cannon returns to 90 degrees.
		Assert.Null(Ball());
		Host.Frames(60);
		Assert.Equal(90f, cannon.eulerAngles.z, 1);
		Scenes.Click(Host.FindAll<Spell>()[2].transform.position);
		// A click on the spell bar's icon does not shoot, and the turn stays at BEGIN_TURN until
		// Fire shoots.
		Assert.Equal(State.BEGIN_TURN, level.GetCurrentLevelState());
		Assert.NotNull(Fire());
	}

	[Fact]
	public void TheLastShotLostOpensTheLoseMenu()
	{
		LevelManager level = Scenes.Level(nbProjectiles: 1);
		Scenes.Brick<Brick1Hit>(Vector3.zero);
		Fire();
		EndTurn();
		Assert.Equal(State.LOSE, level.GetCurrentLevelState());
		Assert.Equal(1, N<PopUpLose>());
	}
}
