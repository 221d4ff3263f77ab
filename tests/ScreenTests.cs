/*
 * Drives each screen by typing wait, click and press lines, then checks what appears: the splash
 * fading into the menu, the menu buttons, the exit dialog, options kept across a restart, save
 * files falling back to defaults, and the ending's animated letters. Each test restarts through
 * Play.Start, which deletes the save unless told to keep it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
	/// <summary>
	/// Reads a button's caption from the first Text found among its children.
	/// </summary>
	private static string Title(string button) { return Play.Find(button).GetComponentInChildren<Text>().text; }

	[Fact]
	public void TheSplashFadesThroughTheLoadingScreenToTheMenuWithItsMusic()
	{
		Play.Start("SplashScene");
		// At 3.9 seconds the splash is still up. By 8.9 seconds it is gone, but the menu appears
		// only three seconds after that.
		Play.Type("wait 3.9");
		Assert.NotNull(Play.Find("Splash"));
		Play.Type("wait 5");
		Assert.Null(Play.Find("Splash"));
		Assert.Null(Object.FindObjectOfType<MainmenuCanvasScript>());
		Play.Type("wait 3");
		Assert.NotNull(Object.FindObjectOfType<MainmenuCanvasScript>());
		Assert.True(AudioManager.instance.isPlayingMusic(eMusic.Menu));
		Assert.False(Play.Find("BlackPanel").GetComponent<Image>().enabled);
	}

	[Theory]
	[InlineData("Start", "Rat")]
	[InlineData("Options", "MuteSFX")]
	public void MenuButtonsLoadTheirScenesWithTheSelectSound(string button, string sceneObject)
	{
		Play.Start("MainmenuScene");
		Play.Type("click " + button);
		// The select sound object exists as soon as the click is handled, before the wait for the
		// scene load.
		Assert.NotNull(Play.Find("SFX: sound_ui_select"));
		Play.Type("wait 7");
		Assert.NotNull(Play.Find(sceneObject));
	}

	[Fact]
	public void TheExitDialogAsksAndCancelsOrQuitsAfterTheFade()
	{
		Play.Start("MainmenuScene");
		Play.Type("wait 1.1");
		Assert.Null(Play.Find("ModalPanel"));
		Play.Type("click Exit");
		Assert.True(EventManager.m_paused);
		Assert.Equal("Are you sure?", Play.Find("Question").GetComponent<Text>().text);
		Assert.Equal("Exit", Title("Button1"));
		Assert.Equal("Cancel", Title("Button2"));
		Assert.Null(Play.Find("Button3"));
		Assert.False(Play.Find("Icon").GetComponent<Image>().enabled);

		Play.Type("click Button2");
		Assert.NotNull(Play.Find("SFX: sound_ui_back"));
		Assert.Null(Play.Find("ModalPanel"));

		// Exit has not quit after 0.5 seconds but has after 1.1, when the black panel is fully
		// opaque, so quitting waits for the fade.
		Play.Type("click Exit", "click Button1", "wait 0.5");
		Assert.False(Host.quitRequested);
		Play.Type("wait 0.6");
		Assert.True(Host.quitRequested);
		Assert.Equal(1f, Play.Find("BlackPanel").GetComponent<Image>().color.a);
	}

	[Fact]
	public void OptionsShowAndChangeTheSettingsAndBackSavesThem()
	{
		Play.Start("OptionsScene");
		Play.Type("wait 0.1");
		Assert.False(Play.Find("MuteSFX").GetComponent<Toggle>().isOn);
		Play.Type("click MuteSFX", "click Next");
		// Muting sound effects stores 0 while the untouched music flag stays 1, so 1 means sound
		// on.
		Assert.Equal(0, GameData._instance.m_GameFxMute);
		Assert.Equal(1, GameData._instance.m_GameMusicMute);
		Assert.Equal(0f, Play.Find("SFX: sound_ui_select").GetComponent<AudioSource>().volume);
		Play.Type("click Back", "wait 7");
		Assert.NotNull(Object.FindObjectOfType<MainmenuCanvasScript>());

		// With keepSave, the restart reads back the stored settings.
		Play.Start("OptionsScene", keepSave: true);
		Play.Type("wait 0.1");
		Assert.True(Play.Find("MuteSFX").GetComponent<Toggle>().isOn);
		Assert.False(Play.Find("MuteMusic").GetComponent<Toggle>().isOn);
	}

	[Theory]
	[InlineData("9.9.9", 4)]
	[InlineData("0.0.0", 1)]
	public void AnotherSaveVersionOrAShortFileGivesTheDefaults(string version, int intsWritten)
	{
		Play.Start("LoadingScene");
		// The save holds only a version string and some zero ints. A differing version, or a file
		// that ends after one int, must both give the defaults.
		using (BinaryWriter writer = new BinaryWriter(File.Create(Application.persistentDataPath + "/playerInfo.dat")))
		{
			writer.Write(version);
			for (int i = 0; i < intsWritten; i++)
				writer.Write(0);
		}
		GameData._instance.Load();
		Assert.Equal(1, GameData._instance.m_GameFxMute);
		Assert.Equal(1, GameData._instance.m_GameMusicMute);
		Assert.Equal("en", GameData._instance.m_GameLanguage);
	}

	[Fact]
	public void TheEndingWritesOneFadingShakingCharacterPerLetterAndJumpGoesToTheMenu()
	{
		Play.Start("EndingScene");
		Play.Type("wait 0.02");
		MightiestRichText richText = Object.FindObjectOfType<MightiestRichText>();
		List<AnimatedText> characters = new List<AnimatedText>();
		foreach (Transform line in richText.transform)
			foreach (Transform character in line)
				characters.Add(character.GetComponent<AnimatedText>());
		// Stripping the tags leaves the visible letters, and each must have one AnimatedText under
		// some line.
		string letters = Regex.Replace(richText.m_Text, "<[^>]*>", "");
		Assert.Equal(letters.Length, characters.Count);
		Assert.Equal("C", characters[0].GetComponent<Text>().text);
		// The tenth character starts transparent with a 0.45 delay and is fully opaque 1.7 seconds
		// later.
		Assert.Equal(0.45f, characters[9].m_Delay, 4);
		Assert.Equal(1.21f, characters[9].m_FadeInTime);
		Assert.Equal(0.4f, characters[letters.Length - 1].m_ShakeIntensity);
		Assert.Equal(0f, characters[9].GetComponent<Text>().color.a);
		Play.Type("wait 1.7");
		Assert.Equal(1f, characters[9].GetComponent<Text>().color.a);

		Play.Type("press Jump", "wait 7");
		Assert.NotNull(Object.FindObjectOfType<MainmenuCanvasScript>());
	}
}
