/*
 * Exercises the game's AudioManager through the LoadingScene. Each sound effect shows up as an
 * object named "SFX: " plus its clip, takes its volume from the effects setting and is gone once
 * its clip has run. PlayOnlyOneSfx leaves one object per clip while PlaySfx adds one per call.
 * Music and ambient keep the first track until StopAll, and the music volume follows the music
 * setting. The last test checks a manager that is used before its own Awake.
 */
using UnityEngine;
using Xunit;

public class AudioTests
{
	/// <summary>
	/// Null once the effect's object is gone, so tests can check both that it plays and that it has
	/// left.
	/// </summary>
	private static AudioSource Sound(string clip) { return Play.Find("SFX: " + clip)?.GetComponent<AudioSource>(); }

	[Fact]
	public void EffectsSoundAtTheEffectsSettingAndGoAfterTheirLength()
	{
		Play.Start("LoadingScene");
		GameData._instance.m_GameFxMute = 0;
		AudioManager.instance.PlaySfx(eSfx.caida);
		Assert.Equal(0f, Sound("caida").volume);
		Assert.True(Sound("caida").isPlaying);
		// Half a second is taken to be more than the caida clip's length, after which its object
		// is expected to be gone.
		Play.Type("wait 0.5");
		Assert.Null(Sound("caida"));
	}

	[Fact]
	public void OnlyOneSfxNeverOverlapsItselfWhilePlaySfxDoes()
	{
		Play.Start("LoadingScene");
		AudioManager.instance.PlayOnlyOneSfx(eSfx.alerta);
		AudioManager.instance.PlayOnlyOneSfx(eSfx.alerta);
		AudioManager.instance.PlaySfx(eSfx.fire);
		AudioManager.instance.PlaySfx(eSfx.fire);
		int alerts = 0, fires = 0;
		// The effect objects are counted among the main camera's direct children.
		foreach (Transform t in Camera.main.transform)
		{
			alerts += t.name == "SFX: alerta" ? 1 : 0;
			fires += t.name == "SFX: fire" ? 1 : 0;
		}
		Assert.Equal(1, alerts);
		Assert.Equal(2, fires);
	}

	[Fact]
	public void APlayingTrackIsNeverReplacedUntilStopAll()
	{
		Play.Start("LoadingScene");
		AudioManager.instance.PlayMusic(eMusic.LD35);
		AudioManager.instance.PlayMusic(eMusic.Menu);
		AudioManager.instance.PlayAmbient(eAmbient.cave);
		AudioManager.instance.PlayAmbient(eAmbient.castle);
		Assert.True(AudioManager.instance.isPlayingMusic(eMusic.LD35));
		Assert.False(AudioManager.instance.isPlayingMusic(eMusic.Menu));
		Assert.Equal(eAmbient.cave, AudioManager.instance.actualAmbient);

		// ChangeVolumeMusic then applies the music setting of 0 to the Music object's AudioSource.
		GameData._instance.m_GameMusicMute = 0;
		AudioManager.instance.ChangeVolumeMusic();
		AudioSource music = Play.Find("Music").GetComponent<AudioSource>();
		Assert.Equal(0f, music.volume);

		AudioManager.instance.StopAll();
		Assert.False(AudioManager.instance.isPlayingMusic(eMusic.LD35));
		AudioManager.instance.PlayMusic(eMusic.Menu);
		Assert.True(AudioManager.instance.isPlayingMusic(eMusic.Menu));
	}

	[Fact]
	public void AManagerReadBeforeItsAwakeStillPlays()
	{
		// A menu scene that holds its own managers: the canvas wakes before the AudioManager.
		// Play.Start only points the save at the tests' folder.
		Play.Start("LoadingScene");
		Host.Reset();
		Host.RegisterScene("Menu", () =>
		{
			new GameObject("Data").AddComponent<GameData>();
			new GameObject("Canvas").AddComponent<MainmenuCanvasScript>();
			new GameObject("Audio").AddComponent<AudioManager>();
		});
		// The scene's builder creates the canvas before the AudioManager; the Menu track must
		// still be playing after loading.
		Host.LoadFirstScene("Menu");
		Assert.True(AudioManager.instance.isPlayingMusic(eMusic.Menu));
	}
}
