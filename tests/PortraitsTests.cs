using UnityEngine;
using Xunit;

// Job 18: level portraits stacked beside their level button, fanned out by a click.
public class PortraitsTests : GameTest
{
	static Portrait NewPortrait(int level)
	{
		GameObject go = Scenes.Make("Portrait", new Vector3(0, 0, -1));
		Portrait portrait = go.AddComponent<Portrait>();
		portrait.textWhite = Scenes.Make("White", Vector3.zero, go.transform).AddComponent<TextMesh>();
		portrait.textBlack = Scenes.Make("Black", Vector3.zero, go.transform).AddComponent<TextMesh>();
		portrait.SetLevel(level);
		return portrait;
	}

	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

	[Fact]
	public void PortraitsStackBesideTheirButtonAndAClickFansThemOut()
	{
		Scenes.MainCamera();
		new GameObject("Button_Level_007").transform.position = new Vector3(2, 1, 0);
		LevelSelectManager map = Scenes.Make("Map", Vector3.zero).AddComponent<LevelSelectManagerZFest>();
		LevelPortraits stack = map.InstantiateLevelPortrait();
		Portrait first = NewPortrait(7), second = NewPortrait(7);
		Near(new Vector3(1.5f, 0.25f, -1), first.transform.position);
		stack.AddPortrait(first);
		stack.AddPortrait(first);
		stack.AddPortrait(second);
		Host.Frame();
		Near(new Vector3(2, 1, -1), stack.transform.position);
		Near(new Vector3(1.25f, 1.5f, -1), first.transform.position);
		Near(new Vector3(1.1f, 1.65f, -1.2f), second.transform.position);

		second.OnEventMouseUp();
		Host.Frames(30);
		Assert.False(first.textWhite.gameObject.activeSelf);
		Host.Frames(40);
		Near(new Vector3(2, 2, -1), first.transform.position);
		Near(new Vector3(2, 2.85f, -1.2f), second.transform.position);
		Assert.True(first.textWhite.gameObject.activeSelf && second.textBlack.gameObject.activeSelf);

		first.OnEventMouseUp();
		Host.Frame();
		Assert.False(second.textWhite.gameObject.activeSelf);
		Host.Frames(70);
		Near(new Vector3(1.25f, 1.5f, -1), first.transform.position);
		Near(new Vector3(1.1f, 1.65f, -1.2f), second.transform.position);
	}

	[Fact]
	public void LeftOfCentreStacksLeanRightAndAClickMidwayTurnsBackSmoothly()
	{
		new GameObject("Button_Level_042").transform.position = new Vector3(-3, 0, 0);
		LevelPortraits stack = new GameObject("LevelPortraits").AddComponent<LevelPortraits>();
		Portrait portrait = NewPortrait(42);
		Near(new Vector3(-2.5f, -0.75f, -1), portrait.transform.position);
		stack.AddPortrait(portrait);
		Near(new Vector3(-2.25f, 0.5f, -1), portrait.transform.position);
		portrait.OnEventMouseUp();
		Host.Frames(30);
		float y = portrait.transform.position.y;
		Assert.InRange(y, 0.7f, 0.8f);
		portrait.OnEventMouseUp();
		Host.Frame();
		Assert.InRange(portrait.transform.position.y, y - 0.03f, y + 0.03f);
		Host.Frames(40);
		Near(new Vector3(-2.25f, 0.5f, -1), portrait.transform.position);
	}
}
