/*
 * Puts a level 7 button at (2, 1) and two portraits for that level, then stacks them with the map
 * manager's LevelPortraits. Each portrait in the stack is offset from the one before by -0.15 in
 * x, +0.15 in y and -0.2 in z. A click fans them upward above the button and a second click stacks
 * them back, with their text hidden while they move.
 */
using UnityEngine;
using Xunit;

// Level portraits stacked beside their level button, fanned out by a click.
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

	static void Near(float x, float y, float z, Portrait p) { Assert.True(Vector3.Distance(new Vector3(x, y, z), p.transform.position) < 0.01f, p.transform.position.ToString()); }

	[Fact]
	public void PortraitsStackBesideTheirButtonAndAClickFansThemOut()
	{
		new GameObject("Button_Level_007").transform.position = new Vector3(2, 1, 0);
		LevelPortraits stack = Scenes.Make("Map", Vector3.zero).AddComponent<LevelSelectManagerZFest>().InstantiateLevelPortrait();
		Portrait first = NewPortrait(7), second = NewPortrait(7);
		// Before stacking, SetLevel puts the portrait 0.5 left of and 0.75 below its button.
		Near(1.5f, 0.25f, -1, first);
		stack.AddPortrait(first);
		// Adding first again takes no new slot, so second still lands one step from first.
		stack.AddPortrait(first);
		stack.AddPortrait(second);
		Host.Frame();
		Near(1.25f, 1.5f, -1, first);
		Near(1.1f, 1.65f, -1.2f, second);

		second.OnEventMouseUp();
		Host.Frames(30);
		Assert.False(first.textWhite.gameObject.activeSelf);
		Host.Frames(40);
		Near(2, 2, -1, first);
		// Fanned out, both portraits stand at x 2 above the button, 0.85 apart in y.
		Near(2, 2.85f, -1.2f, second);
		Assert.True(first.textWhite.gameObject.activeSelf && second.textBlack.gameObject.activeSelf);

		first.OnEventMouseUp();
		Host.Frame();
		Assert.False(second.textWhite.gameObject.activeSelf);
		Host.Frames(70);
		Near(1.25f, 1.5f, -1, first);
		Near(1.1f, 1.65f, -1.2f, second);
	}
}
