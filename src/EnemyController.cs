/*
 * Drives the computer-controlled boxer during a fight. It loads paired left/right animation clips,
 * attaches animation events built from a per-folder timing file, and turns those events into a
 * sequence of cues, punches, blocks, dodges, damage reactions and knockdowns. Init must run after
 * SetCharacterModel, because it reads the model's Animation and renderer, and it loads the
 * fighter's stats before it schedules events. Each FrameUpdate runs any deferred block return,
 * republishes the summed vulnerability into gameState, steps an active dodge and restarts stalled
 * animations. Player punches arrive through AttackReaction, which chooses a block or a dodge, and
 * then through HitDetected and GotHit, which apply damage and may call Knockdown. The shared flags
 * ignoreEvents and ignoreEventsThisFrame gate most event handlers, and the currentAction string is
 * the state that almost every step reads.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

[System.Serializable]
public class EnemyController : MonoBehaviour
{
	public GameState gameState;
	private GameObject characterModel;
	private Animation charAnimation;
	private Renderer characterRenderer;	
	public PlayerController opponent;
	public Breathing lungs;
	public GameObject stage;
	private Crowd crowd;
	public GameObject sfxPrefab;
	public Animation portraitAnimation;
	public DamagePopupManager damagePopupManager;
	/// <summary>
	/// Stays false until the last step of Init, so FrameUpdate does nothing before the controller
	/// is fully wired.
	/// </summary>
	private bool inited = false;
	public Encouragement encouragement;
	/// <summary>
	/// StopMatch sets this to true, and it is cleared once the enemy lands a punch or takes a hit.
	/// </summary>
	private bool firstStrikeOK = true;
	private EnemyAI enemyAI;
	public TrainingAI trainingAI;
	private bool frozen;
	/// <summary>
	/// lastTaunt and tauntSpacing space taunts apart: Idle plays the taunt loop only when more than
	/// tauntSpacing seconds (10 by default) have passed since the last one.
	/// </summary>
	private float lastTaunt;
	private float tauntSpacing = 10.0f;
	public HitEffects hitEffects;
	public InGameUI inGameUI;
	public GameObject eventHandler;
	/// <summary>
	/// GotHit picks one of these at random, with a 25% chance, when the enemy is hit during a cue
	/// or an attack.
	/// </summary>
	private string[] counterEncouragements = new string[] {
		"GREAT COUNTER!",
		"THAT'S WHAT I LIKE TO SEE!",
		"GOOD TIMING, KID!"
	};
	/// <summary>
	/// When true, Dodge overwrites dodgeTime with the length of the incoming attack, so the slide
	/// out and back lasts as long as the player's punch.
	/// </summary>
	public bool dodgeLengthMatching = true;
	/// <summary>
	/// Set true while ReactToApproachingPlayer waits out approachDelay before it reacts.
	/// </summary>
	public bool comingIntoRange;
	public float approachDelay = 0.05f;
	/// <summary>
	/// ignoreEvents is a lasting gate for animation events. ignoreEventsThisFrame is cleared at the
	/// start of every FrameUpdate and is set whenever a new action starts, so that events fired by
	/// the clip being left in the same frame cannot act on the new state.
	/// </summary>
	private bool ignoreEvents;
	private bool ignoreEventsThisFrame;
	public CameraFX cameraFX;
	private EnemyMovement movement;
	public CoinManager coinManager;
	public FightDirector director;
	public bool specialAttackBreaksBlock;
	/// <summary>
	/// The player attack seen by the previous AttackReaction call. Attack-type penalties apply only
	/// when two attacks of the same type arrive in a row.
	/// </summary>
	private int lastAttack;
	
	public float crossfadeTime = 0.15f;
	public float moveSpeed = 20.0f;
	public bool animationImportFromResources;
	public string animationFolder = "Snake";
	/// <summary>
	/// Per-clip playback speeds. These defaults are overwritten by GetCharacteristics and
	/// UpdateModifiableAnimationSpeeds.
	/// </summary>
	private float blockSpeed = 1f;			
	private float quickBlockSpeed = 3f;		
	private float blockIdleSpeed = 1f;			
	private float jabSpeed = 1f;			
	private float hookSpeed = 1f;			
	private float uppercutSpeed = 1f;			
	private float damageSpeed = 1f;			
	private float cueSpeed = 1f;			
	private float idleSpeed = 1f;
	private float specialAttackSpeed = 1f;
	private float knockdownSpeed = 1f;
	private float blockShockSpeed = 1f;
	private float dizzySpeed = 1f;
	/// <summary>
	/// dodgeToPosition is the x target of the dodge slide, and dodgeStartTime is the time that
	/// FrameUpdate measures dodge progress from.
	/// </summary>
	private float dodgeToPosition;
	private int dodgeSide;
	public float dodgeDistance = 2.0f;
	public float dodgeTime = 0.5f;
	private float dodgeStartTime;
	public float idleCycleMin = 1.0f;
	public float idleCycleMax = 3.0f;
	private float minPantTime = 1.5f;
	
	/// <summary>
	/// Damage defaults, replaced by table values in GetCharacteristics. The jab, hook and uppercut
	/// energy costs below keep these fixed values, while the special cost is reloaded.
	/// </summary>
	private float jabDamage = 5.0f;
	private float hookDamage = 10.0f;
	private float uppercutDamage = 15.0f;
	private float specialDamage = 15.0f;
	private float maximumHealth;
	private float maximumEnergy;
	private float energyRegenRate;
	private float jabEnergyCost = 25.0f;
	private float hookEnergyCost = 50.0f;
	private float uppercutEnergyCost = 60.0f;
	private float specialEnergyCost = 80.0f;
	/// <summary>
	/// Multiplies incoming damage into energy spent. For example, taking 10 damage drains 30
	/// energy.
	/// </summary>
	private float damageEnergyCost = 3;
	/// <summary>
	/// Fraction of damage that gets through a block. A blocked 15-damage uppercut deals 1.5.
	/// </summary>
	private float blockDamageModifier = 0.1f;
	/// <summary>
	/// In AttackReaction, a defending roll below blockChance blocks and anything else dodges. Their
	/// sum, clamped to 1, becomes baseVulnerability.
	/// </summary>
	private float blockChance = 0.3f;
	private float dodgeChance = 0.4f;
	private float jabAfterDodgeChance = 0.3f;
	private float jabStartsComboChance = 0.4f;
	private float counterLikelihood = 0.25f;	// % chance of an enemy counter when unblocking
	private int hitsBeforeDefensive = 5;
	private bool currentlyDefensive;
	private int consecutiveHits;
	/// <summary>
	/// Block sets this to now plus the clamped attack length. Until it passes, FrameUpdate keeps
	/// the block idle and CheckForStuckAnimation does nothing.
	/// </summary>
	private float holdBlockUntil;
	/// <summary>
	/// The player's hit streak must be older than this many seconds before the enemy turns
	/// defensive. Init raises it to 1.5 in training, but GetCharacteristics then reloads it from
	/// the table.
	/// </summary>
	private float defensiveTimeout = 0.5f;
	/// <summary>
	/// Recovery rate of staggerVulnerability toward zero, set in Init as -maxStaggerVulnerability /
	/// staggerRegenTime. With -1.2 and 1.0 second, it recovers 1.2 per second.
	/// </summary>
	private float defenseAdjustSpeed;
	private float staggerRegenTime = 1.0f;
	/// <summary>
	/// Time of the first hit in the current streak of player hits.
	/// </summary>
	private float playerAggressivenessStarted;
	/// <summary>
	/// Multiplier applied to hit-frame times from the timing file after they are divided by the
	/// clip frame rate.
	/// </summary>
	private float FRAMERATE_ADJUST = 2.5f;
	
	public string modelName;
	/// <summary>
	/// Base clip names. Every clip exists twice, with an "_L" or "_R" suffix chosen through
	/// sideSuffix.
	/// </summary>
	private string idleName = "idle_01";
	private string blockName = "block_01";
	private string blockSideName = "blockSide_01";
	private string blockIdleName = "blockIdle_01";
	private string blockShockName = "blockShock_01";
	private string jabName = "jab_01";
	private string hookName = "hook_01";
	private string hookCueName = "hookCue_01";
	private string uppercutName = "uppercut_01";
	private string uppercutCueName = "uppercutCue_01";
	private string jabCueName = "jabCue_01";
	private string damageName = "damage_01";
	private string specialAttackName = "specialAttack_01";
	private string knockdownName = "knockDown_01";
	private string dizzyName = "daze_01";
	private string specialChargeName = "blockIdle_01";
	private string tauntName = "taunt_01";	
	private bool taunting;
	public Transform headAttachment;
	
	private string[] animations = new string[] { "idle_01", 
												 "block_01", 
												 "blockSide_01", 
												 "blockIdle_01", 
												 "blockShock_01", 
												 "jab_01", 
						   						 "hook_01", 
												 "hookCue_01", 
												 "uppercut_01", 
												 "jabCue_01", 
												 "damage_01", 
												 "specialAttack_01",
												 "knockDown_01",
												 "daze_01" };
	
	private bool superSpecialActive;
	private bool superSpecialInvulnerable;
	/// <summary>
	/// False after a normal Knockdown, so onKnockdown plays the ground impact. GetUp sets it true,
	/// so the reversed clip skips the impact and onGetUp returns the enemy to idle.
	/// </summary>
	private bool knockdownListenForGetUp;

	public AudioClip[] enemyCueSounds;
	public AudioClip[] enemyPainSounds;
	public AudioClip[] enemyHeavyPainSounds;
	public AudioClip[] enemyWillPunchLightSounds = new AudioClip[0];
	public AudioClip[] enemyWillPunchHeavySounds = new AudioClip[0];
	public AudioClip enemyMissSound;
	public AudioClip[] enemyHitSounds;
	public AudioClip enemySpecialHitSound;
	public AudioClip enemyBlockSound;
	public AudioClip enemyKnockdownSound;
	public AudioClip enemyGroundHitSound;
	public AudioClip enemyChargeSound;
	public AudioClip enemyTauntSound;
	/// <summary>
	/// The current state, compared against the GLO action strings by nearly every method here.
	/// </summary>
	public string currentAction;
	/// <summary>
	/// currentSide and sideSuffix change together in ChangeSide. SpecialAttack is the only place
	/// that sets currentSide alone.
	/// </summary>
	private int currentSide;
	private string sideSuffix = "_L";
	/// <summary>
	/// Raised when idle cycles run out, when a fake KO ends, or after a player approach, to request
	/// the next action. Several stop paths clear it.
	/// </summary>
	public bool needsDecision;
	private float lastCheckpoint;
	public string[] decisionStates = new string[] { "jab", "hook", "idle", "uppercut", "headbutt", "defense" };
	private AudioSource myAudio;
	private GameObject myGO;
	public AudioSource voxAudio;
	/// <summary>
	/// GLO.ATTACK_* code of the punch in progress. GetAttack and GetAttackDamage expose it, and it
	/// is reset to ATTACK_NONE after a hit or a miss, except for specials.
	/// </summary>
	public int currentAttack = GLO.ATTACK_NONE;
	public bool canCounterAttack = true;
	public float attackExcitement = 0.2f;
	/// <summary>
	/// Starting value of the score published as gameState.opponentVulnerability. A higher score
	/// makes AttackReaction more likely to block or dodge.
	/// </summary>
	public  float baseVulnerability = 1.0f;
	/// <summary>
	/// Terms added to baseVulnerability. Cues and attacks lower the chance of defending, while a
	/// defensive stance or a detected attack pattern raises it.
	/// </summary>
	private float cueAdjustment = -1.0f;
	private float attackAdjustment = -0.8f;
	private float defensiveAdjustment = 1.5f;
	private float patternDetectedAdjustment = 1.2f;
	private float consecutiveHitAdjustment = -0.4f;
	private float popularAttackAdjustment = 0.6f;
	/// <summary>
	/// Set by LearnFromPreviousMatch and added to the defend roll when the player repeats the
	/// penalised attack type.
	/// </summary>
	private float jabPenalty;
	private float hookPenalty;
	private float uppercutPenalty;
	/// <summary>
	/// Damage the player has dealt with each attack type, summed as integers in GotHit and cleared
	/// by ResetDamageLearning.
	/// </summary>
	private int jabsDamageLastRound;
	private int hooksDamageLastRound;
	private int uppercutsDamageLastRound;
	private float attackVulnerability;
	private float defenseVulnerability;
	private float intelligenceVulnerability;
	/// <summary>
	/// Falls by consecutiveHitAdjustment with each hit, down to maxStaggerVulnerability, and
	/// recovers in FrameUpdate.
	/// </summary>
	private float staggerVulnerability;
	private float maxStaggerVulnerability = -1.2f;
	public float energyModifier = 1.0f;
	private Transform myTransform;
	private Transform playerTransform;
	/// <summary>
	/// Chance per hit that coins drop. It comes from the profile's match interest, or is 0.5 in
	/// endless mode.
	/// </summary>
	private float crowdInterestMultiplier = 1.0f;
	/// <summary>
	/// Codes for work deferred to the start of the next FrameUpdate. Only DNF_BLOCKRETURN is
	/// handled there.
	/// </summary>
	private int DNF_NONE = 0;
	private int DNF_BLOCKRETURN = 1;
	private int doNextFrame;
	public AudioClip skeletonFunKO;
	/// <summary>
	/// Clip time at which the special Skeleton knockdown clip fires onSkeletonFunKOFall.
	/// </summary>
	public float skeletonBeginFakeFallTime = 1.45f;
	private string lastFrameAnim;
	private float lastFrameAnimTime;
	/// <summary>
	/// Every animation event handler records its own name here when it is entered.
	/// </summary>
	private string lastHandlerCalled;
	/// <summary>
	/// True between the special Skeleton knockdown and SkeletonFunKODone. While it is set, stall
	/// recovery finishes the fake KO instead of idling.
	/// </summary>
	private bool skeletonFakeKO;
	/// <summary>
	/// PauseAnimations fills these arrays, and UnpauseAnimations reads them back.
	/// </summary>
	private AnimationState[] pausedAnimations;
	private float[] animationTimes;
	private bool wasIgnoringEvents;
	/// <summary>
	/// Number of idle loops left before onIdleCycleComplete raises needsDecision.
	/// </summary>
	public int idleCycles;
	/// <summary>
	/// Recorded in Start. Idle plays the taunt voice line only after 0.3 seconds have passed since
	/// then.
	/// </summary>
	private float startTime;
	/// <summary>
	/// The three most recent non-jab player attacks, newest at index 0, used by
	/// CheckForAttackPattern.
	/// </summary>
	private int[] lastAttacks = new int[3];
	/// <summary>
	/// Ensures the Skeleton fake KO happens at most once between Prematch calls.
	/// </summary>
	private bool skeletonFirstKO;
	public float springDamageMultiplier = 0.25f;
	private AudioClip tmpHitSound;
	public float hitEffectLength = 0.005f;
	/// <summary>
	/// Scratch reference to the AnimationState last touched by DoPlayFromPosition or DoCrossfade.
	/// </summary>
	public AnimationState animState;
	
	/// <summary>
	/// Needs SetCharacterModel first and a scene object named "HeadAttachment". Clips must exist
	/// before the wrap modes are set, and stats must be loaded before the movement speed is passed
	/// on.
	/// </summary>
	public virtual void Init()
	{
		enemyAI = GetComponent(typeof(EnemyAI)) as EnemyAI;
		
		charAnimation = characterModel.animation;
		characterRenderer = characterModel.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		headAttachment = GameObject.Find("HeadAttachment").transform;
		damagePopupManager.target = headAttachment;
		
		// When the flag is off, the clips are expected to be on the model's Animation already.
		if(animationImportFromResources)
		{
			LoadAnimations();
		}
		
		if(sfxPrefab)
		{
			LoadSoundEffects();
		}
		else
		{
			Debug.LogError("SFX Prefab not attached! Default sounds being used.");
		}
		

		// Idle, taunt and block idle loop. The block clip clamps on its last pose so BlockReturn
		// can replay it backwards. One-shot clips play once, and knockdown uses the default mode.
		charAnimation[idleName + "_L"].wrapMode = WrapMode.Loop;
		charAnimation[idleName + "_R"].wrapMode = WrapMode.Loop;
		// The indexer returns null when the optional taunt clip was not loaded, so the taunt is
		// configured only when it exists.
		if(charAnimation[tauntName + "_L"])
		{
			charAnimation[tauntName + "_L"].wrapMode = WrapMode.Loop;
			charAnimation[tauntName + "_R"].wrapMode = WrapMode.Loop;
		}
		charAnimation[blockName + "_L"].wrapMode = WrapMode.ClampForever;
		charAnimation[blockName + "_R"].wrapMode = WrapMode.ClampForever;
		charAnimation[blockIdleName + "_L"].wrapMode = WrapMode.Loop;
		charAnimation[blockIdleName + "_R"].wrapMode = WrapMode.Loop;
		charAnimation[blockShockName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[blockShockName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[jabName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[jabName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[jabCueName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[jabCueName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[hookName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[hookName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[hookCueName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[hookCueName + "_R"].wrapMode = WrapMode.Once;;
		charAnimation[uppercutName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[uppercutName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[uppercutCueName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[uppercutCueName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[damageName + "_L"].wrapMode = WrapMode.Once;
		charAnimation[damageName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[specialAttackName+ "_L"].wrapMode = WrapMode.Once;
		charAnimation[specialAttackName + "_R"].wrapMode = WrapMode.Once;
		charAnimation[knockdownName + "_L"].wrapMode = WrapMode.Default;
		charAnimation[knockdownName + "_R"].wrapMode = WrapMode.Default;

		myTransform = transform;
		playerTransform = opponent.transform;
		

		// Both calls read clips that must already be loaded: speeds are set on clip states, and
		// event times come from clip lengths.
		GetCharacteristics();
		CreateAnimationEvents();

		if(trainingAI)
			defensiveTimeout = 1.5f;

		// Example: maxStaggerVulnerability -1.2 and staggerRegenTime 1.0 give 1.2, so full stagger
		// wears off in one second.
		defenseAdjustSpeed = -maxStaggerVulnerability/staggerRegenTime;
		
		// The enemy starts with events ignored. ResumeAfterDelay, Unfreeze or BeginTraining turn
		// them on.
		ignoreEvents = true;
		needsDecision = false;
		movement = GetComponent(typeof(EnemyMovement)) as EnemyMovement;

		movement.Init();
		movement.Enable();
		movement.BackOff(1.0f, false);
		movement.maxMoveSpeed = moveSpeed;
		myGO = gameObject;
		myAudio = audio;
		crowd = stage.GetComponent(typeof(Crowd)) as Crowd;
		// Outside endless mode, the active profile's interest level for this match indexes
		// GLO.interestMultiplier.
		if(gameState.fightType != GameType.ENDLESS)
			crowdInterestMultiplier = GLO.interestMultiplier[PlayerProfile.GetActiveProfileMatchInterest(gameState.currentMatch)];
		else
			crowdInterestMultiplier = 0.5f;
		
		inited = true;
	}
	
	public virtual void SetCharacterModel (GameObject model)
	{
		characterModel = model;
	}
	
	/// <summary>
	/// Instantiates the sound prefab and copies its clip references. The taunt sound is replaced
	/// only when the prefab has one, so the inspector value survives otherwise.
	/// </summary>
	public virtual void LoadSoundEffects ()
	{
		GameObject sfx = Instantiate(sfxPrefab, Vector3.zero,Quaternion.identity) as GameObject;
		EnemySounds enemySounds = sfx.GetComponent(typeof(EnemySounds)) as EnemySounds;
		
		enemyCueSounds = enemySounds.enemyCueSounds;
		enemyPainSounds = enemySounds.enemyPainSounds;
		enemyHeavyPainSounds = enemySounds.enemyHeavyPainSounds;
		enemyMissSound = enemySounds.enemyMissSound;
		enemyHitSounds = enemySounds.enemyHitSounds;
		enemyWillPunchLightSounds = enemySounds.enemyWillPunchLightSounds;
		enemyWillPunchHeavySounds = enemySounds.enemyWillPunchHeavySounds;
		enemySpecialHitSound = enemySounds.enemySpecialHitSound;
		enemyBlockSound = enemySounds.enemyBlockSound;
		enemyKnockdownSound = enemySounds.enemyKnockdownSound;
		enemyGroundHitSound = enemySounds.enemyGroundHitSound;
		enemyChargeSound = enemySounds.enemyChargeSound;
		if(enemySounds.enemyTauntSound)
			enemyTauntSound = enemySounds.enemyTauntSound;
	}
	
	public virtual void SetSoundEffects()
	{
	}
	
	/// <summary>
	/// The order of steps matters. The deferred BlockReturn runs first so this frame's
	/// vulnerability and stuck checks see the new state, and ignoreEventsThisFrame is cleared
	/// before anything can set it again.
	/// </summary>
	public virtual void FrameUpdate()
	{
		if(inited)
		{
			ignoreEventsThisFrame = false;
			if(doNextFrame != DNF_NONE)
			{
				if(doNextFrame == DNF_BLOCKRETURN)
				{
					BlockReturn();
					doNextFrame = DNF_NONE;
				}
			}
			UpdateVulnerability();
			// Stagger recovers toward 0 at defenseAdjustSpeed. For example, -1.2 after three hits
			// becomes -0.6 after 0.5 seconds at 1.2 per second.
			staggerVulnerability = Mathf.Clamp((staggerVulnerability + Time.deltaTime * defenseAdjustSpeed), maxStaggerVulnerability, 0.0f);
			
			if(currentAction == GLO.dodgeAction)
			{
				// Progress runs from 0 to 1 over dodgeTime. With dodgeTime 0.5 and 0.1 seconds
				// elapsed, percent is 0.2, which doubles to 0.4 in the outward half.
				float percent = (Time.time-dodgeStartTime)/dodgeTime;
		        float tiltAngle = 15.0f;
			
				if (percent < 0.5f)	// move to new position
				{
					percent *= 2;
					
					Vector3 position = myTransform.position;
					// The slide is eased from the player's x position to dodgeToPosition, and the
					// body tilts up to 15 degrees toward the dodge side.
					position.x = Mathfx.EaseOut(playerTransform.position.x, dodgeToPosition, percent);
					myTransform.position = position;
					Vector3 angles = myTransform.localEulerAngles;
					if (dodgeSide == GLO.SIDE_LEFT)
						angles.z = Mathfx.EaseOut(0.0f, tiltAngle, percent);
					else
						angles.z = Mathfx.EaseOut(0.0f, -tiltAngle, percent);
					myTransform.localEulerAngles = angles;
				}				
				else if (percent < 1.0f) // return to original position
				{
					// Remaps 0.5–1 onto 0–1 for the eased slide back. For example, 0.75 becomes
					// 0.5.
					percent = 2 * (percent - 0.5f);
					
					Vector3 position = myTransform.position;
					position.x = Mathfx.EaseIn(dodgeToPosition, playerTransform.position.x, percent);
					myTransform.position = position;
					Vector3 angles = myTransform.localEulerAngles;
					if (dodgeSide == GLO.SIDE_LEFT)
						angles.z = Mathfx.EaseIn(tiltAngle, 0.0f, percent);
					else
						angles.z = Mathfx.EaseIn(-tiltAngle, 0.0f, percent);
					myTransform.localEulerAngles = angles;
				}
				else	// dodge is complete
				{
					Vector3 angles = myTransform.localEulerAngles;
					angles.z = 0.0f;	// make sure we're not at a goofy angle
					myTransform.localEulerAngles = angles;
					DodgeFinished();
				}
			}


			// If the model is offscreen while a clip still plays, the AI is told the attack is
			// done ("Unsticking") so it can pick a new action. This is skipped during the Skeleton
			// fake KO.
			if (!characterRenderer.isVisible && charAnimation.isPlaying )
			{
				if (!skeletonFakeKO)
					if(enemyAI)
						enemyAI.enemyOnAttackDone("Unsticking");
			}
			
			// Once the hold time passes, block idle is scheduled to return next frame. The
			// doNextFrame check stops it from being queued again each frame.
			if ((currentAction == GLO.blockIdleAction) && doNextFrame == DNF_NONE && (Time.time > holdBlockUntil) )
			{
				Debug.Log("Setting DNF to BLOCKRETURN while "+currentAction + " Because passed holdBlockUntil by " + (Time.time - holdBlockUntil));
				doNextFrame = DNF_BLOCKRETURN;			
			}
			
			 // Started every frame. Each run only acts when nothing is playing in a fight.
			 StartCoroutine(CheckForStuckAnimation());
		}
	}
	
	/// <summary>
	/// Waits one frame and checks again, so a single-frame gap between clips does not force Idle. A
	/// stall during the fake KO ends it through SkeletonFunKODone instead.
	/// </summary>
	public virtual IEnumerator CheckForStuckAnimation()
	{
		if(Time.time >= holdBlockUntil)
		{
			if (!charAnimation.isPlaying && (gameState.gameMode == GameMode.Fight))
			{
				yield return null;
				if (!charAnimation.isPlaying && (gameState.gameMode == GameMode.Fight))
				{
					if(skeletonFakeKO)
						SkeletonFunKODone();
					else
						Idle();
				}
			}
		}
	}
	
	
	/// <summary>
	/// For each base name, it first tries a per-model clip under
	/// Animations/Unique/&lt;name&gt;_&lt;modelName&gt;_L/_R and falls back to the shared
	/// animationFolder. Only the _L clip is tested to choose the source.
	/// </summary>
	public virtual void LoadAnimations()
	{
		if(Debug.isDebugBuild)
			Debug.Log("Loading animations");
		string[] animations = new string[] {idleName,
											blockName,
											blockSideName,
											blockIdleName,
											blockShockName,
											damageName,
								   			jabCueName,
								   			jabName,
								   			hookName,
											hookCueName,
											uppercutName,
											uppercutCueName,
											knockdownName,
											specialAttackName,
											blockShockName};
		foreach(string animName in animations)
		{			
			AnimationClip anim_L = Resources.Load("Animations/Unique/"+animName+"_"+modelName+"_L") as AnimationClip;
			AnimationClip anim_R = Resources.Load("Animations/Unique/"+animName+"_"+modelName+"_R") as AnimationClip;
				
			if(anim_L != null)
			{
				charAnimation.AddClip(anim_L, animName + "_L");
				charAnimation.AddClip(anim_R, animName + "_R");
			}
			else
			{
				AnimationClip loadAnim_L = Resources.Load("Animations/"+animationFolder+"/"+animName+"_L") as AnimationClip;
				AnimationClip loadAnim_R = Resources.Load("Animations/"+animationFolder+"/"+animName+"_R") as AnimationClip;
				// A missing shared clip is logged, but AddClip is still called with it.
				if(!loadAnim_L)
					Debug.LogError("Couldn't load animation "+"Animations/"+animationFolder+"/"+animName+"_L");
				charAnimation.AddClip(loadAnim_L, animName + "_L");
				charAnimation.AddClip(loadAnim_R, animName + "_R");
			}
		}
		
		// load some optional special animations
		string[] optionalAnimations = new string[] {tauntName};
		// Optional clips are added only when found. If neither source has both sides, the taunt
		// stays absent, and the null checks in Init, CreateAnimationEvents and Idle skip it.
		foreach(string animName in optionalAnimations)
		{
			AnimationClip anim_L = Resources.Load("Animations/Unique/"+animName+"_"+modelName+"_L") as AnimationClip;
			AnimationClip anim_R = Resources.Load("Animations/Unique/"+animName+"_"+modelName+"_R") as AnimationClip;
				
			if(anim_L != null)
			{
				Debug.Log("Optional unique animation " + animName + " for " + modelName + " found.");
				charAnimation.AddClip(anim_L, animName + "_L");
				charAnimation.AddClip(anim_R, animName + "_R");
			}
			else
			{
				AnimationClip loadAnim_L = Resources.Load("Animations/"+animationFolder+"/"+animName+"_L") as AnimationClip;
				AnimationClip loadAnim_R = Resources.Load("Animations/"+animationFolder+"/"+animName+"_R") as AnimationClip;
				if(loadAnim_L && loadAnim_R)
				{
					Debug.Log("Optional animation " + animName + " found.");
					charAnimation.AddClip(loadAnim_L, animName + "_L");
					charAnimation.AddClip(loadAnim_R, animName + "_R");
				}
			}
		}

		// The Skeleton also gets its special knockdown clip under its own name, which Knockdown
		// plays with sideSuffix added.
		if(modelName == "Skeleton")
		{
			AnimationClip anim_L = Resources.Load("Animations/"+animationFolder+"/Skeleton_knockDown_01_L") as AnimationClip;
			AnimationClip anim_R = Resources.Load("Animations/"+animationFolder+"/Skeleton_knockDown_01_R") as AnimationClip;
	
			if(!anim_L)
				Debug.LogError("Couldn't load animation "+"Animations/"+animationFolder+"/Skeleton_knockDown_01_R");
			
			charAnimation.AddClip(anim_L, "Skeleton_knockDown_01_L");
			charAnimation.AddClip(anim_R, "Skeleton_knockDown_01_R");			
		}
		
	}

	public virtual void CreateAnimationEvents()
	{
		// The timing file holds "key:value" lines per animation folder. Hit frames are read from
		// it, and other event times come from clip lengths.
		TextAsset timingFile = Resources.Load("Animations/" + animationFolder + "/_Timing", typeof(TextAsset)) as TextAsset;
		if(!timingFile)
		{
			Debug.LogError("Couldn't load text file for timing data in " + animationFolder);
		}
		
		// Splits on newline only, then splits each line at ':'.
		string[] fileArray = timingFile.text.Split("\n"[0]);
		
		Hashtable timingData = new Hashtable();
		string lastactionName = string.Empty;
		
		for(int i = 0; i < fileArray.Length; i ++)
		{
			string[] thisLine = fileArray[i].Split(":"[0]);
			
			// For exceptional cases like Skeleton's state-specific jab timing:
			if(thisLine[0].IndexOf("_"[0]) != -1)
			{
				string[] thisActionLine = thisLine[0].Split("_"[0]);
				if (thisActionLine[1] == modelName)
				{
					timingData.Remove(thisActionLine[0]);
					timingData.Add(thisActionLine[0], thisLine[1]);	
				}
			}
			else
			{			
				// Plain lines without a value are skipped. Each plain key may appear only once,
				// since Hashtable.Add throws on a duplicate.
				if(thisLine.Length>1)
					timingData.Add(thisLine[0], thisLine[1]);
			}
		}
		
		
		
		// Cue-finished events fire crossfadeTime before the cue clip ends, so the next punch can
		// blend in over the tail of the cue.
		SetUpAnimEvent(jabCueName, "onJabCueFinished", "jabCue", charAnimation[jabCueName + "_L"].clip.length - crossfadeTime);
		SetUpAnimEvent(hookCueName, "onHookCueFinished", "hookCue", charAnimation[hookCueName + "_L"].clip.length - crossfadeTime);
		SetUpAnimEvent(uppercutCueName, "onUppercutCueFinished", "uppercutCue", charAnimation[uppercutCueName + "_L"].clip.length - crossfadeTime);
		
		// Hit time is frame / frameRate * FRAMERATE_ADJUST. For example, frame 12 at 30 fps gives
		// 0.4 × 2.5 = 1.0 second into the jab.
		SetUpAnimEvent(jabName, "onEnemyHit", "jab", (float.Parse((string)timingData["jab"], CultureInfo.InvariantCulture)/charAnimation[jabName+"_L"].clip.frameRate)*FRAMERATE_ADJUST);
		// The jab hands back control at 80% of its length, while the hook and uppercut use clip
		// length minus crossfadeTime.
		SetUpAnimEvent(jabName, "onAttackDone", "jab", charAnimation[jabName+"_L"].clip.length*0.8f);

		
		SetUpAnimEvent(hookName, "onEnemyHit", "hook", float.Parse((string)timingData["hook"], CultureInfo.InvariantCulture)/charAnimation[hookName+"_L"].clip.frameRate * FRAMERATE_ADJUST);
		
		SetUpAnimEvent(hookName, "onAttackDone", "hook", charAnimation[hookName+"_L"].clip.length - crossfadeTime);
		
		SetUpAnimEvent(uppercutName, "onEnemyHit", "uppercut", (float.Parse((string)timingData["uppercut"], CultureInfo.InvariantCulture)/charAnimation[uppercutName+"_L"].clip.frameRate)*FRAMERATE_ADJUST);	
		
		SetUpAnimEvent(uppercutName, "onAttackDone", "uppercut", charAnimation[uppercutName+"_L"].clip.length - crossfadeTime);
		
		// The special attack lists several comma-separated frames, and each one adds its own
		// onEnemyHit. This is why AttackSuccess and AttackFailed keep currentAttack set for
		// specials.
		string[] specialAttackArr = ((string)timingData["specialAttack"]).Split(","[0]);
		foreach(string specialFrame in specialAttackArr)
		{
			SetUpAnimEvent(specialAttackName, "onEnemyHit", "specialAttack", (float.Parse(specialFrame, CultureInfo.InvariantCulture)/charAnimation[specialAttackName+"_L"].clip.frameRate)*FRAMERATE_ADJUST);	
		}
		
		SetUpAnimEvent(specialAttackName, "onAttackDone", "specialAttack", charAnimation[specialAttackName+"_L"].length - crossfadeTime);

		
		
		
		// At time 0 this is reached at the end of the reversed playback in GetUp.
		SetUpAnimEvent(knockdownName, "onGetUp", "up", 0.0f);	

		// Ground impact 0.6 seconds before the knockdown clip ends.
		SetUpAnimEvent(knockdownName, "onKnockdown", "down", charAnimation[knockdownName+"_L"].clip.length - 0.6f);
		if(modelName == "Skeleton")
		{
			SetUpAnimEvent("Skeleton_knockDown_01", "onSkeletonFunKOFall", "start", skeletonBeginFakeFallTime);
		}
		
		// Damage reaction hands control back two crossfades before its end, ready for the next
		// blend.
		SetUpAnimEvent(damageName, "onDamageDone", "done", charAnimation[damageName+"_L"].length - (crossfadeTime*2));	

		// Fires at the end of each idle loop. The taunt reuses the same handler so a taunt counts
		// as one idle cycle.
		SetUpAnimEvent(idleName, "onIdleCycleComplete", "idle",  charAnimation[idleName+"_L"].clip.length);
		
		// onBlocking at the clip end moves into the held block. onBlockDone at time 0 is reached
		// when BlockReturn plays the clip in reverse.
		SetUpAnimEvent(blockName, "onBlocking", "blocking",  charAnimation[blockName+"_L"].clip.length);
		SetUpAnimEvent(blockName, "onBlockDone", "done",  0.0f);
		
		SetUpAnimEvent(blockSideName, "onBlockingSide", "blocking",  charAnimation[blockSideName+"_L"].clip.length);
		SetUpAnimEvent(blockSideName, "onBlockSideDone", "done",  0.0f);
		
		SetUpAnimEvent(blockIdleName, "onBlockIdleDone", "done",  charAnimation[blockIdleName+"_L"].clip.length);	
		
		SetUpAnimEvent(blockShockName, "onBlockShockDone", "done", charAnimation[blockShockName + "_L"].clip.length);
		
		if(charAnimation[tauntName + "_L"])
		{
			SetUpAnimEvent(tauntName, "onIdleCycleComplete", "taunt",  charAnimation[tauntName+"_L"].clip.length);	
		}
	}
	
	/// <summary>
	/// One event object is added to both side clips. No receiver is required, so events without a
	/// handler are dropped quietly.
	/// </summary>
	public virtual void SetUpAnimEvent(string clipName, string functionName, string data, float time)
	{
		AnimationEvent eve= new AnimationEvent();
		eve.functionName = functionName;
		eve.stringParameter = data;
		eve.time= time;
		eve.messageOptions = SendMessageOptions.DontRequireReceiver;
		charAnimation[clipName+"_L"].clip.AddEvent(eve);
		charAnimation[clipName+"_R"].clip.AddEvent(eve);
	}
	
	/// <summary>
	/// Outside a fight, a non-training enemy only plays a whiff sound. In a fight, the opponent is
	/// told a hit landed, and energy is spent at the impact frame rather than when the punch
	/// starts.
	/// </summary>
	public virtual void onEnemyHit(AnimationEvent e)
	{
		lastHandlerCalled="onEnemyHit";
		if(!trainingAI && gameState.gameMode != GameMode.Fight)
		{
			S.VaryPlaySound(myAudio, enemyMissSound);
		}
		else
		{
			if(ignoreEvents||ignoreEventsThisFrame) return;
			opponent.HitDetected();
			if(currentAction == GLO.jabAction)
				UseEnergy(jabEnergyCost);
			else if(currentAction == GLO.hookAction)
				UseEnergy(hookEnergyCost);
			else if(currentAction == GLO.uppercutAction)
				UseEnergy(uppercutEnergyCost);
			else if(currentAction == GLO.specialAction)
				UseEnergy(specialEnergyCost);
		}
	}	
	
	
	public virtual void onAttackDone(AnimationEvent e)
	{
		lastHandlerCalled="onAttackDone";
		// Training is told before the ignore gate, so it sees attack completion even while events
		// are ignored.
		if(trainingAI) trainingAI.enemyOnAttackDone(e.stringParameter);
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		// Clears the attack penalty on defending. The AI picks the next move in a fight; otherwise
		// the enemy idles.
		attackVulnerability = 0;
		if(enemyAI && gameState.gameMode == GameMode.Fight)
		{
			enemyAI.enemyOnAttackDone(e.stringParameter);
		}
		else
		{
			Idle();
		}
	}
	
	/// <summary>
	/// A finished cue does not idle. In a fight, the AI is told so it can launch the matching
	/// punch.
	/// </summary>
	public virtual void onJabCueFinished(AnimationEvent e)
	{
		lastHandlerCalled="onJabCueFinished";
		if(trainingAI) trainingAI.enemyOnJabCueFinished(e.stringParameter);
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		attackVulnerability = 0;
		if(enemyAI && gameState.gameMode == GameMode.Fight) enemyAI.enemyOnAttackDone(e.stringParameter);
	}
	
	public virtual void onHookCueFinished(AnimationEvent e)
	{
		lastHandlerCalled="onHookCueFinished";
		if(trainingAI) trainingAI.enemyOnHookCueFinished(e.stringParameter);
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		attackVulnerability = 0;
		if(enemyAI && gameState.gameMode == GameMode.Fight) enemyAI.enemyOnAttackDone(e.stringParameter);
	}
	
	public virtual void onUppercutCueFinished(AnimationEvent e)
	{
		lastHandlerCalled="onUppercutCueFinished";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		attackVulnerability = 0;
		if(enemyAI && gameState.gameMode == GameMode.Fight) enemyAI.enemyOnAttackDone(e.stringParameter);
	}
	
	
	public virtual void onGetUp(AnimationEvent e)
	{
		lastHandlerCalled="onGetUp";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		// Acts only during GetUp, when the reversed knockdown clip reaches its start.
		if(knockdownListenForGetUp)
		{
			ignoreEvents = true;
			DoCrossfade(idleName + sideSuffix, false);
		}
	}	

	
	public virtual void onKnockdown(AnimationEvent e)
	{
		lastHandlerCalled="onKnockdown";
		Debug.Log(""+Time.time+"*** onKnockdown: "+e.stringParameter);
		// Checks only the per-frame flag, because Knockdown sets ignoreEvents and this still has
		// to run. All vulnerability terms are reset for the next round.
		if(ignoreEventsThisFrame)return;
		attackVulnerability = 0;
		defenseVulnerability = 0;
		intelligenceVulnerability = 0;
		staggerVulnerability = 0;
		// The thump, shake and bounce happen only on the way down, not when the same event fires
		// during the reversed get-up.
		if(!knockdownListenForGetUp)
		{	
			S.VaryPlaySound(myAudio, enemyGroundHitSound);
			cameraFX.Shake(0.03f,4.0f,0.6f, true);
			StartCoroutine(BounceModel());
		}
	}
	
	public virtual void onSkeletonKnockdown(AnimationEvent e)
	{
		lastHandlerCalled="onSkeletonKnockdown";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		SkeletonFunKODone();
	}
	
	/// <summary>
	/// Ends the fake KO: it gives the player back dodge and block, restores 0.33 through
	/// HealEnemyDamage, requests a new decision and returns to renderer-based culling.
	/// </summary>
	public virtual void SkeletonFunKODone()
	{
		if(skeletonFakeKO==true)
		{
			Debug.Log("Finishing skeleton fake KO");
			
			opponent.EnableControl(GLO.dodgeAction);
			opponent.EnableControl(GLO.blockAction);
			
			gameState.HealEnemyDamage(0.33f);
			needsDecision = true;
			skeletonFakeKO = false;
			charAnimation.cullingType = AnimationCullingType.BasedOnRenderers;
			SkinnedMeshRenderer renderer = myGO.GetComponentInChildren(typeof(SkinnedMeshRenderer))as SkinnedMeshRenderer;
			renderer.updateWhenOffscreen = false;
		}
		
	}
	
	/// <summary>
	/// Lowers the music for the length of the KO clip, and keeps animating offscreen so the clip's
	/// events still fire.
	/// </summary>
	public virtual void onSkeletonFunKOFall(AnimationEvent e)
	{
		lastHandlerCalled="onSkeletonFunKOFall";
		StartCoroutine(Music.instance.DampVolume(.2f,skeletonFunKO.length));
		charAnimation.cullingType = AnimationCullingType.AlwaysAnimate;
		myAudio.PlayOneShot(skeletonFunKO);
		SkeletonFunKOCamera();
	}
	
	public virtual void SkeletonFunKOCamera()
	{
	}
	
	/// <summary>
	/// Lifts the model by 0.16 × Bounce(progress) for 0.7 seconds. The last step can run with
	/// progress slightly past 1.
	/// </summary>
	public virtual IEnumerator BounceModel()
	{
		float startTime = Time.time;
		float duration = .7f;
		float percent = 0;

		while (percent < 1.0f)
		{
			percent = (Time.time - startTime) / duration;
			
			Vector3 position = myTransform.position;
			position.y = 0.16f * Mathfx.Bounce(percent);
			myTransform.position = position;
			yield return null;
		}

			
	}
	
	public virtual void onDamageDone(AnimationEvent e)
	{
		lastHandlerCalled="onDamageDone";
		if(trainingAI) trainingAI.enemyOnDamageDone(e.stringParameter);
		if(ignoreEvents||ignoreEventsThisFrame) return;
		// The hit streak ends when a damage reaction finishes, unless the AI is counter-attacking,
		// so the player must land hits faster than the reaction clip to stay on a streak.
		if(!enemyAI || !enemyAI.counterAttacking) consecutiveHits = 0;
		if(enemyAI && gameState.gameMode == GameMode.Fight) enemyAI.enemyOnDamageDone(e.stringParameter);
		// A block that started during the reaction is not interrupted by Idle.
		if(currentAction != GLO.blockAction) Idle();
	}

	
	public virtual void onBlockingSide(AnimationEvent e)
	{
		lastHandlerCalled="onBlockingSide";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		// A side block goes to HoldSideBlock, which has an empty body here, so the side block's
		// end pose holds until HitDetected returns it.
		if(currentAction != GLO.blockIdleAction)
		{
			HoldSideBlock();
		}
	}	
	
	public virtual void onBlocking(AnimationEvent e)
	{
		lastHandlerCalled="onBlocking";
		if(ignoreEvents||ignoreEventsThisFrame) return;
	
		// Excluding blockReturn keeps this end-of-clip event from re-entering the hold when
		// BlockReturn starts the same clip backwards from its end.
		if (currentAction != GLO.blockIdleAction && currentAction != GLO.blockReturnAction)
		{
			HoldBlock();
		}

	}	
	
	public virtual void onBlockDone(AnimationEvent e)
	{
		lastHandlerCalled="onBlockDone";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		// Fires at clip time 0. It acts only after a reversed return: it rewinds both block clips,
		// snaps to the idle pose and idles.
		if (currentAction == GLO.blockReturnAction)
		{
			charAnimation[blockName+"_L"].normalizedTime = 0f;
			charAnimation[blockName+"_R"].normalizedTime = 0f;
			StopAndSample();
			
			Idle();
		}
	}
	
	
	public virtual void onBlockSideDone(AnimationEvent e)
	{
		lastHandlerCalled="onBlockSideDone";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		if (currentAction == GLO.blockSideReturnAction)
		{
			charAnimation[blockName+"_L"].normalizedTime = 0f;
			charAnimation[blockName+"_R"].normalizedTime = 0f;
			
			// Tutorial steps choose a scripted reply. Otherwise the enemy counter-attacks with
			// probability counterLikelihood (for example 0.25) and idles in the other cases.
			if(trainingAI)
			{
				if(trainingAI.currentTraining == TutorialStep.StepType.BLOCK_SIDE)
					StartCoroutine(Jab(currentSide));
				else if(trainingAI.currentTraining == TutorialStep.StepType.COUNTER_1)
					Idle();
				else if(trainingAI.currentTraining == TutorialStep.StepType.COUNTER_2)
					Idle();
			}
			else
			if(UnityEngine.Random.value < counterLikelihood)
			{
				Debug.Log(" Unblocking then countering");
				enemyAI.CounterAttack();
			}
			else
				Idle();
		}
	}
	
	// a final block reaction that lets the other model stop moving before this model returns to idle
	public virtual void onBlockShockDone(AnimationEvent e)
	{
		lastHandlerCalled="onBlockShockDone";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		// Same choice as after a side block, but without a counter the block is returned on the
		// next frame through doNextFrame instead of idling at once.
		if(trainingAI)
		{
			if(trainingAI.currentTraining == TutorialStep.StepType.BLOCK_SIDE)
				StartCoroutine(Jab(currentSide));
			else if(trainingAI.currentTraining == TutorialStep.StepType.COUNTER_1)
				Idle();
			else if(trainingAI.currentTraining == TutorialStep.StepType.COUNTER_2)
				Idle();
		}
		else
		if(UnityEngine.Random.value < counterLikelihood)
		{
			Debug.Log(" Unblocking then countering");
			enemyAI.CounterAttack();
		}
		else
			doNextFrame = DNF_BLOCKRETURN;

	}
	
	public virtual void onDizzyDone(AnimationEvent e)
	{
		lastHandlerCalled="onDizzyDone";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		Idle();
	}	
	
	public virtual void onBlockIdleDone(AnimationEvent e)
	{}
	
	// Accessors
	
	public virtual float GetMaximumHealth()
	{
		return maximumHealth;
	}
	
	public virtual float GetMaximumEnergy()
	{
		return maximumEnergy;
	}
	
	/// <summary>
	/// Energy regenerates at half rate while blocking. For example, 10 per tick becomes 5.
	/// </summary>
	public virtual float GetEnergyRegenRate()
	{
		if (currentAction == GLO.blockAction || currentAction == GLO.blockSideAction || currentAction == GLO.blockReturnAction)
			return 0.5f * energyRegenRate;
		else
			return energyRegenRate;
	}
	
	// get all of the parameters from the character model instance
	public virtual void GetCharacteristics()
	{
		// EnemyData is loaded for this model, and each value is indexed by the playthrough count
		// (endless runs or profile playthroughs).
		float attack_bonus = 1; // No attack bonus for enemies.
		EnemyData.instance.LoadOpponent(modelName);
		int playthrough = 0;
		if(gameState.fightType == GameType.ENDLESS)
			playthrough = GameSession.endlessModePlaythroughs;
		else
			playthrough = PlayerProfile.playthroughs;
		
		float difficultyModifier = 1.0f;
		// On easy difficulty in KO and story modes, speeds and follow-up chances are scaled by
		// 0.8.
		if(gameState.fightType == GameType.KO_MODE || gameState.fightType == GameType.STORY_MODE)
			if(PlayerProfile.difficulty == Difficulty.EASY)
				difficultyModifier = 0.8f;
		
		// The guard break is on only when the table value is exactly 1.
		specialAttackBreaksBlock=EnemyData.instance.GetValue(EnemyData.Characteristic.BREAKS_GUARD,playthrough)==1;
				
		idleCycleMax = EnemyData.instance.GetValue(EnemyData.Characteristic.IDLE_TIME, playthrough);
		moveSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.MOVE_SPEED,playthrough)*difficultyModifier;
		maximumHealth = EnemyData.instance.GetValue(EnemyData.Characteristic.MAX_HEALTH,playthrough);
		
		maximumEnergy = 100;
		energyRegenRate = EnemyData.instance.GetValue(EnemyData.Characteristic.ENERGY_REGEN_RATE,playthrough);
		
		// Block, knockdown and block-shock speeds are fixed here instead of read from the table.
		blockSpeed = 2;
		charAnimation[blockName+"_L"].speed = blockSpeed;
		charAnimation[blockName+"_R"].speed = blockSpeed;
		
		blockIdleSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.BLOCK_IDLE_SPEED,playthrough);
		charAnimation[blockIdleName+"_L"].speed = blockIdleSpeed;
		charAnimation[blockIdleName+"_R"].speed = blockIdleSpeed;
		
		knockdownSpeed = 1;
		charAnimation[knockdownName+"_L"].speed = knockdownSpeed;
		charAnimation[knockdownName+"_R"].speed = knockdownSpeed;

		blockShockSpeed = 1.7f;
		charAnimation[blockShockName+"_L"].speed = blockShockSpeed;
		charAnimation[blockShockName+"_R"].speed = blockShockSpeed;

		// Sets the table-driven attack, cue and idle speeds with no round speed-up.
		UpdateModifiableAnimationSpeeds(1);
		
		jabDamage = EnemyData.instance.GetValue(EnemyData.Characteristic.JAB_DAMAGE,playthrough)*attack_bonus;
		hookDamage = EnemyData.instance.GetValue(EnemyData.Characteristic.HOOK_DAMAGE,playthrough)*attack_bonus;
		uppercutDamage = EnemyData.instance.GetValue(EnemyData.Characteristic.UPPERCUT_DAMAGE,playthrough)*attack_bonus;
		specialDamage = EnemyData.instance.GetValue(EnemyData.Characteristic.SPECIAL_DAMAGE,playthrough)*attack_bonus;
		
		specialEnergyCost = EnemyData.instance.GetValue(EnemyData.Characteristic.SPECIAL_ENERGY_COST,playthrough);
		
		blockChance = EnemyData.instance.GetValue(EnemyData.Characteristic.BLOCK_CHANCE,playthrough);
		dodgeChance = EnemyData.instance.GetValue(EnemyData.Characteristic.DODGE_CHANCE,playthrough);
		jabAfterDodgeChance = EnemyData.instance.GetValue(EnemyData.Characteristic.JAB_AFTER_DODGE_CHANCE,playthrough)*difficultyModifier;
		jabStartsComboChance = EnemyData.instance.GetValue(EnemyData.Characteristic.JAB_STARTS_COMBO_CHANCE,playthrough)*difficultyModifier;
		counterLikelihood = EnemyData.instance.GetValue(EnemyData.Characteristic.COUNTER_LIKELIHOOD,playthrough)*difficultyModifier;
		hitsBeforeDefensive = (int)EnemyData.instance.GetValue(EnemyData.Characteristic.HITS_BEFORE_DEFENSIVE,playthrough);
		defensiveTimeout = EnemyData.instance.GetValue(EnemyData.Characteristic.DEFENSIVE_TIMEOUT,playthrough);
		// Enemy is less defensive in Single Battle and KO Mode at easier difficulties
		if(gameState.fightType == GameType.KO_MODE || gameState.fightType == GameType.STORY_MODE)
			if(PlayerProfile.difficulty == Difficulty.EASY)
				defensiveTimeout += 0.25f;
		// if we're in training, enemies don't get defensive, so we can ignore hits and it doesn't matter
		if(trainingAI)
			staggerRegenTime = 1.0f;
		else
			staggerRegenTime = EnemyData.instance.GetValue(EnemyData.Characteristic.STAGGER_REGEN_TIME,playthrough);

		
		// Example: blockChance 0.3 and dodgeChance 0.4 give a base of 0.7. A sum above 1 is capped
		// at 1.
		baseVulnerability = Mathf.Clamp01(blockChance+dodgeChance);
	}
	

	/// <summary>
	/// Recomputes from the table on every call, so the modifier scales base speeds and does not
	/// compound. For example, jab speed 1.2 on easy is 0.96, and with the 1.1 round modifier it is
	/// 1.056. Only the jab cue clips get cueSpeed here.
	/// </summary>
	public virtual void UpdateModifiableAnimationSpeeds(float modifier)
	{
		int playthrough = 0;
		if(gameState.fightType == GameType.ENDLESS)
			playthrough = GameSession.endlessModePlaythroughs;
		else
			playthrough = PlayerProfile.playthroughs;
		
		float difficultyModifier = 1.0f;
		if(gameState.fightType == GameType.KO_MODE || gameState.fightType == GameType.STORY_MODE)
			if(PlayerProfile.difficulty == Difficulty.EASY)
				difficultyModifier = 0.8f;
		
		jabSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.JAB_SPEED,playthrough)*difficultyModifier;
		charAnimation[jabName+"_L"].speed = jabSpeed*modifier;
		charAnimation[jabName+"_R"].speed = jabSpeed*modifier;
		hookSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.HOOK_SPEED,playthrough)*difficultyModifier;
		charAnimation[hookName+"_L"].speed = hookSpeed*modifier;
		charAnimation[hookName+"_R"].speed = hookSpeed*modifier;
		uppercutSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.UPPERCUT_SPEED,playthrough)*difficultyModifier;
		charAnimation[uppercutName+"_L"].speed = uppercutSpeed*modifier;
		charAnimation[uppercutName+"_R"].speed = uppercutSpeed*modifier;
		damageSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.DAMAGE_SPEED,playthrough)*difficultyModifier;
		charAnimation[damageName+"_L"].speed = damageSpeed*modifier;
		charAnimation[damageName+"_R"].speed = damageSpeed*modifier;
		cueSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.CUE_SPEED,playthrough)*difficultyModifier;
		charAnimation[jabCueName+"_L"].speed = cueSpeed*modifier;
		charAnimation[jabCueName+"_R"].speed = cueSpeed*modifier;

		idleSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.IDLE_SPEED,playthrough)*difficultyModifier;
		charAnimation[idleName+"_L"].speed = idleSpeed*modifier;
		charAnimation[idleName+"_R"].speed = idleSpeed*modifier;
		
		specialAttackSpeed = EnemyData.instance.GetValue(EnemyData.Characteristic.SPECIAL_ATTACK_SPEED,playthrough)*difficultyModifier;
		charAnimation[specialAttackName+"_L"].speed = specialAttackSpeed*modifier;
		charAnimation[specialAttackName+"_R"].speed = specialAttackSpeed*modifier;
	}
	
	/// <summary>
	/// Any value other than SIDE_LEFT, including SIDE_NONE, selects the right-side clips.
	/// </summary>
	public virtual void ChangeSide(int side)
	{
		if(side == GLO.SIDE_LEFT)
		{
			sideSuffix = "_L";
			currentSide = GLO.SIDE_LEFT;
		}
		else
		{
			sideSuffix = "_R";
			currentSide = GLO.SIDE_RIGHT;
		}
	}
	
	/// <summary>
	/// Puts the enemy in idle and backed off, with events off and every vulnerability term reset,
	/// before the round starts.
	/// </summary>
	public virtual void Prematch()
	{
		charAnimation.Play(idleName + sideSuffix);
		movement.BackOff(0.0f, false);
		skeletonFirstKO = false;
		needsDecision = false;
		ignoreEvents = true;
		attackVulnerability = 0;
		defenseVulnerability = 0;
		intelligenceVulnerability = 0;
		staggerVulnerability = 0;
	}
	
	public virtual IEnumerator ResumeAfterDelay(float length)
	{		
		// Always resumes facing left and slides back to baseline over the same delay before events
		// and counters are re-enabled.
		ChangeSide(GLO.SIDE_LEFT);
		charAnimation.Play(idleName + sideSuffix);
		movement.BackOff(0.0f, false);
		movement.ReturnToBaseline(length, true);
		yield return new WaitForSeconds(length);
		if(Debug.isDebugBuild)
			Debug.Log(""+Time.frameCount+" Enemy ResumeMatch()");
		currentAttack = GLO.ATTACK_NONE;
		needsDecision = false;
		ignoreEvents = false;
		canCounterAttack = true;
		Idle();
	}
	
	public virtual void Freeze()
	{
		if(Debug.isDebugBuild)
			Debug.Log(""+Time.frameCount+" Enemy Freeze()");
	}
	
	public virtual void Unfreeze()
	{
		if(Debug.isDebugBuild)
			Debug.Log(""+Time.frameCount+" Enemy Unfreeze()");
		canCounterAttack = true;
		ignoreEvents = false;
		Idle();
	}
	
	public virtual void StopMatch()
	{
		firstStrikeOK = true;
		ResetHitCounters();
		Freeze();
	}
	
	public virtual void PauseAnimations()
	{
		// Records each playing state and its time, at the index of its enumeration order, then
		// stops everything and ignores events until UnpauseAnimations.
		int clipCount =  charAnimation.GetClipCount();
		pausedAnimations = new AnimationState[clipCount];
		animationTimes = new float[clipCount];
		int i = 0;
		foreach (AnimationState state in charAnimation) 
		{
			if(charAnimation.IsPlaying(state.name))
			{
				pausedAnimations[i] = state;
				animationTimes[i] = state.time;
			}
			i += 1;
		}
		charAnimation.Stop();
		// Saves the event gate so unpausing restores it as it was instead of forcing it open.
		// UnpauseAnimations needs an earlier PauseAnimations, because it reads these arrays.
		wasIgnoringEvents = ignoreEvents;
		ignoreEvents = true;
		ignoreEventsThisFrame = true;
	}	
	
	public virtual void UnpauseAnimations()
	{
		// Re-enabling a stopped state at its saved time resumes that clip without restarting it.
		for(int i = 0; i < pausedAnimations.Length; i++)
		{
			if(pausedAnimations[i])
			{
				pausedAnimations[i].time = animationTimes[i];
				pausedAnimations[i].enabled = true;
			}
		}
		ignoreEvents = wasIgnoringEvents;
	}
	
	public virtual void UpdateVulnerability()
	{
		
		// Sum of all terms, clamped to −0.4..1. For example, base 0.7, cue −1.0 and stagger −0.4
		// give −0.7, which clamps to −0.4.
		gameState.opponentVulnerability = Mathf.Clamp(baseVulnerability + attackVulnerability + defenseVulnerability + staggerVulnerability + 
			intelligenceVulnerability, -0.4f, 1.0f);
	}
	
	public virtual void AdjustVulnerability(float adjustment)
	{
		// Overrides the published value with the base plus one adjustment. The next FrameUpdate
		// recomputes the full sum.
		gameState.opponentVulnerability = Mathf.Clamp(baseVulnerability + adjustment, -0.4f, 1.0f);
	}
	
	public virtual void LearnFromPreviousMatch()
	{
		Debug.Log("Enemy.LearnFromPreviousMatch comparing "+jabsDamageLastRound+", "+hooksDamageLastRound+", "+uppercutsDamageLastRound);
		
		// Only a strict leader gets a penalty. For example, jab 40, hook 40 and uppercut 10 leave
		// the previous penalties unchanged.
		if((jabsDamageLastRound > hooksDamageLastRound) && (jabsDamageLastRound > uppercutsDamageLastRound))
		{
			jabPenalty = popularAttackAdjustment;
			hookPenalty = 0.0f;
			uppercutPenalty = 0.0f;
			encouragement.QueueMessage("HE'S GUARDING\nAGAINST JAB COMBOS!");
			
		}
		else if((hooksDamageLastRound > jabsDamageLastRound) && (hooksDamageLastRound > uppercutsDamageLastRound))
		{
			jabPenalty = 0.0f;
			hookPenalty = popularAttackAdjustment;
			uppercutPenalty = 0.0f;
			encouragement.QueueMessage("HE'S GUARDING\nAGAINST HOOKS!");			
		}
		else if((uppercutsDamageLastRound > jabsDamageLastRound) && (uppercutsDamageLastRound > hooksDamageLastRound))
		{
			jabPenalty = 0.0f;
			hookPenalty = 0.0f;
			uppercutPenalty = popularAttackAdjustment;
			encouragement.QueueMessage("HE'S GUARDING\nAGAINST UPPERCUTS!");			
		}
	}
	
	public virtual void ResetDamageLearning()
	{
		jabsDamageLastRound = 0;
		hooksDamageLastRound = 0;
		uppercutsDamageLastRound = 0;
	}
	
	public virtual void SpeedUp(int roundsWon)
	{
		// Only rounds-won values of 1 or 2 change speeds. Any other count leaves the current
		// speeds.
		float speedUpRound2 = 1.1f;
		float speedUpRound3 = 1.15f;
		if(roundsWon == 1)
		{
			UpdateModifiableAnimationSpeeds(speedUpRound2); // we just crossed a threshold so only have to update before the next match, not in idle
		}
		else if(roundsWon == 2)
		{
			UpdateModifiableAnimationSpeeds(speedUpRound3); // we just crossed a threshold so only have to update before the next match, not in idle
		}
	}
	
	public virtual float Checkpoint()
	{
		lastCheckpoint = Time.time;
		return lastCheckpoint;
	}
	
	public virtual void Pant()
	{
	}
	
	public virtual void Idle()
	{		
		taunting = false;
		currentAction = GLO.idleAction;
		
		// Refreshes energyModifier from the game state each time the enemy returns to idle.
		float n = gameState.GetEnemyEnergy();
		energyModifier = gameState.GetEnemyEnergyModifier();
		
		// Taunts only if the clip exists and spacing has passed, and it counts as one idle cycle.
		if(charAnimation[tauntName + sideSuffix] && Time.time > (lastTaunt + tauntSpacing))
		{
			DoCrossfade(tauntName + sideSuffix, false);
			idleCycles = 1;
			lastTaunt = Time.time;
			if(enemyTauntSound && (Time.time - startTime > 0.3f))
			{
				voxAudio.Stop();
				S.VaryPlaySound(voxAudio, enemyTauntSound);
			}
			taunting = true;
		}
		else
		{
			DoCrossfade(idleName + sideSuffix, false);
			// Idle loops before deciding, rounded up from a random range. For example, a range of
			// 1–3 rolling 2.4 gives 3 cycles.
			idleCycles = (int)Mathf.Ceil(UnityEngine.Random.Range(idleCycleMin, idleCycleMax));
		}
		// Movement is turned back on whenever the enemy idles. Cues, punches, dodges and blocks
		// turn it off.
		movement.Enable();
	}
	
	public virtual void Start()
	{
		startTime = Time.time;
	}
	
	
	public virtual void onIdleCycleComplete(AnimationEvent e)
	{
		taunting = false;
		lastHandlerCalled="onIdleCycleComplete";
		if(ignoreEvents||ignoreEventsThisFrame) return;
		
		
		idleCycles--;
		if(Debug.isDebugBuild)
			Debug.Log(""+Time.frameCount+"*** onIdleCycleComplete: "+idleCycles);
		// Only an enemy still idle in a fight asks for a decision, and the count can go below zero
		// without harm.
		if ((idleCycles <= 0) && (gameState.gameMode == GameMode.Fight) && (currentAction == GLO.idleAction))
		{
			needsDecision = true;
		}

	}	

	
	public virtual void BlockShock()
	{
		DoAnimation(blockShockName + sideSuffix, false);
	}
	
	public virtual void BeginAttack()
	{
		currentlyDefensive = false;
		intelligenceVulnerability = 0;
	}
	
	/// <summary>
	/// The side arrives as an object and is unboxed to int, so callers must pass a boxed int. A cue
	/// does not start while a damage reaction is playing.
	/// </summary>
	public virtual void CueForJab(object side)
	{
		if (currentAction == GLO.gotHitAction) return;
		movement.Disable();
		ignoreEventsThisFrame = true;
		currentAction = GLO.cueAction;
		
		ChangeSide((int)side);
		// Both side clips are rewound, so the cue always starts from its first frame whichever
		// side was used before.
		charAnimation[jabCueName + "_L"].time = 0;
		charAnimation[jabCueName + "_R"].time = 0;
		
		voxAudio.Stop();
		S.PlayNonRepeatingClipForSequence(voxAudio, "enemyCueSound", enemyCueSounds);
		defenseVulnerability = 0;
		charAnimation.Stop(blockName + sideSuffix);
		charAnimation.CrossFade(jabCueName + sideSuffix, 0.15f);
		// While cueing, the negative adjustment makes the enemy less likely to defend, which opens
		// a counter window for the player.
		attackVulnerability = cueAdjustment;
	}

	public virtual IEnumerator Jab(int side)
	{
		if (currentAction == GLO.gotHitAction) yield break;
		movement.Disable();
		ignoreEventsThisFrame = true;
		currentAction = GLO.jabAction;
		if (side == GLO.SIDE_RIGHT)
			currentAttack = GLO.ATTACK_JAB_RIGHT;
		else
			currentAttack = GLO.ATTACK_JAB_LEFT;
		
		ChangeSide(side);
		charAnimation.Stop(blockName + sideSuffix);
		charAnimation.Stop(jabName + sideSuffix);
		// use crossfade if we're going straight from CUE to JAB so that heads don't bob
		yield return null; // wait a frame for gotHit to be called if necessary.
		// If GotHit changed currentAction during the one-frame wait, the punch clip is not
		// started, but attackVulnerability is still set below.
		if (currentAction == GLO.jabAction)
		{
			voxAudio.Stop();
			S.PlayNonRepeatingClipForSequence(voxAudio, "enemyWillPunchLight", enemyWillPunchLightSounds);
			charAnimation[jabName + sideSuffix].normalizedTime = 0;
			charAnimation.CrossFade(jabName + sideSuffix, 0.05f);
			energyModifier = gameState.GetEnemyEnergyModifier();
			defenseVulnerability = 0;
		}
		attackVulnerability = attackAdjustment;
	}	
	
	public virtual void CueForHook(object side)
	{
		if (currentAction == GLO.gotHitAction) return;
		movement.Disable();
		ignoreEventsThisFrame = true;
		currentAction = GLO.cueAction;
		
		ChangeSide((int)side);
		charAnimation[hookCueName + "_L"].time = 0;
		charAnimation[hookCueName + "_R"].time = 0;
	
		voxAudio.Stop();
		S.PlayNonRepeatingClipForSequence(voxAudio, "enemyCueSound", enemyCueSounds);
		defenseVulnerability = 0;
		charAnimation.Stop(blockName + sideSuffix);
		charAnimation.CrossFade(hookCueName + sideSuffix, 0.15f);
		attackVulnerability = cueAdjustment;
	}

	public virtual IEnumerator Hook(int side)
	{
		if (currentAction == GLO.gotHitAction) yield break;
		movement.Disable();
		ignoreEventsThisFrame = true;
		currentAction = GLO.hookAction;
		if (side == GLO.SIDE_RIGHT)
			currentAttack = GLO.ATTACK_HOOK_RIGHT;
		else
			currentAttack = GLO.ATTACK_HOOK_LEFT;
	
		ChangeSide(side);
		charAnimation.Stop(blockName + sideSuffix);
		charAnimation.Stop(hookName + sideSuffix);
		// use crossfade if we're going straight from CUE to JAB so that heads don't bob
		yield return null; // wait a frame for gotHit to be called if necessary.
		if (currentAction == GLO.hookAction)
		{
			voxAudio.Stop();
			S.PlayNonRepeatingClipForSequence(voxAudio, "enemyWillPunchHeavy", enemyWillPunchHeavySounds);
			charAnimation[hookName + sideSuffix].normalizedTime = 0;
			charAnimation.CrossFade(hookName + sideSuffix, 0.15f);
			energyModifier = gameState.GetEnemyEnergyModifier();
			defenseVulnerability = 0;
		}
		attackVulnerability = attackAdjustment;
	}		
	
	public virtual void CueForUppercut(object side)
	{
		if (currentAction == GLO.gotHitAction) return;
		movement.Disable();
		ignoreEventsThisFrame = true;
		currentAction = GLO.cueAction;
		
		ChangeSide((int)side);
		// Only the current side's uppercut cue is rewound, unlike the jab and hook cues.
		charAnimation[uppercutCueName + sideSuffix].time = 0;
		voxAudio.Stop();
		S.PlayNonRepeatingClipForSequence(voxAudio, "enemyCueSound", enemyCueSounds);
		charAnimation.Stop(blockName + sideSuffix);
		defenseVulnerability = 0;
		charAnimation.CrossFade(uppercutCueName + sideSuffix, 0.15f);
		attackVulnerability = cueAdjustment;
	}

	public virtual IEnumerator Uppercut(int side)
	{
		if (currentAction == GLO.gotHitAction) yield break;
		movement.Disable();
		ignoreEventsThisFrame = true;
		currentAction = GLO.uppercutAction;
		
		if (side == GLO.SIDE_RIGHT)
			currentAttack = GLO.ATTACK_UPPERCUT_RIGHT;
		else
			currentAttack = GLO.ATTACK_UPPERCUT_LEFT;
		
		ChangeSide(side);	
		charAnimation.Stop(blockName + sideSuffix);
		charAnimation.Stop(uppercutName + sideSuffix);
		// use crossfade if we're going straight from CUE to JAB so that heads don't bob
		yield return null; // wait a frame for gotHit to be called if necessary.
		if (currentAction == GLO.uppercutAction)
		{
			voxAudio.Stop();
			S.PlayNonRepeatingClipForSequence(voxAudio, "enemyWillPunchHeavy", enemyWillPunchHeavySounds);
			charAnimation[uppercutName + sideSuffix].normalizedTime = 0;
			charAnimation.CrossFade(uppercutName + sideSuffix, 0.15f);
			defenseVulnerability = 0;
		}
		attackVulnerability = attackAdjustment;
	}	
	
	public virtual IEnumerator SpecialAttack()
	{		
		if (currentAction == GLO.gotHitAction) yield break;
		movement.Disable();
		ignoreEventsThisFrame = true;
		currentAction = GLO.specialAction;
		
		// The special has no side. sideSuffix is left as it was, so the special clip plays on the
		// previous side.
		currentSide = GLO.SIDE_NONE;
		currentAttack = GLO.ATTACK_SPECIAL;
		
		
		charAnimation.Stop(blockName + sideSuffix);
		charAnimation.Stop(specialAttackName + sideSuffix);
		
		yield return null; // wait a frame for gotHit to be called if necessary.
		if (currentAction == GLO.specialAction)
		{
			charAnimation[specialAttackName + sideSuffix].time = 0;
			charAnimation.CrossFade(specialAttackName + sideSuffix, 0.15f);
			
			voxAudio.Stop();
			S.VaryPlaySound(voxAudio, enemyChargeSound);
			defenseVulnerability = 0;
		}
		// The special uses the cue adjustment instead of the attack adjustment while it winds up.
		attackVulnerability = cueAdjustment;
	}
	
	public virtual IEnumerator MoveTowardsCenter()
	{
		// Moves a fraction deltaTime × 4 of the remaining distance each frame until |x| ≤ 0.05. At
		// 60 fps, about 6.7% of the gap is closed per frame.
		while (Mathf.Abs(myTransform.position.x) > 0.05f)
		{
			Vector3 position = myTransform.position;
			position.x = Mathf.Lerp(myTransform.position.x, 0, Time.deltaTime * 4);
			myTransform.position = position;
			yield return null;
		}
		
	}
	
	public virtual void UseEnergy(float amount)
	{
		gameState.UseEnemyEnergy(amount);
	}

	public virtual int GetAttackType()
	{
		return currentAttack;
	}
	
	public virtual int GetAttackSide()
	{
		return currentSide;
	}

	public virtual void Dodge(float length)
	{
		float driftRight = 1.0f;
		float driftLeft = -1.0f;
		movement.Disable();
		// Stops every coroutine on this component, including a pending Jab, Hook or Uppercut and
		// any approach reaction, before the dodge takes over.
		StopAllCoroutines();
		ignoreEventsThisFrame = true;
		attackVulnerability = 0;

		// randomly choose side and direction
		int randomSide = (int)driftRight;
		dodgeSide = GLO.SIDE_RIGHT;
		// Side is a coin flip. For example, from x = 0 with distance 2, a left dodge targets −2
		// and a right dodge targets +2.
		if (UnityEngine.Random.value > 0.5f)
		{
			randomSide = (int)driftLeft;
			dodgeSide = GLO.SIDE_LEFT;
		}
		ChangeSide(dodgeSide);
		currentAction = GLO.dodgeAction;
	
		charAnimation.Stop(); // Stop so mixing doesn't result in a shake.
	
		// Idle plays during the slide, and FrameUpdate moves the transform and tilts it.
		charAnimation.Play(idleName + sideSuffix);
		if (dodgeLengthMatching)
			dodgeTime = length;
			
		dodgeToPosition = myTransform.position.x + (randomSide * dodgeDistance);
		dodgeStartTime = Time.time;
	}	
	
	public virtual void DodgeFinished()
	{
		// Example with chances 0.3 and 0.4: about 12% of dodges lead to an AI counter-attack, 18%
		// to a jab, and 70% to idle.
		if (UnityEngine.Random.value < jabAfterDodgeChance)
		{
			if (UnityEngine.Random.value < jabStartsComboChance)
				enemyAI.CounterAttack();
			else
				StartCoroutine(Jab(currentSide));
		}
		else
			Idle();
	}
	
	public virtual void AnimateGotHit(int enemySide)
	{
		ChangeSide(enemySide);
		hitEffects.StartCoroutine(hitEffects.Impact(enemySide));
		
		// A damage clip already playing restarts at once. A hit on the facing side outside an
		// attack blends in. Any other hit snaps to the idle pose first and then cuts to damage.
		if (charAnimation.IsPlaying(damageName + "_L") || charAnimation.IsPlaying(damageName + "_R"))
		{
			DoAnimation(damageName + sideSuffix, false);
		}
		else if (enemySide == currentSide && currentAction != GLO.cueAction && currentAction != GLO.jabAction && currentAction != GLO.hookAction && 
			currentAction != GLO.uppercutAction && currentAction != GLO.specialAction)
		{				
			DoCrossfade(damageName + sideSuffix, false);
		}
		else
		{
			StopAndSample();
			DoAnimation(damageName + sideSuffix, false);
		}
		
		currentAction = GLO.gotHitAction;
	}
	
	public virtual void Block(float length)
	{
		movement.Disable();
		ignoreEventsThisFrame = true;
		
		// The hold time is capped at 2 seconds and floored at 0.
		float attackLength = Mathf.Clamp(length, 0f, 2f);
		holdBlockUntil = Time.time + attackLength;
	
		attackVulnerability = 0;
		currentAction = GLO.blockAction;
		
		
		int opponentAttack = opponent.GetAttack();
		int opponentAttackSide = opponent.GetAttackSide();
		string animName = null;
		// Hooks get a side block facing the opposite side from the punch. Every other attack gets
		// a front block on the current side.
		if(opponentAttack == GLO.ATTACK_HOOK_LEFT || opponentAttack == GLO.ATTACK_HOOK_RIGHT)
		{
			currentAction = GLO.blockSideAction;
			animName = blockSideName;
			if(opponentAttackSide == GLO.SIDE_LEFT)
				ChangeSide(GLO.SIDE_RIGHT);
			else if(opponentAttackSide == GLO.SIDE_RIGHT)
				ChangeSide(GLO.SIDE_LEFT);
		}
		else
		{
			currentAction = GLO.blockAction;
			animName = blockName;
		}
		
		// If a block clip is already playing, the chosen one continues from its current time
		// without a blend.
		if (charAnimation.IsPlaying(blockName + "_L") || charAnimation.IsPlaying(blockSideName + "_L") || 
			charAnimation.IsPlaying(blockName + "_R") || charAnimation.IsPlaying(blockSideName + "_R"))
		{
			DoPlayFromPosition(animName + sideSuffix, false);
		}
		else
		{
			// While holding the block idle, the pose is kept, and only the state and hold time are
			// refreshed.
			if(charAnimation.IsPlaying(blockIdleName + "_L") || charAnimation.IsPlaying(blockIdleName + "_R"))
			{
				return;
			}
			else
				DoCrossfade(animName + sideSuffix, false);
		}
	}
	
	/// <summary>
	/// Reached from onBlocking once the raise finishes. FrameUpdate then keeps this until
	/// holdBlockUntil.
	/// </summary>
	public virtual void HoldBlock()
	{
		currentAction = GLO.blockIdleAction;
		DoAnimation(blockIdleName + sideSuffix, false);
	}
	
	public virtual void HoldSideBlock()
	{}

	
	/// <summary>
	/// Plays the block raise backwards from its end. onBlockDone at time 0 then rewinds it and
	/// idles.
	/// </summary>
	public virtual void BlockReturn()
	{		
		currentAction = GLO.blockReturnAction;
		ignoreEventsThisFrame = true;
		DoAnimation(blockName + sideSuffix, true);
	}
	
	/// <summary>
	/// Plays the side block backwards. onBlockSideDone at its start decides between countering and
	/// idling.
	/// </summary>
	public virtual void SideBlockReturn()
	{
		currentAction = GLO.blockSideReturnAction;
		ignoreEventsThisFrame = true;
		DoAnimation(blockSideName + sideSuffix, true);
	}	
	
	public virtual bool CheckForAttackPattern(int newAttack)
	{
		bool ATTACK_PATTERN = true;
		bool NO_ATTACK_PATTERN = false;
		
		// Jabs never count toward a pattern and are not recorded.
		if(newAttack == GLO.ATTACK_JAB_LEFT || newAttack == GLO.ATTACK_JAB_RIGHT)
		{
			return NO_ATTACK_PATTERN;
		}
		
		int[] newArray = new int[3];
		
		newArray[1] = lastAttacks[0];
		newArray[2] = lastAttacks[1];
		
		newArray[0] = newAttack;
		
		lastAttacks = newArray;
		
		// Three identical non-jab codes in a row trigger it. For example, three left hooks match,
		// while left, right, left hook do not, because side is part of the code.
		if(lastAttacks[0] == lastAttacks[1] && lastAttacks[1] == lastAttacks[2])
		{
			encouragement.QueueMessage("HE'S ON TO YOU!\nSWITCH UP YOUR ATTACK!");
			intelligenceVulnerability = patternDetectedAdjustment;
			return ATTACK_PATTERN;
		}
		else
		{
			intelligenceVulnerability = 0;
			return NO_ATTACK_PATTERN;
		}
	}
	
	// called right before we get hit by enemyController
	public virtual void AttackReaction(int attack, float attackLength)
	{	
		// No defence is attempted during a super special, while knocked down, or mid-punch. A
		// taunt is broken off and the enemy takes this hit undefended.
		if (superSpecialActive) return;
		if (currentAction == GLO.knockedDownAction) return;
		if(taunting)
		{
			taunting = false;
			return;
		}
		if (currentAction == GLO.jabAction || currentAction == GLO.hookAction || currentAction == GLO.uppercutAction) return;
		
		// Defence is considered only when the fighters line up and counters are enabled.
		if (gameState.fightersAligned && canCounterAttack)
		{			
			if(trainingAI)
			{
				if(trainingAI.currentTraining == TutorialStep.StepType.BLOCK_SIDE)
					Block(attackLength);
				else if(trainingAI.currentTraining == TutorialStep.StepType.COUNTER_1)
				{
					// In the first counter lesson, the enemy blocks only after a streak longer
					// than one hit that has lasted past defensiveTimeout.
					if(!(consecutiveHits <= 1 || (Time.time - playerAggressivenessStarted) <= defensiveTimeout))
					{
						if (!currentlyDefensive)
						{
							defenseVulnerability = defensiveAdjustment;
							eventHandler.SendMessage("enemyOnBecameDefensive");
							currentlyDefensive = true;
						}
						Block(attackLength);
					}
				}
				else if(trainingAI.currentTraining == TutorialStep.StepType.COUNTER_2)
				{
					if (CheckForAttackPattern(attack))
					{
						if (!currentlyDefensive)
						{
							eventHandler.SendMessage("enemyOnBecameDefensive");
							currentlyDefensive = true;
							defenseVulnerability = defensiveAdjustment;
						}
						Block(attackLength);
					}
				}
			}
			else
			{
				float r = UnityEngine.Random.value;
				// Once the player has landed more than one hit in a row for longer than
				// defensiveTimeout, the enemy goes defensive and the defend chance rises by
				// defensiveAdjustment.
				if(consecutiveHits > 1 && !((Time.time - playerAggressivenessStarted) <= defensiveTimeout))
				{
					encouragement.QueueMessage("HE'S ON DEFENSE!\nWATCH YOUR POWER!");
					if (!currentlyDefensive)
						currentlyDefensive = true;
					defenseVulnerability = defensiveAdjustment;
				}
				CheckForAttackPattern(attack);
				float penalty = 0;
				
				// These branches are exclusive: when the jab condition holds, hook and uppercut
				// penalties are not checked on that call.
				if(consecutiveHits > 1 && jabPenalty > 0)
				{
					if(attack == GLO.ATTACK_JAB_LEFT || attack == GLO.ATTACK_JAB_RIGHT)
					{
						if(lastAttack == GLO.ATTACK_JAB_LEFT || lastAttack == GLO.ATTACK_JAB_RIGHT)
						{
							penalty = jabPenalty;
							encouragement.QueueMessage("HE'S GUARDING\nAGAINST JAB COMBOS!");
							
							if(Debug.isDebugBuild)
								Debug.Log("Applying jab penalty");
						}
						
					}
				}
				else if(hookPenalty > 0)
				{
					if(attack == GLO.ATTACK_HOOK_LEFT || attack == GLO.ATTACK_HOOK_RIGHT)
					{
						if(lastAttack == GLO.ATTACK_HOOK_LEFT || lastAttack == GLO.ATTACK_HOOK_RIGHT)
						{
							penalty = hookPenalty;
							encouragement.QueueMessage("HE'S GUARDING\nAGAINST HOOKS!");
														
							if(Debug.isDebugBuild)
								Debug.Log("Applying hook penalty");
						}
					}
				}
				else if(uppercutPenalty > 0)
				{
					if(attack == GLO.ATTACK_UPPERCUT_LEFT || attack == GLO.ATTACK_UPPERCUT_RIGHT)
					{
						if(lastAttack == GLO.ATTACK_UPPERCUT_LEFT || lastAttack == GLO.ATTACK_UPPERCUT_RIGHT)
						{
							penalty = uppercutPenalty;
							encouragement.QueueMessage("HE'S GUARDING\nAGAINST UPPERCUTS!");
							
							if(Debug.isDebugBuild)
								Debug.Log("Applying uppercut penalty");
						}
					}
				}
				// One roll decides both questions. With vulnerability 0.7 and no modifiers, r =
				// 0.2 blocks (below 0.3), r = 0.5 dodges, and r = 0.8 lets the punch through.
				if (r <= (gameState.opponentVulnerability + opponent.GetPlayerAccuracyModifier() + penalty))
				{
					if (r < blockChance)
						Block(attackLength);
					else
						Dodge(attackLength);
				}
				
				// Recorded after the roll, so the next call can detect a repeat of the same type.
				lastAttack = attack;
			}
		}
	}

	public virtual void AttackSuccess(int attack)
	{
		gameState.OpponentHitPlayer(attack);
		firstStrikeOK = false;
		if (crowd) crowd.AddExcitement(attackExcitement);
		// Coins drop with probability crowdInterestMultiplier.
		if(UnityEngine.Random.value < crowdInterestMultiplier)
			coinManager.StartCoroutine(coinManager.DropCoin(myTransform.position.x));
		// A special keeps its code because it has several hit events that each read the attack.
		if (attack != GLO.ATTACK_SPECIAL) currentAttack = GLO.ATTACK_NONE;
	}

	public virtual void AttackFailed(int attack) 
	{
		if (attack != GLO.ATTACK_SPECIAL) currentAttack = GLO.ATTACK_NONE;
	}

	public virtual float GetKnockdownLength()
	{
		return charAnimation[knockdownName+sideSuffix].clip.length;
	}
	
	public virtual void Knockdown()
	{
		StopAllCoroutines();
		charAnimation.Stop();
		movement.Disable();
		canCounterAttack = false;
		// Halts everything the enemy is doing and tells the AI to stop before either knockdown
		// path starts.
		enemyAI.Interrupt();

		// The Skeleton's first knockdown after the player wins one round is a fake. It plays the
		// special clip, blocks player dodge and block, and skips the KO sequence until
		// SkeletonFunKODone.
		if(modelName == "Skeleton" && gameState.playerRoundsWon == 1 && !skeletonFirstKO)
		{
			Debug.Log("Special Skeleton first KO");
			skeletonFirstKO = true;
			DoAnimation("Skeleton_knockDown_01" + sideSuffix, false);
			SkinnedMeshRenderer renderer = myGO.GetComponentInChildren(typeof(SkinnedMeshRenderer))as SkinnedMeshRenderer;
			renderer.updateWhenOffscreen = true;
			skeletonFakeKO = true;
			voxAudio.Stop();
			S.VaryPlaySound(voxAudio, enemyKnockdownSound);
			currentAction = GLO.knockedDownAction;
			opponent.DisableControl(GLO.dodgeAction);
			opponent.DisableControl(GLO.blockAction);
			ignoreEventsThisFrame = true;
			return;
		}
	
		
		// A real knockdown ignores further events and starts the opponent's and the game state's
		// KO coroutines with the player as winner.
		DoAnimation(knockdownName + sideSuffix, false);
		ignoreEventsThisFrame = true;
		ignoreEvents = true;
		knockdownListenForGetUp = false;
		opponent.StartCoroutine(opponent.EnemyKnockedDown());
		currentAction = GLO.knockedDownAction;
		voxAudio.Stop();
		S.VaryPlaySound(voxAudio, enemyKnockdownSound);
		gameState.StartCoroutine(gameState.KOSequence(RoundEndType.PlayerWon));
	}
		
	public virtual IEnumerator GetUp()
	{
		currentAction = GLO.getUpAction;
		knockdownListenForGetUp = true;
		// The knockdown clip played backwards serves as the get-up. The wait lasts one full clip
		// length.
		DoAnimation(knockdownName + sideSuffix, true);
		yield return new WaitForSeconds(charAnimation[knockdownName + sideSuffix].length);
	}
	
	// called to simulate a player who is standing very close
	public virtual void ApproachedPlayer()
	{
		// Restarting by name is required because StopCoroutine with a string stops only coroutines
		// that were started with a string.
		StopCoroutine("ReactToApproachingPlayer");
		StartCoroutine("ReactToApproachingPlayer");
	}
	
	// called to simulate a player who is standing very close
	public virtual IEnumerator ReactToApproachingPlayer()
	{
		// Only an enemy free to act reacts. Training lessons script a jab. Otherwise the enemy
		// waits approachDelay, checks again (now also excluding blocks) and asks for a decision.
		if (!ignoreEvents && currentAction != GLO.jabAction && currentAction != GLO.hookAction 
			&& currentAction != GLO.uppercutAction && currentAction != GLO.specialAction 
			&& currentAction != GLO.dodgeAction && currentAction != GLO.knockedDownAction)
		{
			if(trainingAI)
			{
				if(trainingAI.currentTraining == TutorialStep.StepType.APPROACH)
					StartCoroutine(Jab(GLO.SIDE_RIGHT));
				else if(trainingAI.currentTraining == TutorialStep.StepType.MOVEMENT_1)
				{
					comingIntoRange = true;
					yield return new WaitForSeconds(approachDelay);
					StartCoroutine(Jab(GLO.SIDE_LEFT));
					yield return new WaitForSeconds(0.05f);
					comingIntoRange = false;
				}
			}
			else
			{
				comingIntoRange = true;
				yield return new WaitForSeconds(approachDelay);
				if (!ignoreEvents && currentAction != GLO.jabAction && currentAction != GLO.hookAction 
					&& currentAction != GLO.uppercutAction && currentAction != GLO.specialAction 
					&& currentAction != GLO.dodgeAction && currentAction != GLO.blockAction && currentAction != GLO.knockedDownAction)
				{
					// If the second check fails, comingIntoRange stays true until a later approach
					// clears it.
					comingIntoRange = false;
					needsDecision = true;
				}
			}
		}
	}
	
	public virtual string GetCurrentAction()
	{
		return currentAction;
	}
	
	public virtual void HitDetected()
	{
		// A landed or blocked punch cancels any pending reaction to the player closing in.
		StopCoroutine("ReactToApproachingPlayer");
	
		int opponentAttackType = opponent.GetAttack();
		int opponentAttackSide;
		float opponentAttackDamage;
		float g = Checkpoint();
	
		if (currentAction == GLO.blockAction || currentAction == GLO.blockIdleAction || currentAction == GLO.blockShockAction || currentAction == GLO.blockSideAction)
		{
			S.VaryPlaySound(myAudio, enemyBlockSound);
			// A special goes through a block and deals full damage through GotHit when its damage
			// is nonzero.
			if (opponentAttackType == GLO.ATTACK_SPECIAL)
			{
				opponentAttackSide = opponent.GetAttackSide();
				opponentAttackDamage = opponent.GetAttackDamage();
				if (opponentAttackDamage != 0)
				{
					GotHit(opponentAttackSide, opponentAttackType, opponentAttackDamage);
					opponent.AttackSuccess(opponentAttackType);
				}
				return;
			}
			
			if(currentAction == GLO.blockSideAction)
			{
				// A side block takes blockDamageModifier of the damage and costs no energy. If
				// ApplyEnemyDamage returns 0.01 or less outside training, the enemy is knocked
				// down.
				float received = 0.0f;
				
				opponentAttackDamage = opponent.GetAttackDamage();
				if (opponentAttackDamage != 0)
				{
					received = gameState.ApplyEnemyDamage(blockDamageModifier * opponentAttackDamage);
					if(received <= 0.01f && gameState.gameMode != GameMode.Train)
					{
						Debug.Log("Enemy KO through block side damage taken");
						Knockdown();
						return;
					}
				}
				portraitAnimation.Play("BlockBounce");
				opponent.AttackFailed(opponentAttackType);
				SideBlockReturn();
			}
			else
			{
				float received = 0.0f;
				
				opponentAttackDamage = opponent.GetAttackDamage();
				if (opponentAttackDamage != 0)
				{
					// A front block costs damage × damageEnergyCost energy and passes 10% of the
					// damage. For example, a blocked 10-damage hook costs 30 energy and deals 1.
					UseEnergy(opponentAttackDamage*damageEnergyCost);
					received = gameState.ApplyEnemyDamage(blockDamageModifier * opponentAttackDamage);
					if(received <= 0.01f && gameState.gameMode != GameMode.Train)
					{
						Debug.Log("Enemy KO through block damage taken");
						Knockdown();
						return;
					}
				}
				portraitAnimation.Play("BlockBounce");
				opponent.AttackFailed(opponentAttackType);
				// The front block plays a shock reaction. Its end event either counters or returns
				// the block.
				BlockShock();
			}
		}
		else if (!gameState.fightersAligned || currentAction == GLO.dodgeAction || currentAction == GLO.knockedDownAction)
		{
			S.VaryPlaySound(myAudio, enemyMissSound);
			opponent.AttackFailed(opponentAttackType);
		}
		else
		{
			opponentAttackSide = opponent.GetAttackSide();
			opponentAttackDamage = opponent.GetAttackDamage();

			if (opponentAttackDamage != 0)
			{
				GotHit(opponentAttackSide, opponentAttackType, opponentAttackDamage);
				opponent.AttackSuccess(opponentAttackType);
			}
		}
	}
	
	public virtual void GotHit(int playerAttackSide, int attack, float damage)
	{
		bool HIT_FROM_FRONT = true;
		// A super-special invulnerable enemy ignores the hit completely, with no damage, sound or
		// state change.
		if (superSpecialInvulnerable) return;
		
		movement.Disable();
		StopAllCoroutines();

		attackVulnerability = 0;
		portraitAnimation.Play("PortraitBounce");


		float heavyHitThreshold = 10.0f;		
		// One roll decides the coin drop. A hook drops 2 coins, an uppercut 3, and any other hit
		// 1.
		if(UnityEngine.Random.value < crowdInterestMultiplier)
		{
			if (attack == GLO.ATTACK_HOOK_LEFT || attack == GLO.ATTACK_HOOK_RIGHT)
				coinManager.StartCoroutine(coinManager.DropCoin(myTransform.position.x));
			if (attack == GLO.ATTACK_UPPERCUT_LEFT || attack == GLO.ATTACK_UPPERCUT_RIGHT)
			{
				coinManager.StartCoroutine(coinManager.DropCoin(myTransform.position.x));
				coinManager.StartCoroutine(coinManager.DropCoin(myTransform.position.x));
			}
			coinManager.StartCoroutine(coinManager.DropCoin(myTransform.position.x));
		}
		// Damage is added to the per-type tally truncated to an integer, so a 7.9 jab adds 7.
		if(attack == GLO.ATTACK_UPPERCUT_LEFT || attack == GLO.ATTACK_UPPERCUT_RIGHT)
			uppercutsDamageLastRound += (int)damage;
		else if(attack == GLO.ATTACK_HOOK_LEFT || attack == GLO.ATTACK_HOOK_RIGHT)
			hooksDamageLastRound += (int)damage;
		else if(attack == GLO.ATTACK_JAB_LEFT || attack == GLO.ATTACK_JAB_RIGHT)
			jabsDamageLastRound += (int)damage;
		
		ignoreEventsThisFrame = true;
		
		UseEnergy(damage*damageEnergyCost); 
		
		bool hitFromFront = false;
		int hitSide;
		
		// This is to deterine if the enemy blocked backwards or the player hit behind an enemy.
		// Provides a blocking hint to the player in training gym.
		if(playerAttackSide == GLO.SIDE_LEFT)
			hitSide = GLO.SIDE_RIGHT;
		else if(playerAttackSide == GLO.SIDE_RIGHT)
			hitSide = GLO.SIDE_LEFT;
		else
			hitSide = GLO.SIDE_LEFT;
		if(hitSide == currentSide)
			hitFromFront = HIT_FROM_FRONT;
			
		currentAttack = GLO.ATTACK_NONE;

		// The first hit of a streak starts the timer and sets stagger to −0.4. Later hits add −0.4
		// down to −1.2, so three hits reach full stagger.
		if (consecutiveHits == 0)
		{
			playerAggressivenessStarted = Time.time;
			staggerVulnerability = consecutiveHitAdjustment;
		}
		else
		{
			staggerVulnerability = Mathf.Clamp(staggerVulnerability + consecutiveHitAdjustment, maxStaggerVulnerability, 0);
			if(trainingAI && staggerVulnerability == maxStaggerVulnerability)
			{
				if(trainingAI.currentTraining == TutorialStep.StepType.COUNTER_3)			
				{
					if(eventHandler != null)
					   eventHandler.SendMessage("enemyOnStaggered");
				}
			}
		}
			
		consecutiveHits ++;

		// Any hit that reaches here clears firstStrikeOK.
		if (firstStrikeOK == HIT_FROM_FRONT) firstStrikeOK = false;
		
		// SHOW ENCOURAGEMENT WHEN HITTING AN ENEMY IN THE MIDDLE OF THEIR ATTACK
		if(currentAction == GLO.jabAction || currentAction == GLO.hookAction || currentAction == GLO.uppercutAction || currentAction == GLO.specialAction || currentAction == GLO.cueAction)
		{
			if (UnityEngine.Random.value < 0.25f)
				encouragement.QueueMessage(counterEncouragements[UnityEngine.Random.Range(0,counterEncouragements.Length)]);
			if(trainingAI)
			{
				trainingAI.enemyOnGotCountered(currentAction);
			}
		}
		if(attack == GLO.ATTACK_SPECIAL)
			S.VaryPlaySound(myAudio, enemySpecialHitSound);
		else
			S.PlayNonRepeatingClipForSequence(myAudio, "enemyHitSound", enemyHitSounds);
		
		if(enemyAI)
			enemyAI.Interrupt();
		
		if(trainingAI)
		{
			trainingAI.enemyOnGotHit(attack.ToString());
		}
		
		
		// The popup shows damage rounded to a whole number. For example, 7.6 is shown as "-8".
		damagePopupManager.CreatePopup("-"+string.Format("{0:0.}", damage));
		
		float received = gameState.ApplyEnemyDamage(damage);
		
		// A knockdown skips the pain sound and the damage clip. Training never knocks down however
		// little is returned.
		if(received <= 0.01f && gameState.gameMode != GameMode.Train)
		{
			Knockdown();
		}
		else
		{
			voxAudio.Stop();
			// Damage over 10 plays a heavy pain sound. Damage of exactly 10 counts as light.
			if(damage > heavyHitThreshold)
				S.PlayNonRepeatingClipForSequence(voxAudio, "enemyHeavyPainSound", enemyHeavyPainSounds);
			else
				S.PlayNonRepeatingClipForSequence(voxAudio, "enemyPainSound", enemyPainSounds);
			

			ChangeSide(hitSide);
			hitEffects.StartCoroutine(hitEffects.Impact(hitSide));
							
			if (charAnimation.IsPlaying(damageName + "_L") || charAnimation.IsPlaying(damageName + "_R"))
			{
				DoAnimation(damageName + sideSuffix, false);
			}
			else if (hitFromFront && currentAction != GLO.cueAction && currentAction != GLO.jabAction && currentAction != GLO.hookAction 
				&& currentAction != GLO.uppercutAction && currentAction != GLO.specialAction)
			{				
				DoCrossfade(damageName + sideSuffix, false);
			}
			else
			{
				StopAndSample();
				DoAnimation(damageName + sideSuffix, false);
			}
			
			currentAction = GLO.gotHitAction;
		}
		
		
	}

	/// <summary>
	/// Stops all clips and samples the first idle frame to snap the skeleton to a neutral pose,
	/// then disables idle so the next Play starts cleanly from it.
	/// </summary>
	public virtual void StopAndSample()
	{

		charAnimation.Stop();
		charAnimation[idleName + sideSuffix].enabled = true;
		charAnimation[idleName + sideSuffix].time = 0;
		charAnimation.Sample();
		charAnimation[idleName + sideSuffix].enabled = false;
	}

	public virtual void ResetHitCounters()
	{
		int NO_INITIAL_ATTACKS = 0;
		consecutiveHits = 0;
	}

	public virtual int GetAttack() 
	{
		return currentAttack;
	}

	public virtual float GetAttackDamage()
	{
		float damage;
		
		if (currentAttack == GLO.ATTACK_JAB_LEFT)				damage=jabDamage;
		else if (currentAttack == GLO.ATTACK_JAB_RIGHT)			damage=jabDamage;
		else if (currentAttack == GLO.ATTACK_HOOK_LEFT)			damage=hookDamage;
		else if (currentAttack == GLO.ATTACK_HOOK_RIGHT)		damage=hookDamage;
		else if (currentAttack == GLO.ATTACK_UPPERCUT_LEFT)		damage=uppercutDamage;
		else if (currentAttack == GLO.ATTACK_UPPERCUT_RIGHT)	damage=uppercutDamage;
		else if (currentAttack == GLO.ATTACK_SPECIAL)			damage=specialDamage;
		else													damage=0;
		// Damage scales with enemy energy from 25% to 100% and is rounded up. For example, a
		// 10-damage hook at half energy gives 6.25, which becomes 7.
		float enemyEnergy = gameState.enemyEnergyRatio();
		damage = Mathf.CeilToInt(damage * Mathf.Lerp(0.25f,1.0f,enemyEnergy));
		
		// The easy-mode scale applies after rounding, so results can be fractional. For example, 7
		// × 0.8 = 5.6.
		if(gameState.fightType == GameType.KO_MODE || gameState.fightType == GameType.STORY_MODE)
			if(PlayerProfile.difficulty == Difficulty.EASY)
				if(currentAttack == GLO.ATTACK_SPECIAL)
					damage *= 0.4f;
				else
					damage *= 0.8f;

		return damage;
		
	}
	
	public virtual void BeginTraining()
	{
		movement.ReturnToBaseline(0.5f, true);
		ignoreEvents = false;
	}

	public virtual void PauseTraining()
	{
		ignoreEvents = true;
	}

	/// <summary>
	/// Stops all activity and blends to idle while the player is down, with events and decisions
	/// off.
	/// </summary>
	public virtual void OpponentKnockedDown()
	{
		ignoreEvents = true;
		needsDecision = false;
		StopAllCoroutines();
		enemyAI.Interrupt();
		ignoreEventsThisFrame = true;
		charAnimation.CrossFade(idleName + sideSuffix, 0.2f);
	}

	public virtual void TimeRanOut()
	{
		ignoreEvents = true;
		needsDecision = false;
		StopAllCoroutines();
		charAnimation.CrossFade(idleName + sideSuffix, 0.2f);
	}
	
	public virtual void ResetPosition()
	{
		myTransform.position = Vector3.zero;
		myTransform.rotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Only the sign of the speed is forced, and time is not reset, so Play continues the clip from
	/// wherever it is.
	/// </summary>
	public virtual void DoPlayFromPosition(string animName, bool reverse)
	{
		animState = charAnimation[animName];
		
		if (reverse)
		{
			// make sure it'll play in reverse
			if(animState.speed > 0)
				animState.speed *= -1.0f;
		}
		else
		{
			// make sure it'll play forward
			if(animState.speed < 0)
				animState.speed *=-1.0f;
		}
		
		charAnimation.Play(animName,PlayMode.StopAll);
	}
	
	public virtual void DoAnimation(string animName, bool reverse)
	{
		// Reverse starts at the end with a negative speed, and forward starts at 0 with a positive
		// speed. The speed's magnitude from the speed setup is kept.
		if (reverse)
		{
			// make sure it'll play in reverse
			charAnimation[animName].normalizedTime = 1.0f;
			if(charAnimation[animName].speed > 0)
				charAnimation[animName].speed *= -1.0f;
		}
		else
		{
			// make sure it'll play forward			
			charAnimation[animName].normalizedTime = 0f;
			if(charAnimation[animName].speed < 0)
				charAnimation[animName].speed *=-1.0f;
		}
		
		charAnimation.Play(animName,PlayMode.StopAll);
	}
	
	public virtual void DoCrossfade(string animName, bool reverse)
	{
		animState = charAnimation[animName];

		if (reverse)
		{
			// make sure it'll play in reverse
			animState.normalizedTime = 1.0f;
			if(animState.speed > 0)
				animState.speed *= -1.0f;
		}
		else
		{
			// make sure it'll play forward
			// but don't re-set the time if this is already active
			if (!charAnimation.IsPlaying(animName))
				animState.normalizedTime = 0f;
			if(animState.speed < 0)
				animState.speed *=-1.0f;
		}
		
		// Blends over crossfadeTime and stops every other clip once the blend completes.
		charAnimation.CrossFade(animName,crossfadeTime,PlayMode.StopAll);
	}
	
	public virtual void Main()
	{}	
}
