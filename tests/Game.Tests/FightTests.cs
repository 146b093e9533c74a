using System;
using UnityEngine;
using Xunit;

/// <summary>J8, J9, J13, J14: the fight, its dialogue, the pause and the recap.</summary>
public class FightTests : HostTest
{
	static GameState State { get { return (GameState)UnityEngine.Object.FindObjectOfType(typeof(GameState)); } }

	/// <summary>The career fight of a fresh save, with its opening dialogue clicked through.</summary>
	GameHost StartFight()
	{
		MakeSave(0, 0);
		GameHost host = NewHost(GLO.fightLevel, "wait:1");
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("DialogueLabel:"));
		Until(host, () => State.gameMode == GameMode.Fight, 10, "key:return", "wait:1.2");
		host.Step("wait:4");
		return host;
	}

	[Fact]
	public void PunchesWinTheMatchThenTheDialogueAndTheRecapPayThePurse()
	{
		GameHost host = StartFight();
		Until(host, () => State.gameMode == GameMode.Cinematic, 400, "key:z", "wait:0.3", "key:x", "wait:0.3");
		Assert.Equal(2, State.playerRoundsWon);
		Assert.Equal(1, PlayerProfile.currentMatch);

		Until(host, () => Array.Exists(GameHost.Labels(), l => l == "title: YOU WIN!"), 10, "key:return", "wait:1.2");
		Assert.Equal(MatchPurseData.instance.GetValue(0, 0), PlayerProfile.money);
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("fightStats: Jabs: ") && !l.StartsWith("fightStats: Jabs: 0/0"));
		Until(host, () => host.Scene == GLO.sceneSelectLevel, 5, "key:space", "wait:1.5");
	}

	[Fact]
	public void NoDefenceLosesTheMatchForAConsolationPrizeAndTheCoachTip()
	{
		GameHost host = StartFight();
		Until(host, () => State.gameMode == GameMode.Cinematic, 150, "wait:10");
		Assert.Equal(2, State.enemyRoundsWon);
		Assert.Equal(0, PlayerProfile.currentMatch);
		Until(host, () => Array.Exists(GameHost.Labels(), l => l == "title: YOU LOST!"), 10, "key:return", "wait:1.2");
		Assert.Equal(Mathf.FloorToInt(MatchPurseData.instance.GetValue(0, 0) * 0.333f), PlayerProfile.money);
		Until(host, () => host.Scene == GLO.coachTipLevel, 5, "key:space", "wait:1.5");
	}

	[Fact]
	public void EscapePausesTheFightAndResumeGoesOn()
	{
		GameHost host = StartFight();
		host.Step("key:Escape");
		Assert.Equal(0f, Time.timeScale);
		host.Step("click:Resume");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EnemyPunchesHurtLessThroughTheDefenceAndLessAgainThroughABlock()
	{
		GameHost host = StartFight();
		GameState state = State;
		PlayerController player = state.playerController;
		EnemyController enemy = state.enemyController;
		state.SetEnemyEnergy(state.maximumEnemyEnergy);
		float health = state.GetPlayerHealth();
		enemy.currentAttack = GLO.ATTACK_HOOK_LEFT;
		float raw = enemy.GetAttackDamage();
		player.HitDetected();
		Assert.Equal(health - raw * (1f - player.damageModifier), state.GetPlayerHealth(), 3);

		Input.Queue(KeyCode.DownArrow, true);
		host.Step("wait:0.6");
		health = state.GetPlayerHealth();
		enemy.currentAttack = GLO.ATTACK_HOOK_LEFT;
		player.HitDetected();
		Assert.Equal(health - raw * (1f - player.damageModifier) * player.blockDamageModifier, state.GetPlayerHealth(), 3);
	}

	[Fact]
	public void PunchesThrownOnEmptyEnergyAreWeaker()
	{
		GameHost host = StartFight();
		GameState state = State;
		state.SetPlayerEnergy(state.maximumPlayerEnergy);
		Assert.Equal(1f, state.GetPlayerEnergyModifier());
		state.SetPlayerEnergy(state.maximumPlayerEnergy * 0.1f);
		Assert.Equal(state.energyReductionModifier, state.GetPlayerEnergyModifier());
		state.UsePlayerEnergy(state.maximumPlayerEnergy);
		host.Step("wait:0.1");
		Assert.Contains("playerPowerLabel: POWER LOW", GameHost.Labels());
	}
}
