/*
 * These tests cover the fade, round clock, line wrap, debug overlays and sample shooter scenes
 * through GameHost steps, checking sprite alpha, labels, GUI text and root objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>J31-J33: the helpers the jobs rest on, the debug tools and the sample shooter.</summary>
public class EffectsTests : HostTest
{
	[Fact]
	public void FadeOutCoversTheSceneOverItsDurationAndFadeInRevealsIt()
	{
		GameHost host = NewHost(GLO.introLevel, "wait:0.1");
		Fade fade = (Fade)Object.FindObjectOfType(typeof(Fade));
		// The fade sprite is private, so it is read by reflection.
		Sprite sprite = (Sprite)typeof(Fade).GetField("sprite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fade);
		fade.FadeOut(1f);
		host.Step("wait:0.5");
		// Halfway through a one-second fade, the alpha is near 0.5.
		Assert.InRange(sprite.color.a, 0.4f, 0.6f);
		host.Step("wait:0.6");
		Assert.Equal(1f, sprite.color.a);
		fade.FadeIn(1f);
		host.Step("wait:1.1");
		Assert.Equal(0f, sprite.color.a);
	}

	[Fact]
	public void TheRoundClockCountsDownAndFormatsItsTime()
	{
		GameHost host = NewHost(GLO.fightLevel, "wait:0.5");
		RoundClock clock = (RoundClock)Object.FindObjectOfType(typeof(RoundClock));
		// The clock starts at 180 seconds and shows whole seconds, so 177.5 left after 2.5 s reads
		// 177.
		Assert.Contains("RoundClock: 180", GameHost.Labels());
		clock.StartTimer();
		host.Step("wait:2.5");
		Assert.Contains("RoundClock: 177", GameHost.Labels());
		// 125.5 s is 2 min 5.5 s, giving "02", "05" and "50" for the fraction.
		Assert.Equal("02", clock.FormatTimeMinutes(125.5f));
		Assert.Equal("05", clock.FormatTimeSeconds(125.5f));
		Assert.Equal("50", clock.FormatTimeMicroseconds(125.5f));
	}

	[Fact]
	public void LineWrapBreaksAtSpacesAndCutsLongWordsWithoutLosingALetter()
	{
		// Width 8 breaks "the big beast" at a space, and unbroken words are cut every 4 letters;
		// broken output ends each line with a newline, but text that fits comes back unchanged.
		Assert.Equal("the big\nbeast\n", LineWrap.Wrap("the big beast", 8));
		Assert.Equal("abcd\nefgh\nij\n", LineWrap.Wrap("abcdefghij", 4));
		Assert.Equal("short", LineWrap.Wrap("short", 8));
	}

	[Fact]
	public void DebugToolsDroppedIntoTheFightShowWhatTheyMeasure()
	{
		GameHost host = NewHost(GLO.fightLevel, "wait:0.5", "add:FramesPerSecond:DebugText", "wait:1");
		Assert.Contains("DebugText: 30.00", GameHost.Labels());
		host.Step("add:DebugAnimations:Pig(Clone)");
		Assert.Contains(EngineLoop.guiText, t => t.StartsWith("Object 0:"));
	}

	[Fact]
	public void TheSampleShooterEnemiesFireAtThePlayerAndRestartReloads()
	{
		GameHost host = NewHost("Main (JS)", "wait:2");
		Assert.Equal(4, EngineLoop.Roots().Count(g => g.name == "Bullet(Clone)"));
		host.Step("click:Restart");
		Assert.Empty(EngineLoop.Roots().Where(g => g.name == "Bullet(Clone)"));
	}
}
