/*
 * Builds the cutscene scene with a given next level, clicks anywhere, and checks which scene loads
 * after the fade and which time scale is kept.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CutSceneTests : GameTest
{
	// The cutscene scene: a camera and the CutScene with its music, given the level to load next.
	static void CutScene(int next)
	{
		// global:: is needed because the helper method named CutScene hides the type inside this
		// class.
		global::CutScene.nextLevelToLoad = next;
		Host.Clear("CutScene_001");
		Scenes.MainCamera();
		GameObject go = new GameObject("CutScene");
		go.AddComponent<AudioSource>();
		go.AddComponent<CutScene>();
	}

	static void ClickAnywhere()
	{
		Host.MoveMouse(new Vector3(500, 400, 0));
		Host.Press();
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	[Fact]
	public void AClickFadesOutAndLoadsTheGivenLevel()
	{
		CutScene(7);
		Host.Frame();
		ClickAnywhere();
		Host.Frames(30);
		Assert.Equal("CutScene_001", Application.loadedLevelName);
		Host.Frames(60);
		// Level 7 loads as "Level_007", once the fade has run.
		Assert.Equal("Level_007", Application.loadedLevelName);
	}

	[Fact]
	public void AfterTheLastLevelTheMapLoadsOnceAtTheEarlierTimeScale()
	{
		CutScene(-1);
		Time.timeScale = 1.75f;
		Host.Frame();
		// The cutscene runs at time scale 1; with -1 the map loads afterwards with the 1.75 set
		// before.
		Assert.Equal(1, Time.timeScale);
		ClickAnywhere();
		ClickAnywhere();
		// Two clicks start only one fade toward alpha 1.
		Assert.Single(Host.FindAll<FadeScreen>(), f => f.m_AlphaGoal == 1);
		Host.Frames(90);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(1.75f, Time.timeScale);
	}
}
