using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSmokeTests : GameTest
{
	[Fact]
	public void AShotLightsABrickAndTheTurnEnds()
	{
		LevelManager level = Scenes.Level(nbGold: 1);
		Brick1Hit gold = Scenes.Brick<Brick1Hit>(new Vector3(0, -1, 0));
		Scenes.Brick<Brick1Hit>(new Vector3(2, -1, 0));
		Host.Frames(70);
		Assert.Equal(LevelManager.LevelState.BEGIN_TURN, level.GetCurrentLevelState());
		Scenes.Shoot(new Vector3(0, -1, 0));
		Assert.Equal(LevelManager.LevelState.IN_TURN, level.GetCurrentLevelState());
		Projectile ball = Host.FindAll<Projectile>().Single();
		Scenes.Collide(Host.FindAll<Brick>().First(b => !b.IsGold()).gameObject, ball.gameObject);
		Host.Frame();
		TriggerEnd bottom = Host.FindAll<TriggerEnd>().Single();
		Scenes.Trigger(bottom.gameObject, ball.gameObject);
		Host.Frames(120);
		Assert.Equal(9, level.GetNbProjectiles());
		Assert.Equal(LevelManager.LevelState.BEGIN_TURN, level.GetCurrentLevelState());
	}
}
