/*
 * Walks the game from its first scene through the first-run instruction pages and on to the title
 * screen. It also checks the news line fetched from a TestServer: plain text is shown, while an
 * HTML page hides the news panel.
 */
using UnityEngine;
using Xunit;

/// <summary>J1 and J2: the splash, the first-run instructions and the title screen.</summary>
public class StartTests : HostTest
{
	[Fact]
	public void SplashShowsTheInstructionsOnceThenGoesToTheMainMenu()
	{
		GameHost host = NewHost(null, "wait:1.6", "key:space");
		Assert.Equal("IntroInstructions", host.Scene);
		host.Step("key:space");
		host.Step("wait:2");
		Assert.Equal(new[] { "Instructions2: How to play, page 2" }, GameHost.Labels());
		host.Step("key:space");
		host.Step("wait:2");
		host.Step("key:space");
		host.Step("wait:1");
		Assert.Equal("MainMenu", host.Scene);
		Assert.Equal("Yes", PlayerPrefs.GetString("DidIntro"));

		// DidIntro is still set from the first run, so this second start skips the instructions
		// and return goes straight to the main menu.
		host = NewHost(null, "wait:1.6", "key:return");
		Assert.Equal("MainMenu", host.Scene);
	}

	[Fact]
	public void TitleScreenShowsTheNewsAndOpensTheMenuOnAKey()
	{
		using (TestServer server = new TestServer(200, "Title fight on Friday"))
		{
			// The static ServerUrl makes the host fetch its news from this server.
			GameHost.ServerUrl = server.Url;
			GameHost host = NewHost("MainMenu", "wait:0.5", "show");
			Assert.Contains("NewsLabel: Title fight on Friday", GameHost.Labels());
			Assert.Contains("PressAnyKey: PRESS ANY KEY", GameHost.Labels());

			host.Step("key:a");
			host.Step("wait:0.1");
			Assert.DoesNotContain("PressAnyKey: PRESS ANY KEY", GameHost.Labels());
			// The key press removes the PressAnyKey component as well as its label, starts both
			// open animations and gives the news label a collider.
			Assert.Null(Object.FindObjectOfType(typeof(PressAnyKey)));
			Assert.True(GameObject.Find("Menu").animation.IsPlaying("MenuOpen"));
			Assert.True(GameObject.Find("News").animation.IsPlaying("NewsOpen"));
			Assert.NotNull(GameObject.Find("NewsLabel").collider);
		}
	}

	[Fact]
	public void NewsThatIsAPageInsteadOfTextIsHidden()
	{
		using (TestServer server = new TestServer(200, "<html>moved</html>"))
		{
			GameHost.ServerUrl = server.Url;
			NewHost("MainMenu", "wait:0.5");
			Assert.Null(GameObject.Find("News"));
		}
	}

	[Fact]
	public void IntroPagesStepOnKeysThenLoadTheTutorialStage()
	{
		GameHost host = NewHost("MainMenu", "wait:0.2", "click:HowToPlay");
		Assert.NotNull(UnityEngine.GameObject.Find("IntroPage1"));
		Assert.Null(UnityEngine.GameObject.Find("IntroPage2"));
		foreach (string step in new[] { "key:space", "wait:2.1", "key:space", "wait:2.1" }) host.Step(step);
		// After two pages the scene is still MainMenu. The third key press loads the tutorial
		// level.
		Assert.Equal("MainMenu", host.Scene);
		host.Step("key:space");
		host.Step("wait:1.1");
		Assert.Equal(GLO.tutorialLevel, host.Scene);
	}
}
