using System.Linq;
using UnityEngine;
using Xunit;

public class PlayingLevelTests : GameTest
{
	public static Projectile Ball() { return Host.FindAll<Projectile>().SingleOrDefault(); }

	// Past the first second, a shot, then the frame where the ball starts, before physics can reach it.
	public static Projectile Fire(Vector3 world)
	{
		Host.Frames(30);
		Scenes.Shoot(world);
		Host.Frame();
		return Ball();
	}

	public static void EndTurn(Projectile ball)
	{
		Scenes.Trigger(Host.FindAll<TriggerEnd>().Single().gameObject, ball.gameObject);
		Host.Frames(120);
	}

	[Fact]
	public void SetupThenATurnUsesAShotClearsLitBricksAndReloads()
	{
		FXManager.SetMusicEnable(true);
		LevelManager level = Scenes.Level(nbGold: 2, level: "Level_025");
		for (int i = 0; i < 4; i++) Scenes.Brick<Brick1Hit>(new Vector3(i - 2, -1, 0));
		Host.Frames(2);
		Assert.Single(Host.FindAll<WallsTrigger>());
		Assert.Single(Host.FindAll<ProjectilesHUD>());
		Assert.Single(Host.FindAll<SpellGUI>());
		Assert.Single(Host.FindAll<Score>());
		Assert.Single(Host.FindAll<TargetMgr>());
		Assert.Equal("Bg_01(Clone)", Host.FindAll<Bg>().Single().name);
		Assert.True(Host.FindAll<FadeAudio>().Single(a => a.name == "Stage2(Clone)").audio.isPlaying);
		Assert.Equal(2, Host.FindAll<Brick>().Count(b => b.IsGold()));

		Fire(new Vector3(0, -1, 0));
		Assert.Equal(LevelManager.LevelState.IN_TURN, level.GetCurrentLevelState());
		Brick lit = Host.FindAll<Brick>().First(b => !b.IsGold());
		Scenes.Collide(lit.gameObject, Ball().gameObject);
		EndTurn(Ball());
		Assert.Equal(9, level.GetNbProjectiles());
		Assert.False(lit);
		Assert.Equal(3, Host.FindAll<Brick>().Count);
		Assert.Equal(LevelManager.LevelState.BEGIN_TURN, level.GetCurrentLevelState());
		Assert.False(Host.FindAll<TrajectoryCannon>().Single().isCannonShot());
	}

	[Fact]
	public void TheCannonTurnsTowardTheMouseAndOnlyALaterReleaseOffTheSpellBarShoots()
	{
		LevelManager level = Scenes.Level();
		Scenes.Brick<Brick1Hit>(new Vector3(0, -1, 0));
		Host.Frame();
		Transform cannon = Host.FindAll<TrajectoryCannon>().Single().transform;
		Host.MoveMouse(Camera.main.WorldToScreenPoint(new Vector3(4, 4, 0)));
		Host.Frames(3);
		Assert.InRange(cannon.eulerAngles.z, 1f, 10f);
		Host.Release();
		Host.Frame();
		Assert.Null(Ball());
		Host.Frames(60);
		Assert.Equal(90f, cannon.eulerAngles.z, 1);
		Scenes.Click(Host.FindAll<Spell>().Single(s => s.GetSpellType() == Spell.SpellType.HOMING).transform.position);
		Assert.Null(Ball());
		Assert.Equal(LevelManager.LevelState.BEGIN_TURN, level.GetCurrentLevelState());
		Assert.NotNull(Fire(new Vector3(0, -1, 0)));
	}

	[Fact]
	public void TheLastShotLostOpensTheLoseMenu()
	{
		LevelManager level = Scenes.Level(nbProjectiles: 1);
		Scenes.Brick<Brick1Hit>(new Vector3(0, -1, 0));
		Fire(new Vector3(0, -1, 0));
		EndTurn(Ball());
		Assert.Equal(LevelManager.LevelState.LOSE, level.GetCurrentLevelState());
		Assert.Single(Host.FindAll<PopUpLose>());
	}
}
