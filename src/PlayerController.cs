/*
 * Runs the player's boxer as a small state machine held in currentAction and currentAttack.
 * GameState calls FrameUpdate each frame, which starts timed coroutines for punches, dodges and
 * blocks, and each coroutine returns the boxer to Idle when its time is up. A punch is announced
 * to EnemyController before it lands and is scored at its hit time only if currentAttack still
 * names it. Every action is mirrored into PlayerAnimationSync and counted in Stats when those
 * exist. Init must run first, since it records the start position that dodges and ResetPosition
 * use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's boxer. Reads the cInput actions while each control is enabled: "Left Punch" and
/// "Right Punch" jab, with "Up" held they uppercut and with "Down" held they hook; "Down" alone
/// blocks, "Left" and "Right" dodge, "Use Special" throws the special. A punch goes through the
/// enemy's defence (AttackReaction) and lands at its hit time (EnemyController.HitDetected); an
/// enemy punch reaching HitDetected here is dodged, blocked or taken.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public GameState gameState;
	public EnemyController enemyController;
	public GameObject eventHandler;
	public Crowd crowd;
	public PlayerAnimationSync playerAnimationSync;

	/// <summary>
	/// Share of an enemy punch's damage the player's defence takes off: 0.5 halves it.
	/// </summary>
	public float damageModifier = 0.5f;
	/// <summary>
	/// Share of that damage still taken through a block.
	/// </summary>
	public float blockDamageModifier = 0.75f;
	public float accuracyBonus = 0f;

	public float jabDamage = 10f;
	public float hookDamage = 20f;
	public float uppercutDamage = 30f;
	public float specialDamage = 50f;

	public float jabEnergyCost = 10f;
	public float hookEnergyCost = 15f;
	public float uppercutEnergyCost = 20f;
	public float specialEnergyCost = 60f;
	public float energyRegenRate = 10f;

	public float jabTime = 0.3f;
	public float hookTime = 0.45f;
	public float uppercutTime = 0.55f;
	public float specialTime = 1.0f;
	/// <summary>
	/// How far into a punch it lands, as a share of its time.
	/// </summary>
	public float hitPoint = 0.5f;
	public float dodgeTime = 0.5f;
	/// <summary>
	/// How far a dodge steps the player sideways; the player stays there, inside moveRange.
	/// </summary>
	public float dodgeDistance = 0.25f;
	public float moveRange = 1.8f;
	public float gotHitTime = 0.4f;
	public float blockShockTime = 0.2f;
	public float onFireTime = 8f;
	public float onFireDamageBonus = 1.5f;

	/// <summary>
	/// Actions the keys may trigger, checked by name in FrameUpdate and Punch; each name is held at
	/// most once.
	/// </summary>
	private List<string> enabledControls = new List<string>();
	private string currentAction = GLO.idleAction;
	/// <summary>
	/// The punch under way as a GLO attack value; ATTACK_NONE makes GetAttackDamage return 0.
	/// </summary>
	private int currentAttack = GLO.ATTACK_NONE;
	private int attackSide = GLO.SIDE_NONE;
	private bool blocking;
	private bool menuTime;
	private bool onFire;
	private bool panting;
	private bool wasHit;
	/// <summary>
	/// Per-match flags read by CheckMatchEndAchievements; only Init clears them.
	/// </summary>
	private bool ranOutOfPower;
	private bool threwPowerPunch;
	private bool usedLeft;
	private bool usedRight;
	private Vector3 startPosition;
	private Stats stats;

	public void Init()
	{
		// Recorded here and nowhere else, so dodge limits and ResetPosition measure from where the
		// boxer stood at Init.
		startPosition = transform.position;
		// With no object named Stats, stats stays null and every count is skipped.
		GameObject statsObject = GameObject.Find("Stats");
		if (statsObject != null)
			stats = statsObject.GetComponent<Stats>();
		wasHit = ranOutOfPower = threwPowerPunch = usedLeft = usedRight = false;
		DisableAllControls();
		Idle();
	}

	// ---------------- controls ----------------

	public void EnableControl(string action)
	{
		if (!enabledControls.Contains(action))
			enabledControls.Add(action);
	}

	public void DisableControl(string action)
	{
		enabledControls.Remove(action);
		// Removing the block control mid-guard drops the guard at once, without waiting for Down
		// to be released.
		if (action == GLO.blockAction && blocking)
			Idle();
	}

	public void DisableAllControls()
	{
		enabledControls.Clear();
		blocking = false;
	}

	private void EnableAllControls()
	{
		foreach (string action in new string[] { GLO.jabAction, GLO.hookAction, GLO.uppercutAction, GLO.specialAction, GLO.blockAction, GLO.dodgeAction })
			EnableControl(action);
	}

	private bool Busy
	{
		// A guard counts as free, so a punch or dodge may start straight from it; any other action
		// must finish first.
		get { return currentAction != GLO.idleAction && currentAction != GLO.blockAction; }
	}

	/// <summary>
	/// Called by GameState every frame.
	/// </summary>
	public void FrameUpdate()
	{
		if (menuTime)
			return;

		// Tested before Busy, so releasing Down ends the guard even on a frame where no new action
		// may start.
		if (blocking && !cInput.GetKey("Down"))
			EndBlock();
		if (Busy)
			return;

		// The branches run in order, so a frame starts at most one action, and a punch key wins
		// over the special, the dodges and the block.
		if (cInput.GetKeyDown("Left Punch"))
			Punch(GLO.SIDE_LEFT);
		else if (cInput.GetKeyDown("Right Punch"))
			Punch(GLO.SIDE_RIGHT);
		else if (cInput.GetKeyDown("Use Special") && enabledControls.Contains(GLO.specialAction) && gameState.GetPlayerEnergy() >= specialEnergyCost)
			StartCoroutine(Attack(GLO.ATTACK_SPECIAL, GLO.SIDE_NONE, GLO.specialAction, specialTime, specialEnergyCost));
		else if (cInput.GetKeyDown("Left") && enabledControls.Contains(GLO.dodgeAction))
			StartCoroutine(Dodge(GLO.SIDE_LEFT));
		else if (cInput.GetKeyDown("Right") && enabledControls.Contains(GLO.dodgeAction))
			StartCoroutine(Dodge(GLO.SIDE_RIGHT));
		else if (!blocking && cInput.GetKey("Down") && enabledControls.Contains(GLO.blockAction))
			StartBlock();
	}

	private void Punch(int side)
	{
		bool left = side == GLO.SIDE_LEFT;
		// Up is tested first, so Up and Down together make an uppercut when allowed. With Up alone
		// and uppercuts disabled nothing is thrown, because a jab needs both Up and Down released.
		if (cInput.GetKey("Up") && enabledControls.Contains(GLO.uppercutAction))
			StartCoroutine(Attack(left ? GLO.ATTACK_UPPERCUT_LEFT : GLO.ATTACK_UPPERCUT_RIGHT, side, GLO.uppercutAction, uppercutTime, uppercutEnergyCost));
		else if (cInput.GetKey("Down") && enabledControls.Contains(GLO.hookAction))
			StartCoroutine(Attack(left ? GLO.ATTACK_HOOK_LEFT : GLO.ATTACK_HOOK_RIGHT, side, GLO.hookAction, hookTime, hookEnergyCost));
		else if (!cInput.GetKey("Up") && !cInput.GetKey("Down") && enabledControls.Contains(GLO.jabAction))
			StartCoroutine(Attack(left ? GLO.ATTACK_JAB_LEFT : GLO.ATTACK_JAB_RIGHT, side, GLO.jabAction, jabTime, jabEnergyCost));
	}

	// ---------------- the player's punches ----------------

	private IEnumerator Attack(int attack, int side, string action, float length, float energyCost)
	{
		// Taking up a punch drops the guard, and the energy below is spent whether or not the
		// punch lands.
		blocking = false;
		currentAction = action;
		currentAttack = attack;
		attackSide = side;
		// Speed divides the length, floored at 0.1: speed 2 turns a 0.3 s jab into 0.15 s, and a
		// speed of 0 or less stretches it ten times.
		length /= Mathf.Max(0.1f, gameState.playerSpeed);
		PlayAnimation(action, side);
		// Other punches cast their attack number straight to ActionType, so those values must
		// match the GLO attack numbers.
		Sync(action == GLO.specialAction ? ActionType.Special : (ActionType)attack);
		Count(attack, true);
		// Any punch other than a jab, the special included, rules out Jibba Jabba for this match.
		threwPowerPunch |= action != GLO.jabAction;
		usedLeft |= side == GLO.SIDE_LEFT;
		usedRight |= side == GLO.SIDE_RIGHT;
		gameState.UsePlayerEnergy(energyCost);
		if (attack == GLO.ATTACK_SPECIAL && eventHandler != null)
			eventHandler.SendMessage("playerOnUseSpecial", action, SendMessageOptions.DontRequireReceiver);

		// The enemy learns of the punch and its scaled length before it lands, so it can react in
		// time.
		enemyController.AttackReaction(attack, length);
		// With hitPoint 0.5, a 0.3 s jab at speed 1 is checked at 0.15 s and ends at 0.3 s.
		yield return new WaitForSeconds(length * hitPoint);
		// Lands only if nothing has cleared currentAttack meanwhile, such as AttackFailed or a hit
		// taken.
		if (currentAttack == attack)
			enemyController.HitDetected();
		yield return new WaitForSeconds(length * (1f - hitPoint));

		if (eventHandler != null)
			eventHandler.SendMessage("playerOnAttackDone", action, SendMessageOptions.DontRequireReceiver);
		// Idle also clears currentAttack, which is where a landed special finally ends.
		Idle();
	}

	public int GetAttack()
	{
		return currentAttack;
	}

	public int GetAttackSide()
	{
		return attackSide;
	}

	/// <summary>
	/// 0 when no punch is under way. Strength and the energy penalty scale it; On Fire adds half.
	/// </summary>
	public float GetAttackDamage()
	{
		float damage;
		if (currentAttack == GLO.ATTACK_JAB_LEFT || currentAttack == GLO.ATTACK_JAB_RIGHT) damage = jabDamage;
		else if (currentAttack == GLO.ATTACK_HOOK_LEFT || currentAttack == GLO.ATTACK_HOOK_RIGHT) damage = hookDamage;
		else if (currentAttack == GLO.ATTACK_UPPERCUT_LEFT || currentAttack == GLO.ATTACK_UPPERCUT_RIGHT) damage = uppercutDamage;
		else if (currentAttack == GLO.ATTACK_SPECIAL) damage = specialDamage;
		else return 0f;
		// A 20 hook with strength 1.2 and energy modifier 0.8 deals 19.2, or 28.8 while On Fire at
		// 1.5.
		damage *= gameState.playerStrength * gameState.GetPlayerEnergyModifier();
		if (onFire)
			damage *= onFireDamageBonus;
		return damage;
	}

	public void AttackSuccess(int attack)
	{
		// A landed jab, hook or uppercut is cleared below so it cannot be scored twice.
		Count(attack, false);
		gameState.PlayerHitOpponent(attack);
		if (attack != GLO.ATTACK_SPECIAL)
			currentAttack = GLO.ATTACK_NONE;
	}

	public void AttackFailed(int attack)
	{
		currentAttack = GLO.ATTACK_NONE;
	}

	/// <summary>
	/// Added to the enemy's chance to react to a punch, so accuracy lowers it.
	/// </summary>
	public float GetPlayerAccuracyModifier()
	{
		return -accuracyBonus;
	}

	public float GetPlayerRegenRate()
	{
		// Regeneration grows with speed: a rate of 10 at speed 1.5 gives 15.
		return energyRegenRate * gameState.playerSpeed;
	}

	// ---------------- defence ----------------

	private void StartBlock()
	{
		blocking = true;
		currentAction = GLO.blockAction;
		PlayAnimation(GLO.blockAction, GLO.SIDE_NONE);
		Sync(ActionType.BlockStart);
	}

	private void EndBlock()
	{
		blocking = false;
		Sync(ActionType.BlockEnd);
		// Idle runs only if the guard is still the current action, so another action is not cut
		// short.
		if (currentAction == GLO.blockAction)
			Idle();
	}

	private IEnumerator Dodge(int side)
	{
		blocking = false;
		currentAction = GLO.dodgeAction;
		PlayAnimation(GLO.dodgeAction, side);
		Sync(side == GLO.SIDE_LEFT ? ActionType.DodgeLeft : ActionType.DodgeRight);
		if (eventHandler != null)
			eventHandler.SendMessage("playerOnDodgeIn", GLO.dodgeAction, SendMessageOptions.DontRequireReceiver);
		// Clamped to startPosition.x plus or minus moveRange: with 1.8 and 0.25, the eighth left
		// dodge from the start stops at -1.8, not -2.0.
		float x = Mathf.Clamp(transform.position.x + (side == GLO.SIDE_LEFT ? -dodgeDistance : dodgeDistance), startPosition.x - moveRange, startPosition.x + moveRange);
		// y and z snap back to the start, so only x carries over between dodges.
		transform.position = new Vector3(x, startPosition.y, startPosition.z);
		// The dodge window is dodgeTime, not scaled by playerSpeed.
		yield return new WaitForSeconds(dodgeTime);
		Idle();
	}

	/// <summary>
	/// The enemy's punch reached its hit frame: dodged, blocked (a special that breaks guard goes
	/// through) or taken.
	/// </summary>
	public void HitDetected()
	{
		int attack = enemyController.GetAttack();
		float rawDamage = enemyController.GetAttackDamage();
		// Zero raw damage means no enemy punch is pending, so nothing is counted or applied.
		if (rawDamage == 0f)
			return;
		CountEnemy(attack, true);

		// A dodge in progress avoids any punch in full, the special included.
		if (currentAction == GLO.dodgeAction)
		{
			enemyController.AttackFailed(attack);
			if (stats != null) stats.PlayerIncrement(Stats.ATTACK_DODGED, 1);
			if (eventHandler != null)
				eventHandler.SendMessage("playerOnDodgeSuccess", attack, SendMessageOptions.DontRequireReceiver);
			return;
		}

		// With damageModifier 0.5, a 40 punch becomes 20, and through a block at 0.75 it becomes
		// 15.
		float damage = rawDamage * (1f - damageModifier);
		if (blocking)
		{
			// A guard-breaking special skips this branch and falls through to a full hit below.
			if (attack == GLO.ATTACK_SPECIAL && enemyController.specialAttackBreaksBlock)
			{
				if (eventHandler != null)
					eventHandler.SendMessage("playerOnBlockBroken", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				enemyController.AttackFailed(attack);
				if (stats != null) stats.PlayerIncrement(Stats.ATTACK_BLOCKED, 1);
				if (attack == GLO.ATTACK_SPECIAL)
					gameState.achievementManager.UnlockAchievement((int)Achievement.SlabOfIron);
				// Health at or below 0.01 after blocked damage is a knockout; otherwise the guard
				// shakes.
				if (gameState.ApplyPlayerDamage(damage * blockDamageModifier) <= 0.01f)
					KnockedOut();
				else
					StartCoroutine(BlockShock());
				return;
			}
		}

		CountEnemy(attack, false);
		wasHit = true;
		float health = gameState.ApplyPlayerDamage(damage);
		enemyController.AttackSuccess(attack);
		// Cancels any punch, dodge or block shock in progress before the hit reaction starts.
		StopAllCoroutines();
		// In training a clean hit never knocks out; the player reacts instead.
		if (health <= 0.01f && gameState.gameMode != GameMode.Train)
			KnockedOut();
		else
			StartCoroutine(GotHit(attack));
	}

	private IEnumerator BlockShock()
	{
		Sync(ActionType.BlockShock);
		if (eventHandler != null)
			eventHandler.SendMessage("playerOnBlockShock", GLO.blockShockAction, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(blockShockTime);
		if (eventHandler != null)
			eventHandler.SendMessage("playerOnBlockShockDone", GLO.blockShockAction, SendMessageOptions.DontRequireReceiver);
	}

	private IEnumerator GotHit(int attack)
	{
		blocking = false;
		currentAttack = GLO.ATTACK_NONE;
		currentAction = GLO.gotHitAction;
		// Left-hand enemy punches play the left reaction; anything else, the special included,
		// plays the right one.
		int side = attack == GLO.ATTACK_JAB_LEFT || attack == GLO.ATTACK_HOOK_LEFT || attack == GLO.ATTACK_UPPERCUT_LEFT ? GLO.SIDE_LEFT : GLO.SIDE_RIGHT;
		PlayAnimation(GLO.gotHitAction, side);
		Sync(side == GLO.SIDE_LEFT ? ActionType.GotHitLeft : ActionType.GotHitRight);
		yield return new WaitForSeconds(gotHitTime);
		if (eventHandler != null)
			eventHandler.SendMessage("playerOnGotHitDone", GLO.gotHitAction, SendMessageOptions.DontRequireReceiver);
		Idle();
	}

	private void KnockedOut()
	{
		DisableAllControls();
		// The KO sequence runs on GameState, so stopping this object's coroutines cannot cut it
		// off.
		StopAllCoroutines();
		currentAttack = GLO.ATTACK_NONE;
		currentAction = GLO.knockedDownAction;
		PlayAnimation(GLO.knockedDownAction, GLO.SIDE_NONE);
		gameState.StartCoroutine(gameState.KOSequence(RoundEndType.EnemyWon));
	}

	// ---------------- match flow ----------------

	public void Idle()
	{
		blocking = false;
		currentAttack = GLO.ATTACK_NONE;
		currentAction = GLO.idleAction;
		// While panting, the pose is the pant clip, but the synced action is still Idle.
		PlayAnimation(panting ? "pant" : GLO.idleAction, GLO.SIDE_NONE);
		Sync(ActionType.Idle);
	}

	public void Prematch()
	{
		StopAllCoroutines();
		DisableAllControls();
		ResetPosition();
		Idle();
	}

	public void BeginTraining()
	{
		StopAllCoroutines();
		Idle();
	}

	public void ResetPosition()
	{
		transform.position = startPosition;
	}

	public IEnumerator RaiseGloves(float time)
	{
		PlayAnimation("raiseGloves", GLO.SIDE_NONE);
		yield return new WaitForSeconds(time);
	}

	public IEnumerator DropGloves(float time)
	{
		PlayAnimation("dropGloves", GLO.SIDE_NONE);
		yield return new WaitForSeconds(time);
	}

	public IEnumerator ControlAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Idle runs before controls return, so the first input starts from a clear state.
		Idle();
		EnableAllControls();
	}

	public IEnumerator EnemyKnockedDown()
	{
		DisableAllControls();
		yield return new WaitForSeconds(0.3f);
		Idle();
	}

	public void StopMatch()
	{
		StopAllCoroutines();
		DisableAllControls();
		onFire = false;
		Idle();
	}

	/// <summary>
	/// While the pause menu is open the keys do nothing.
	/// </summary>
	public void MenuTime(bool on)
	{
		menuTime = on;
	}

	public void PauseAnimations()
	{
		SetAnimationSpeed(0f);
	}

	public void UnpauseAnimations()
	{
		SetAnimationSpeed(1f);
	}

	public IEnumerator InitiateSuperSpecial()
	{
		DisableAllControls();
		yield return new WaitForSeconds(0.5f);
		gameState.CommenceSuperSpecial();
	}

	public void CommenceSuperSpecial()
	{
		// The super special costs no energy.
		StartCoroutine(Attack(GLO.ATTACK_SPECIAL, GLO.SIDE_NONE, GLO.specialAction, specialTime, 0f));
		// Controls return after the unscaled specialTime, while the punch itself lasts specialTime
		// divided by playerSpeed.
		StartCoroutine(ControlAfterDelay(specialTime));
	}

	public void OnFire()
	{
		// Started by name so StopCoroutine can find it: a new On Fire restarts the full onFireTime
		// rather than stacking.
		StopCoroutine("OnFireTimer");
		StartCoroutine("OnFireTimer");
	}

	private IEnumerator OnFireTimer()
	{
		onFire = true;
		yield return new WaitForSeconds(onFireTime);
		onFire = false;
		gameState.OnFireOver();
	}

	public void Pant()
	{
		panting = true;
		// ranOutOfPower stays set for the match; StopPanting clears only the pose.
		ranOutOfPower = true;
	}

	public void StopPanting()
	{
		panting = false;
	}

	/// <summary>
	/// At a match win: without taking a punch earns No Hitter, with jabs alone Jibba Jabba, with
	/// one hand Handedness, without running out of power No Sweat.
	/// </summary>
	public void CheckMatchEndAchievements()
	{
		if (!wasHit)
			gameState.achievementManager.UnlockAchievement((int)Achievement.NoHitter);
		if (!threwPowerPunch)
			gameState.achievementManager.UnlockAchievement((int)Achievement.JibbaJabba);
		// Needs exactly one hand used, so a match of specials alone sets neither flag and earns
		// nothing.
		if (usedLeft != usedRight)
			gameState.achievementManager.UnlockAchievement((int)Achievement.Handedness);
		if (!ranOutOfPower)
			gameState.achievementManager.UnlockAchievement((int)Achievement.NoSweat);
	}

	public float GetXPosition()
	{
		return transform.position.x;
	}

	// ---------------- helpers ----------------

	private void PlayAnimation(string action, int side)
	{
		if (animation == null)
			return;
		// A sided clip is the action name plus _L or _R; SIDE_NONE plays the bare name.
		animation.Play(action + (side == GLO.SIDE_LEFT ? "_L" : side == GLO.SIDE_RIGHT ? "_R" : string.Empty));
	}

	private void SetAnimationSpeed(float speed)
	{
		if (animation == null)
			return;
		// Every clip state gets the same speed, so pausing and unpausing leaves all of them at 1.
		foreach (AnimationState state in animation)
			state.speed = speed;
	}

	private void Sync(ActionType action)
	{
		if (playerAnimationSync == null)
			return;
		playerAnimationSync.actionType = action;
		playerAnimationSync.aniStartTime = Time.time;
	}

	private void Count(int attack, bool thrown)
	{
		if (stats == null)
			return;
		stats.PlayerIncrement(StatFor(attack, thrown), 1);
	}

	private void CountEnemy(int attack, bool thrown)
	{
		if (stats == null)
			return;
		stats.EnemyIncrement(StatFor(attack, thrown), 1);
	}

	private static int StatFor(int attack, bool thrown)
	{
		// Sided and unsided kinds share one counter; any other value counts as a special.
		if (attack == GLO.ATTACK_JAB_LEFT || attack == GLO.ATTACK_JAB_RIGHT || attack == GLO.ATTACK_JAB)
			return thrown ? Stats.JABS_THROWN : Stats.JABS_HIT;
		if (attack == GLO.ATTACK_HOOK_LEFT || attack == GLO.ATTACK_HOOK_RIGHT || attack == GLO.ATTACK_HOOK)
			return thrown ? Stats.HOOKS_THROWN : Stats.HOOKS_HIT;
		if (attack == GLO.ATTACK_UPPERCUT_LEFT || attack == GLO.ATTACK_UPPERCUT_RIGHT || attack == GLO.ATTACK_UPPERCUT)
			return thrown ? Stats.UPPERCUTS_THROWN : Stats.UPPERCUTS_HIT;
		return thrown ? Stats.SPECIAL_THROWN : Stats.SPECIAL_HIT;
	}
}
