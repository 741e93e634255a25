/*
 * Tests for the in-game store popup: each test credits captured ghosts, opens the store, presses a
 * spell's Buy button and checks the saved stock, the ghost count and the labels. OpenStore builds
 * a clickable icon in the menu scene, wakes it, clicks the screen point over it and waits for the
 * popup before returning it.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	// The map's store icon: a MenuInGame naming the store, clicked on its GUITexture.
	static PopUpStore OpenStore(int ghosts)
	{
		SavedProperties.AddNbGhostsCaptured(ghosts);
		Scenes.MenuScene();
		GameObject icon = Scenes.Make("StoreIcon", new Vector3(0.9f, 0.9f, 0));
		icon.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		icon.AddComponent<GUITexture>();
		MenuInGame menu = icon.AddComponent<MenuInGame>();
		menu.stringPopUpToInstantiate = "HUD/MenuStore";
		menu.manageClic = true;
		Scenes.Wake(icon);
		Host.Frame();
		// The icon sits at 0.9, 0.9 with a scale of 0.1, so a click at 90% of the screen width and
		// height lands inside it.
		Scenes.Click(Camera.main.ScreenToWorldPoint(new Vector3(0.9f * Screen.width, 0.9f * Screen.height, 1)));
		// Gives the popup 120 frames to be created before it is looked up.
		Host.Frames(120);
		return Host.FindAll<PopUpStore>()[0];
	}

	[Fact]
	public void ASpellBoughtWithGhostsAddsOneAndBackCloses()
	{
		// 25 ghosts pay for exactly one Multi Ball, since the count drops to zero after the
		// purchase.
		PopUpStore store = OpenStore(25);
		Assert.True(store.IsVisible());
		Scenes.ClickPopUp("MultiBall/Buy");
		Assert.Equal(1, SavedProperties.GetStock(Spell.SpellType.MULTI_BALL));
		Assert.Equal(0, SavedProperties.GetNbGhostsCaptured());
		Assert.Equal("1", Scenes.PopUpButton("MultiBall/Buy").transform.parent.GetComponent<SpellInfo>().stockLabel.text);
		Assert.Equal("0", store.stringNbGhost.text);
		Scenes.ClickPopUp("Back");
		Assert.False(store.IsVisible());
	}

	[Fact]
	public void TooFewGhostsBuyNothing()
	{
		// With 99 ghosts the Pass Through purchase is refused, so stock, count and labels stay
		// unchanged.
		PopUpStore store = OpenStore(99);
		Scenes.ClickPopUp("PassThrough/Buy");
		Assert.Equal(0, SavedProperties.GetStock(Spell.SpellType.PASS_THROUGH));
		Assert.Equal(99, SavedProperties.GetNbGhostsCaptured());
		Assert.Equal("0", Scenes.PopUpButton("PassThrough/Buy").transform.parent.GetComponent<SpellInfo>().stockLabel.text);
		Assert.Equal("99", store.stringNbGhost.text);
	}
}
