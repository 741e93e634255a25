/*
 * Plays one turn of a level to its end and reads BrickMgr's private clearing timer by reflection
 * before and after the next shot starts a turn.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Where the scripts' own parts meet: the turn's start reaches BrickMgr through LevelManager.InTurn.
public class JoinedPartsTests : GameTest
{
	static float ClearingTimer()
	{
		// The field is read by name, so if it is renamed GetField returns null and the test
		// throws.
		FieldInfo timer = typeof(BrickMgr).GetField("currentTimeBeforeAutoDestroyBrickToDelete", BindingFlags.NonPublic | BindingFlags.Instance);
		return (float)timer.GetValue(BrickMgr.GetInstance());
	}

	[Fact]
	public void ATurnStartsWithAFreshClearingTimer()
	{
		LevelManager level = Scenes.Level(nbGold: 1);
		Scenes.Brick<Brick1Hit>(new Vector3(0, -1, 0));
		Scenes.Brick<Brick1Hit>(new Vector3(2, -1, 0));
		Host.Frames(70);
		Scenes.Shoot(new Vector3(0, -1, 0));
		Host.Frames(8);
		Scenes.Trigger(Host.FindAll<TriggerEnd>()[0].gameObject, Host.FindAll<Projectile>()[0].gameObject);
		Host.Frames(10);
		Assert.Equal(LevelManager.LevelState.BEGIN_TURN, level.GetCurrentLevelState());
		// The timer grows while the level waits in BEGIN_TURN and is back under 0.05 as soon as
		// the shot puts the level IN_TURN.
		Assert.True(ClearingTimer() > 0.1f);

		Scenes.Shoot(new Vector3(0, -1, 0));
		Assert.Equal(LevelManager.LevelState.IN_TURN, level.GetCurrentLevelState());
		Assert.True(ClearingTimer() < 0.05f);
	}
}
