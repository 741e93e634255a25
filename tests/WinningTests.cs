/*
 * Tests for winning a level. Win builds a level with one gold brick, fires the ball, hits the gold
 * brick, waits for the winner menu and presses Next to reach LevelSelect. The menu is returned so
 * the tests can check its labels and the saved ghosts, progression, score and stars. The second
 * test first saves a higher progression and best score to show a replay keeps them.
 */
using UnityEngine;
using Xunit;
using static PlayingLevelTests;

public class WinningTests : GameTest
{
	// Plays `level` to the winner menu: one gold brick, and a plain one left unlit when `plain`.
	static MenuWinner Win(string level, bool plain)
	{
		LevelManager manager = Scenes.Level(nbGold: 1, level: level);
		Brick last = Scenes.Brick<Brick1Hit>(Vector3.zero);
		if (plain) Scenes.Brick<Brick1Hit>(Vector3.one);
		GameObject ball = Fire();
		// If the brick at the origin is not the gold one, the other brick is hit instead.
		if (!last.IsGold()) last = Host.FindAll<Brick>()[1];
		Assert.Single(Host.FindAll<LastBallEffect>());
		Scenes.Collide(last.gameObject, ball);
		Scenes.Collide(last.gameObject, ball);
		Assert.True(manager.IsWinner() && Time.timeScale < 0.05f);
		// After the win the time scale is below 0.05, so this waits up to 5000 frames for the
		// menu, then 120 more before it is read.
		for (int i = 0; i < 5000 && Host.FindAll<MenuWinner>().Count == 0; i++) Host.Frame();
		Host.Frames(120);
		MenuWinner menu = Host.FindAll<MenuWinner>()[0];
		Scenes.Click(Host.FindAll<PopupWinner>()[0].buttonNext.transform.position);
		// Waits up to 600 frames for the scene to leave the level.
		for (int i = 0; i < 600 && Application.loadedLevelName == level; i++) Host.Frame();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		return menu;
	}

	[Fact]
	public void TheLastGoldWinsOnceShowsTheMenuAndNextSavesAndLoadsTheMap()
	{
		MenuWinner menu = Win("Level_001", plain: true);
		Assert.Equal("101000", menu.score.text);
		Assert.EndsWith("10", menu.lifeBonus.text);
		Assert.True(menu.star2.activeSelf && !menu.star3.activeSelf);
		Assert.Equal(1, SavedProperties.GetNbGhostsCaptured());
		Assert.Equal(2, SavedProperties.GetProgression());
		Assert.Equal(101000, SavedProperties.GetScore(1));
		Assert.Equal(2, SavedProperties.GetStarsInLevel(1));
		Assert.Equal(1, SavedProperties.GetRemainingLife());
	}

	[Fact]
	public void AReplayKeepsTheFurtherProgressionAndAHigherBestScore()
	{
		// These exceed what a win of Level_002 gives, so the asserts show the win does not lower
		// them.
		SavedProperties.SetProgression(5);
		SavedProperties.SaveScore(2, 200000);
		Assert.True(Win("Level_002", plain: false).star3.activeSelf);
		Assert.Equal(5, SavedProperties.GetProgression());
		Assert.Equal(200000, SavedProperties.GetScore(2));
		Assert.Equal(3, SavedProperties.GetStarsInLevel(2));
	}
}
