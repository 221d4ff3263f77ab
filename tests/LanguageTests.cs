/*
 * Checks that the loading scene picks up the stored English preference and resolves dotted keys
 * into literals.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void LiteralsComeFromTheLanguageFileUpToFiveLevels()
	{
		PlayerPrefs.SetString("gameLanguage", "en");
		Play.Start("LoadingScene");
		Assert.Equal("en", MultiLanguage._instance.getLanguage());
		Assert.Equal("Are you sure?", MultiLanguage._instance.getLiteral("exitdialog.question"));
		Assert.Equal("Start", MultiLanguage._instance.getLiteral("mainmenu.buttons.start"));
		// A five-part key with no entry gives null, while a six-part key gives "error".
		Assert.Null(MultiLanguage._instance.getLiteral("a.b.c.d.e"));
		Assert.Equal("error", MultiLanguage._instance.getLiteral("a.b.c.d.e.f"));
	}
}
