/*
 * These tests drive the career screens through GameHost, which loads a named scene and runs
 * scripted steps such as "wait:0.5", "click:Play" or "key:return". Each test then checks the scene
 * name, the on-screen labels from GameHost.Labels(), and the static PlayerProfile and GameSession
 * fields. MakeSave(match, money[, difficulty]) prepares the slot 1 save. For example, MakeSave(3,
 * 250) followed by LoadProfile(1) reads back currentMatch 3, money 250 and the name ROCKY.
 * GameSession and PlayerProfile are static, so values set before a NewHost call shape what that
 * host's scene does.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>J3-J7, J12, J20, J21: the career menus, saves and data.</summary>
public class CareerTests : HostTest
{
	[Fact]
	public void PlayStartsANewGameThenContinuesTheCareer()
	{
		// With no save yet, the button reads NEW GAME, and pressing it writes savegame_1.ht, opens
		// the intro and flags the intermission for the loader.
		GameHost host = NewHost("MainMenu", "wait:0.1");
		Assert.Contains("PlayLabel: NEW GAME", GameHost.Labels());
		host.Step("click:Play");
		host.Step("wait:0.5");
		Assert.Equal("Intro-NGUI", host.Scene);
		Assert.True(File.Exists(Path.Combine(saveDir, "savegame_1.ht")));
		Assert.True(GameSession.autoLoadIntermission);

		// With a save at match 2, the same button reads CONTINUE and leads to SceneSelect, with a
		// career fight against Snake queued in the session.
		MakeSave(2, 0);
		host = NewHost("MainMenu", "wait:0.1");
		Assert.Contains("PlayLabel: CONTINUE", GameHost.Labels());
		host.Step("click:Play");
		host.Step("wait:0.5");
		Assert.Equal("SceneSelect", host.Scene);
		Assert.Equal(GameType.Career, GameSession.fightType);
		Assert.Equal("Snake", GameSession.nextOpponentName);
	}

	[Fact]
	public void ProfileSavesAndLoadsBackButATamperedFileReadsEmpty()
	{
		MakeSave(3, 250);
		// These fields are zeroed first so that the asserted values can only come from the file.
		PlayerProfile.currentMatch = 0;
		PlayerProfile.money = 0;
		PlayerProfile.LoadProfile(1);
		Assert.Equal(1, PlayerProfile.profileIndex);
		Assert.Equal(3, PlayerProfile.currentMatch);
		Assert.Equal(3, PlayerProfile.highestMatch);
		Assert.Equal(250, PlayerProfile.money);
		Assert.Equal("ROCKY", PlayerProfile.profileName);

		string file = Path.Combine(saveDir, "savegame_1.ht");
		// Only the money text inside the file changes; LoadProfile then rejects the file, which
		// shows as profileIndex 0.
		File.WriteAllText(file, File.ReadAllText(file).Replace("Money|250", "Money|99999"));
		PlayerProfile.LoadProfile(1);
		Assert.Equal(0, PlayerProfile.profileIndex);
	}

	[Fact]
	public void IntroCrawlNamesThePlayerThenGoesToTheLoaderAndTheFight()
	{
		MakeSave(0, 0);
		// The intro and loader read the opponent from the session, not from the save, so it is set
		// by hand here.
		GameSession.nextOpponentName = "Pig";
		GameHost host = NewHost("Intro-NGUI", "wait:0.2");
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("ScrollText:") && l.Contains("Lace up, ROCKY."));
		host.Step("key:space");
		host.Step("wait:0.6");
		Assert.Equal("SceneLoader", host.Scene);
		host.Step("wait:0.5");
		// The loader shows the coming opponent in the first cell and a question mark for the one
		// after it.
		Assert.Equal("Pig", GameObject.Find("CellSprite1").GetComponent<UISprite>().spriteName);
		Assert.Equal("Questionmark", GameObject.Find("CellSprite2").GetComponent<UISprite>().spriteName);
		host.Step("wait:2.5");
		Assert.Equal(GLO.fightLevel, host.Scene);
	}

	[Fact]
	public void LoaderGoesToTheIntermissionWhenTheSessionAsks()
	{
		// With both flags set, the loader skips its images, goes to the tutorial level and clears
		// autoLoadIntermission, so the detour happens only once.
		GameSession.autoLoadIntermission = true;
		GameSession.skipLoaderImages = true;
		GameHost host = NewHost("SceneLoader", "wait:0.1");
		Assert.Equal(GLO.tutorialLevel, host.Scene);
		Assert.False(GameSession.autoLoadIntermission);
	}

	[Fact]
	public void SceneSelectShowsTheNextFightAndItsButtonsLoadTheirScenes()
	{
		// Match 4 gives Turkey Pilgrim, a 300 coin purse and rank #2. The 1234 coins are shown
		// with a thousands separator as $1,234, and [905a13] is a colour tag kept in the label
		// text.
		MakeSave(4, 1234);
		GameHost host = NewHost("SceneSelect", "wait:0.1");
		string[] labels = GameHost.Labels();
		Assert.Contains("nextOpponentLabel: TURKEY PILGRIM", labels);
		Assert.Contains("matchPurseLabel: Match Purse: [905a13]300 COINS", labels);
		Assert.Contains("money: $1,234", labels);
		Assert.Contains(labels, l => l.StartsWith("opponentRankLabel:") && l.Contains("#2 In Pro League"));
		Assert.Contains(labels, l => l.StartsWith("enemyStats:") && l.Contains("Gobble!"));

		host.Step("click:NextFight");
		host.Step("wait:1.1");
		Assert.Equal(GLO.loaderLevel, host.Scene);
		Assert.Equal("TurkeyPilgrim", GameSession.nextOpponentName);
		Assert.Equal(GameType.Career, GameSession.fightType);

		// Each of these hosts runs its click inside NewHost's step list, so the loaded level is
		// read from Application rather than from a kept host.
		NewHost("SceneSelect", "wait:0.1", "click:Rematch");
		Assert.Equal(GLO.rematchesLevel, Application.loadedLevelName);
		NewHost("SceneSelect", "wait:0.1", "click:Gear");
		Assert.Equal(GLO.characterLevel, Application.loadedLevelName);
		NewHost("SceneSelect", "wait:0.1", "click:BackToMenu");
		Assert.Equal(GLO.mainMenuLevel, Application.loadedLevelName);
	}

	[Fact]
	public void AtTheCareersEndNewGamePlusAndTheNormalRestartAreConfirmedByKeys()
	{
		// A save at NUM_OPPONENTS is a finished career, so Play leads through the end-of-career
		// prompts, and a second return brings up the NGPlusNo choice.
		MakeSave(GLO.NUM_OPPONENTS, 0);
		GameHost host = NewHost("MainMenu", "wait:0.1", "click:Play", "wait:0.5", "key:return", "wait:0.1");
		host.Step("key:return");
		Assert.NotNull(GameObject.Find("NGPlusNo"));
		// Right and then left moves the choice off and back before return confirms it.
		foreach (string step in new[] { "key:right", "key:left", "key:return", "wait:1.5" }) host.Step(step);
		Assert.Equal(GLO.introLevel, host.Scene);
		// New game plus restarts slot 1 at match 0 with one playthrough counted, and no slot 0
		// file is written.
		Assert.False(File.Exists(Path.Combine(saveDir, "savegame_0.ht")));
		PlayerProfile.LoadProfile(1);
		Assert.Equal(0, PlayerProfile.currentMatch);
		Assert.Equal(1, PlayerProfile.playthroughs);

		MakeSave(GLO.NUM_OPPONENTS, 0, Difficulty.NORMAL);
		// On NORMAL, from SceneSelect, return, down, down and return reach the restart option, but
		// the NormalRestartNo choice appears only after one more return.
		host = NewHost("SceneSelect", "wait:0.1", "key:return", "wait:0.1", "key:down", "key:down", "key:return");
		Assert.Null(GameObject.Find("NormalRestartNo"));
		host.Step("key:return");
		Assert.NotNull(GameObject.Find("NormalRestartNo"));
		foreach (string step in new[] { "key:down", "key:up", "key:return", "wait:1.5" }) host.Step(step);
		Assert.Equal(GLO.introLevel, host.Scene);
		PlayerProfile.LoadProfile(1);
		Assert.Equal(0, PlayerProfile.currentMatch);
	}

	[Fact]
	public void RematchesShowMetOpponentsWithTheirPurseAndStartTheRematch()
	{
		// At match 3, Snake (3) has been met and shows his sprite, while Skeleton (4) shows a
		// question mark and an unknown ??? purse.
		MakeSave(3, 0);
		GameHost host = NewHost("Rematches", "wait:0.1");
		Assert.Equal("Snake", GameObject.Find("3.Snake").GetComponentInChildren<UISlicedSprite>().spriteName);
		Assert.Equal("Questionmark", GameObject.Find("4.Skeleton").GetComponentInChildren<UISlicedSprite>().spriteName);

		host.Step("click:4.Skeleton");
		Assert.Contains("matchPurse: [ffffff]WINNER GETS: [FFB112]???", GameHost.Labels());
		// Clicking a met opponent shows his 90 coin purse and, after the wait, starts a Rematch
		// fight through the loader.
		host.Step("click:2.PigSanta");
		Assert.Contains("matchPurse: [ffffff]WINNER GETS: [FFB112]90 COINS", GameHost.Labels());
		host.Step("wait:1.6");
		Assert.Equal(GLO.loaderLevel, host.Scene);
		Assert.Equal(GameType.Rematch, GameSession.fightType);
		Assert.Equal("PigSanta", GameSession.nextOpponentName);
	}

	[Fact]
	public void StatsAreWrittenAndReadBackWithSpecialsInTheAccuracy()
	{
		MakeSave(1, 0);
		Stats stats = new GameObject("Stats").AddComponent<Stats>();
		// There are 10 jabs thrown, 10 jabs hit and 10 specials thrown with none hit, so an
		// accuracy of 0.5 means specials count in both totals: (10 + 0) / (10 + 10).
		stats.PlayerIncrement(Stats.JABS_THROWN, 10);
		stats.PlayerIncrement(Stats.JABS_HIT, 10);
		stats.PlayerIncrement(Stats.SPECIAL_THROWN, 10);
		// The single KO win committed here gives a record win percent of 1 once it is read back
		// from slot 1 by a second component.
		stats.CommitFightToCareer(Stats.RECORD_WINS_KO);

		Stats loaded = new GameObject("Stats").AddComponent<Stats>();
		loaded.LoadStats(1);
		Assert.Equal(10, loaded.GetCareerStat(Stats.JABS_HIT));
		Assert.Equal(1, loaded.GetCareerStat(Stats.RECORD_WINS_KO));
		Assert.Equal(0.5f, loaded.GetComputedStat(Stats.CAREER_ACCURACY));
		Assert.Equal(1f, loaded.GetComputedStat(Stats.RECORD_WIN_PERCENT));
	}

	[Fact]
	public void LocalLeaderboardKeepsTheTopFive()
	{
		new GameHost();
		AchievementManager achievements = new GameObject("Achievements").AddComponent<AchievementManager>();
		// Seven scores are reported; the fresh LocalLeaderboard reads back only the top five in
		// descending order, so 20 and 10 are dropped.
		foreach (int score in new[] { 50, 700, 20, 300, 90, 10, 500 })
			achievements.ReportScore(score, "endless");
		Assert.Equal(700, achievements.GetTopLocalScore("endless"));
		Assert.Equal(new[] { 700, 500, 300, 90, 50 }, new LocalLeaderboard("endless").TopScores);
	}
}
