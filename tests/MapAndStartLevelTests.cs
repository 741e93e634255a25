/*
 * Builds level-select map scenes and checks them. Stars writes star keys into PlayerPrefs, and Map
 * then saves a progression, clears to the LevelSelect scene and adds a camera carrying the map
 * manager, the start panel prefab and one button per level. After a frame the tests check several
 * things: which buttons stay and how they look, arrow keys, drags and the wheel moving the camera,
 * the start panel opening and loading a level, and ambient light and clouds following the
 * progression. CamX and Panel read the main camera's x and the manager's start panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapAndStartLevelTests : GameTest
{
	// The map scene: its camera, and a level button for each level given, 5 units apart from x 100.
	internal static LevelButton[] Map(int progression, params int[] levels)
	{
		SavedProperties.SetProgression(progression);
		Host.Clear("LevelSelect");
		GameObject cam = Scenes.Make("Main Camera", new Vector3(0, 0, -10));
		cam.AddComponent<Camera>();
		cam.AddComponent<Rigidbody>();
		cam.AddComponent<ConfigurableJoint>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<FadeAudio>();
		cam.AddComponent<LevelSelectCamDpct>();
		// The panel prefab is set while the camera is still inactive, so it is in place before
		// Wake runs the camera's scripts.
		cam.AddComponent<LevelSelectManagerZFest>().GameObjectMenuSpinStartLevel = StartPanelPrefab();
		Scenes.Wake(cam);
		// Index i puts level n at x 100 + 5i, so levels 1 to 5 sit at x 100, 105, 110, 115 and
		// 120. ToArray creates every button here, inside Map.
		return levels.Select((n, i) => LevelButton(n, new Vector3(100 + 5 * i, 2, 0))).ToArray();
	}

	static LevelButton LevelButton(int n, Vector3 position)
	{
		// The level number is appended to "Button_Level_00", so level 7 is named Button_Level_007.
		// It is also the id, and its digits are the label.
		LevelButton b = Scenes.Button<LevelButton>("Button_Level_00" + n, n, n.ToString(), position);
		b.Bg = Scenes.Wake(Scenes.Make("Bg", position, b.transform));
		b.Bg.AddComponent<Renderer>();
		// Star0 to Star2 are woken under the button, so each starts active until the button sets
		// them.
		b.objStars = new[] { 0, 1, 2 }.Select(i => Scenes.Wake(Scenes.Make("Star" + i, position, b.transform))).ToArray();
		b.matLevelFinished = new Material("Finished");
		b.matLevelFinishedGold = new Material("FinishedGold");
		return b;
	}

	// The map's start panel prefab, kept under an inactive holder as an asset out of play.
	static GameObject StartPanelPrefab()
	{
		GameObject holder = Scenes.Make("Prefabs", Vector3.zero);
		GameObject panel = Scenes.Wake(Scenes.Make("MenuStartLevel", Vector3.zero, holder.transform));
		StartLevel start = panel.AddComponent<StartLevel>();
		start.closeButton = Scenes.Wake(Scenes.Make("Close", new Vector3(-1.5f, 0, -1), panel.transform));
		start.confirmButton = Scenes.Wake(Scenes.Make("Confirm", new Vector3(1.5f, 0, -1), panel.transform));
		start.closeButton.AddComponent<BoxCollider>();
		start.confirmButton.AddComponent<BoxCollider>();
		start.titleText = Scenes.Wake(Scenes.Make("Title", Vector3.zero, panel.transform)).AddComponent<TextMesh>();
		return panel;
	}

	static void Stars(string level, params int[] stars)
	{
		// Each star s sets key level + "_stars_" + s to 1. For example, Level_002 with 1 and 3
		// writes Level_002_stars_1 and Level_002_stars_3.
		foreach (int s in stars) PlayerPrefs.SetInt(level + "_stars_" + s, 1);
	}

	static float CamX { get { return Camera.main.transform.position.x; } }

	static StartLevel Panel { get { return LevelSelectManager.GetInstance().GetSpinStartLevel(); } }

	[Fact]
	public void TheMapShowsUnlockedLevelsAndArrowsMoveTheSelection()
	{
		Stars("Level_001", 1, 2, 3);
		Stars("Level_002", 1, 3);
		// Progression 3 over levels 1 to 5 is expected to unlock only the first three. The later
		// two are destroyed by the first frame, which Unity's null check on b[3] and b[4] detects.
		LevelButton[] b = Map(3, 1, 2, 3, 4, 5);
		Host.Frame();
		Assert.True(b[3] == null && b[4] == null);
		// Three stars give the gold finished material, two stars the plain one, and none leave the
		// button unfinished.
		Assert.Equal("FinishedGold", b[0].Bg.renderer.sharedMaterial.name);
		Assert.Equal("Finished", b[1].Bg.renderer.sharedMaterial.name);
		Assert.NotEqual("Finished", b[2].Bg.renderer.sharedMaterial.name);
		// Stars 1 and 3 were saved for level 2, yet the first two star objects show, so the count
		// is what is shown.
		Assert.Equal(new[] { true, true, false }, b[1].objStars.Select(s => s.activeSelf));
		Assert.All(b[2].objStars, s => Assert.False(s.activeSelf));
		Assert.Same(b[2], ButtonMgr.GetCurrentButtonInSelection());
		// Selection starts on the progression's level, 3, and the camera centres on its button at
		// x 110.
		Assert.Equal(110, CamX);
		Host.PressKey(KeyCode.LeftArrow);
		Host.Frames(60);
		Assert.Same(b[1], ButtonMgr.GetCurrentButtonInSelection());
		// After 60 frames the camera is still between level 3 at 110 and level 2 at 105, moving
		// toward 105.
		Assert.InRange(CamX, 105.01f, 109.9f);
	}

	[Fact]
	public void ADragMovesTheCameraWithinTheMap()
	{
		Map(5, 1, 2, 3, 4, 5);
		Host.Frame();
		// Progression 5 starts the camera on level 5 at x 120.
		Assert.Equal(120, CamX);
		Host.MoveMouse(new Vector3(900, 300, 0));
		Host.Press();
		// The mouse moves from screen x 900 to 100 in steps of 20, so a leftward drag lasts 40
		// frames.
		for (int x = 900; x > 100; x -= 20)
		{
			Host.MoveMouse(new Vector3(x, 300, 0));
			Host.Frame();
		}
		Host.Release();
		Host.Frames(120);
		Assert.True(CamX > 120);
		// The drag pushes the camera right past 120, but the view's right edge stays at or below
		// 127.55.
		Assert.True(CamUtils.GetRightViewPos() <= 127.55f);
	}

	[Fact]
	public void TheWheelZoomsWithinItsBounds()
	{
		Map(1, 1);
		Camera.main.orthographicSize = 8;
		Host.Frame();
		foreach (float wheel in new[] { 1f, 1f, -1f, -1f })
		{
			Host.Scroll(wheel);
			Host.Frame();
		}
		// In twice by 0.3, then out once: 0.33 below the starting size is as far out as it goes.
		Assert.Equal(7.7f, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void AmbientLightAndCloudsFollowProgression()
	{
		// Ambient light starts black, so the expected colour can only have come from the map.
		RenderSettings.ambientLight = Color.black;
		Map(30, 30);
		Cloud passed = new GameObject("Cloud").AddComponent<Cloud>();
		passed.maxLevelBeforeDestroying = 29;
		Cloud ahead = new GameObject("Cloud").AddComponent<Cloud>();
		// With progression 30, a cloud with limit 29 is destroyed and one with limit 30 stays.
		ahead.maxLevelBeforeDestroying = 30;
		Host.Frame();
		Assert.True(passed == null);
		Assert.True(ahead != null);
		Assert.Equal(new Color(0.3921569f, 0.3686275f, 1.0f), RenderSettings.ambientLight);
	}

	[Fact]
	public void APressOnALevelOpensOneStartPanelAndConfirmLoadsTheLevel()
	{
		LevelButton[] b = Map(3, 1, 2, 3);
		Host.Frame();
		Scenes.Click(b[1].transform.position);
		Host.Frame();
		StartLevel panel = Panel;
		Assert.Equal("2", panel.titleText.text);
		Scenes.Click(b[2].transform.position);
		// A second level click while the panel is open reuses the same panel, and no second one
		// becomes active.
		Assert.Same(panel, Panel);
		Assert.Single(Host.FindAll<StartLevel>(), s => s.gameObject.activeInHierarchy);
		Host.Frames(150);
		Scenes.Click(panel.confirmButton.transform.position);
		Host.Frames(30);
		// Thirty frames after Confirm the map is still loaded while it fades, and Level_002 has
		// loaded 90 frames later.
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Host.Frames(90);
		Assert.Equal("Level_002", Application.loadedLevelName);
	}

	[Fact]
	public void ReturnOnLevelOneGoesThroughItsCutscene()
	{
		// The reset to 0 shows that the 1 read at the end was set by this path.
		CutScene.nextLevelToLoad = 0;
		LevelButton[] b = Map(1, 1);
		Host.Frame();
		Scenes.Click(b[0].transform.position);
		Host.Frames(150);
		Host.PressKey(KeyCode.Return);
		Host.Frames(120);
		Assert.Equal("CutScene_001", Application.loadedLevelName);
		Assert.Equal(1, CutScene.nextLevelToLoad);
	}

	[Fact]
	public void EscapeDismissesThePanelAndItsBackdrop()
	{
		LevelButton[] b = Map(2, 1, 2);
		Host.Frame();
		Scenes.Click(b[0].transform.position);
		Host.Frames(150);
		Host.PressKey(KeyCode.Escape);
		Host.Frames(180);
		Assert.True(Panel == null);
		// Escape removes both the panel and every FadeScreen, and a later click still opens a new
		// panel for level 2.
		Assert.Empty(Host.FindAll<FadeScreen>());
		Scenes.Click(b[1].transform.position);
		Host.Frame();
		Assert.Equal("2", Panel.titleText.text);
	}

	[Fact]
	public void ALockedWorldTellsTheStarsMissingAndOpensNoPanel()
	{
		Stars("Level_001", 1, 2, 3);
		LevelButton[] b = Map(40, 40);
		Host.Frame();
		Scenes.Click(b[0].transform.position);
		Host.Frame();
		Assert.True(Panel == null);
		// At progression 40 with three stars saved, clicking level 40 opens the unlock-world
		// pop-up instead of the panel, and its text ends with the stars missing.
		Assert.EndsWith("57.", Host.FindAll<PopUpUnlockWorld>().Single().desc.text);
	}
}
