/*
 * These tests open the coach tip, epilogue, credits and demo ending scenes and check their labels,
 * the saved difficulty and where each scene leads.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>J10, J11: the coach tip, the endings and the credits.</summary>
public class EndingTests : HostTest
{
	[Fact]
	public void CoachTipShowsTheLossTipAndTheDifficultySwitchIsSaved()
	{
		MakeSave(1, 0);
		// A lost match 0 selects the loss tip.
		GameSession.lastMatch = 0;
		GameSession.lastMatchWon = false;
		GameHost host = NewHost(GLO.coachTipLevel, "wait:0.2");
		Assert.Contains("coachTipTitle: Shake it off", GameHost.Labels());
		Assert.Contains("currentDifficultyLabel: Currently: Normal", GameHost.Labels());

		host.Step("click:difficultyButton");
		host.Step("click:ChangeDifficulty");
		Assert.Contains("currentDifficultyLabel: Currently: Easier", GameHost.Labels());
		// Difficulty is set to HARD in memory and then reloaded, so NORMAL can only come from the
		// save. This shows that the label "Easier" corresponds to Difficulty.NORMAL.
		PlayerProfile.difficulty = Difficulty.HARD;
		PlayerProfile.LoadProfile(1);
		Assert.Equal(Difficulty.NORMAL, PlayerProfile.difficulty);

		host.Step("click:OK");
		Assert.Equal(GLO.sceneSelectLevel, host.Scene);
	}

	[Fact]
	public void EpilogueScrollsIntoTheCreditsWhichGoBackToSceneSelect()
	{
		GameHost host = NewHost(GLO.gameOverLevel, "wait:30");
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("Epilogue: And so the kid"));
		Rect photo = ((GameOver)UnityEngine.Object.FindObjectOfType(typeof(GameOver))).screenshotOverlay.pixelInset;
		// The screenshot is centred: its x equals minus half its width, to two decimals.
		Assert.Equal(-photo.width / 2, photo.x, 2);
		// Polls the scene once a second for up to 60 tries until the credits load.
		Until(host, () => host.Scene == GLO.creditsLevel, 60, "wait:1");
		Assert.True(GameSession.backToSceneSelectFromCredits);
		host.Step("key:space");
		Assert.Equal(GLO.sceneSelectLevel, host.Scene);
		Assert.False(GameSession.backToSceneSelectFromCredits);

		// Opened directly, without the flag, the credits end at the main menu.
		host = NewHost(GLO.creditsLevel, "wait:25");
		Assert.Equal(GLO.mainMenuLevel, host.Scene);
	}

	[Fact]
	public void DemoEndingNamesThePlayerThenRollsTheCredits()
	{
		MakeSave(3, 0);
		GameHost host = NewHost("Intermission_GameOverLite", "wait:1");
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("ScrollText: ROCKY has fought through the Bush League."));
		Until(host, () => host.Scene == GLO.creditsLevel, 200, "wait:1");
	}
}
