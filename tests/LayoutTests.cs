/*
 * Sets a screen size, puts the camera at (1, 2) with CamConstantWidth, adds each layout script on
 * its own object, and after one frame checks positions and scales against formulas in the visible
 * height h and the aspect.
 */
using UnityEngine;
using Xunit;
using static AnimationTests;

// Objects placed and scaled from the camera and the screen.
public class LayoutTests : GameTest
{
	/// <summary>
	/// Compares only x and y, each within 0.001.
	/// </summary>
	static void Near(float x, float y, Vector3 v) { AnimationTests.Near(x, v.x, 0.001f); AnimationTests.Near(y, v.y, 0.001f); }

	// CamConstantWidth keeps the view 5.63 wide (size 5 at aspect 0.563); h is the height it leaves.
	[Theory]
	[InlineData(1024, 768, 4.2225f)]
	[InlineData(540, 960, 10.00889f)]
	public void TheLayoutFitsTheCameraOnALandscapeAndAPortraitScreen(int width, int height, float h)
	{
		Host.SetScreen(width, height);
		// h = 5.63 / aspect: 1024 x 768 gives 5.63 / 1.3333 = 4.2225, and 540 x 960 gives 5.63 /
		// 0.5625 = 10.00889.
		float aspect = width / (float)height, stretched = 0.563f / aspect;
		Camera cam = Scenes.MainCamera();
		cam.transform.position = new Vector3(1, 2, -10);
		cam.gameObject.AddComponent<CamConstantWidth>();
		Transform bg = On<Bg>(Vector3.forward).transform;
		Transform bottom = On<FitInScreen>(default, 2).transform;
		FitInScreen top = On<FitInScreen>();
		top.verticalAlign = FitInScreen.alignVert.TOP; top.stretchY = true;
		Hud3D hud = On<Hud3D>();
		hud.y = -0.5f;
		RelativeCamPos corner = On<RelativeCamPos>();
		corner.mRefPos = RelativeCamPos.refPos.BOTTOM_LEFT; corner.mPos = new Vector3(0.1f, 0.2f); corner.mScale = new Vector3(0.2f, 0.1f);
		Renderer tile = On<Renderer>();
		tile.gameObject.AddComponent<DynamicTile>();
		GameObject gui = Scenes.Make("Logo", Vector3.zero);
		gui.AddComponent<GUITexture>().texture = ((GameObject)Resources.Load("GUIFadeScreenOff")).guiTexture.texture;
		gui.AddComponent<GuiTextureKeepRatio>().m_bKeepWidth = true;
		Scenes.Wake(gui);
		Host.Frame();

		// The background covers the whole view and sits at the camera's x and y, keeping its own z
		// of 1.
		Near(5.63f, h, bg.localScale);
		Assert.Equal(new Vector3(1, 2, 1), bg.position);
		Near(5.63f, 5.63f, bottom.localScale);
		// bottom is a 5.63 square whose lower edge meets the view's bottom, so its centre is
		// 2.815, half of 5.63, above it.
		Near(1, 2 - h / 2 + 2.815f, bottom.position);
		Near(5.63f, stretched, top.transform.localScale);
		// top keeps the full width, is stretched in height to 0.563 / aspect, and has its upper
		// edge on the view's top.
		Near(1, 2 + h / 2 - stretched / 2, top.transform.position);
		Near(2.4075f, 2 - h / 4, hud.transform.position);
		// mPos is scaled by h from the bottom-left corner: x is 1 - 2.815 + 0.1h, and y is 2 - h/2
		// + 0.2h = 2 - 0.3h; mScale is scaled by h as well.
		Near(0.1f * h - 1.815f, 2 - 0.3f * h, corner.transform.position);
		Near(0.2f * h, 0.1f * h, corner.transform.localScale);
		Near(aspect / 0.563f, 1, tile.material.mainTextureScale);
		// The GUI texture keeps its width and takes the screen's aspect as its height.
		Near(1, aspect, gui.transform.localScale);
	}

	[Fact]
	public void TheStartPanelRisesIntoPlaceAndLeavesDownwardAndBordersKeepTheirScale()
	{
		Scenes.MainCamera().transform.position = new Vector3(1, 2, -10);
		ButtonMgr.CreateInstance();
		FullWidthSpin panel = On<FullWidthSpin>();
		GameObject bar = Scenes.Make("Bar", Vector3.zero);
		bar.transform.localScale = new Vector3(4, 1, 1);
		KeepOriginalBorderScale borders = bar.AddComponent<KeepOriginalBorderScale>();
		borders.keepHeight = true;
		borders.center = Scenes.Make("Center", Vector3.zero, bar.transform);
		borders.center.transform.localScale = new Vector3(0.5f, 1, 1);
		borders.borderLeft = Scenes.Make("Left", new Vector3(7, 0, 0), bar.transform);
		borders.borderRight = Scenes.Make("Right", Vector3.zero, bar.transform);
		borders.borderRight.transform.rotation = Quaternion.Euler(0, 180, 0);
		Scenes.Wake(bar);
		Host.Frame();
		// The panel starts near y -8 at scale 0.911; the two borders sit at x ±2.5 with a world
		// scale of 1 despite the bar's scale of 4.
		Assert.InRange(panel.transform.position.y, -8, -7.9f);
		Near(0.911f, 0.911f, panel.transform.localScale);
		Near(-2.5f, 0, borders.borderLeft.transform.position);
		Near(1, 1, borders.borderLeft.transform.lossyScale);
		Near(2.5f, 0, borders.borderRight.transform.position);
		panel.Dismiss();
		Host.Frames(130);
		// After the first Dismiss and 130 frames the panel stands at the camera's x and y; a
		// second Dismiss sends it down, and it is destroyed 130 frames later.
		Near(1, 2, panel.transform.position);
		panel.Dismiss();
		Host.Frames(20);
		Assert.InRange(panel.transform.position.y, -7.95f, 1.9f);
		Host.Frames(110);
		Assert.True(!panel);
	}
}
