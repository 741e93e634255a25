/*
 * Opens the no-life menu on a menu scene with a given credit, clicks through the pop-ups by name,
 * and checks the visible pop-up, the saved lives and credit, and the time scale; the last test
 * checks the life HUD texts.
 */
using UnityEngine;
using Xunit;

public class LifeMenuTests : GameTest
{
	// No life left on a level start: the map opens the life menu (LevelSelectManager.TryToLoadLevel).
	static void NoMoreLife(int credit)
	{
		PlayerPrefs.SetInt("Credit", credit);
		Scenes.MenuScene();
		Object.Instantiate(Resources.Load("HUD/MenuNoMoreLife"));
		Host.Frames(120);
	}

	static string Shown()
	{
		// A visible pop-up must exist; with none, Find gives null and reading the name throws.
		return Host.FindAll<PopUpBase>().Find(p => p.IsVisible()).name;
	}

	[Fact]
	public void LivesAreBoughtWithCreditFromTheLifeMenu()
	{
		NoMoreLife(70);
		Assert.Equal("MenuNoMoreLife", Shown());
		// The open menu stops time, and buying restores the default time scale.
		Assert.Equal(0f, Time.timeScale);
		Scenes.ClickPopUp("BuyLives");
		Assert.Equal("MenuBuyLife", Shown());
		Assert.Equal("70", Scenes.PopUpButton("Credit").textMesh.text);
		Assert.Equal("50", Scenes.PopUpButton("Buy").textMesh.text);
		// 70 credit minus the price of 50 leaves 20 and buys 5 lives.
		Scenes.ClickPopUp("Buy");
		Assert.Equal(5, SavedProperties.GetRemainingLife());
		Assert.Equal(20, PlayerPrefs.GetInt("Credit"));
		Assert.Empty(Host.FindAll<PopUpBase>());
		Assert.Equal(LevelSelectManager.GetDefaultTimeScale(), Time.timeScale);
	}

	[Fact]
	public void TooLittleCreditOpensTheCreditMenuAndBackWalksTheHistory()
	{
		NoMoreLife(49);
		Scenes.ClickPopUp("BuyLives");
		// 49 is below the price of 50, so the credit menu opens instead and nothing is spent.
		Scenes.ClickPopUp("Buy");
		Assert.Equal("MenuCredits", Shown());
		Assert.Equal(0, SavedProperties.GetRemainingLife());
		Assert.Equal(49, PlayerPrefs.GetInt("Credit"));
		Scenes.ClickPopUp("Back");
		Assert.Equal("MenuBuyLife", Shown());
		Scenes.ClickPopUp("Back");
		Assert.Equal("MenuNoMoreLife", Shown());
	}

	[Fact]
	public void LifeShowsTheLivesAndTheNextLifeTime()
	{
		SavedProperties.SetRemainingLife(3);
		// 5 min 7.9 s ahead: the display drops the fraction, so it still reads 05:07 after a
		// frame's delay.
		NextLifeTimeDisplay.dateNextLife = System.DateTime.Now + new System.TimeSpan(0, 5, 7) + System.TimeSpan.FromMilliseconds(900);
		GameObject hud = Scenes.Make("HUDLife", Vector3.zero);
		Life life = hud.AddComponent<Life>();
		life.nbLifeTextMesh = new GameObject("Count").AddComponent<TextMesh>();
		NextLifeTimeDisplay next = hud.AddComponent<NextLifeTimeDisplay>();
		next.textMesh = new GameObject("Time").AddComponent<TextMesh>();
		Scenes.Wake(hud);
		Host.Frame();
		Assert.Equal("3", life.nbLifeTextMesh.text);
		Assert.Equal("05:07", next.textMesh.text);
	}
}
