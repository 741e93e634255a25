/*
 * Runs the splash screen and the title menu. A first launch is expected to save progression 1 with
 * sound and music on, a saved progression is kept, and TitleScreen loads only once the fade-out
 * ends. Title builds the title scene with sound on, six buttons at x -5 to 5 in steps of 2 with
 * Confirm and Cancel left inactive, and a TitleScreen given four of them, then runs one frame. The
 * title tests cover sound toggles, Play, deleting the save, a seven-press unlock and keyboard
 * selection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SplashAndTitleTests : GameTest
{
	[Fact]
	public void FirstLaunchSavesDefaultsAndTheTitleLoadsAfterTheFades()
	{
		new GameObject("Splash").AddComponent<SplashScreen>();
		Host.Frame();
		Assert.Equal(1, SavedProperties.GetProgression());
		Assert.Equal(1, PlayerPrefs.GetInt("FX_ON"));
		Assert.Equal(1, PlayerPrefs.GetInt("MUSIC_ON"));
		Host.Frames(180);
		FadeScreen fadeOut = Host.FindAll<FadeScreen>().Single();
		Assert.Equal(1, fadeOut.m_AlphaGoal);
		// The title must not load while the fade-out runs, waiting at most 300 frames, and it has
		// loaded 20 frames after it ends.
		for (int i = 0; i < 300 && !fadeOut.isFinished(); i++)
		{
			Assert.NotEqual("TitleScreen", Application.loadedLevelName);
			Host.Frame();
		}
		Host.Frames(20);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void ASavedProgressionIsKept()
	{
		SavedProperties.SetProgression(5);
		new GameObject("Splash").AddComponent<SplashScreen>();
		Host.Frame();
		Assert.Equal(5, SavedProperties.GetProgression());
		// With a progression already saved the defaults are not written, so the missing MUSIC_ON
		// key reads 0.
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_ON"));
	}

	// The title scene: buttons 1 Play, 2 Delete, 3 Confirm, 4 Cancel (inactive), 5 Music, 6 SFX.
	static ButtonNav[] Title()
	{
		FXManager.SetMusicEnable(true);
		FXManager.SetFXEnable(true);
		Scenes.MainCamera();
		string[] labels = { "", "Play", "Delete", "Confirm", "Cancel", "Music", "SFX" };
		ButtonNav[] b = new ButtonNav[7];
		for (int id = 1; id <= 6; id++)
			b[id] = Scenes.Button<ButtonNav>("Button" + id, id, labels[id], new Vector3(2 * id - 7, 0, 0), id != 3 && id != 4);
		GameObject go = Scenes.Make("TitleScreen", Vector3.zero);
		go.AddComponent<AudioSource>();
		TitleScreen title = go.AddComponent<TitleScreen>();
		title.ConfirmSave = b[3];
		title.CancelSave = b[4];
		title.Music = b[5];
		title.SFX = b[6];
		Scenes.Wake(go);
		Host.Frame();
		return b;
	}

	static void Click(ButtonNav button, int times = 1)
	{
		for (int i = 0; i < times; i++) Scenes.Click(button.transform.position);
	}

	[Fact]
	public void TitleMenuSwitchesSoundAndPlayFadesToTheMap()
	{
		ButtonNav[] b = Title();
		Assert.Equal("Music ON", b[5].GetLabel());
		Click(b[5]);
		Assert.Equal("Music OFF", b[5].GetLabel());
		Assert.False(FXManager.IsMusicOn());
		Assert.False(Host.FindAll<TitleScreen>().Single().audio.isPlaying);
		Click(b[6]);
		Assert.Equal("SFX OFF", b[6].GetLabel());
		Assert.False(FXManager.IsFXOn());
		Click(b[1]);
		Host.Frames(30);
		// Thirty frames after Play no scene has loaded yet, and LevelSelect has loaded 60 frames
		// later.
		Assert.Equal("", Application.loadedLevelName);
		Host.Frames(60);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void DeleteAsksCancelHidesConfirmWipesAndReinitialises()
	{
		ButtonNav[] b = Title();
		SavedProperties.SetProgression(9);
		SavedProperties.AddNbGhostsCaptured(5);
		// Sound is turned off first, so that turning it back on shows the reset.
		Click(b[5]);
		Click(b[6]);
		Click(b[2]);
		Assert.True(b[3].gameObject.activeSelf && b[4].gameObject.activeSelf);
		Click(b[4]);
		Assert.False(b[3].gameObject.activeSelf || b[4].gameObject.activeSelf);
		Assert.Equal(9, SavedProperties.GetProgression());
		Click(b[2]);
		Click(b[3]);
		Assert.False(b[3].gameObject.activeSelf);
		// Confirm resets progression to 1, ghosts to 0 and sound to on, and relabels both buttons.
		Assert.Equal(1, SavedProperties.GetProgression());
		Assert.Equal(0, SavedProperties.GetNbGhostsCaptured());
		Assert.True(FXManager.IsFXOn() && FXManager.IsMusicOn());
		Assert.Equal("Music ON", b[5].GetLabel());
		Assert.Equal("SFX ON", b[6].GetLabel());
		Assert.True(Host.FindAll<TitleScreen>().Single().audio.isPlaying);
	}

	[Fact]
	public void SevenSfxPressesThenDeleteUnlockAllButEightDoNot()
	{
		ButtonNav[] b = Title();
		SavedProperties.SetProgression(4);
		Click(b[6], 8);
		Click(b[2]);
		// After eight SFX presses Delete keeps progression 4, and Cancel then closes the prompt.
		Assert.Equal(4, SavedProperties.GetProgression());
		Click(b[4]);
		Click(b[6], 7);
		Click(b[2]);
		// Seven presses followed by Delete set progression 101 and 1000 ghosts.
		Assert.Equal(101, SavedProperties.GetProgression());
		Assert.Equal(1000, SavedProperties.GetNbGhostsCaptured());
	}

	[Fact]
	public void ArrowsMoveTheSelectionAndReturnPressesIt()
	{
		ButtonNav[] b = Title();
		Assert.True(b[1].overlay.activeSelf);
		Host.PressKey(KeyCode.RightArrow);
		Host.Frame();
		Assert.Same(b[2], ButtonMgr.GetCurrentButtonInSelection());
		Assert.True(b[2].overlay.activeSelf && !b[1].overlay.activeSelf);
		Host.PressKey(KeyCode.UpArrow);
		Host.Frame();
		Host.PressKey(KeyCode.LeftArrow);
		Host.Frame();
		// Up then Left from Delete lands on SFX, button 6, and Return presses it.
		Assert.Same(b[6], ButtonMgr.GetCurrentButtonInSelection());
		Host.PressKey(KeyCode.Return);
		Host.Frame();
		Assert.Equal("SFX OFF", b[6].GetLabel());
	}
}
