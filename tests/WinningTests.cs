using System.Linq;
using UnityEngine;
using Xunit;

public class WinningTests : GameTest
{
	// Plays `level` with one gold brick (and a plain one when `plain`) to the winner menu.
	static LevelManager Win(string level, bool plain)
	{
		LevelManager manager = Scenes.Level(nbGold: 1, level: level);
		Scenes.Brick<Brick1Hit>(new Vector3(0, -1, 0));
		if (plain) Scenes.Brick<Brick1Hit>(new Vector3(2, -1, 0));
		GameObject ball = PlayingLevelTests.Fire(Vector3.zero).gameObject;
		Brick last = Host.FindAll<Brick>().Single(b => b.IsGold());
		Host.Frame();
		Assert.Single(Host.FindAll<LastBallEffect>());
		Scenes.Collide(last.gameObject, ball);
		Scenes.Collide(last.gameObject, ball);
		Assert.Equal(LevelManager.LevelState.WINNER, manager.GetCurrentLevelState());
		Assert.True(Time.timeScale < 0.05f);
		for (int i = 0; i < 5000 && Host.FindAll<MenuWinner>().Count == 0; i++) Host.Frame();
		Host.Frames(120);
		return manager;
	}

	static void Next()
	{
		Scenes.Click(Host.FindAll<PopupWinner>().Single().buttonNext.transform.position);
		for (int i = 0; i < 600 && Application.loadedLevelName != "LevelSelect"; i++) Host.Frame();
	}

	[Fact]
	public void TheLastGoldWinsOnceShowsTheMenuAndNextSavesAndLoadsTheMap()
	{
		Win("Level_001", plain: true);
		MenuWinner menu = Host.FindAll<MenuWinner>().Single();
		Assert.Equal("101000", menu.score.text);
		Assert.EndsWith("10", menu.lifeBonus.text);
		Assert.True(menu.star2.activeSelf);
		Assert.False(menu.star3.activeSelf);
		Next();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(1, SavedProperties.GetNbGhostsCaptured());
		Assert.Equal(2, SavedProperties.GetProgression());
		Assert.Equal(101000, SavedProperties.GetScore(1));
		Assert.Equal(2, SavedProperties.GetStarsInLevel(1));
		Assert.Equal(1, SavedProperties.GetRemainingLife());
	}

	[Fact]
	public void AReplayKeepsTheFurtherProgressionAndAHigherBestScore()
	{
		SavedProperties.SetProgression(5);
		SavedProperties.SaveScore(2, 200000);
		Win("Level_002", plain: false);
		Assert.True(Host.FindAll<MenuWinner>().Single().star3.activeSelf);
		Next();
		Assert.Equal(5, SavedProperties.GetProgression());
		Assert.Equal(200000, SavedProperties.GetScore(2));
		Assert.Equal(3, SavedProperties.GetStarsInLevel(2));
	}
}
