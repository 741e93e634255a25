/*
 * OpenPause builds a level, waits 70 frames, clicks the MenuInGame object and waits 120 frames for
 * the pause pop-up. The tests check that pausing sets the time scale to 0 and Back restores the
 * default, and that Retry, Map and TitleScreen each load their scene after the fade. They also
 * check that clicks made while the menu is open neither close it nor reach the level, and that the
 * keys drive the selection.
 */
using UnityEngine;
using Xunit;

public class PauseMenuTests : GameTest
{
	static PopUpInGame OpenPause()
	{
		Scenes.Level();
		Host.Frames(70);
		Scenes.Click(Host.FindAll<MenuInGame>()[0].transform.position);
		Host.Frames(120);
		return Host.FindAll<PopUpInGame>()[0];
	}

	[Fact]
	public void BackOpensThePauseMenuAndItsBackResumes()
	{
		PopUpInGame pause = OpenPause();
		Assert.True(pause.IsVisible());
		Assert.Equal(0f, Time.timeScale);
		Scenes.ClickPopUp("Back");
		Assert.False(pause.IsVisible());
		Assert.Equal(LevelSelectManager.GetDefaultTimeScale(), Time.timeScale);
	}

	[Fact]
	public void RetryMapAndTitleLoadTheirSceneAfterTheFade()
	{
		// With 0 lives, Retry loads LevelSelect instead of the level.
		foreach (var (button, lives, scene) in new[] { ("Retry", 3, "Level_001"), ("Retry", 0, "LevelSelect"), ("Map", 3, "LevelSelect"), ("TitleScreen", 3, "TitleScreen") })
		{
			SavedProperties.SetRemainingLife(lives);
			OpenPause();
			Scenes.Click(Scenes.PopUpButton(button).transform.position);
			Assert.Equal(LevelSelectManager.GetDefaultTimeScale(), Time.timeScale);
			// The level's LevelManager is still present right after the click and gone 120 frames
			// later, along with the old scene.
			Assert.NotEmpty(Host.FindAll<LevelManager>());
			Host.Frames(120);
			Assert.Empty(Host.FindAll<LevelManager>());
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheLevelUnderneathGetsNoClicksWhileOpen()
	{
		PopUpInGame pause = OpenPause();
		Scenes.Click(Host.FindAll<MenuInGame>()[0].transform.position);
		// The second click aims at a point below the cannon, but no projectile appears and the
		// turn stays at BEGIN_TURN.
		Scenes.Click(new Vector3(0, -2, 0));
		Host.Frames(60);
		Assert.True(pause.IsVisible());
		Assert.Empty(Host.FindAll<Projectile>());
		Assert.Equal(LevelManager.LevelState.BEGIN_TURN, LevelManager.GetInstance().GetCurrentLevelState());
	}

	[Fact]
	public void ArrowsMoveTheSelectionAndReturnPressesIt()
	{
		OpenPause();
		Assert.Equal("Map", ButtonMgr.GetCurrentButtonInSelection().name);
		Host.PressKey(KeyCode.DownArrow);
		Host.Frame();
		Assert.Equal("TitleScreen", ButtonMgr.GetCurrentButtonInSelection().name);
		Assert.True(Scenes.PopUpButton("TitleScreen").overlay.activeSelf);
		Host.PressKey(KeyCode.Return);
		Host.Frames(120);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}
}
