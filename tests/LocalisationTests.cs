/*
 * Switches the UI culture between English and French, reinitialising Localisation each time, and
 * compares the texts it loads.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class LocalisationTests : GameTest
{
	[Fact]
	public void TextsComeInTheSystemLanguage()
	{
		CultureInfo before = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
			Localisation.Init();
			string english = Localisation.GetLoc("HOMING_NAME");
			CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
			Localisation.Init();
			string french = Localisation.GetLoc("HOMING_NAME");

			Assert.False(string.IsNullOrEmpty(english));
			Assert.NotEqual("HOMING_NAME", english);
			Assert.NotEqual(english, french);
			// An unknown key comes back unchanged.
			Assert.Equal("NO_SUCH_KEY", Localisation.GetLoc("NO_SUCH_KEY"));

			GameObject label = new GameObject("Label");
			label.AddComponent<TextMesh>().text = "HOMING_NAME";
			label.AddComponent<AutoLocalisation>();
			// AutoLocalisation replaces the key in its TextMesh as soon as it is added, using the
			// language loaded last.
			Assert.Equal(french, label.GetComponent<TextMesh>().text);
		}
		finally
		{
			// Restores the culture and reloads the texts so later tests see the usual language.
			CultureInfo.CurrentUICulture = before;
			Localisation.Init();
		}
	}
}
