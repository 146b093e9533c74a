/*
 * These tests play real fights in the fight level through GameHost key, wait and click steps. They
 * poll the live GameState through the State property and read PlayerProfile for the match and
 * purse results. StartFight makes a save at the chosen match, clicks through the opening dialogue
 * until gameMode is Fight, and then waits out the round start. The match number chooses the
 * opponent, and some tests disable EnemyAI to script or silence the enemy.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>J8, J9, J13, J14: the fight, its dialogue, the pause and the recap.</summary>
public class FightTests : HostTest
{
	/// <summary>
	/// Looked up on each use, so it always finds the GameState of the currently loaded scene.
	/// </summary>
	static GameState State { get { return (GameState)UnityEngine.Object.FindObjectOfType(typeof(GameState)); } }

	/// <summary>The career fight of a fresh save, with its opening dialogue clicked through.</summary>
	GameHost StartFight(int match = 0)
	{
		MakeSave(match, 0);
		GameHost host = NewHost(GLO.fightLevel, "wait:1");
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("DialogueLabel:"));
		// Presses return and waits, up to 10 times, until the dialogue hands over to the fight.
		Until(host, () => State.gameMode == GameMode.Fight, 10, "key:return", "wait:1.2");
		host.Step("wait:4");
		return host;
	}

	[Fact]
	public void PunchesWinTheMatchThenTheDialogueAndTheRecapPayThePurse()
	{
		GameHost host = StartFight();
		// Alternating z and x punches win two rounds; the match moves from 0 to 1 before the
		// recap.
		Until(host, () => State.gameMode == GameMode.Cinematic, 400, "key:z", "wait:0.3", "key:x", "wait:0.3");
		Assert.Equal(2, State.playerRoundsWon);
		Assert.Equal(1, PlayerProfile.currentMatch);

		Until(host, () => Array.Exists(GameHost.Labels(), l => l == "title: YOU WIN!"), 10, "key:return", "wait:1.2");
		// The purse asserted is the one MatchPurseData gives for (0, 0).
		Assert.Equal(MatchPurseData.instance.GetValue(0, 0), PlayerProfile.money);
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("fightStats: Jabs: ") && !l.StartsWith("fightStats: Jabs: 0/0"));
		// Console output is captured so that "Ending Recap" can be counted across four space
		// presses; it is restored in finally even when a step throws.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		Console.SetOut(log);
		try { foreach (string step in new[] { "key:space", "wait:0.1", "key:space", "wait:0.1", "key:space", "wait:0.1", "key:space", "wait:3" }) host.Step(step); }
		finally { Console.SetOut(console); }
		Assert.Equal(GLO.sceneSelectLevel, host.Scene);
		Assert.Single(log.ToString().Split('\n'), l => l.Trim() == "Ending Recap");
	}

	[Fact]
	public void SkippingTheDialogueRemovesThePlayersModel()
	{
		MakeSave(0, 0);
		GameHost host = NewHost(GLO.fightLevel, "wait:1", "key:return", "wait:1.2");
		Assert.NotNull(GameObject.Find("Player_Customized"));
		host.Step("click:SkipDialogue");
		host.Step("wait:2");
		// Skipping the dialogue removes the customised player model, which the dialogue showed.
		Assert.Null(GameObject.Find("Player_Customized"));
	}

	[Fact]
	public void AtMatchNineTheOpponentSpeedsUpAfterLosingARound()
	{
		GameHost host = StartFight(9);
		GameState state = State;
		// With the AI off, the enemy cannot win rounds, so only the player's punches decide the
		// first round.
		state.enemyController.GetComponent<EnemyAI>().enabled = false;
		Until(host, () => state.playerRoundsWon == 1 && state.gameMode == GameMode.Fight, 400, "key:z", "wait:0.3", "key:x", "wait:0.3");
		float speed = ((Animation)typeof(EnemyController).GetField("charAnimation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(state.enemyController))["jab_01_L"].speed;
		// After losing a round at match 9, the jab animation runs at 1.1 times the base JAB_SPEED
		// for index 0, within three decimals.
		Assert.Equal(EnemyData.instance.GetValue(EnemyData.Characteristic.JAB_SPEED, 0) * 1.1f, speed, 3);
	}

	[Fact]
	public void NoDefenceLosesTheMatchForAConsolationPrizeAndTheCoachTip()
	{
		GameHost host = StartFight();
		// With no input, the enemy wins two rounds and the match stays at 0.
		Until(host, () => State.gameMode == GameMode.Cinematic, 150, "wait:10");
		Assert.Equal(2, State.enemyRoundsWon);
		Assert.Equal(0, PlayerProfile.currentMatch);
		Until(host, () => Array.Exists(GameHost.Labels(), l => l == "title: YOU LOST!"), 10, "key:return", "wait:1.2");
		// The consolation prize is a third of the purse, rounded down; a purse of 90 would give
		// 29.
		Assert.Equal(Mathf.FloorToInt(MatchPurseData.instance.GetValue(0, 0) * 0.333f), PlayerProfile.money);
		Until(host, () => host.Scene == GLO.coachTipLevel, 5, "key:space", "wait:1.5");
	}

	[Fact]
	public void EscapePausesTheFightAndResumeGoesOn()
	{
		GameHost host = StartFight();
		host.Step("key:Escape");
		// Pausing stops time by setting timeScale to 0.
		Assert.Equal(0f, Time.timeScale);
		host.Step("click:Resume");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ABlockTakesLessOfAnEnemyPunchThanStandingStill()
	{
		GameHost host = StartFight();
		GameState state = State;
		EnemyAI ai = state.enemyController.GetComponent<EnemyAI>();
		ai.enabled = false;
		host.Step("wait:3");
		// Measures the health lost to one scripted uppercut, with the AI off so nothing else
		// lands.
		Func<float> punch = delegate
		{
			float health = state.GetPlayerHealth();
			ai.ManualCombo(new[] { "uppercut-left" });
			host.Step("wait:1.5");
			return health - state.GetPlayerHealth();
		};
		float open = punch();
		// The down key is held from here on, so the second punch lands on a block.
		host.Step("down:down");
		float blocked = punch();
		// The blocked hit must still cost at least 0.5 health, but at least 0.5 less than the open
		// one.
		Assert.InRange(blocked, 0.5f, open - 0.5f);
	}

	[Fact]
	public void NonStopPunchingEmptiesThePower()
	{
		GameHost host = StartFight(6);
		// Punching non-stop at match 6 drains energy until the POWER LOW label shows, leaving
		// about 0 energy within one decimal.
		Until(host, () => Array.IndexOf(GameHost.Labels(), "playerPowerLabel: POWER LOW") >= 0, 60, "key:z", "wait:0.3", "key:x", "wait:0.3");
		Assert.Equal(0f, State.playerEnergy, 1);
	}

	/// <summary>Tree Man, match 6: countered in his cues, punches dodged, followed to the ropes.</summary>
	[Fact]
	public void ALaterOpponentIsKnockedOutByCountersAndDodges()
	{
		GameHost host = StartFight(6);
		// The "up" and "down" entries become a held direction with a z punch, released afterwards;
		// the "key:" entries are pressed as they are.
		string[] punches = { "key:z", "key:x", "up", "key:z", "down", "key:x" };
		int next = 0;
		// The 30000 frame cap stops the loop if the knockout never comes.
		for (int frame = 0; frame < 30000 && State.gameMode != GameMode.Cinematic; frame++)
		{
			GameState state = State;
			string action = state.enemyController.GetCurrentAction();
			float enemyX = state.enemyController.transform.position.x, playerX = state.playerController.GetXPosition();
			string toEnemy = enemyX < playerX ? "key:left" : "key:right";
			if (state.gameMode != GameMode.Fight) host.Step("wait:0.5");
			else if (Mathf.Abs(enemyX - playerX) > 0.3f || action == GLO.jabAction || action == GLO.hookAction || action == GLO.uppercutAction || action == GLO.specialAction)
				host.Step(toEnemy);
			else if (action == GLO.cueAction || action == GLO.gotHitAction)
			{
				string punch = punches[next++ % punches.Length];
				if (punch.StartsWith("key:")) host.Step(punch);
				else foreach (string step in new[] { "down:" + punch, "key:z", "up:" + punch }) host.Step(step);
			}
			else host.Step("wait:0.03");
		}
		Assert.Equal(GameMode.Cinematic, State.gameMode);
		// Three rounds won ends the fight, and the career advances from match 6 to 7.
		Assert.Equal(3, State.playerRoundsWon);
		Assert.Equal(7, PlayerProfile.currentMatch);
	}
}
