/*
 * Drives the in-process host through the options menu and checks that each setting reaches the
 * engine or PlayerPrefs. It covers a video change that is reverted unless kept, a rebound punch
 * key used in a fight, the music toggle and volume, the language choice, and keyboard navigation
 * with the link buttons. Tests that flip the static GAME_FULL flag set it back in finally, so
 * later tests still see the full game.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>J23-J27: video settings, controls, music, language and the menu keys.</summary>
public class OptionsTests : HostTest
{
	static void NewRun()
	{
		// Marks the video settings dirty through reflection and sets quality level 3, so a new
		// host applies the stored settings. The first test later expects level 4, which differs
		// from this value.
		typeof(VideoSettings).GetField("settingsDirty", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		QualitySettings.SetQualityLevel(3);
	}

	[Fact]
	public void AResolutionKeptIsSavedAndOneNotConfirmedIsReverted()
	{
		NewRun();
		GameHost host = NewHost(GLO.mainMenuLevel, "wait:0.2", "click:OpenOptions");
		Assert.Equal(1280, Screen.width);
		GameObject.Find("Resolution").GetComponent<UIPopupList>().selection = "800x600";
		host.Step("click:ApplyVideo");
		host.Step("wait:0.2");
		Assert.Equal(800, Screen.width);
		Assert.Contains("TimeLeft: Reverting changes in 15 seconds", GameHost.Labels());
		// The countdown starts at 15 seconds, so waiting 16 seconds without Keep lets it expire.
		// The width goes back to 1280 and the saved description stays 1280x720.
		host.Step("wait:16");
		Assert.Equal(1280, Screen.width);
		Assert.Equal("1280x720", PlayerPrefs.GetString("ResolutionDesc"));
		Assert.Equal(4, QualitySettings.GetQualityLevel());

		GameObject.Find("Resolution").GetComponent<UIPopupList>().selection = "960x640";
		host.Step("click:ApplyVideo");
		host.Step("click:Keep");
		host.Step("wait:16");
		Assert.Equal(960, Screen.width);

		// The screen is put back to 1280x720, so the 960 seen by the next host can only come from
		// the saved choice.
		Screen.SetResolution(1280, 720, false);
		NewRun();
		NewHost(GLO.mainMenuLevel, "wait:0.2");
		Assert.Equal(960, Screen.width);
	}

	[Fact]
	public void AReboundPunchKeyPunchesInTheFight()
	{
		MakeSave(0, 0);
		GameHost host = NewHost(GLO.mainMenuLevel, "wait:0.2", "click:OpenOptions", "wait:0.1", "click:001B-Option 0", "key:v", "wait:1");
		Assert.Equal("V", cInput.GetText("Right Punch", 1));
		Assert.Equal("Custom", PlayerPrefs.GetString("CurrentControlPreset"));

		host = NewHost(GLO.fightLevel, "wait:1");
		GameState state = (GameState)UnityEngine.Object.FindObjectOfType(typeof(GameState));
		// Return is pressed at most 10 times, 1.2 seconds apart, until the state reaches Fight
		// mode.
		for (int i = 0; i < 10 && state.gameMode != GameMode.Fight; i++) { host.Step("key:return"); host.Step("wait:1.2"); }
		host.Step("wait:4");
		float energy = state.GetPlayerEnergy();
		host.Step("key:v");
		Assert.True(state.GetPlayerEnergy() < energy);
	}

	[Fact]
	public void TheMusicCheckboxAndVolumeReachMusic()
	{
		GameHost host = NewHost(GLO.mainMenuLevel, "wait:0.2", "click:OpenOptions");
		Music.instance.LoadTrack("Fight1");
		Assert.True(Music.instance.audio.isPlaying);
		host.Step("click:MusicToggle");
		// The fallbacks 1 here and 0f below are the opposite of the expected values, so a missing
		// key fails the check.
		Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled", 1));
		Assert.False(Music.instance.audio.isPlaying);
		GameObject.Find("MusicVolume").GetComponent<UISlider>().sliderValue = 0.5f;
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume", 0f));
		Assert.Equal(0.5f, Music.instance.audio.volume);
	}

	[Fact]
	public void ChoosingALanguageRelabelsTheMenu()
	{
		GameHost host = NewHost(GLO.mainMenuLevel, "wait:0.2");
		Assert.DoesNotContain("OptionsTitle: Options", GameHost.Labels());
		// Two downs and return open Options from the main menu. The next sequence moves down four
		// entries, opens the selected one, moves down once and confirms, which must end on
		// Deutsch.
		foreach (string step in new[] { "key:down", "key:down", "key:return", "wait:0.1" }) host.Step(step);
		Assert.Contains("OptionsTitle: Options", GameHost.Labels());
		foreach (string step in new[] { "key:down", "key:down", "key:down", "key:down", "key:return", "key:down", "key:return" }) host.Step(step);
		Assert.Contains("OptionsTitle: Optionen", GameHost.Labels());
		Assert.Equal("Deutsch", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void ArrowsMoveTheSelectionTheSubmitKeyClicksAndTheLinksOpen()
	{
		GameHost host = NewHost(GLO.mainMenuLevel, "wait:0.2");
		Assert.Equal("Play", UICamera.selectedObject.name);
		Assert.NotNull(GameObject.Find("PlayHighlight"));
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Opened links are written to the console as [OpenURL] lines, so the console is captured
		// here and restored in finally even if a step throws.
		Console.SetOut(log);
		try
		{
			host.Step("click:Website");
			// Clearing GAME_FULL lets this host offer BuyFullGame. The finally block sets the flag
			// back to true, and the host started after it must show no such button.
			GLO.GAME_FULL = false;
			NewHost(GLO.mainMenuLevel, "wait:0.2", "click:BuyFullGame");
		}
		finally
		{
			GLO.GAME_FULL = true;
			Console.SetOut(console);
		}
		// Carriage returns are removed so the check for a trailing newline holds on every
		// platform.
		Assert.Contains("[OpenURL] http://www.game.example/\n", log.ToString().Replace("\r", ""));
		Assert.Contains("[OpenURL] http://www.game.example/?utm_source=LinuxPlayer_demo&utm_medium=demo&utm_campaign=version_" + GLO.VERSION, log.ToString());
		NewHost(GLO.mainMenuLevel, "wait:0.2");
		Assert.Null(GameObject.Find("BuyFullGame"));

		host = NewHost(GLO.mainMenuLevel, "wait:0.2", "key:down");
		Assert.Equal("Endless", UICamera.selectedObject.name);
		host.Step("key:return");
		host.Step("wait:0.5");
		Assert.Equal(GLO.challengeLevel, host.Scene);
	}
}
