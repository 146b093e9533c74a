/*
 * Runs one fight scene from setup to the end of the match. Start reads the session and the active
 * profile to pick the opponent, stage, rounds to win and player stats, initializes both
 * controllers and the AI, then starts the match. Each frame, Update regenerates energy and health
 * while gameMode is Fight or Train, eases the HUD bars toward the live values, detects when the
 * fighters come into range, then calls FrameUpdate on the enemy and then the player controller.
 * Hits and costs come in through PlayerHitOpponent, OpponentHitPlayer and the Apply/Use methods,
 * which update combos, health, the lasting damage fraction and energy. A knockout runs KOSequence,
 * which starts RoundOver; that either chains RoundTransition into the next round or ends the match
 * through MatchWon or MatchLost, which branch on fightType.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GameState : MonoBehaviour
{
    public int currentMatch;
    public string currentCharacter;
    public string storyPrefabName;
    public GameObject hudPanel;
    public UILabel mainMenuButton;
    public UILabel loadingText;
    public Encouragement encouragement;
    public CharacterOutfitter outfitter;
    public OutfitStoreItems outfitItems;
    public Material playerArmsMaterial;
    public Material storyBackgroundMaterial;
    /// <summary>
    /// Attack types in the player's current combo. It is cleared when more than comboTimeout
    /// seconds pass between hits, when the opponent lands a hit, and at every round end and round
    /// transition.
    /// </summary>
    public List<int> playerComboList;
    /// <summary>
    /// Time.time of the player's last hit. PlayerComboStopped sets it to 0 so that the next hit's
    /// gap check clears the list.
    /// </summary>
    private float playerLastHit;
    /// <summary>
    /// Player hits not broken by an opponent hit, a low-energy penalty, OnFireOver or a round
    /// transition. On fire triggers only when the count equals consecutiveHitsForOnFire exactly, so
    /// a streak that goes past it does not trigger again.
    /// </summary>
    public int playerConsecutiveHits;
    public int consecutiveHitsForOnFire;
    public List<int> opponentComboList;
    private float opponentLastHit;
    private int opponentConsecutiveHits;
    /// <summary>
    /// Seconds allowed between two hits for a combo to continue. It is also how long ComboDisplay
    /// leaves the banner up before hiding it.
    /// </summary>
    public float comboTimeout;
    /// <summary>
    /// Damage total shown on the combo banner. The first hit of a combo sets it and each later hit
    /// adds to it.
    /// </summary>
    private int comboDamage;
    /// <summary>
    /// When the player's energy reaches zero, LowEnergyPenalty queues one of these at random.
    /// </summary>
    private string[] pantMessages;
    public GameObject comboPanel;
    public Animation comboAnim;
    public UILabel comboTypeLabel;
    public UILabel comboHitsLabel;
    public AudioClip comboInSound;
    public AudioClip comboOutSound;
    public float enemyHealth;
    public float enemyEnergy;
    public float enemyDamage;
    public float playerHealth;
    public float playerEnergy;
    public float playerDamage;
    public GameObject eventHandler;
    /// <summary>
    /// Horizontal distance under which Update treats the fighters as aligned.
    /// </summary>
    public float fightingRange;
    /// <summary>
    /// Set each frame by Update. It lets ApproachedPlayer fire once per entry into range rather
    /// than on every frame in range.
    /// </summary>
    public bool fightersAligned;
    public Transform playerTransform;
    public Transform enemyTransform;
    public float inFightingRange;
    public float outFightingRange;
    public AudioSource comboAudio;
    public float comboPitchRise;
    public float comboPitchMax;
    public float playerVulnerability;
    public float opponentVulnerability;
    /// <summary>
    /// False while LowEnergyPenalty is running. RegenEnergy skips the player's energy until
    /// PlayerStopPanting sets it back to true.
    /// </summary>
    private bool playerCanRecharge;
    /// <summary>
    /// Converts health lost into a lasting damage fraction that lowers the health regen ceiling.
    /// Example: 40 damage against a maximum of 200 adds 40/200 × 0.05 = 0.01.
    /// </summary>
    public float playerDamageModifier;
    public float enemyDamageModifier;
    public CoinManager coinManager;
    public UILabel coinLabel;
    public UILabel opponentNameLabel;
    public float playerStrength;
    public float playerSpeed;
    private Camera mainCamera;
    public GameObject syncPrefab;
    public GameObject coach;
    public GameObject stage;
    public GameObject character;
    public Opponent characteristics;
    public GameObject sfxPrefab;
    private Crowd crowd;
    public GameObject coachPanel;
    public GameObject endlessPanel;
    public GameObject powerupButton;
    public StoreItem powerupItem;
    public StoryManagerNew story;
    public GameObject inGameUI;
    public GameObject pauseButton;
    public Animation roundAnim;
    public GameObject ko;
    public UISprite winLoseSprite;
    public UIFilledSprite playerHealthSprite;
    public UIFilledSprite playerEnergySprite;
    public UIFilledSprite playerDamageSprite;
    public UIFilledSprite enemyHealthSprite;
    public UIFilledSprite enemyEnergySprite;
    public UIFilledSprite enemyDamageSprite;
    /// <summary>
    /// Result of the previous round. RoundTransition reads it to decide whether the enemy speeds
    /// up.
    /// </summary>
    private RoundEndType lastEndType;
    private float playerSmoothHealth;
    private float playerSmoothEnergy;
    private float enemySmoothHealth;
    private float enemySmoothEnergy;
    public float smoothBarSpeed;
    public UISprite playerPortrait;
    public UISprite enemyPortrait;
    public Animation playerPowerAnimation;
    public UILabel playerPowerLabel;
    public Animation enemyPowerAnimation;
    public UILabel enemyPowerLabel;
    public FightDirector director;
    public HitEffects hitEffects;
    public Animation playerWin1;
    public Animation playerWin2;
    public Animation enemyWin1;
    public Animation enemyWin2;
    public GameObject[] playerWinIcons;
    public GameObject[] enemyWinIcons;
    public Animation fadeAnim;
    public Animation whiteFlashAnim;
    public Animation koAnim;
    public RecapScene recapScene;
    public ZoomLines zoomLines;
    private Stats stats;
    /// <summary>
    /// Summed in RoundOver from GetStylePoints for every round. GetStyleBonus turns it into points.
    /// </summary>
    private float style;
    private float styleBonusMultiplier;
    private float crowdInterestMultiplier;
    /// <summary>
    /// Seconds of crowd excitement, added from the crowd at each round end. GetCrowdBonus turns it
    /// into points.
    /// </summary>
    private float crowdExcitementTime;
    private float crowdBonusPointsPerSecond;
    private float timeRemaining;
    private float timeRemainingMultiplier;
    public Vector3 initialAngles;
    public GameMode gameMode;
    public AudioClip fightSound;
    public AudioClip koSound;
    public AudioClip shimmerSound;
    public AudioClip roundOverSound;
    public AudioClip victoryShimmer;
    public int tkoKnockouts;
    private int uppercutPoints;
    /// <summary>
    /// Set to 1 by ResetState and raised in RoundOver before the next transition. RoundTransition
    /// uses it to pick the round sprite.
    /// </summary>
    private int roundNumber;
    public AudioReverbFilter audioReverbFilter;
    private float[] matchInterestMultiplier;
    public int playerRoundsWon;
    public int enemyRoundsWon;
    public float roundDelay;
    /// <summary>
    /// Round wins needed to take the match. It is 2 by default, 3 in Path, Rematch and Multiplayer
    /// once currentMatch is above 5, and 1 in Challenge.
    /// </summary>
    private int roundsToWin;
    public float knockoutHealthRestoreMin;
    public float knockoutHealthRestoreMax;
    private EnemyAI enemyAI;
    public TrainingAI trainingAI;
    public float maximumEnemyHealth;
    public float maximumEnemyEnergy;
    public float maximumPlayerHealth;
    public float maximumPlayerEnergy;
    public float playerHealthRegenRate;
    public float enemyHealthRegenRate;
    public float playerEnergyRegenRate;
    public float enemyEnergyRegenRate;
    public float lowEnergyPenaltyLength;
    public int score;
    public UILabel scoreboard;
    private int ENERGY_SCHEME_LINEAR;
    private float energyRegenExpCoefficient;
    [NonSerialized]
    public static float ENERGY_OPTIMAL_THRESHOLD = 0.35f;
    /// <summary>
    /// Static and kept out of serialization, so it is shared by every instance. The energy modifier
    /// getters compare the energy ratio against it.
    /// </summary>
    [NonSerialized]
    public static float ENERGY_INEFFECTIVE_THRESHOLD = 0.2f;
    public EnergyScheme energyRegenScheme;
    /// <summary>
    /// Output multiplier returned by the energy modifier getters when a fighter's energy ratio is
    /// at or below ENERGY_INEFFECTIVE_THRESHOLD.
    /// </summary>
    public float energyReductionModifier;
    public EnemyController enemyController;
    public PlayerController playerController;
    public bool doDialogue;
    /// <summary>
    /// Stored as an int so that Start can use it in the characterDefPrefabs index arithmetic.
    /// </summary>
    private int difficulty;
    public GameType fightType;
    public float gameFOV;
    public Transform opponentContainer;
    /// <summary>
    /// Indexed as 3 × currentMatch + difficulty − 1. This implies three definitions per match, one
    /// for each difficulty value counted from 1.
    /// </summary>
    public GameObject[] characterDefPrefabs;
    /// <summary>
    /// Time stamp that RegenEnergy measures elapsed time from. ResetHealth and every RegenEnergy
    /// call move it to the current time.
    /// </summary>
    public float lastRegenTime;
    public AchievementManager achievementManager;
    private float startedMatchRealtime;
    private float playerGradualRegenRate;
    private float playerGradualRegenRateMax;
    private float playerGradualRegenAccel;
    private float enemyGradualRegenRate;
    private float enemyGradualRegenRateMax;
    private float enemyGradualRegenAccel;
    /// <summary>
    /// Records whether PauseGame hid a visible coach panel, so that UnpauseGame brings the panel
    /// back instead of resuming play.
    /// </summary>
    public bool didDisableCoach;
    /// <summary>
    /// Time.time of the last KOSequence that got past its guard. It limits the sequence to one run
    /// per three seconds.
    /// </summary>
    private float lastKOSequence;
	/// <summary>
	/// Copy of enemyDamage after the latest ApplyEnemyDamage. It is passed to GameSession when a
	/// Challenge fight ends or is quit.
	/// </summary>
	private float roundDamagePoints;
	/// <summary>
	/// Overwritten by both energy modifier getters, so it holds the ratio of whichever fighter was
	/// queried last.
	/// </summary>
	public float energyRatio;
    
    /// <summary>
    /// Defaults for all fields. When Unity loads the object, values saved on it replace these for
    /// serialized public fields, while private fields keep the values set here.
    /// </summary>
    public GameState() {playerComboList = new List<int>();
consecutiveHitsForOnFire = 7;
opponentComboList = new List<int>();
comboTimeout = 1f;
pantMessages = new string[]{"KID, YOU'RE TIRED!\nSTOP PUNCHING!", "HEY KID!\nYOU'RE OUT OF POWER!", "YOUR PUNCHES ARE\nGETTING WEAK!", "YOU'RE SLOWING DOWN!\nKEEP AWAY AND TAKE A BREATHER!"};
fightingRange = 0.38f;
inFightingRange = 0.3f;
outFightingRange = 0.38f;
comboPitchRise = 0.1f;
comboPitchMax = 2f;
playerCanRecharge = true;
playerDamageModifier = 0.05f;
enemyDamageModifier = 0.05f;
lastEndType = RoundEndType.EnemyWon;
smoothBarSpeed = 8;
styleBonusMultiplier = 6f;
crowdInterestMultiplier = 1f;
crowdBonusPointsPerSecond = 1;
timeRemainingMultiplier = 0.05f;
// Euler angles that Start applies to the main camera before anything else moves it.
initialAngles = new Vector3(3, 180, 1);
gameMode = GameMode.Prematch;
tkoKnockouts = 3;
matchInterestMultiplier = new float[]{0.05f, 0.20f, 0.40f, 0.60f, 0.80f, 1.0f};
roundDelay = 2f;
roundsToWin = 2;
knockoutHealthRestoreMin = 50f;
knockoutHealthRestoreMax = 70f;
maximumEnemyHealth = 300f;
maximumEnemyEnergy = 300f;
maximumPlayerHealth = 200f;
maximumPlayerEnergy = 150f;
playerHealthRegenRate = 1f;
enemyHealthRegenRate = 1f;
playerEnergyRegenRate = 1f;
enemyEnergyRegenRate = 1f;
lowEnergyPenaltyLength = 2f;
ENERGY_SCHEME_LINEAR = 1;
energyRegenExpCoefficient = 1.5f;
energyRegenScheme = EnergyScheme.Gradual;
energyReductionModifier = 0.7f;
difficulty = (int)Difficulty.Hard;
gameFOV = 35f;
playerGradualRegenRateMax = 100f;
playerGradualRegenAccel = 50f;
enemyGradualRegenRateMax = 100f;
enemyGradualRegenAccel = 50f;}
	
    /// <summary>
    /// Setup order matters. The profile and gear set the player stats, the fight type picks the
    /// opponent and rules, then the stage, model, definitions and controllers are created before
    /// ResetState and StartMatch run.
    /// </summary>
    public virtual void Start ()
{
	// Every later branch in Start, and most of the match logic, depends on this copy of the
	// session's fight type.
	fightType = GameSession.fightType;
	
	if( fightType == GameType.Multiplayer )
	{
		// In multiplayer, Network.Instantiate creates the sync object in network group 0 for all
		// peers. Its PlayerAnimationSync component is then handed to the player controller.
		GameObject obj = (GameObject)Network.Instantiate( syncPrefab , Vector3.zero, Quaternion.identity, 0 );
		
		var playerSync = (PlayerAnimationSync)obj.GetComponent( typeof(PlayerAnimationSync) );
		playerController.playerAnimationSync = playerSync;
	}
	
	mainCamera = Camera.main;
	mainCamera.transform.localEulerAngles = initialAngles;
	
	// Slot 1 is loaded. If profileIndex is still 0 afterwards, a default Normal profile is created
	// in slot 1 and loaded again.
	PlayerProfile.LoadProfile( 1 );
	if( PlayerProfile.profileIndex == 0 )
	{
		PlayerProfile.CreateProfile( 1, "CHAR", Difficulty.Normal );
		PlayerProfile.LoadProfile( 1 );
	}
	
	// A training AI marks a tutorial scene. gameMode switches to Train here, before StartMatch and
	// Update read it.
	if( trainingAI )
	{
		Debug.Log ("Loading tutorial index " + GameSession.currentTutorialIndex );
		trainingAI.LoadDefinitions( GameSession.currentTutorialIndex );
		gameMode = GameMode.Train;
	}
	
	BeastBoxingInfo.Instance.LoadCharacterData();
	
	S.FixKeyboard();	
	// Init the player profile values
	PlayerProfile.SetAchievementManager( achievementManager );
	// Base player stats come from the active profile. The gear modifiers below are then applied on
	// top of them.
	maximumPlayerHealth = PlayerProfile.GetActiveProfileHitPoints();	
	playerStrength = PlayerProfile.GetActiveProfileStrength();	
	playerSpeed = PlayerProfile.GetActiveProfileSpeed();
	maximumPlayerEnergy = PlayerProfile.GetActiveProfileEnergy();	
	playerController.damageModifier = PlayerProfile.GetActiveProfileDamageModifier();	
	playerController.blockDamageModifier = PlayerProfile.GetActiveProfileBlockDefense();

	string setName;
	// Gear counts only in non-training fights outside Challenge. Training and Challenge fall back
	// to the Default arm texture.
	if( trainingAI == null && outfitter != null && fightType != GameType.Challenge )
	{
		var mods = outfitter.GetTotalModifiers();
		// Gear Input
		maximumPlayerHealth *= 1f + mods[OutfitItem.Modifier.HP];
		maximumPlayerEnergy *= 1f + mods[OutfitItem.Modifier.Energy];
		// Gear Output
		playerStrength *= (1f + mods[OutfitItem.Modifier.Power]);
		// HP, energy and power scale by 1 + modifier, so a 0.1 HP modifier raises 200 to 220.
		// Speed and accuracy add the modifier directly. Damage and block stay within 0 to 1, and
		// the Block modifier is subtracted.
		playerController.damageModifier = Mathf.Clamp01(playerController.damageModifier + mods[OutfitItem.Modifier.OutputDamage]);
		playerController.blockDamageModifier = Mathf.Clamp01(playerController.blockDamageModifier - mods[OutfitItem.Modifier.Block]);
		playerSpeed += mods[OutfitItem.Modifier.Speed];
		playerController.accuracyBonus += mods[OutfitItem.Modifier.Accuracy];
		
		// Get arm material
		var itemID = PlayerInventory.instance.equippedGearIds[OutfitItem.Type.Gloves.ToString()];
		var item = outfitItems.GetItemById( itemID );
		setName = item != null ? item.setKey : "Default";
	}
	else
	{
		setName = "Default";
	}
	
	// The texture is loaded from Resources/PlayerArms and assigned to the shared arms material.
	Texture2D texture = (Texture2D)Resources.Load( "PlayerArms/" + setName, typeof(Texture2D) );
	playerArmsMaterial.mainTexture = texture;
	
	if( endlessPanel )
		NGUITools.SetActive(endlessPanel, false);
	
	NGUITools.SetActive(comboPanel, false);
	// The two combo clips go on separate animation layers, so the hit-count rise can run while the
	// title clip is shown.
	comboAnim["Combo-TitleIn"].layer = 1;
	comboAnim["Combo-HitRiseToUnderneath"].layer = 2;
	
	startedMatchRealtime = Time.realtimeSinceStartup;
		
	// Each fight type sets its own difficulty, match index, opponent, rounds to win and coin or
	// score display.
	if( trainingAI )
		{
			difficulty = (int)Difficulty.Hard; // training is super hard
			currentMatch = GameSession.currentTutorialIndex;
			currentCharacter = trainingAI.characterModel;
			coinManager.Init( false );
		}
		else if( fightType == GameType.Path )
		{
			if( PlayerProfile.profileIndex == 0 )
				Debug.LogError( "ERROR: Career mode fight started with no profile index!" );
			else if( Debug.isDebugBuild )
				Debug.Log( "GameState::Awake - Career mode fight started for " + PlayerProfile.profileIndex );
			
			difficulty = (int)PlayerProfile.difficulty;
			currentMatch = PlayerProfile.currentMatch;
			GameSession.lastMatch = currentMatch;	
			currentCharacter = GameSession.nextOpponentName;
			
			AnalyticsWrapper.instance.RecordEvent( "StartedMatch", PlayerProfile.playthroughs.ToString() + "_" + currentMatch + "_" + currentCharacter );
			
			// Matches after index 5 are first to three round wins.
			if( currentMatch > 5 )
				roundsToWin = 3;
			
			coinManager.Init( false );
			scoreboard.enabled = false;
			coinLabel.enabled = false;
			
			story.LoadAtlas( currentCharacter );
		}
		else if( fightType == GameType.Rematch || fightType == GameType.Multiplayer )
		{
			if( PlayerProfile.profileIndex == 0 )
				Debug.LogError( "ERROR: Rematch mode fight started with no profile index!" );
			else
				Debug.Log( "GameState::Awake - Career mode fight started for " + PlayerProfile.profileIndex );
			
			scoreboard.text = 0.ToString( "D4" );
			
			// load the opponent for the match	
			coinManager.Init( false );		
			
			difficulty = (int)PlayerProfile.difficulty;
			currentCharacter = GameSession.nextOpponentName;
			// The match index is looked up from the opponent's name, because rematches and
			// multiplayer fights do not follow the career order.
			currentMatch = BeastBoxingInfo.Instance.characterToMatch[currentCharacter];
			
			if( currentMatch > 5 )
				roundsToWin = 3;
			
			AnalyticsWrapper.instance.RecordEvent( "StartedExhibition", PlayerProfile.playthroughs.ToString() + "_" + currentMatch + "_" + currentCharacter );
				
			story.LoadAtlas( currentCharacter );
			scoreboard.enabled = false;
			coinLabel.enabled = false;
		}
		else if( fightType == GameType.Challenge )
		{
			// Challenge fights are one round at Hard. Player strength and speed are fixed at 1,
			// and coins carry over from the previous endless fight.
			roundsToWin = 1;
			difficulty = (int)Difficulty.Hard;
			
			NGUITools.SetActive(endlessPanel, true);
			
			coinManager.Init( true );
			scoreboard.text = GameSession.endlessModeCoins.ToString( "D4" );
			coinManager.SetCurrentCoins( GameSession.endlessModeCoins );
			score = GameSession.endlessModeCoins;
			
			playerStrength = 1f;
			playerSpeed = 1f;
			// assign the opponent based on conditions
			currentCharacter = GameSession.nextOpponentName;
			currentMatch = BeastBoxingInfo.Instance.characterToMatch[currentCharacter];

			GameSession.endlessModeLastOpponent = currentMatch;
		}
		
		// Hides the win icons past roundsToWin. Both arrays are bounded by playerWinIcons.Length,
		// so enemyWinIcons needs at least as many entries. With three icons and roundsToWin 2,
		// only index 2 is hidden.
		for( var i = roundsToWin; i < playerWinIcons.Length; ++i )
		{
			NGUITools.SetActive( enemyWinIcons[i], false );
			NGUITools.SetActive( playerWinIcons[i], false );
		}
		
		playerPortrait.spriteName = "Player-Mask";
		enemyPortrait.spriteName = currentCharacter;
		
		// With no stage preassigned, the stage prefab named by the session is loaded, moved to its
		// Stage offset, and supplies the reverb preset and the blurred background.
		if( stage == null )
		{
			var stageName = GameSession.nextStageName;
			GameObject stageObj = Resources.Load("StagePrefabs/" + stageName) as GameObject;
			stage = (GameObject)Instantiate(stageObj, Vector3.zero, Quaternion.identity);
			stage.transform.position = stage.GetComponent<Stage>().stageOffset;
			enemyController.stage = stage;
			audioReverbFilter.reverbPreset =  stage.GetComponent<Stage>().reverbPreset;
			
			Texture2D bgTexture = (Texture2D)Resources.Load("Backgrounds-Blurred/" + stageName, typeof(Texture2D));
			storyBackgroundMaterial.mainTexture = bgTexture;
		}
		else
		{
			// A preassigned stage always gets the gym background.
			Texture2D bgTexture = (Texture2D)Resources.Load("Backgrounds-Blurred/" + "Stage_Gym", typeof(Texture2D));
			storyBackgroundMaterial.mainTexture = bgTexture;
		}
		
		// match music
		if( trainingAI == null )
			Music.instance.LoadTrack( BeastBoxingInfo.Instance.characterMusic[currentCharacter] );
			
		// Looping is switched on in every mode, including training, where Start loads no track.
		Music.instance.looping = true;

		// The crowd is looked up in the scene and passed to the player controller.
		crowd = FindObjectOfType(typeof(Crowd)) as Crowd;
		playerController.crowd = crowd;
		
		// Character
		string modelName = string.Empty;
		// The opponent model comes from the session, or from the training definition in tutorials.
		if( trainingAI == null )
			modelName = GameSession.nextOpponentName;
		else
			modelName = trainingAI.characterModel;
		
		string characterPath = "OpponentPrefabs/" + modelName;
		string characterSFXPath = "OpponentSFXPrefabs/" + modelName;
		enemyController.animationFolder = BeastBoxingInfo.Instance.characterModels[ modelName ];
		opponentNameLabel.text = BeastBoxingInfo.Instance.characterNames[ modelName ].ToUpper();
		
		// The model is instantiated from Resources only if none was assigned, and it is parented
		// under opponentContainer.
		if( character  == null )
		{
			GameObject characterObj = Resources.Load(characterPath) as GameObject;
			character = (GameObject)Instantiate(characterObj, Vector3.zero, Quaternion.identity);
			character.transform.parent = opponentContainer;
		}
		
		enemyController.modelName = modelName;

		// A preassigned sound prefab is kept. Otherwise one is loaded from the per-model path.
		if( enemyController.sfxPrefab == null )
			enemyController.sfxPrefab = Resources.Load(characterSFXPath) as GameObject;

		enemyController.SetCharacterModel(character);
		
		// The head attachment is found by name across the whole scene. It has to exist once the
		// character has been created.
		hitEffects.hitAttachmentPoint = GameObject.Find("HeadAttachment").transform;
		hitEffects.Init();

		AnimEventReceiver eventDelegate = (AnimEventReceiver)character.GetComponent(typeof(AnimEventReceiver));
		// Animation events on the model are forwarded to the enemy controller.
		eventDelegate.@delegate = enemyController;
		
		if( characteristics == null )
		{
			// Example: currentMatch 2 at difficulty 2 gives index 3 × 2 + 1 = 7.
			var index = ((3 * currentMatch) + (difficulty - 1));
			GameObject obj = (GameObject)Instantiate(characterDefPrefabs[ index ], Vector3.zero, Quaternion.identity);
			obj.transform.parent = opponentContainer;
			characteristics = (Opponent)obj.GetComponent(typeof(Opponent));
		}
		
		characteristics.Init();
		
		// The Stats object is found by name. StartMatch, RoundOver and the career commits depend
		// on it.
		stats = (Stats)GameObject.Find("Stats").GetComponent(typeof(Stats));
		// for ease of access
		enemyAI = (EnemyAI)enemyController.gameObject.GetComponent(typeof(EnemyAI));
			
		// Both controllers initialize before the AI, and the AI receives its characteristics
		// before its own Init.
		playerController.Init();
		enemyController.Init();
		
		if( enemyAI )
		{
			enemyAI.characteristics = characteristics;
			enemyAI.Init();
		}
		
		if( trainingAI )
			trainingAI.StartCoroutine( trainingAI.Init() );
		
		// Crowd interest from the profile scales the style and crowd bonuses. Challenge always
		// uses 1.
		if( fightType != GameType.Challenge )
			crowdInterestMultiplier = GLO.interestMultiplier[PlayerProfile.GetActiveProfileMatchInterest( currentMatch )];
		else
			crowdInterestMultiplier = 1.0f;
			
		// ResetState fills the bars and sets round 1, and StartMatch begins the intro or training.
		// The following ResetHealth refills the values again after StartMatch has run.
		ResetState();
		
		StartMatch();	
		ResetHealth();
}

    public virtual void LoadMusic ()
{
}

    public virtual void ResetState ()
{
	ResetHealth();	
	roundNumber = 1;
}

    /// <summary>
    /// Enemy maximums come from the enemy controller every time. In Challenge the player's maximum
    /// is GLO.ENDLESS_MODE_MAX_HEALTH, and health and damage carry over from the last endless fight
    /// instead of being restored.
    /// </summary>
    public virtual void ResetHealth ()
{
	if( fightType == GameType.Challenge )
	{
		maximumPlayerHealth = GLO.ENDLESS_MODE_MAX_HEALTH;
		maximumEnemyHealth = enemyController.GetMaximumHealth();
	}
	else
		maximumEnemyHealth = enemyController.GetMaximumHealth();
	enemyDamage = 0;
	
	maximumEnemyEnergy = enemyController.GetMaximumEnergy();
	enemyEnergyRegenRate = enemyController.GetEnergyRegenRate();
	
	enemyHealth = maximumEnemyHealth;
	enemyEnergy = maximumEnemyEnergy;
	
	// Both fighters' energy is refilled in every mode. Only the player's health in Challenge is
	// carried over.
	if( fightType == GameType.Challenge )
	{
		playerHealth = GameSession.endlessModeLastHealth;
		playerDamage = GameSession.endlessModeLastDamage;
		SetPlayerHealth( playerHealth );
	}
	else
	{
		playerDamage = 0;
		playerHealth = maximumPlayerHealth;
		SetPlayerHealth( playerHealth );
	}
	
	SetPlayerDamage( playerDamage );
	
	playerEnergy = maximumPlayerEnergy;
	SetPlayerEnergy( playerEnergy );
	
	SetEnemyHealth(enemyHealth);
	SetEnemyEnergy(enemyEnergy);
	
	// Moving the regen clock here means the next RegenEnergy measures only from this reset.
	lastRegenTime = Time.time;
}

    /// <summary>
    /// Adds rate × seconds since lastRegenTime, clamped to the maximum. Example: a rate of 20 per
    /// second over 0.5 s adds 10. Any stretch without a call is credited on the next call unless
    /// ResetHealth has moved the clock.
    /// </summary>
    public virtual void RegenEnergy ()
{
	float deltaTime = 0;
	deltaTime = Time.time - lastRegenTime;

	if( enemyEnergy < maximumEnemyEnergy )
		SetEnemyEnergy(Mathf.Clamp( enemyEnergy + (enemyController.GetEnergyRegenRate() * deltaTime), 0f, maximumEnemyEnergy ) );

	// In Path and Rematch fights on Extreme, the player's regen gets a 10 percent bonus.
	float vigorPerk = 1.0f;
	if( fightType == GameType.Path || fightType == GameType.Rematch )
		if( PlayerProfile.difficulty == Difficulty.Extreme )
			vigorPerk = 1.1f;

	// The player recharges only outside the low-energy penalty.
	if( playerCanRecharge && playerEnergy < maximumPlayerEnergy )
		SetPlayerEnergy(Mathf.Clamp( playerEnergy + playerController.GetPlayerRegenRate() * vigorPerk * deltaTime, 0f, maximumPlayerEnergy ) );	
	
	// Updated even when neither side regenerated, so that time spent full is not credited later.
	lastRegenTime = Time.time;
}

    /// <summary>
    /// Health regenerates by frame time but is capped at maximum × (1 − damage). With a 200 maximum
    /// and 0.1 damage the cap is 180, and health above a newly lowered cap is pulled down to it.
    /// </summary>
    public virtual void RegenHealth ()
{
	playerHealth = Mathf.Clamp( playerHealth + playerHealthRegenRate * Time.deltaTime, 0, maximumPlayerHealth * (1-playerDamage) );
	enemyHealth = Mathf.Clamp( enemyHealth + enemyHealthRegenRate * Time.deltaTime, 0, maximumEnemyHealth * (1-enemyDamage) );
}

    public virtual void ResetPlayerGradualRegen ()
{
	playerGradualRegenRate = 0;
}

    public virtual void ResetEnemyGradualRegen ()
{
	enemyGradualRegenRate = 0;
}

    public virtual void Update ()
{
	if( gameMode == GameMode.Fight || gameMode == GameMode.Train ) // only update the 'real-time' (since the last check) between rounds and if not paused
	{
		RegenEnergy();
		RegenHealth();	
	}
	
	// Each bar closes Time.deltaTime × smoothBarSpeed of the gap per frame, about 13 percent at 60
	// fps. Scaled time stops the bars while time scale is 0.
	playerHealthSprite.fillAmount = Mathf.Lerp( playerHealthSprite.fillAmount, playerHealth / maximumPlayerHealth, Time.deltaTime * smoothBarSpeed );
	playerEnergySprite.fillAmount = Mathf.Lerp( playerEnergySprite.fillAmount, playerEnergy / maximumPlayerEnergy, Time.deltaTime * smoothBarSpeed );
	
	enemyHealthSprite.fillAmount = Mathf.Lerp( enemyHealthSprite.fillAmount, enemyHealth / maximumEnemyHealth, Time.deltaTime * smoothBarSpeed );
	enemyEnergySprite.fillAmount = Mathf.Lerp( enemyEnergySprite.fillAmount, enemyEnergy / maximumEnemyEnergy, Time.deltaTime * smoothBarSpeed );
	
	// The damage bars show the 0–1 damage fraction directly rather than a ratio of a maximum.
	enemyDamageSprite.fillAmount = Mathf.Lerp( enemyDamageSprite.fillAmount, enemyDamage, Time.deltaTime * smoothBarSpeed  );
	playerDamageSprite.fillAmount = Mathf.Lerp( playerDamageSprite.fillAmount, playerDamage, Time.deltaTime * smoothBarSpeed );
	
	//player on screen checks
		float distance = Mathf.Abs( enemyTransform.position.x - playerTransform.position.x );
		
		// Only the x distance counts. Fighters closer than fightingRange are in range.
		if( distance < fightingRange ) // alert the enemy if its time to fight
		{
			if( fightersAligned == false )
			{
				fightersAligned = true;
				// The enemy is alerted only when the fighters move from out of range to in range.
				enemyController.ApproachedPlayer();
			}
			Debug.DrawLine(playerTransform.position, Vector3.forward * 10, Color.yellow ); // DEBUG
		}
		else
		{
			fightersAligned = false;
		}
	
	// Editor-only keys set player (P) or enemy (E) health to 1.
	if( Application.isEditor && Input.GetKeyDown( KeyCode.P ) )
	{
		playerHealth = 1;
	}
	else if( Application.isEditor && Input.GetKeyDown( KeyCode.E ) ) 
	{
		enemyHealth = 1;
	}

	// The controllers update after this frame's regen and range checks, so they see the current
	// values.
	enemyController.FrameUpdate();
	playerController.FrameUpdate();
}

    /// <summary>
    /// Sets up the intro for a fight against the AI, or starts the tutorial directly in training
    /// scenes.
    /// </summary>
    public virtual void StartMatch ()
{
	if( Debug.isDebugBuild )
		Debug.Log( "Starting match" );
	if( fightType != GameType.Challenge && gameMode != GameMode.Train ) // if fight type is challenge or in tutorials, these are done in other places in code.
	{
		stats.LoadStats( PlayerProfile.profileIndex );	// cached values for the fight
		stats.ClearFightStats( PlayerProfile.profileIndex );
	}
	
		// With an enemy AI, the match waits in Prematch. Path fights with doDialogue run the intro
		// dialogue, and all others go straight to DialogueOver.
		if( enemyAI )
	{
		gameMode = GameMode.Prematch;
		
		if( doDialogue && fightType == GameType.Path )
			StartCoroutine( story.RunDialogue(DialogueType.Intro, currentCharacter) );
		else
			StartCoroutine_Auto( DialogueOver(DialogueType.Intro) ); // skip, jump into match, look at the characters.
	}
	else if( trainingAI )
	{
		// Training fades in, hands control to the tutorial coroutine and shows the in-game UI
		// without any round sequence.
		Debug.Log( "Starting training mode" );
		
		ActiveAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		
		playerController.BeginTraining();
		trainingAI.StartCoroutine_Auto( trainingAI.Begin() );
		gameMode = GameMode.Train;
		NGUITools.SetActive(inGameUI, true);
	}
}

    /// <summary>
    /// Called with the dialogue that just finished. Intro starts round play, Victory opens the win
    /// recap, and any other type opens the loss recap.
    /// </summary>
    public virtual IEnumerator DialogueOver (DialogueType type)
{
	MouseHider.ShowMouse(false);
	if (type == DialogueType.Intro)
	{
		if( enemyAI )
		{
			gameMode = GameMode.Fight;
			playerController.Prematch();
			enemyController.Prematch();
			StartCoroutine_Auto( RoundTransition(roundNumber) );
		}
		
		if( crowd )
			crowd.Unpause();
		
		mainCamera.fieldOfView =  gameFOV;
		
		// Waits one frame after the fight has started before hiding the story elements.
		yield return null;
		
		story.Hide();
	}
	else
	{
		// Recap keys are built from the opponent name plus a suffix.
		Debug.Log( "Show Stats Panel" );
		if( type == DialogueType.Victory )
			recapScene.StartCoroutine_Auto( recapScene.OpenRecap( "Win", currentCharacter + "_Defeated" ) );
		else
			recapScene.StartCoroutine_Auto( recapScene.OpenRecap( "Loss", currentCharacter + "_Ready" ) );
	}
}

    /// <summary>
    /// Both controllers get the same delay, so input and the AI come back together. The wait only
    /// delays the end of this coroutine.
    /// </summary>
    public virtual IEnumerator ResumeMatch (float resumeDelay)
{
	enemyController.StartCoroutine_Auto( enemyController.ResumeAfterDelay(resumeDelay) );
	playerController.StartCoroutine_Auto( playerController.ControlAfterDelay(resumeDelay) );
	
	yield return new WaitForSeconds(resumeDelay);
}

    /// <summary>
    /// Banks style and crowd time, moves to the next round number, then decides between the next
    /// round and the end of the match.
    /// </summary>
    public virtual IEnumerator RoundOver (RoundEndType endType)
{
	lastEndType = endType;
	// Example: the player at 150/200 (0.75) against an enemy at 0/300 adds 0.75.
	style += GetStylePoints();
	crowdExcitementTime+= crowd.GetTimeExcited();
	crowd.ResetTimeExcited();
	roundNumber++;
	
	Debug.Log("RoundOver: " + endType);
	
	S.PlaySoundAtCamera( roundOverSound );
	
	PlayerComboStopped();
	OpponentComboStopped();
	
	if (endType == RoundEndType.PlayerWon)
	{
		// Checked with health after the knockout: 6 of 200 qualifies.
		if( playerHealth / maximumPlayerHealth <= 0.03f ) // 3%
			achievementManager.UnlockAchievement((int)Achievement.ByAHair);
		
		// In Challenge, any result ends the match at once, and round wins are not counted.
		if( fightType == GameType.Challenge )
		{
			StartCoroutine_Auto( MatchWon() ); // wins and leaves the match
			yield break;
		}
		playerRoundsWon++;
	}
	else if(endType == RoundEndType.EnemyWon)
	{
		if( fightType == GameType.Challenge )
		{
			StartCoroutine_Auto( MatchLost() ); // loses and leaves the match
			yield break;
		}
		enemyRoundsWon++;
	}
	// A result that is neither PlayerWon nor EnemyWon changes neither count and falls through to
	// the next round.
	if (playerRoundsWon == roundsToWin)
	{
		// Commits the fight to the career stats. When the count becomes 1, this was the first
		// career win, and the game time is sent to analytics.
		stats.CommitFightToCareer(Stats.RECORD_WINS_KO);
		if(stats.GetCareerStat(Stats.RECORD_WINS_KO) == 1 )
		{
			AnalyticsWrapper.instance.RecordAccumulatedGameTimeAtEvent("GameTimeToEvent", "FirstCareerWin");
		}
		StartCoroutine_Auto( MatchWon() );
	}			
	else if (enemyRoundsWon == roundsToWin)
	{
		stats.CommitFightToCareer(Stats.RECORD_LOSSES_KO);
		
		if( stats.GetCareerStat(Stats.RECORD_LOSSES_KO) == 1 )
		{
			AnalyticsWrapper.instance.RecordAccumulatedGameTimeAtEvent("GameTimeToEvent", "FirstCareerLoss");
		}
		StartCoroutine_Auto( MatchLost() );
	}
	else
	{
		// Stops both fighters and waits half a second before collecting garbage and starting the
		// next round.
		StopMatch();
		yield return new WaitForSeconds(0.5f);
		System.GC.Collect(); // GC for memory management
		Debug.Log("Transitioning to round " + roundNumber );
		StartCoroutine_Auto( RoundTransition(roundNumber) ); // sets up the situation for another round
	}
}

    /// <summary>
    /// Shows the pause button and, in Challenge, the endless panel. The power-up button is shown
    /// only once the score reaches GLO.ENDLESS_COINS_FOR_TURKEY.
    /// </summary>
    public virtual void PresentUI ()
{
	
	if( fightType == GameType.Challenge )
	{
		NGUITools.SetActive(endlessPanel, true);
		
		if( score >= GLO.ENDLESS_COINS_FOR_TURKEY )
		{
			Debug.Log("Setting endless turkey to visible");
			NGUITools.SetActive(powerupButton, true);
			GameHUDAnimation.Play(powerupButton.GetComponentInChildren<Animation>(), "FadeOutUIColorChanger", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		}
		else
			NGUITools.SetActive(powerupButton, false);
	}
	else
		NGUITools.SetActive(endlessPanel, false);
	
	NGUITools.SetActive(pauseButton, true);
}

    /// <summary>
    /// Timeline: 0.3 s wait, fade in, gloves raised over 2 s, round banner. The fight sound plays
    /// 2.7 s after the banner, and input returns and the UI appears at 3.4 s.
    /// </summary>
    public virtual IEnumerator RoundTransition (int round)
{		
	if (crowd)
		crowd.GoNormal();
	
	playerController.ResetPosition();
	enemyController.ResetPosition();
	
	// The enemy speeds up only after the player won the previous round, and only in matches above
	// index 8.
	if (lastEndType == RoundEndType.PlayerWon && ( playerRoundsWon >= 1 && currentMatch > 8 ))
	{
		enemyController.SpeedUp(playerRoundsWon);
	}
	
	// Streaks and both combo lists start fresh each round.
	playerConsecutiveHits = 0;
	playerComboList.Clear();
	opponentComboList.Clear();
	
	float delayBeforeStart = 0.3f;
	float characterSequenceTime = 2f;
	float roundSequenceTime = 2.7f; // longest animation...
	float fightAnimationTime = 0.7f;
	yield return new WaitForSeconds(delayBeforeStart);
	
	GameHUDAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward );
	director.ScaleTime( 1.0f, true );
	
	playerController.StartCoroutine_Auto( playerController.RaiseGloves(characterSequenceTime) );
	gameMode = GameMode.Fight;
	enemyController.Prematch();
	NGUITools.SetActive(inGameUI, true);
	// Repeats the icon hiding from Start, because NGUITools.SetActive on inGameUI above can
	// re-enable child icons.
	int i = roundsToWin;
	while (i < playerWinIcons.Length)
	{
		NGUITools.SetActive(enemyWinIcons[i], false);
		NGUITools.SetActive(playerWinIcons[i], false);
		i++;
	}
	
	if( fightType == GameType.Challenge )
		NGUITools.SetActive(endlessPanel, true);
	else
		NGUITools.SetActive(endlessPanel, false);
	
	NGUITools.SetActive(powerupButton, false);
	
	// For example, round 2 uses the sprite "round2".
	Transform roundChild = roundAnim.transform.Find("RoundNumber/RoundSprite");
	roundChild.GetComponent<UISprite>().spriteName = "round" + round;
	GameHUDAnimation.Play(roundAnim, "RoundSequence1", AnimationOrTween.Direction.Forward);
	// Refills the bars for the new round, with the Challenge carry-over rules applied.
	ResetHealth();
	StartCoroutine_Auto( ResumeMatch(roundSequenceTime+fightAnimationTime) ); // will re-enable input and the fight (i.e. ai).	
	// The enemy learns only once the player has won at least one round, and only in matches above
	// index 2. Its damage learning is reset every round.
	if (playerRoundsWon >= 1 && currentMatch > 2 )
		enemyController.LearnFromPreviousMatch();
	enemyController.ResetDamageLearning();
	yield return new WaitForSeconds(roundSequenceTime);
	S.PlaySoundAtCamera( fightSound );
	yield return new WaitForSeconds(fightAnimationTime);
	PresentUI();
}

    /// <summary>
    /// Freezes time through the director and blocks other time-scale changes until the unpause.
    /// </summary>
    public virtual void PauseGame ()
{
	playerController.MenuTime( true );
	director.blockTimeScaleChanges = true;
	director.ScaleTime( 0, true );
	
	NGUITools.SetActive(hudPanel, false);
	
	// A visible coach panel is hidden, and the flag tells UnpauseGame to restore it.
	if( coachPanel != null && coachPanel.active )
	{
		NGUITools.SetActive(coachPanel, false);
		didDisableCoach = true;
	}
	else
		didDisableCoach = false;
}

    /// <summary>
    /// Restores the HUD. Time resumes only if pausing did not hide the coach panel.
    /// </summary>
    public virtual void UnpauseGame ()
{
	NGUITools.SetActive(hudPanel, true);
	
	if( didDisableCoach == false )
	{
		director.ScaleTime( 1.0f, true );
		director.blockTimeScaleChanges = false;
		
		playerController.MenuTime( false );
	}
	else
	{
		// If the coach panel is restored, time stays at 0, time-scale changes stay blocked and
		// menu time stays on. Only the flag is cleared.
		if( coachPanel != null )
		{
			NGUITools.SetActive(coachPanel, true);
			MouseHider.ShowMouse(true);
		}
		
		didDisableCoach = false; // reset it here...
	}
	
	// show the mouse if its story time
	if( story != null && story.storyElements.active )
	{
		MouseHider.ShowMouse(true);
	}
}

    public virtual void InitiateSuperSpecial ()
{
	playerController.StartCoroutine_Auto( playerController.InitiateSuperSpecial() );
}

    public virtual void CommenceSuperSpecial ()
{
	playerController.CommenceSuperSpecial();
}

    /// <summary>
    /// Stops both controllers and hides the match-only buttons.
    /// </summary>
    public virtual void StopMatch ()
{
	if( fightType == GameType.Challenge )
		NGUITools.SetActive(endlessPanel, false);
	
	NGUITools.SetActive(powerupButton, false);
	
	enemyController.StopMatch();
	playerController.StopMatch();
}

    public virtual void PauseAnimations ()
{
	playerController.PauseAnimations();
	enemyController.PauseAnimations();
}

    public virtual void UnpauseAnimations ()
{
	playerController.UnpauseAnimations();
	enemyController.UnpauseAnimations();
	
	if( crowd )
		crowd.Unpause();
}

    /// <summary>
    /// Plays the knockout: a flash, then the KO banner with an animation freeze, a time scale of
    /// 0.5 for an enemy win, the win icon, a camera reset, then RoundOver and a fade before normal
    /// time returns.
    /// </summary>
    public virtual IEnumerator KOSequence (RoundEndType endType)
{
	// A second call within three seconds of the last accepted one exits. This keeps one knockout
	// from starting two RoundOver runs.
	if (Time.time - lastKOSequence < 3)
	{
		yield break;
	}
	// Intermission stops the regen in Update.
	gameMode = GameMode.Intermission;
	lastKOSequence = Time.time;
	if( fightType == GameType.Challenge )
		NGUITools.SetActive(endlessPanel, false);
	
	NGUITools.SetActive(powerupButton, false);
	// The KO sound plays 0.05 s after the flash starts, and the animations are frozen for 0.4 s
	// before the result sprite is set.
	ActiveAnimation.Play(whiteFlashAnim, "WhiteFlashFadeOut", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
	yield return new WaitForSeconds(0.05f);
	S.PlaySoundAtCamera( koSound );
	PauseAnimations();
	yield return new WaitForSeconds(0.4f);
	if (endType == RoundEndType.PlayerWon)
		winLoseSprite.spriteName = "YouWin";
	else
		winLoseSprite.spriteName = "YouLose";
	
	// "Match" KO is shown when this knockout decides the match. Both sides test roundsToWin - 1
	// because the rounds won are only incremented later in RoundOver.
	if (((endType == RoundEndType.PlayerWon) && (playerRoundsWon >= roundsToWin - 1)) || ((endType == RoundEndType.EnemyWon) && (enemyRoundsWon >= roundsToWin - 1)))
	{
		NGUITools.SetActive(koAnim.gameObject, true);
		koAnim.Play("KO-Regular-Match");
	}
	else
	{
		NGUITools.SetActive(koAnim.gameObject, true);
		koAnim.Play("KO-Regular");
	}
	// Blocking time-scale changes keeps other code from overriding the slow motion until the end
	// of this sequence.
	yield return new WaitForSeconds(0.7f);
	director.blockTimeScaleChanges = true;
	
	if (endType == RoundEndType.EnemyWon)
	{
		director.ScaleTime(0.5f, true);
	}
	else if (endType == RoundEndType.PlayerWon)
	{
		director.ScaleTime(1f, true);
	}
	UnpauseAnimations();
	
	// The player loses control and drops the gloves over 1.2 s, then the sequence waits 1.3 s.
	playerController.DisableAllControls();	
	playerController.StartCoroutine_Auto( playerController.DropGloves(1.2f) );
	
	yield return new WaitForSeconds(1.3f);
	if (endType == RoundEndType.PlayerWon)
	{
		// A player win that does not decide the match gets an extra 1.4 s before its icon appears.
		if (playerRoundsWon < (roundsToWin - 1))
			yield return new WaitForSeconds(1.4f);
		
		// The icon is indexed by wins counted before RoundOver adds this one, so the player's
		// first win animates icon 0.
		GameHUDAnimation.Play(playerWinIcons[playerRoundsWon].GetComponent<Animation>(), "VictoryIconAnimateIn", AnimationOrTween.Direction.Forward);
	}
	else if (endType == RoundEndType.EnemyWon)
	{
		GameHUDAnimation.Play(enemyWinIcons[enemyRoundsWon].GetComponent<Animation>(), "VictoryIconAnimateIn", AnimationOrTween.Direction.Forward);
	}
	// Deciding knockouts wait longer (2 or 2.15 s) than other knockouts (1 s) before the round is
	// closed.
	yield return new WaitForSeconds(0.15f);
	NGUITools.PlaySound(victoryShimmer);
	StartCoroutine_Auto( ReturnCameraToForward() );
	
	if (endType == RoundEndType.PlayerWon && playerRoundsWon >= (roundsToWin - 1))
		yield return new WaitForSeconds(2f);
	else if (endType == RoundEndType.EnemyWon && enemyRoundsWon >= roundsToWin - 1)
		yield return new WaitForSeconds(2.15f);
	else
		yield return new WaitForSeconds(1f);
	
	// On an enemy win the enemy controller plays its knockdown follow-up. A player win adds half a
	// second before RoundOver starts.
	if (endType == RoundEndType.EnemyWon)
	{
		enemyController.OpponentKnockedDown();
		if (crowd)
			crowd.GoWild();
		
		StartCoroutine_Auto( RoundOver( RoundEndType.EnemyWon ) ); // Only launch ONE round over instance please!!
	}
	else if (endType == RoundEndType.PlayerWon)
	{
		yield return new WaitForSeconds(0.5f);
		if (crowd)
			crowd.GoWild();
		StartCoroutine_Auto( RoundOver( RoundEndType.PlayerWon ) );
	}
	// Fades out, then waits the length of the fade clip before unblocking time and restoring it to
	// 1.
	GameHUDAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	yield return new WaitForSeconds(fadeAnim["FadeIn"].length);
	
	director.blockTimeScaleChanges = false;
	
	director.ScaleTime(1f, true);
}

    /// <summary>
    /// Turns the camera toward negative z. Each frame it slerps by Time.deltaTime, over about one
    /// second of scaled time, so the remaining angle shrinks to roughly 37 percent rather than
    /// zero.
    /// </summary>
    public virtual IEnumerator ReturnCameraToForward ()
{
	float duration = 1f;
	float percent = 0;
	
	Quaternion fwdRotation = Quaternion.LookRotation( new Vector3( 0f, 0f, -1f ), Vector3.up );
	var camTransform = mainCamera.transform;
	float rotSpeed = 1;
	
	while (percent < 1)
	{
		camTransform.rotation = Quaternion.Slerp( camTransform.rotation, fwdRotation, Time.deltaTime * rotSpeed );
		percent += Time.deltaTime / duration;
		yield return null;
	}
}

    /// <summary>
    /// Score is shown with four digits, so 42 appears as 0042.
    /// </summary>
    public virtual void AddScore (int points)
{		
	score += points;
	scoreboard.text = score.ToString( "D4" );
	
	// In Challenge, reaching the power-up threshold shows the button, except during a knockout.
	if( fightType == GameType.Challenge && gameMode != GameMode.Intermission && score >= GLO.ENDLESS_COINS_FOR_TURKEY )
	{
		ShowEndlessTurkey();
	}
}

    /// <summary>
    /// Removes coins and keeps the score within 0 to 9999, so spending 50 from 30 leaves 0. The
    /// coin manager and the scoreboard are both updated.
    /// </summary>
    public virtual void SpendCoins (int num)
{
	score = Mathf.Clamp(score - num, 0, 9999);
	
	// Update the UI
	coinManager.SetCurrentCoins( score );
	scoreboard.text = score.ToString( "D4" );
	
	// Falling below the threshold hides the power-up button again.
	if( fightType == GameType.Challenge && score < GLO.ENDLESS_COINS_FOR_TURKEY )
		NGUITools.SetActive(powerupButton, false);
}

    /// <summary>
    /// Resets the combo list, audio pitch and hit time. If the banner is showing, the banner is
    /// hidden.
    /// </summary>
    public virtual void PlayerComboStopped ()
{
	playerComboList.Clear();
	comboAudio.pitch = 1;
	playerLastHit = 0;
	
	if( comboAnim.gameObject.active )
	{
		// Stopping the pending ComboDisplay by name keeps its delayed hide from playing again
		// after the hide here.
		StopCoroutine("ComboDisplay"); // important
		GameHUDAnimation.Play(comboAnim, "Combo-TitleIn", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
		NGUITools.PlaySound(comboOutSound);
	}
}

    public virtual void OpponentComboStopped ()
{
	opponentComboList.Clear();
	opponentLastHit = 0;
}

    /// <summary>
    /// Records one player hit. Example: hits at 10.0, 10.6 and 11.2 s make a combo of 3. A hit at
    /// 12.5 s, 1.3 s later, clears the list and starts a new combo.
    /// </summary>
    public virtual void PlayerHitOpponent (int attackType)
{
	if (Time.time - playerLastHit > comboTimeout)
		 playerComboList.Clear();
	playerComboList.Add(attackType);
	playerLastHit = Time.time;
	playerConsecutiveHits = playerConsecutiveHits + 1;
	// Exactly the third hit of a combo gives praise and crowd excitement.
	if (playerComboList.Count == 3)
	{
		encouragement.QueueMessage("NICE COMBO!\nKEEP IT UP!");
		if (crowd) crowd.AddExcitement(1f);
	}
	if (playerConsecutiveHits == consecutiveHitsForOnFire)
	{
		// In training, on fire is granted only during the on-fire tutorial step.
		if( gameMode != GameMode.Train || trainingAI.currentTraining == TutorialStep.StepType.doOnFireTraining )
		{
			playerController.OnFire();
			encouragement.QueueMessage("YOU'RE ON FIRE!");
			
			eventHandler.SendMessage( "playerOnFire", SendMessageOptions.DontRequireReceiver );
		}
	}
	
	// A hit landed while the enemy is coming into range counts as well timed.
	if( enemyController.comingIntoRange )
	{
		encouragement.QueueMessage("NICE TIMING!");
		
		if( trainingAI && trainingAI.currentTraining == TutorialStep.StepType.doRangeTraining )
			eventHandler.SendMessage( "playerOnHitRange", SendMessageOptions.DontRequireReceiver );
	}
	
	// Combo damage is truncated to an int at each step. Example: hits of 12.7 give 12, then 24.
	if (playerComboList.Count > 1)
	{
		comboDamage = (int)(comboDamage + playerController.GetAttackDamage());
		if( eventHandler )
			eventHandler.SendMessage( "playerOnComboHitSuccess", playerComboList.Count, SendMessageOptions.DontRequireReceiver );
		if (playerComboList.Count > 1)
		{
			// The banner coroutine is restarted with the new count, which also resets its hide
			// timer.
			StopCoroutine("ComboDisplay");
			StartCoroutine("ComboDisplay", playerComboList.Count);
			// Pitch rises 0.1 per combo hit, from 1.1 on the second hit up to a cap of 2.
			comboAudio.pitch = Mathf.Clamp( comboAudio.pitch + comboPitchRise, 1, comboPitchMax) ;
			comboAudio.Play();
		}
	}
	else
	{
		// A single hit starts the combo damage from this hit alone and resets the pitch.
		comboDamage = (int)playerController.GetAttackDamage();
		comboAudio.pitch = 1;
	}
	
	// Landing a hit ends any combo the opponent was building.
	OpponentComboStopped();
}

    /// <summary>
    /// Clears the streak so that on fire can trigger again after seven more hits.
    /// </summary>
    public virtual void OnFireOver ()
{
	playerConsecutiveHits = 0;
}

    /// <summary>
    /// Shows the title when the banner is hidden, labels it by hit count, then hides it after
    /// comboTimeout unless a new hit restarts this coroutine. For example, 2–4 hits show "COMBO"
    /// and 5–9 show "BRUTAL COMBO!".
    /// </summary>
    public virtual IEnumerator ComboDisplay (int numHits)
{
	if (comboAnim.gameObject.active == false)
	{
		NGUITools.PlaySound(comboInSound);
		GameHUDAnimation.Play(comboAnim, "Combo-TitleIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	}
	if (numHits < 5)
		comboTypeLabel.text = "COMBO";
	else if (numHits < 10)
		comboTypeLabel.text = "BRUTAL COMBO!";
	else if (numHits < 15)
		comboTypeLabel.text = "BEASTLY COMBO!";
	else if (numHits < 20)
		comboTypeLabel.text = "INSANE COMBO!";
	else if (numHits < 25)
		comboTypeLabel.text = "BY GRABTHAR'S HAMMER,\nWHAT A COMBO!";
	else if (numHits < 35)
		comboTypeLabel.text = "RIDICULOUS COMBO!";
	else if (numHits < 100)
		comboTypeLabel.text = "IS ANYONE COUNTING\nANYMORE COMBO!?";
	else if (numHits < 1000)
		comboTypeLabel.text = "GET A LIFE COMBO!";
	else
		comboTypeLabel.text = "THE ANSWER IS 42.";
	comboHitsLabel.text = numHits + " HITS " + comboDamage + " DMG";
	GameHUDAnimation.Play(comboAnim, "Combo-HitRiseToUnderneath", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
	yield return new WaitForSeconds(comboTimeout);
	NGUITools.PlaySound(comboOutSound);
	GameHUDAnimation.Play(comboAnim, "Combo-TitleIn", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
}

    /// <summary>
    /// Records an opponent hit using the same gap rule as the player's combo. It breaks the
    /// player's streak and combo.
    /// </summary>
    public virtual void OpponentHitPlayer (int attackType)
{
	if (Time.time - opponentLastHit > comboTimeout)
		opponentComboList.Clear();
	opponentComboList.Add(attackType);
	opponentLastHit = Time.time;
	playerConsecutiveHits = 0;
	PlayerComboStopped();
}

    /// <summary>
    /// Lowers health within 0 to the maximum and raises the lasting damage fraction. Example: 30
    /// damage against 300 at 0.05 adds 0.005, which lowers the regen cap to 298.5. Returns the
    /// remaining health.
    /// </summary>
    public virtual float ApplyEnemyDamage (float damage)
{
	SetEnemyHealth( Mathf.Clamp(enemyHealth - damage, 0, maximumEnemyHealth) );
	enemyDamage = Mathf.Clamp(enemyDamage + (damage / maximumEnemyHealth) * enemyDamageModifier, 0, 1);
	roundDamagePoints = enemyDamage;
	return enemyHealth;
}

    public virtual float UseEnemyEnergy (float n)
{
	SetEnemyEnergy(Mathf.Clamp(enemyEnergy - n, 0f, maximumEnemyEnergy));
	return enemyEnergy;
}

    /// <summary>
    /// Full output above the ineffective threshold. Example: 30/150 = 0.2 is not above 0.2, so the
    /// result is 0.7.
    /// </summary>
    public virtual float GetPlayerEnergyModifier ()
{
	energyRatio = playerEnergy / maximumPlayerEnergy;
	return (energyRatio > ENERGY_INEFFECTIVE_THRESHOLD ? 1.0f : energyReductionModifier);
}

    public virtual float GetEnemyEnergyModifier ()
{
	energyRatio = (enemyEnergy / maximumEnemyEnergy);
	return (energyRatio > ENERGY_INEFFECTIVE_THRESHOLD ? 1.0f : energyReductionModifier);
}

/// <summary>
/// Difference of the health ratios, between −1 and 1. It is positive when the player is relatively
/// healthier.
/// </summary>
public virtual float GetStylePoints () {
	return (playerHealth / maximumPlayerHealth) - (enemyHealth / maximumEnemyHealth);
}

public virtual void SetPlayerDamage (float amount) {
	playerDamageSprite.fillAmount = playerDamage;
}

/// <summary>
/// Lowers the damage fraction, then sets health to the new ceiling. Example: damage 0.1 healed by
/// 0.05 leaves 0.05, with health at 190 of 200.
/// </summary>
public virtual void HealPlayerDamage(float amount) {
	playerDamage = Mathf.Clamp(playerDamage - amount, 0, 1);
	SetPlayerHealth( Mathf.Clamp(maximumPlayerHealth * (1-playerDamage), 0, maximumPlayerHealth) );
}

public virtual void HealEnemyDamage(float amount) {
	enemyDamage = Mathf.Clamp(enemyDamage - amount, 0, 1);
	SetEnemyHealth( Mathf.Clamp(maximumEnemyHealth * (1-enemyDamage), 0, maximumEnemyHealth) );
}

public virtual float ApplyPlayerDamage (float damage)
{
	SetPlayerHealth( Mathf.Clamp(playerHealth - damage, 0, maximumPlayerHealth) );
	playerDamage = Mathf.Clamp(playerDamage + (damage / maximumPlayerHealth) * playerDamageModifier, 0, 1);
	return playerHealth;
}

/// <summary>
/// Spends energy within 0 to the maximum. Reaching exactly 0 starts the penalty, and starting it
/// again resets its timer.
/// </summary>
public virtual float UsePlayerEnergy (float n)
{
	SetPlayerEnergy(Mathf.Clamp(playerEnergy - n, 0f, maximumPlayerEnergy));
	
	if (playerEnergy == 0)
	{
		StopCoroutine("LowEnergyPenalty");
		StartCoroutine("LowEnergyPenalty");
	}
	
	return playerEnergy;
}

    /// <summary>
    /// Locks player recharge for lowEnergyPenaltyLength seconds, shows POWER LOW, starts panting
    /// and breaks the hit streak.
    /// </summary>
    public virtual IEnumerator LowEnergyPenalty ()
{
	// The message is queued only if the player was not already panting, so a restarted penalty
	// does not repeat it.
	if (playerCanRecharge)
		encouragement.QueueMessage(pantMessages[UnityEngine.Random.Range(0, pantMessages.Length)]);
	playerCanRecharge = false;
	playerPowerAnimation.Play("PowerLow");
	playerPowerLabel.text = "POWER LOW";
	playerController.Pant();
	playerConsecutiveHits = 0;
	yield return new WaitForSeconds(lowEnergyPenaltyLength);
	PlayerStopPanting();
}

/// <summary>
/// Acts only while the player is panting, so it runs once per penalty even when called again.
/// </summary>
public virtual void PlayerStopPanting ()
{
	if (!playerCanRecharge)
	{
		playerController.StopPanting();
		playerCanRecharge = true;
		playerPowerLabel.text = "POWER";
		// Rewind, Sample and Stop leave the power animation showing its first frame.
		playerPowerAnimation.Rewind();
		playerPowerAnimation.Sample();
		playerPowerAnimation.Stop();
	
		// let listeners know the panting has stopped
		eventHandler.SendMessage( "playerOnStoppedPanting", SendMessageOptions.DontRequireReceiver );
	}
}

/// <summary>
/// The setters assign without clamping or touching the UI. The bars catch up through the smoothing
/// in Update.
/// </summary>
public virtual void SetEnemyHealth (float to) {
	enemyHealth = to;
}

// AI Helpers
public virtual float playerEnergyRatio () { return playerEnergy / maximumPlayerEnergy; }
public virtual float enemyEnergyRatio () { return enemyEnergy / maximumEnemyEnergy; }

public virtual void SetEnemyEnergy (float to) {
	enemyEnergy = to;
}

/// <summary>
/// Shows the power-up button with its sprite enabled and its color changer set to gray.
/// </summary>
public virtual void ShowEndlessTurkey () {
	NGUITools.SetActive(powerupButton, true);
	powerupButton.GetComponentInChildren<UISprite>().enabled = true;
	powerupButton.GetComponentInChildren<UIColorChanger>().color = Color.gray;
}

/// <summary>
/// Refills energy directly. It does not end a running low-energy penalty.
/// </summary>
public virtual void GivePlayerStaminaBoost () {
	playerEnergy = maximumPlayerEnergy;
}

public virtual void SetPlayerHealth (float to) {
	playerHealth = to;
}

public virtual void SetPlayerEnergy (float to) {
	playerEnergy = to;
}

public virtual float GetPlayerHealth () {
	return playerHealth;
}

public virtual float GetEnemyHealth () {
	return enemyHealth;
}

public virtual float GetPlayerEnergy () {
	return playerEnergy;
}

public virtual float GetEnemyEnergy () {
	return enemyEnergy;
}

    /// <summary>
    /// Example: style 1.2 × 6 × 1 gives 7.2, which floors to 7. Negative style gives a negative
    /// bonus.
    /// </summary>
    public virtual int GetStyleBonus () {
	return (int)Mathf.Floor(style * styleBonusMultiplier * crowdInterestMultiplier);
}

    /// <summary>
    /// Example: 12.5 seconds × 1 × 1.5 gives 18.75, which floors to 18.
    /// </summary>
    public virtual int GetCrowdBonus () {
	return (int)Mathf.Floor(crowdExcitementTime * crowdBonusPointsPerSecond * crowdInterestMultiplier);
}

    /// <summary>
    /// Rematches earn nothing. Match indices 0–8 map to fixed values, with the larger values at 2,
    /// 5 and 8, and every other index gives 0.
    /// </summary>
    public virtual int GetMatchBonus () {
	if( fightType == GameType.Rematch )
		return 0;
	
	int value = 0;
	switch (currentMatch)
	{
		case 0: value = 20; break;
		case 1: value = 30; break;
		case 2: value = 100; break;
		case 3: value = 40; break;
		case 4: value = 50; break;
		case 5: value = 150; break;
		case 6: value = 60; break;
		case 7: value = 70; break;
		case 8: value = 200; break;
	}
	return value;
}

    /// <summary>
    /// Freezes the fight, marks the session as won, then branches on fightType: dialogue in Path,
    /// recap in Rematch, the next opponent in Challenge, matchmaking in Multiplayer.
    /// </summary>
    public virtual IEnumerator MatchWon ()
{		
	gameMode = GameMode.Cinematic;
	StopMatch();
	PauseAnimations();
	director.ScaleTime(1f, true);
	GameSession.lastMatchWon = true;
	
	MouseHider.ShowMouse(true);
	
	NGUITools.SetActive(inGameUI, false);
	
	playerController.CheckMatchEndAchievements();
	
	if( fightType == GameType.Path )
	{
		// The new-tutorial popup is flagged only on the first playthrough, when winning the
		// profile's frontier match below index 9.
		if( currentMatch < 9 && PlayerProfile.currentMatch == PlayerProfile.highestMatch && PlayerProfile.playthroughs == 0)
			GameSession.showNewTutorialPopup = true;
			
		AnalyticsWrapper.instance.RecordEvent( "MatchOver", "Win", currentMatch );
		
		// The profile advances before the victory dialogue runs.
		PlayerProfile.AdvanceActiveProfileCurrentMatchFrom( currentMatch );
	
		// add convo for after win
		yield return new WaitForSeconds(0.3f);
		StartCoroutine( story.RunDialogue( DialogueType.Victory, currentCharacter ) );
	}
	else if( fightType == GameType.Rematch )
	{
		achievementManager.UnlockAchievement((int)Achievement.AgainAgain);
			
		yield return new WaitForSeconds(0.5f);
		
		recapScene.StartCoroutine_Auto( recapScene.OpenRecap( "Win", currentCharacter + "_Defeated" ) );
	}
	else if(fightType == GameType.Challenge )
	{
		// Wraps to the first opponent after the last one and counts a completed endless
		// playthrough. Example: with GLO.NUM_OPPONENTS at 10, winning match 9 goes to 0.
		int nextMatch = currentMatch + 1;
		if( nextMatch >= GLO.NUM_OPPONENTS )
		{
			nextMatch = 0;
			GameSession.endlessModePlaythroughs++;
		}
		// Coins, health and damage are stored in the session so that ResetHealth and Start in the
		// reloaded scene continue from them.
		GameSession.endlessModeCoins = score;
		GameSession.endlessModeLastHealth = playerHealth;
		GameSession.endlessModeLastDamage = playerDamage;
		
		GameSession.endlessModeRoundsWon++;
		GameSession.endlessModeDamageDone = 0;
		StopMatch();

		loadingText.enabled = true;
		StartCoroutine( Music.instance.FadeOut( 1f ) );
		
		yield return new WaitForSeconds(1);
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[ nextMatch ];
		GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[ nextMatch ];
		
		// Reloads the fight scene with the next stage and opponent already set in the session.
		Application.LoadLevel( GLO.fightLevel );
	}
	else if( fightType == GameType.Multiplayer )
	{
		StartCoroutine( Music.instance.FadeOut( 0.3f ) );
		yield return new WaitForSeconds(1);
		BBMultiplayer.instance.ReturnToMatchmaking();
	}
}

/// <summary>
/// Flags the game as won and detaches the achievement handlers before loading the game-over scene.
/// </summary>
public virtual void GameOver () {
	PlayerProfile.gameWon = 1;
	
	achievementManager.RemoveEventHandlers();
	
	Application.LoadLevel( GLO.gameOverLevel );
}

    /// <summary>
    /// Ends the match as lost: fighters stop and the UI hides, then the branch follows fightType.
    /// Unlike MatchWon, it does not freeze the animations.
    /// </summary>
    public virtual IEnumerator MatchLost ()
{		
	gameMode = GameMode.Cinematic;
	GameSession.lastMatchWon = false;
	
	StopMatch();

	director.ScaleTime(1f, true);
	
	NGUITools.SetActive(inGameUI, false);
	MouseHider.ShowMouse(true);
	
	if( fightType == GameType.Path )
	{
		// Losing at match index 2, 5, 8 or 11 sends the profile's current match back.
		if (currentMatch == 2 || currentMatch == 5 || currentMatch == 8 || currentMatch == 11)
		  PlayerProfile.RevertActiveProfileCurrentMatch();
			
		AnalyticsWrapper.instance.RecordEvent( "MatchOver", "Lose", currentMatch );
		
		yield return new WaitForSeconds(0.3f);
		StartCoroutine( story.RunDialogue( DialogueType.Defeat, currentCharacter ) );
	}
	else if( fightType == GameType.Rematch )
	{
		yield return new WaitForSeconds(0.5f);
		
		Debug.Log( "Playing fade animation" );
		recapScene.StartCoroutine_Auto(recapScene.OpenRecap("Loss", currentCharacter + "_Ready"));
	}
	else if( fightType == GameType.Multiplayer )
	{
		StartCoroutine( Music.instance.FadeOut( 0.3f ) );
		yield return new WaitForSeconds(1);
		BBMultiplayer.instance.ReturnToMatchmaking();
	}
	else // fight type is challenge
	{
		// Passes the last recorded enemy damage fraction to the challenge-over scene.
		GameSession.endlessModeDamageDone = roundDamagePoints;
		
		loadingText.enabled = true;
		StartCoroutine( Music.instance.FadeOut( 1.5f ) );
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel( GLO.challengeOverLevel ); // Show the damage points
	}
}

/// <summary>
/// Time scale is reset before loading because a pause or knockout may have left it scaled, and
/// Time.timeScale carries over across scene loads.
/// </summary>
public virtual void LoadMainMenu () {
	Time.timeScale = 1;
	Application.LoadLevel( GLO.mainMenuLevel );
}

public virtual void LoadPlayerMenu () {
	Time.timeScale = 1;
	achievementManager.RemoveEventHandlers();
	Application.LoadLevel( GLO.sceneSelectLevel );
}

public virtual void LoadLevel ( string levelName) {
	Time.timeScale = 1;
	achievementManager.RemoveEventHandlers();
	Application.LoadLevel( levelName );
}

/// <summary>
/// Quitting resets time, then goes to the challenge-over scene with the damage done in Challenge,
/// to the main menu in training, and to scene select otherwise.
/// </summary>
public virtual void OnQuitGame () {
	Time.timeScale = 1;
	
	if( fightType == GameType.Challenge )
	{
		GameSession.endlessModeDamageDone = roundDamagePoints;
		Application.LoadLevel( GLO.challengeOverLevel );
	}
	else if( trainingAI )
		Application.LoadLevel( GLO.mainMenuLevel );
	else
		Application.LoadLevel( GLO.sceneSelectLevel );
}
}
