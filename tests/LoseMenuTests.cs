/*
 * Loses a one-shot level by sending the ball out through the end trigger, then checks the lose
 * pop-up's buttons and a bought continue.
 */
using UnityEngine;
using Xunit;

public class LoseMenuTests : GameTest
{
	// A level whose only shot leaves at the bottom without lighting the gold.
	static LevelManager Lose()
	{
		// One shot and one gold brick that the shot never lights, so the end of the turn loses the
		// level.
		LevelManager level = Scenes.Level(nbGold: 1, nbProjectiles: 1);
		Scenes.Brick<Brick1Hit>(new Vector3(0, -1, 0));
		Host.Frames(70);
		Scenes.Shoot(new Vector3(0, -1, 0));
		Host.Frame();
		Scenes.Trigger(Host.FindAll<TriggerEnd>()[0].gameObject, Host.FindAll<Projectile>()[0].gameObject);
		Host.Frames(120);
		return level;
	}

	[Fact]
	public void AfterTheLastShotRetryReloadsAndMapLoadsTheMap()
	{
		// Each pass loses a fresh level: Map loads LevelSelect, then Retry reloads Level_001.
		foreach (var (button, scene) in new[] { ("Map", "LevelSelect"), ("Retry", "Level_001") })
		{
			LevelManager level = Lose();
			Assert.Equal(LevelManager.LevelState.LOSE, level.GetCurrentLevelState());
			Assert.True(Host.FindAll<PopUpLose>()[0].IsVisible());
			Scenes.ClickPopUp(button);
			Assert.Empty(Host.FindAll<PopUpLose>());
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void ABoughtContinueGivesThreeShotsAndANewTurn()
	{
		LevelManager level = Lose();
		level.PlayerBuyContinue();
		Assert.Equal(LevelManager.LevelState.BEGIN_TURN, level.GetCurrentLevelState());
		// A bought continue starts a new turn with 3 shots.
		Assert.Equal(3, level.GetNbProjectiles());
	}
}
