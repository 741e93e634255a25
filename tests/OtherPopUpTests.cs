/*
 * Checks three pop-ups in one menu scene. The unlock-world notice writes its text from
 * nbStarsNeeded, and the spell gift appends a spell's description to its text and offers nothing
 * for the arrows to select. PopUp.Init builds one child button per label.
 */
using UnityEngine;
using Xunit;

public class OtherPopUpTests : GameTest
{
	[Fact]
	public void NoticesShowTheirTextAndInitMakesAColumnOfButtons()
	{
		Scenes.MenuScene();
		// As LevelSelectManager.CheckUnlockWorld opens it.
		((GameObject)Object.Instantiate(Resources.Load("HUD/MenuUnlockWorld"))).GetComponent<PopUpUnlockWorld>().nbStarsNeeded = 12;
		Host.Frames(60);
		Assert.Equal("Win more stars to open this world. Stars missing: 12.", Host.FindAll<PopUpUnlockWorld>()[0].desc.text);

		GameObject gift = new GameObject("SpellGift");
		TextMesh desc = new GameObject("Desc").AddComponent<TextMesh>();
		desc.text = "Gift: ";
		gift.AddComponent<PopUpSpellGift>().textDesc = desc;
		gift.GetComponent<PopUpSpellGift>().SetSpellType(Spell.SpellType.HOMING);
		Host.Frames(30);
		Assert.Equal("Gift: " + Spell.GetDescription(Spell.SpellType.HOMING), desc.text);
		// The gift has no buttons: an arrow finds nothing to select.
		Host.PressKey(KeyCode.DownArrow);
		Host.Frame();
		Assert.Null(ButtonMgr.GetCurrentButtonInSelection());

		PopUp popUp = new GameObject("PopUp").AddComponent<PopUp>();
		// Init with null adds no buttons. With three labels, button i gets id i and label i, the
		// pop-up's x, and a y below the one before.
		popUp.Init(null);
		Assert.Empty(Host.FindAll<Button>().FindAll(b => b.transform.parent == popUp.transform));
		popUp.Init(new[] { "Yes", "No", "Later" });
		var buttons = Host.FindAll<Button>().FindAll(b => b.transform.parent == popUp.transform);
		Assert.Equal(3, buttons.Count);
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(i, buttons[i].GetId());
			Assert.Equal(new[] { "Yes", "No", "Later" }[i], buttons[i].GetLabel());
			Assert.Equal(popUp.transform.position.x, buttons[i].transform.position.x);
			if (i > 0) Assert.True(buttons[i].transform.position.y < buttons[i - 1].transform.position.y);
		}
	}
}
