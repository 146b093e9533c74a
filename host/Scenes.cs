/*
 * Builds each game scene from code when a level loads. Build looks the level name up in a table of
 * builder methods; each builder creates root objects, adds the game's scripts and wires the
 * references between them that an editor scene would hold. Builders set the references that matter
 * by hand first, then call Fill, which gives each still-empty public reference field a new child
 * object so scripts reading those fields find one. Menu scenes share UIRoot for their camera, and
 * Column, Row, Table and YesNo link UIButtonKeys so the arrow keys move the selection.
 * RegisterPrefabs registers builders for the paths the game loads through Resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes the game loads by level name: their root objects and the game's scripts with the
/// references a scene would have set. No art or layout beyond what the code reads.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Keys must match level names exactly and case-sensitively. The two fight levels and the
	/// multiplayer level all use FightStage, and only the tutorial passes true. A repeated key
	/// would make the initializer throw when the class is first used.
	/// </summary>
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
	{
		{ "Splash-Movie", SplashMovie },
		{ "IntroInstructions", IntroInstructions },
		{ "MainMenu", MainMenu },
		{ "Intro-NGUI", IntroCrawl },
		{ "SceneLoader", SceneLoader },
		{ "SceneSelect", SceneSelect },
		{ "Rematches", Rematches },
		{ "FightStage-Dynamic", delegate { FightStage(false); } },
		{ "TutorialStage-Dynamic", delegate { FightStage(true); } },
		{ "FightStage-Multiplayer", delegate { FightStage(false); } },
		{ "Matchmaking", delegate { Add<Matchmaking>("Matchmaking"); } },
		{ "Main (JS)", Shooter },
		{ "Intermission-CoachTip", CoachTip },
		{ "ChallengesIntro", ChallengesIntro },
		{ "CharacterCustomizer", CharacterCustomizer },
		{ "Achievements", AchievementsScene },
		{ "ChallengesEndlessGameOver", ChallengesOver },
		{ "GameOver", GameOver },
		{ "Credits", Credits },
		{ "Intermission_GameOverLite", GameOverLite },
	};

	/// <summary>
	/// This array sets the match order for the whole file. Definitions takes three entries per
	/// name, RegisterPrefabs registers each name's model, sound and atlas paths, and Rematches
	/// indexes it up to GLO.NUM_OPPONENTS, which must therefore not exceed these twelve names.
	/// </summary>
	static readonly string[] opponents = { "Pig", "PigSanta", "Snake", "Skeleton", "TurkeyPilgrim", "TribalDemon", "TreeMan", "IndianBird", "Alien", "SnakeCyclop", "ZombiePig", "Boss" };

	public static void Build(string level)
	{
		Action build;
		// An unknown level prints a message and builds nothing.
		if (scenes.TryGetValue(level, out build)) build();
		else Console.WriteLine("[host] the scene " + level + " is not built by the host");
	}

	/// <summary>The prefabs the game loads with Resources.Load.</summary>
	public static void RegisterPrefabs()
	{
		// The crowd sheet uses 128-pixel frames. Primary frames sit on the top row at x 0, 128 and
		// 256 and last one second each. Secondary frames sit on the row below at y 128 and last
		// half a second each. Four CrowdSprite children, Fan1 to Fan4, are added to the stage.
		Resources.RegisterPrefab("StagePrefabs/Stage_01", delegate
		{
			GameObject stage = new GameObject("Stage_01");
			stage.AddComponent<Stage>();
			stage.AddComponent<Crowd>();
			Add<LinkedSpriteManager>("CrowdSpriteMgr", stage);
			CrowdSpriteDef crowd = Add<CrowdSpriteDef>("LargeCrowdDef", stage);
			crowd.primaryFramePixels = new[] { new Vector2(0, 0), new Vector2(128, 0), new Vector2(256, 0) };
			crowd.secondaryFramePixels = new[] { new Vector2(0, 128), new Vector2(128, 128), new Vector2(256, 128) };
			crowd.primaryFrameLengths = new[] { 1f, 1f, 1f };
			crowd.secondaryFrameLengths = new[] { 0.5f, 0.5f, 0.5f };
			crowd.pixelDimensions = new Vector2(128, 128);
			for (int i = 0; i < 4; i++) Add<CrowdSprite>("Fan" + (i + 1), stage);
			return stage;
		});
		Resources.RegisterPrefab("Prefabs/UI/UIImagePrefab", delegate { return new GameObject("UIImage"); });
		Resources.RegisterPrefab("Network/PlayerSync", delegate
		{
			// The NetworkView is created with the object and set to observe the
			// PlayerAnimationSync added on that same object.
			GameObject sync = new GameObject("PlayerSync", typeof(NetworkView));
			sync.networkView.observed = sync.AddComponent<PlayerAnimationSync>();
			return sync;
		});
		foreach (string model in opponents)
		{
			// Each pass copies the name into a local of its own, so every registered delegate
			// builds its own model: "OpponentPrefabs/Snake" makes an object named Snake.
			string name = model;
			Resources.RegisterPrefab("OpponentPrefabs/" + name, delegate
			{
				GameObject character = new GameObject(name);
				// The controller loads this model's clips from Resources; there are no others.
				character.AddComponent<Animation>().blankClips = false;
				character.AddComponent<AnimEventReceiver>();
				Obj("Body", character).AddComponent<SkinnedMeshRenderer>();
				// The head attachment sits 1.6 units above the character's origin.
				Obj("HeadAttachment", character).transform.localPosition = new Vector3(0f, 1.6f, 0f);
				return character;
			});
			// For "Pig", the sound prefab is an object PigSFX with EnemySounds, and the atlas is
			// StoryAtlas-Pig with a UIAtlas.
			Resources.RegisterPrefab("OpponentSFXPrefabs/" + name, delegate { return new GameObject(name + "SFX", typeof(EnemySounds)); });
			Resources.RegisterPrefab("StoryAtlases/StoryAtlas-" + name, delegate { return new GameObject("StoryAtlas-" + name, typeof(UIAtlas)); });
		}
	}

	/// <summary>The achievement table a scene's AchievementManager holds: the game's ids, with titles and descriptions.</summary>
	static readonly string[,] achievementText =
	{
		{ "BoxingDebut", "Boxing Debut", "Win your first career match." },
		{ "TrainHard", "Train Hard", "Finish a training lesson." },
		{ "CoinGrabber", "Coin Grabber", "Grab coins in the ring." },
		{ "AgainAgain", "Again! Again!", "Win a rematch." },
		{ "AnythingElseOn", "Anything Else On?", "Lose the crowd's interest in a match." },
		{ "ByAHair", "By a Hair", "Win a round with 3% health or less." },
		{ "BushLeague", "Bush League Champ", "Win the Bush League belt." },
		{ "ProLeague", "Pro League Champ", "Win the Pro League belt." },
		{ "UltraLeague", "Ultra League Champ", "Win the Ultra League belt." },
		{ "StatimusMaximus", "Statimus Maximus", "Max out a skill." },
		{ "GettinBeastly", "Gettin' Beastly", "Wear a full set of gear." },
		{ "Baller", "Baller", "Spend more than 500 coins." },
		{ "GameWonEasy", "Champion (Easier)", "Win the career on Easier." },
		{ "GameWonNormal", "Champion", "Win the career on Normal." },
		{ "GameWonHard", "Champion (Hard)", "Win the career on Hard." },
		{ "JibbaJabba", "Jibba Jabba", "Win with jabs alone." },
		{ "Handedness", "Handedness", "Win with one hand." },
		{ "SlabOfIron", "Slab of Iron", "Block a special attack." },
		{ "NoHitter", "No Hitter", "Win a match without being hit." },
		{ "NoSweat", "No Sweat", "Win a match without running out of power." },
		{ "Litecore", "Litecore", "Finish the demo." },
	};

	/// <summary>
	/// The manager lives on a child named Achievements under parent, or on a root object when
	/// parent is null. All six arrays have one slot per table row, and row i fills slot i in each.
	/// </summary>
	public static AchievementManager Achievements(GameObject parent)
	{
		AchievementManager manager = Add<AchievementManager>("Achievements", parent);
		manager.achievementSystem = AchievementManager.AchievementSystem.Local;
		int count = achievementText.GetLength(0);
		manager.achievementIds = new int[count];
		manager.gcAchievementIds = new string[count];
		manager.achievementTitles = new string[count];
		manager.achievementDescriptions = new string[count];
		manager.achievementCompleteDescriptions = new string[count];
		manager.achievementIconNames = new string[count];
		for (int i = 0; i < count; i++)
		{
			// Enum.Parse matches the first column against Achievement's member names and throws
			// ArgumentException for a name it lacks, so every id in the table must exist there.
			// The member's numeric value is what gets stored.
			manager.achievementIds[i] = (int)Enum.Parse(typeof(Achievement), achievementText[i, 0]);
			// The second id list prefixes the table id, so BoxingDebut becomes gc.BoxingDebut. The
			// icon name is the bare id.
			manager.gcAchievementIds[i] = "gc." + achievementText[i, 0];
			manager.achievementTitles[i] = achievementText[i, 1];
			manager.achievementDescriptions[i] = manager.achievementCompleteDescriptions[i] = achievementText[i, 2];
			manager.achievementIconNames[i] = achievementText[i, 0];
		}
		// The popup starts inactive and holds the animation, the label and the icon. Fill then
		// creates the manager's other unset references but leaves gameCenterIntegration and
		// achievementCamera as they are.
		manager.achievementPanel = Obj("AchievementPopup", manager.gameObject, false);
		manager.achievementAnim = manager.achievementPanel.AddComponent<Animation>();
		manager.achievementLabel = Label("AchievementLabel", manager.achievementPanel);
		manager.achievementSprite = Add<UISprite>("AchievementIcon", manager.achievementPanel);
		Fill(manager, "gameCenterIntegration", "achievementCamera");
		return manager;
	}

	/// <summary>The opponent definitions in the order GameState indexes them: per match, easy, normal, hard.</summary>
	static GameObject[] Definitions()
	{
		// Twelve names give 36 slots. Slot i belongs to opponents[i / 3], and only i % 3 == 2 gets
		// the Hard prefix, so the easy and normal slots both use the Normal type. For example,
		// slot 3 is NormalPigSanta and slot 5 is HardPigSanta.
		GameObject[] definitions = new GameObject[3 * opponents.Length];
		for (int i = 0; i < definitions.Length; i++)
		{
			string kind = (i % 3 == 2 ? "Hard" : "Normal") + opponents[i / 3];
			// kind is declared inside the loop, so each prefab delegate makes its own type. The
			// type is looked up by name in the game's assembly.
			definitions[i] = EngineLoop.Prefab(delegate { return new GameObject(kind, typeof(GLO).Assembly.GetType(kind)); });
		}
		return definitions;
	}

	// ---- helpers ----

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		// The object is parented before it is deactivated. Passing false leaves the new object
		// inactive when the scene starts.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A button that sends its click to target's method, as NGUI's UIButtonMessage does.</summary>
	public static GameObject Button(GameObject go, GameObject target, string functionName)
	{
		// Only the message's target and function name are set. Callers add keys or colliders where
		// a button needs them.
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return go;
	}

	/// <summary>The UI root every menu scene has: a camera with NGUI's UICamera, and cInput's menu keys.</summary>
	static GameObject UIRoot()
	{
		// The camera is tagged MainCamera so Camera.main finds it; FightEffects and Options read
		// Camera.main and rely on UIRoot having run first. The CInputNGUIController sits on a root
		// object of its own, not under the UI root.
		Add<CInputNGUIController>("CInputNGUIController");
		GameObject root = Obj("UI Root");
		GameObject cam = Obj("Camera", root);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		return root;
	}

	/// <summary>Gives each unset public Component or GameObject field of c, but those named in skip, a placeholder child object.</summary>
	public static void Fill(Component c, params string[] skip)
	{
		// The public overload starts at depth 0, so the components it creates get one round of
		// filling of their own.
		Fill(c, 0, skip);
	}

	static void Fill(Component c, int depth, params string[] skip)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// A field that already holds a Unity object is kept, which is why builders assign the
			// references they care about before calling Fill. Fields named in skip are never
			// touched.
			if (f.GetValue(c) as UnityEngine.Object || Array.IndexOf(skip, f.Name) >= 0) continue;
			// The field type decides what is made. A GameObject becomes a child named after the
			// field, a null GameObject[] becomes an array holding c's own object, and a null
			// string[] becomes empty. A Material is made new with the field's name, and a
			// Transform gets a new child's transform. For example, Fill(cell) gives
			// selectedHighlight a child object named selectedHighlight.
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
			else if (f.FieldType == typeof(GameObject[]) && f.GetValue(c) == null) f.SetValue(c, new[] { c.gameObject });
			else if (f.FieldType == typeof(string[]) && f.GetValue(c) == null) f.SetValue(c, new string[0]);
			else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material { name = f.Name });
			else if (f.FieldType == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
			else if (f.FieldType == typeof(Animation) && c.animation != null) f.SetValue(c, c.animation);
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
			{
				// Any other concrete Component type gets a new child carrying it. Abstract
				// component types are left unset, and so is an Animation field when c's object has
				// no Animation.
				Component made = Obj(f.Name, c.gameObject).AddComponent(f.FieldType);
				f.SetValue(c, made);
				// A row or panel made here gets its own labels and parts too, one level down.
				if (depth == 0) Fill(made, 1);
			}
		}
	}

	// ---- J8, J9, J13, J14: the fight ----

	/// <summary>The fight; the tutorial stage is the same with TrainingAI and the gym already in place.</summary>
	static void FightStage(bool training)
	{
		// UIRoot comes first so its camera exists for CameraFX below and for Camera.main in
		// FightEffects.
		GameObject root = UIRoot();
		// The recap finds this object later by the exact name Stats, so it must stay active and
		// keep that name.
		Obj("Stats").AddComponent<Stats>();
		GameObject fight = Obj("Fight");
		GameState gameState = fight.AddComponent<GameState>();
		GameObject events = Obj("EventHandler");

		PlayerController player = Add<PlayerController>("Player");
		player.gameObject.AddComponent<Animation>();
		GameObject enemy = Obj("Enemy");
		enemy.AddComponent<AudioSource>();
		EnemyController enemyController = enemy.AddComponent<EnemyController>();
		EnemyMovement movement = enemy.AddComponent<EnemyMovement>();
		// One GameState is shared by the player, the enemy's controller and its movement, and also
		// by its AI in a real fight.
		player.gameState = enemyController.gameState = movement.gameState = gameState;
		player.enemyController = enemyController;
		// Only a fight that is not training gets EnemyAI. The tutorial adds a TrainingAI further
		// down instead.
		if (!training)
		{
			EnemyAI enemyAI = enemy.AddComponent<EnemyAI>();
			enemyAI.gameState = gameState;
			enemyAI.enemyController = enemyController;
			enemyAI.movement = movement;
		}
		enemyController.opponent = player;
		// This flag goes with the opponent prefabs, whose Animation keeps blankClips off.
		enemyController.animationImportFromResources = true;
		enemyController.skeletonFunKO = new AudioClip { name = "skeletonFunKO" };
		// The controller and GameState share one EventHandler object.
		enemyController.eventHandler = gameState.eventHandler = events;

		gameState.playerController = player;
		gameState.enemyController = enemyController;
		gameState.playerTransform = player.transform;
		gameState.enemyTransform = enemy.transform;
		gameState.opponentContainer = enemy.transform;
		// The definition prefabs come in the order Definitions builds them, three per opponent.
		gameState.characterDefPrefabs = Definitions();
		gameState.doDialogue = true;
		// The sync prefab loads through the path RegisterPrefabs registered. syncPrefab is in
		// Fill's skip list below, so a load that returns null stays null instead of becoming a new
		// child.
		gameState.syncPrefab = (GameObject)Resources.Load("Network/PlayerSync");
		gameState.outfitItems = Resources.Load<OutfitStoreItems>("Store/OutfitStoreItems");
		gameState.director = Add<FightDirector>("Director", fight);
		// GameState and the enemy controller hold the same HitEffects and the same CoinManager,
		// both children of Fight.
		gameState.hitEffects = enemyController.hitEffects = Add<HitEffects>("HitEffects", fight);
		gameState.coinManager = enemyController.coinManager = Add<CoinManager>("Coins", fight);
		gameState.coinManager.gameState = gameState;
		enemyController.director = gameState.director;
		// CameraFX goes on the UI root's camera, found through the root's children.
		enemyController.cameraFX = root.GetComponentInChildren<Camera>().gameObject.AddComponent<CameraFX>();
		gameState.achievementManager = Achievements(fight);

		Encouragement encouragement = Add<Encouragement>("Encouragement", root);
		encouragement.gameState = gameState;
		encouragement.encouragementPanel = Obj("EncouragementPanel", encouragement.gameObject);
		encouragement.anim = encouragement.encouragementPanel.AddComponent<Animation>();
		encouragement.myText = Label("EncouragementText", encouragement.encouragementPanel);
		gameState.encouragement = enemyController.encouragement = encouragement;

		GameObject round = Obj("Round", root);
		round.AddComponent<Animation>();
		Add<UISprite>("RoundSprite", Obj("RoundNumber", round));
		gameState.roundAnim = round.animation;
		// Each side gets three win icons, each with its own Animation, all directly under the UI
		// root.
		gameState.playerWinIcons = new GameObject[3];
		gameState.enemyWinIcons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			gameState.playerWinIcons[i] = Obj("PlayerWin" + (i + 1), root);
			gameState.playerWinIcons[i].AddComponent<Animation>();
			gameState.enemyWinIcons[i] = Obj("EnemyWin" + (i + 1), root);
			gameState.enemyWinIcons[i].AddComponent<Animation>();
		}
		GameObject powerup = Obj("Powerup", root);
		GameObject turkey = Obj("Turkey", powerup);
		turkey.AddComponent<Animation>();
		turkey.AddComponent<UISprite>();
		turkey.AddComponent<UIColorChanger>();
		// The same Powerup object is also handed to the TrainingAI in the tutorial.
		gameState.powerupButton = powerup;

		StoryManagerNew story = Add<StoryManagerNew>("Story", root);
		story.doneTarget = fight;
		story.leftTweenTarget = Obj("Left", root);
		story.leftTweenTarget.AddComponent<TweenPosition>().enabled = false;
		story.leftSprite = Add<UISprite>("LeftSprite", Obj("LeftPortrait", story.leftTweenTarget));
		story.rightTweenTarget = Obj("Right", root);
		story.rightTweenTarget.AddComponent<TweenPosition>().enabled = false;
		story.rightSprite = Add<UISprite>("RightSprite", Obj("RightPortrait", story.rightTweenTarget));
		// storyElements starts inactive. The dialogue label and the Next and SkipDialogue buttons
		// sit under it and send NextStep and Skip to the story object; Next is selected first.
		story.storyElements = Obj("StoryElements", root, false);
		story.dialogueLabel = Label("DialogueLabel", story.storyElements);
		story.nextButton = Button(Obj("Next", story.storyElements), story.gameObject, "NextStep");
		story.nextButton.AddComponent<UIButtonKeys>().startsSelected = true;
		Button(Obj("SkipDialogue", story.storyElements), story.gameObject, "Skip");
		// One prefab serves both the ready and the defeated player models, each an object with a
		// CharacterOutfitter.
		story.playerReadyPrefab = story.playerDefeatedPrefab = EngineLoop.Prefab(delegate { return new GameObject("PlayerModel", typeof(CharacterOutfitter)); });
		// Fill runs after the assignments above, so it creates only the story references still
		// unset.
		Fill(story);
		gameState.story = story;

		RecapScene recap = Add<RecapScene>("Recap", root);
		recap.gameState = gameState;
		// The lookup is by name, so the recap reads the Stats object made at the start of this
		// builder.
		recap.stats = GameObject.Find("Stats").GetComponent<Stats>();
		recap.outfitter = gameState.outfitter = Add<CharacterOutfitter>("Outfit", fight);
		recap.outfitter.items = gameState.outfitItems;
		// recapPanel is made inactive before Fill runs, and Fill keeps it because the field
		// already holds it.
		recap.recapPanel = Obj("RecapPanel", recap.gameObject, false);
		Fill(recap);
		gameState.recapScene = recap;

		PauseMenuManager pause = Add<PauseMenuManager>("PauseMenu", root);
		pause.gameState = gameState;
		// Fill must run first here. It creates pausePanel, which is then closed and given Resume
		// and QuitFight. It also creates inGameUIPanel and pauseButton, which GameState takes just
		// below.
		Fill(pause);
		pause.pausePanel.SetActive(false);
		UIButtonKeys resume = Button(Obj("Resume", pause.pausePanel), pause.gameObject, "Unpause").AddComponent<UIButtonKeys>();
		UIButtonKeys quit = Button(Obj("QuitFight", pause.pausePanel), fight, "OnQuitGame").AddComponent<UIButtonKeys>();
		resume.startsSelected = true;
		// Resume and QuitFight point at each other for both up and down, so the selection wraps
		// between them. Resume sends Unpause to the pause menu, and QuitFight sends OnQuitGame to
		// the Fight object.
		resume.selectOnDown = resume.selectOnUp = quit;
		quit.selectOnDown = quit.selectOnUp = resume;
		gameState.inGameUI = pause.inGameUIPanel;
		gameState.pauseButton = pause.pauseButton;

		if (training)
		{
			TrainingAI trainer = Add<TrainingAI>("Coach", root);
			trainer.gameState = gameState;
			trainer.playerController = player;
			trainer.enemyController = enemyController;
			trainer.coachPopup = Obj("CoachPopup", root, false);
			trainer.coachPopup.AddComponent<Animation>();
			trainer.coachPopupAnimation = trainer.coachPopup.animation;
			trainer.coachTextLabel = Label("CoachText", trainer.coachPopup);
			GameObject next = Button(Obj("CoachNext", trainer.coachPopup), trainer.gameObject, "onNext");
			next.AddComponent<UIButtonKeys>().startsSelected = true;
			trainer.instructionsBackground = Add<UISprite>("InstructionsBackground", root);
			trainer.powerupButton = powerup;
			// Fill leaves the trainer's crowd field as it is and fills its other unset references.
			Fill(trainer, "crowd");
			gameState.trainingAI = trainer;
			Fill(Add<GUITexture>("TutorialFinger", root).gameObject.AddComponent<TutorialFinger>());
			// Only the tutorial gets a stage here: a Stage_Gym object with Stage and Crowd. Both
			// Fill calls below skip stage, so in other fights it stays unset.
			gameState.stage = enemyController.stage = new GameObject("Stage_Gym", typeof(Stage), typeof(Crowd));
		}
		// Skipped fields stay as set above or unset; in a fight that is not training, trainingAI
		// stays unset. comboPanel is created by this Fill and closed right after.
		Fill(gameState, "trainingAI", "characteristics", "character", "stage", "zoomLines", "syncPrefab", "coach", "coachPanel");
		gameState.comboPanel.SetActive(false);
		Fill(enemyController, "trainingAI", "stage", "sfxPrefab");
		// FightEffects runs after both Fills because it reads gameState.trainingAI. The popup
		// prefab line after it needs the enemy controller's damagePopupManager to be set, which
		// Fill does when nothing else has.
		FightEffects(root, gameState);
		enemyController.damagePopupManager.popupPrefab = EngineLoop.Prefab(delegate
		{
			GameObject popup = new GameObject("DamagePopup", typeof(UnitDamagePopup));
			Label("DamageLabel", popup);
			return popup;
		});
	}

	// ---- J10, J11: the coach tip, the ending and the credits ----

	static void CoachTip()
	{
		GameObject root = UIRoot();
		CoachTip tip = root.AddComponent<CoachTip>();
		// Fill creates the tip's objects, among them easyDesc, hardDesc, difficultyPanel and
		// difficultyButton, which get their texts and buttons next.
		Fill(tip);
		tip.easyDesc.AddComponent<UILabel>().text = "Easier: the monsters are slower and hit softer.";
		tip.hardDesc.AddComponent<UILabel>().text = "Normal: the monsters fight at full strength.";
		// The difficulty panel starts closed; difficultyButton sends OpenDifficultyPanel to the
		// root.
		tip.difficultyPanel.SetActive(false);
		Button(tip.difficultyButton, root, "OpenDifficultyPanel");
		GameObject change = Button(Obj("ChangeDifficulty", tip.difficultyPanel), root, "SwitchDifficulty");
		// The panel opens with nothing selected; a key press selects its button.
		change.AddComponent<ReselectOnInput>();
		GameObject ok = Button(Obj("OK", root), root, "OKPressed");
		// Column adds keys to all three, top to bottom: OK, the difficulty button, then
		// ChangeDifficulty. That is why OK's UIButtonKeys can be fetched on the next line.
		Column(ok, tip.difficultyButton, change);
		ok.GetComponent<UIButtonKeys>().startsSelected = true;
	}

	/// <summary>Gives the AudioControl fields of c their audio source.</summary>
	static void Sounds(Component c)
	{
		// Every AudioControl field must already hold an object, or the cast call throws, so Sounds
		// runs after Fill. Each of those objects gets an AudioSource.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(AudioControl)))
			((AudioControl)f.GetValue(c)).gameObject.AddComponent<AudioSource>();
	}

	static void GameOver()
	{
		// Scenes without UIRoot still tag their own camera MainCamera.
		Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
		GameOver ending = Add<GameOver>("Ending");
		ending.gameOverText = Add<GUIText>("Epilogue", ending.gameObject);
		ending.flashParticles = Add<ParticleEmitter>("Flashes", ending.gameObject).transform;
		// Music.instance is read at build time. If it holds an object, Fill keeps it; otherwise
		// Fill gives the field a new Music child.
		ending.music = Music.instance;
		ending.flameParticles = Add<ParticleEmitter>("Flames", ending.gameObject).transform;
		Fill(ending);
		Sounds(ending);
	}

	static void Credits()
	{
		Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
		Add<Credits>("Credits");
	}

	static void GameOverLite()
	{
		Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
		Intermission_GameOverLite ending = Add<Intermission_GameOverLite>("Ending");
		// The scroll text is the GUIText reached through the ScaledText component's guiText
		// property.
		ending.scrollText1 = Add<ScaledText>("ScrollText", ending.gameObject).guiText;
		ending.flashParticles = Add<ParticleEmitter>("Flashes", ending.gameObject).transform;
		ending.music = Music.instance;
		Fill(ending);
		Sounds(ending);
	}

	// ---- J31: the effects and HUD helpers, each where its job is ----

	/// <summary>Adds each helper on an object of its own and fills its references.</summary>
	static void Helpers(GameObject parent, params Type[] types)
	{
		// Each helper gets an object named after its type under parent, and Fill then gives it its
		// references.
		foreach (Type type in types)
			Fill(Obj(type.Name, parent).AddComponent(type));
	}

	static void FightEffects(GameObject root, GameState gameState)
	{
		// OnFireBar shares the UISlider's object. Its trainingAI is unset outside the tutorial.
		// The fill sprite's color and scale tweens start disabled, and animationSpeed is 8.
		OnFireBar onFire = Add<UISlider>("OnFireBar", root).gameObject.AddComponent<OnFireBar>();
		onFire.gameState = gameState;
		onFire.trainingAI = gameState.trainingAI;
		onFire.foregroundBarSprite = Add<UISprite>("OnFireFill", onFire.gameObject);
		onFire.colorTweener = onFire.foregroundBarSprite.gameObject.AddComponent<TweenColor>();
		onFire.sizeTweener = onFire.foregroundBarSprite.gameObject.AddComponent<TweenScale>();
		onFire.colorTweener.enabled = onFire.sizeTweener.enabled = false;
		onFire.animationSpeed = 8f;
		// The round clock is a ScaledText object with its own AudioSource and a RoundClock.
		GameObject clock = Add<ScaledText>("RoundClock", root).gameObject;
		clock.AddComponent<AudioSource>();
		clock.AddComponent<RoundClock>();
		Add<GUIText>("DebugText", root);
		Add<Light>("RingLight", gameState.gameObject).gameObject.AddComponent<LightIntensityWave>();
		// Camera.main is the UI root's camera, so the BlurController and the MotionBlur it is
		// given both go on it.
		Camera camera = Camera.main;
		camera.gameObject.AddComponent<BlurController>().motionBlur = camera.gameObject.AddComponent<MotionBlur>();
		CameraLookAt look = Add<CameraLookAt>("LookAtOpponent", root);
		// The camera helpers look at the enemy and follow the player through the transforms
		// GameState holds.
		look.target = gameState.enemyTransform;
		SmoothFollow follow = Add<SmoothFollow>("FollowPlayer", root);
		follow.target = gameState.playerTransform;
		// These four helpers sit under the Fight object, each filled by Helpers.
		Helpers(gameState.gameObject, typeof(ConstantRotation), typeof(AnimTriggers), typeof(DeadTime), typeof(AttachCameraToGO));
		GameObject zoom = Obj("ZoomLines", root);
		zoom.AddComponent<MeshRenderer>();
		zoom.AddComponent<ZoomLines>();
		// The AnimSpeedChanger on the Trainer's Animation object is given the clip name idle.
		Add<Animation>("Trainer", root).gameObject.AddComponent<AnimSpeedChanger>().animName = "idle";
	}

	static void MenuEffects(GameObject root)
	{
		// The title screen's helpers are a sprite manager, five filled helpers, an overlay whose
		// texture field holds the OverlayTexture child's transform, an interface camera, a
		// scrolling texture that its UV animator points back at, a backdrop and a viewport.
		Add<LinkedSpriteManager>("MenuSprites", root);
		Helpers(root, typeof(FadeOverlay), typeof(RotatingAlphaOverlay), typeof(QuickAnimatedSprite), typeof(AnimatedSprite), typeof(PlaySoundAfterDelay));
		AlphaOverlay overlay = Add<AlphaOverlay>("AlphaOverlay", root);
		overlay.texture = Add<UITexture>("OverlayTexture", overlay.gameObject).transform;
		Add<Camera>("InterfaceCamera", root).gameObject.AddComponent<InterfaceCameraAdjustment>();
		UITexture scrolling = Add<UITexture>("Scrolling", root);
		scrolling.gameObject.AddComponent<AnimateUVOffset>().uiTexture = scrolling;
		Add<GUITexture>("Backdrop", root).gameObject.AddComponent<GUITextureAdjustment>();
		Add<UIViewport>("Viewport", root);
	}

	// ---- J33: the sample shooter ----

	static void Shooter()
	{
		// Enemy and Boss share one bullet prefab and both are given the Player, which stands at z
		// = -20.
		Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
		Add<Setup_js>("Setup");
		GameObject player = Obj("Player");
		player.transform.position = new Vector3(0, 0, -20);
		GameObject bullet = EngineLoop.Prefab(delegate { return new GameObject("Bullet"); });
		Enemy_js enemy = Add<MeshRenderer>("Enemy", null).gameObject.AddComponent<Enemy_js>();
		enemy.Bullet = bullet;
		enemy.Player = player;
		Boss_js boss = Add<MeshRenderer>("Boss", null).gameObject.AddComponent<Boss_js>();
		boss.Bullet = bullet;
		boss.Player = player;
		// Restart has a BoxCollider, so the host's click step also sends it OnMouseDown.
		Restart_js restart = Add<BoxCollider>("Restart", null).gameObject.AddComponent<Restart_js>();
		restart.resetText = Add<GUIText>("ResetText", restart.gameObject);
	}

	// ---- J1: the splash and the first-run instructions ----

	static void SplashMovie()
	{
		// Only the movie texture, a new material and an AudioSource on the same object are set;
		// Fill does not run for this scene.
		dj splash = Add<dj>("Splash");
		splash.movieTexture = new MovieTexture { name = "Splash" };
		splash.movieMaterial = new Material();
		splash.movieAudio = splash.gameObject.AddComponent<AudioSource>();
	}

	static void IntroInstructions()
	{
		GameObject root = UIRoot();
		InstructionsSequence sequence = root.AddComponent<InstructionsSequence>();
		// There are three instruction pages, each a label reading "How to play, page N" with a
		// disabled half-second tween from alpha 0 to 1. Only page 1 starts active.
		sequence.textLabel = new UILabel[3];
		for (int i = 0; i < sequence.textLabel.Length; i++)
		{
			UILabel page = Label("Instructions" + (i + 1), root, "How to play, page " + (i + 1));
			TweenAlpha tween = page.gameObject.AddComponent<TweenAlpha>();
			tween.from = 0f;
			tween.to = 1f;
			tween.duration = 0.5f;
			tween.enabled = false;
			if (i > 0) page.gameObject.SetActive(false);
			sequence.textLabel[i] = page;
		}
	}

	// ---- J2: the title screen ----

	static void MainMenu()
	{
		GameObject root = UIRoot();
		root.AddComponent<MainMenu>();

		GameObject menu = Obj("Menu", root);
		menu.AddComponent<Animation>();
		// PressAnyKey is pointed at the Menu object's Animation and the clip name MenuOpen; its
		// PRESS ANY KEY label sits at the UI root.
		PressAnyKey pressAnyKey = menu.AddComponent<PressAnyKey>();
		pressAnyKey.animationToTrigger = menu.animation;
		pressAnyKey.clipName = "MenuOpen";
		pressAnyKey.pressAnyKeyLabel = Label("PressAnyKey", root, "PRESS ANY KEY");

		GameObject news = Obj("News", root);
		news.AddComponent<Animation>();
		NewsChecker newsChecker = news.AddComponent<NewsChecker>();
		newsChecker.newsAnim = news.animation;
		// The news panel's key navigator and key messages both target the panel itself. An up key
		// message and a finished scroll bar drag both send ResetPosition to it.
		newsChecker.newsPanel = Add<UIDraggablePanel>("NewsPanel", news);
		GameObject newsPanel = newsChecker.newsPanel.gameObject;
		newsPanel.AddComponent<UIPanel>();
		newsPanel.AddComponent<UIDraggablePanelDamper>();
		newsPanel.AddComponent<UIDraggablePanelKeyNavigator>().eventReceiver = newsPanel;
		newsPanel.AddComponent<BoxCollider>();
		UIButtonKeyMessages newsKeys = newsPanel.AddComponent<UIButtonKeyMessages>();
		newsKeys.target = newsPanel;
		newsKeys.messageOnUp = "ResetPosition";
		UIScrollBarAdditionalEvents scrollEvents = Add<UIScrollBar>("NewsScrollBar", news).gameObject.AddComponent<UIScrollBarAdditionalEvents>();
		scrollEvents.thumb = Add<UISprite>("Thumb", scrollEvents.gameObject);
		scrollEvents.thumb.gameObject.AddComponent<BoxCollider>();
		scrollEvents.dragFinishedTarget = newsPanel;
		scrollEvents.dragFinishedFunctionName = "ResetPosition";
		newsChecker.newsLabel = Label("NewsLabel", newsChecker.newsPanel.gameObject);
		newsChecker.refreshActivityIcon = Obj("RefreshActivityIcon", news);

		// How to play: pages opened from the menu, stepped on keys, then the tutorial stage.
		GameObject howTo = Obj("IntroPages", root, false);
		// The intro pages live under the inactive IntroPages object, which the HowToPlay button
		// controls. Only page 1 is active in it, and each page's half-second tween starts
		// disabled.
		Intro intro = howTo.AddComponent<Intro>();
		intro.introPages = new GameObject[3];
		for (int i = 0; i < intro.introPages.Length; i++)
		{
			GameObject page = Obj("IntroPage" + (i + 1), howTo, i == 0);
			TweenAlpha tween = page.AddComponent<TweenAlpha>();
			tween.duration = 0.5f;
			tween.enabled = false;
			intro.introPages[i] = page;
		}
		UIButtonControlledObject howToButton = Add<UIButtonControlledObject>("HowToPlay", menu);
		howToButton.target = howTo;

		GameObject play = Obj("Play", menu);
		play.AddComponent<OnClick_Play>();
		Label("PlayLabel", play);
		OnClick_Endless endless = Add<OnClick_Endless>("Endless", menu);
		// The endless entry's demo overlay starts inactive at the UI root.
		endless.demoOnlyOverlay = Obj("DemoOnlyOverlay", root, false);
		// Options also links the menu's buttons for the keys, so it runs after Play and Endless
		// exist.
		Options(root, menu, play, endless.gameObject);
		MenuEffects(root);

		// The services the title screen starts: the social platform, analytics and the version check.
		Obj("GHPlatform").AddComponent<GHPlatform>();
		GameObject analytics = Obj("AnalyticsWrapper");
		// The analytics wrapper is given the Analytics component on the same object.
		analytics.AddComponent<AnalyticsWrapper>().googleAnalytics = analytics.AddComponent<Analytics>();
		VersionChecker versions = Add<VersionChecker>("VersionChecker", root);
		versions.versionPopup = Obj("versionPopup", versions.gameObject);
		versions.applicationAction = Add<UIButtonApplicationAction>("Update", versions.versionPopup);
		versions.applicationAction.action = UIButtonApplicationAction.Action.OpenURL;
		// Skip sends SkipVersion to the checker and hides the version popup.
		GameObject skip = Button(Obj("Skip", versions.versionPopup), versions.gameObject, "SkipVersion");
		skip.AddComponent<UIButtonControlledObject>().target = versions.versionPopup;
		skip.GetComponent<UIButtonControlledObject>().setActive = false;
		versions.yourVersion = Label("yourVersion", versions.versionPopup);
		versions.versionAvailable = Label("versionAvailable", versions.versionPopup);
		Fill(versions);
		// Fill creates versionChangelog among the checker's unset fields, and the changelog is
		// then moved under a ChangelogPanel in the popup. The popup is closed only after
		// everything in it is built.
		versions.versionChangelog.transform.parent = Add<UIDraggablePanel>("ChangelogPanel", versions.versionPopup).transform;
		versions.versionPopup.SetActive(false);
	}

	// ---- J18, J19: the equipment store and the achievements ----

	/// <summary>A row of items in a scrolling panel that follows the key selection; up goes to the tab, down to the button.</summary>
	static UIControllableCenterOnChild Table(string name, GameObject parent, GameObject target, string message, GameObject tab, GameObject button)
	{
		// The tab must already have a UIButtonKeys, or selectOnUpFromTop ends up null. The bottom
		// button gets new keys here, and up from it also leads to the tab. The centering component
		// is given the target and the message name.
		GameObject panel = Obj(name + "Panel", parent);
		panel.AddComponent<UIPanel>();
		panel.AddComponent<UIDraggablePanel>();
		GameObject table = Obj(name, panel);
		panel.AddComponent<UIDraggablePanelKeyNavigator>().eventReceiver = table;
		table.AddComponent<UIGrid>();
		UIGridElementKeySetter keys = table.AddComponent<UIGridElementKeySetter>();
		keys.selectOnUpFromTop = tab.GetComponent<UIButtonKeys>();
		keys.selectOnDownFromBottom = button.AddComponent<UIButtonKeys>();
		keys.selectOnDownFromBottom.selectOnUp = keys.selectOnUpFromTop;
		UIControllableCenterOnChild center = table.AddComponent<UIControllableCenterOnChild>();
		center.target = target;
		center.centeredMessage = message;
		return center;
	}

	static void CharacterCustomizer()
	{
		GameObject root = UIRoot();
		EquipmentStoreManager store = root.AddComponent<EquipmentStoreManager>();
		// The items load from Store/OutfitStoreItems, the same Resources path the fight's
		// GameState loads.
		store.items = Resources.Load<OutfitStoreItems>("Store/OutfitStoreItems");
		store.stats = Add<Stats>("Stats", root);
		store.outfitter = Add<CharacterOutfitter>("Outfit", root);
		store.outfitter.items = store.items;
		// The character's gear sprites (blank art), each with the tween its flash plays.
		Fill(store.outfitter);
		// Fill has made the outfitter's sprites, and every UISprite under it then gets a disabled
		// TweenScale.
		foreach (UISprite sprite in store.outfitter.GetComponentsInChildren<UISprite>())
			sprite.gameObject.AddComponent<TweenScale>().enabled = false;
		store.equippedInventoryPanel = Add<EquippedInventoryPanel>("Equipped", root);
		store.equippedInventoryPanel.items = store.items;
		Fill(store.equippedInventoryPanel);
		// Each UISprite that Fill made under the equipped panel gets a tooltip.
		foreach (UISprite slot in store.equippedInventoryPanel.GetComponentsInChildren<UISprite>())
			slot.gameObject.AddComponent<UIButtonTooltip>();
		store.storePanels = Obj("StorePanels", root);
		store.inventoryPanels = Obj("InventoryPanels", root);
		// The first visit's tip, over the store and selected while open; its OK closes it.
		OverlayPopup tip = Add<OverlayPopup>("StoreTip", root, false);
		Fill(tip);
		GameObject tipOK = Obj("TipOK", tip.gameObject);
		tipOK.AddComponent<UIButtonControlledObject>().target = tip.gameObject;
		tipOK.GetComponent<UIButtonControlledObject>().setActive = false;
		tipOK.AddComponent<UIButtonKeys>().startsSelected = true;
		// The first-visit opener is given the tip popup, the key StoreIntro and the title and
		// description to show.
		OverlayPopupOpenOnStart firstVisit = Add<OverlayPopupOpenOnStart>("StoreTipOnStart", root);
		firstVisit.overlayPopup = tip;
		firstVisit.key = "StoreIntro";
		firstVisit.title = "The Gear Shop";
		firstVisit.description = "Spend your purses on gear. Equipped gear adds to your stats.";
		// The tabs: each opens its panel first, then tells the store.
		GameObject openStore = Obj("OpenStore", root), openInventory = Obj("OpenInventory", root);
		openStore.AddComponent<UIButtonControlledObject>().target = store.storePanels;
		openInventory.AddComponent<UIButtonControlledObject>().target = store.inventoryPanels;
		foreach (GameObject other in new[] { store.inventoryPanels, store.storePanels })
		{
			// This loop gives each tab a second UIButtonControlledObject that hides the other
			// tab's panels: OpenInventory hides StorePanels, and OpenStore hides InventoryPanels.
			UIButtonControlledObject close = (other == store.storePanels ? openInventory : openStore).AddComponent<UIButtonControlledObject>();
			close.target = other;
			close.setActive = false;
		}
		Button(openStore, root, "OnOpenStore");
		Button(openInventory, root, "OnOpenInventory");
		// Row adds keys to both tabs and links them left and right. OpenStore starts selected, and
		// the tip's OK hands the selection to it.
		Row(openStore, openInventory);
		openStore.GetComponent<UIButtonKeys>().startsSelected = true;
		tipOK.GetComponent<UIButtonKeys>().selectOnClick = openStore.GetComponent<UIButtonKeys>();
		store.storeBuyButton = Button(Obj("Buy", store.storePanels), root, "BuySelectedObject");
		Label("BuyLabel", store.storeBuyButton, "BUY");
		store.inventoryEquipButton = Button(Obj("Equip", store.inventoryPanels), root, "EquipSelectedObject");
		// Row has already run, so both tabs have the keys Table needs for its up link. Buy and
		// Equip get their keys inside Table.
		store.storeTable = Table("StoreTable", store.storePanels, root, "SelectedStoreObject", openStore, store.storeBuyButton).gameObject;
		store.inventoryTable = Table("InventoryTable", store.inventoryPanels, root, "SelectedInventoryObject", openInventory, store.inventoryEquipButton).gameObject;
		store.itemPrefab = EngineLoop.Prefab(delegate
		{
			// Each store item has a message, a collider, drag contents, keys, a Background sprite
			// and a filled EquipmentItem.
			GameObject item = new GameObject("Item", typeof(UIButtonMessage), typeof(BoxCollider), typeof(UIDragPanelContents), typeof(UIButtonKeys));
			Add<UISprite>("Background", item);
			EquipmentItem equipment = item.AddComponent<EquipmentItem>();
			Fill(equipment);
			return item;
		});
		store.equipPurchasePanel = Obj("EquipNow", root, false);
		store.equipYesButton = Button(Obj("EquipYes", store.equipPurchasePanel), root, "EquipSelectedObject");
		GameObject no = Button(Obj("EquipNo", store.equipPurchasePanel), root, "DontEquipSelectedObject");
		// Yes and No each close the equip panel, carry a second UIButtonMessage that sends
		// MoveSelectedObjectToInventory to the root, and give the selection back to Buy on click.
		foreach (GameObject answer in new[] { store.equipYesButton, no })
		{
			UIButtonControlledObject close = answer.AddComponent<UIButtonControlledObject>();
			close.target = store.equipPurchasePanel;
			close.setActive = false;
			UIButtonMessage move = answer.AddComponent<UIButtonMessage>();
			move.target = root;
			move.functionName = "MoveSelectedObjectToInventory";
			answer.AddComponent<UIButtonKeys>().selectOnClick = store.storeBuyButton.GetComponent<UIButtonKeys>();
		}
		// Row reuses the keys the loop added, so their selectOnClick survives, and links Yes and
		// No left and right.
		Row(store.equipYesButton, no);
		OverlayPopup fullVersion = Add<OverlayPopup>("FullVersionOverlay", root, false);
		Fill(fullVersion);
		store.fullVersionOverlay = fullVersion.gameObject;
		// Fill(store) comes last, so every reference set above is kept.
		Fill(store);
		Add<UIButtonApplicationAction>("ResetProfile", root).action = UIButtonApplicationAction.Action.ResetProfile;
	}

	static void AchievementsScene()
	{
		// The manager is a root object named Achievements, made before the UI root.
		AchievementManager achievements = Achievements(null);
		GameObject root = UIRoot();
		AchievementsSceneNew scene = root.AddComponent<AchievementsSceneNew>();
		scene.achievementManager = achievements;
		scene.grid = Add<UIGrid>("Grid", root);
		scene.grid.gameObject.AddComponent<UIGridElementKeySetter>();
		scene.buttonParent = scene.grid.transform;
		scene.achievementButtonPrefab = EngineLoop.Prefab(delegate
		{
			GameObject button = new GameObject("AchievementButton", typeof(UIButtonMessage), typeof(UIButtonKeys));
			Add<UISprite>("Icon", button);
			return button;
		});
		GameObject back = Button(Obj("Back", root), root, "BackPressed");
		scene.backButton = back.AddComponent<UIButtonKeys>();
		// Down from the grid's bottom row reaches Back, whose keys are created just above.
		scene.grid.GetComponent<UIGridElementKeySetter>().selectOnDownFromBottom = scene.backButton;
		Fill(scene);
	}

	// ---- J23-J27: the options and the menu keys ----

	/// <summary>Links buttons for the arrow keys, top to bottom.</summary>
	static void Column(params GameObject[] buttons)
	{
		// Buttons without keys get them, and each button is linked to the one before it, with no
		// wrap. For example, Column(a, b, c) sets a down to b, b up to a and down to c, and c up
		// to b.
		for (int i = 0; i < buttons.Length; i++)
		{
			UIButtonKeys keys = buttons[i].GetComponent<UIButtonKeys>() ?? buttons[i].AddComponent<UIButtonKeys>();
			if (i > 0) keys.selectOnUp = buttons[i - 1].GetComponent<UIButtonKeys>();
			if (i > 0) buttons[i - 1].GetComponent<UIButtonKeys>().selectOnDown = keys;
		}
	}

	/// <summary>Links buttons for the arrow keys, left to right.</summary>
	static void Row(params GameObject[] buttons)
	{
		// Row runs Column, then turns the links sideways: up becomes left, down becomes right, and
		// up and down are cleared. Any up or down link set before Row is lost, so callers set
		// those afterwards.
		Column(buttons);
		foreach (UIButtonKeys keys in buttons.Select(b => b.GetComponent<UIButtonKeys>()))
		{
			keys.selectOnLeft = keys.selectOnUp;
			keys.selectOnRight = keys.selectOnDown;
			keys.selectOnUp = keys.selectOnDown = null;
		}
	}

	static void Options(GameObject root, GameObject menu, GameObject play, GameObject endless)
	{
		// Music is made as a root object, before the options controls that drive it.
		Add<Music>("Music");
		// The options panel: loaded with the scene (its video settings apply the saved ones),
		// closed once its scripts have started until the menu's Options entry opens it; its Back closes it.
		GameObject options = Obj("Options", root);
		options.AddComponent<StartsClosed>();
		Label("OptionsTitle", options, "Options").gameObject.AddComponent<UILocalize>().key = "Options";

		// Video: the resolution list, Apply, and the confirm panel that reverts unless kept.
		UIPopupList resolutions = Add<UIPopupList>("Resolution", options);
		// The resolution list sends its events to the ApplyVideo object. The confirm panel starts
		// inactive with a time label, a Revert button sending RevertSettings and a Keep button
		// sending ConfirmSettings, both to the panel.
		VideoSettings video = Add<VideoSettings>("ApplyVideo", options);
		video.resPopupList = resolutions;
		resolutions.eventReceiver = video.gameObject;
		ConfirmGraphicsSettings confirm = Add<ConfirmGraphicsSettings>("ConfirmGraphics", options, false);
		confirm.videoSettings = video;
		confirm.timeLeftLabel = Label("TimeLeft", confirm.gameObject);
		confirm.revertButton = Button(Obj("Revert", confirm.gameObject), confirm.gameObject, "RevertSettings");
		GameObject keep = Button(Obj("Keep", confirm.gameObject), confirm.gameObject, "ConfirmSettings");
		video.confirmPanel = confirm.gameObject;
		// Apply selects Keep; either answer gives the selection back.
		Row(keep, confirm.revertButton);
		// Row has just given Keep its keys, and Apply's keys are added here before the next line
		// reads them.
		video.gameObject.AddComponent<UIButtonKeys>().selectOnClick = keep.GetComponent<UIButtonKeys>();
		keep.GetComponent<UIButtonKeys>().selectOnClick = confirm.revertButton.GetComponent<UIButtonKeys>().selectOnClick = video.GetComponent<UIButtonKeys>();

		// Music: the checkbox and the volume slider drive Music.
		GameObject musicToggle = Obj("MusicToggle", options);
		musicToggle.AddComponent<UICheckbox>();
		musicToggle.AddComponent<MusicCheckbox>();
		UISlider volume = Add<UISlider>("MusicVolume", options);
		// The slider sends its events to its own object, where MusicVolume sits. Play gets a
		// UIButtonFadeMusic.
		volume.eventReceiver = volume.gameObject;
		volume.gameObject.AddComponent<MusicVolume>();
		play.AddComponent<UIButtonFadeMusic>();

		// Controls: cInput's actions as rows of two bindings; a preset list; cInput's own menu.
		GameObject controls = Obj("Controls", options);
		cInputNGUIConfig config = controls.AddComponent<cInputNGUIConfig>();
		// Binding rows go into a grid with its own key setter. Rows are built from the label
		// prefab, an ActionLabel with a Text label, and the button prefab, a Binding with button
		// info, keys, a Key label and a ConfigButtonPressed message.
		config.grid = Obj("Bindings", controls).transform;
		config.grid.gameObject.AddComponent<UIGrid>();
		config.grid.gameObject.AddComponent<UIGridElementKeySetter>();
		config.labelPrefab = EngineLoop.Prefab(delegate { GameObject row = new GameObject("ActionLabel"); Label("Text", row); return row; });
		config.buttonPrefab = EngineLoop.Prefab(delegate
		{
			GameObject binding = new GameObject("Binding", typeof(cInputConfigButtonInfo), typeof(UIButtonKeys));
			binding.AddComponent<UIButtonMessage>().functionName = "ConfigButtonPressed";
			Label("Key", binding);
			return binding;
		});
		config.presetList = Add<UIPopupList>("Preset", controls);
		// There are six presets, with Keyboard Only chosen. A change is sent as ApplyPreset to the
		// Controls object.
		config.presetList.items.AddRange(new[] { "Keyboard Only", "Keyboard & Mouse (WASD)", "Keyboard & Mouse", "360 Controller", "Generic Joystick", "Custom" });
		config.presetList.selection = "Keyboard Only";
		config.presetList.eventReceiver = controls;
		config.presetList.functionName = "ApplyPreset";
		config.presetList.gameObject.AddComponent<UIButtonKeys>();
		config.controlPanelSpecificButtonKeys = Add<UIPanelSpecificButtonKeys>("PanelKeys", controls);
		config.configButton = Add<UIButtonKeys>("ConfigButton", controls);
		GameObject reset = Button(Obj("ResetControls", controls), controls, "ResetPressed");
		// The panel-specific keys are set to update the reset button's keys in the Down direction.
		config.controlPanelSpecificButtonKeys.buttonKeysToUpdate = new[] { reset.AddComponent<UIButtonKeys>() };
		config.controlPanelSpecificButtonKeys.direction = UIPanelSpecificButtonKeys.Direction.Down;
		// Fill leaves nguiController unset and fills the config's other empty references.
		Fill(config, "nguiController");
		Add<OpenControlsPanel>("OpenControls", controls);

		// Language: the list of Localization's languages.
		Localization localization = Add<Localization>("Localization");
		// Localization starts in English, with two language files loaded from Resources.
		localization.startingLanguage = "English";
		localization.languages = new[] { Resources.Load<TextAsset>("Languages/English"), Resources.Load<TextAsset>("Languages/Deutsch") };
		LanguageSelection language = Add<LanguageSelection>("Language", options);
		// OptionsBack sends BackPressed to the Controls object and hides the options panel.
		GameObject back = Button(Obj("OptionsBack", options), controls, "BackPressed");
		back.AddComponent<UIButtonControlledObject>().target = options;
		back.GetComponent<UIButtonControlledObject>().setActive = false;
		// Column gives keys to all six and links them top to bottom. The bindings grid's bottom
		// then leads down to Back.
		Column(resolutions.gameObject, video.gameObject, musicToggle, volume.gameObject, language.gameObject, config.configButton.gameObject);
		config.grid.GetComponent<UIGridElementKeySetter>().selectOnDownFromBottom = back.AddComponent<UIButtonKeys>();
		GameObject openOptions = Obj("OpenOptions", menu);
		openOptions.AddComponent<UIButtonControlledObject>().target = options;
		// OpenOptions shows the options and moves the selection to the resolution list. Back
		// returns the selection to OpenOptions, so both keys must exist before the next line reads
		// them.
		openOptions.AddComponent<UIButtonKeys>().selectOnClick = resolutions.GetComponent<UIButtonKeys>();
		back.GetComponent<UIButtonKeys>().selectOnClick = openOptions.GetComponent<UIButtonKeys>();

		// The menu's own buttons: arrows move between them, the tooltip and highlight follow.
		GameObject quit = Obj("Quit", menu);
		quit.AddComponent<UIButtonApplicationAction>().action = UIButtonApplicationAction.Action.Quit;
		GameObject website = Obj("Website", menu);
		UIButtonApplicationAction open = website.AddComponent<UIButtonApplicationAction>();
		open.action = UIButtonApplicationAction.Action.OpenURL;
		open.parameter = "http://www.game.example/";
		GameObject buy = Obj("BuyFullGame", menu);
		buy.AddComponent<BuyFullGame>();
		buy.AddComponent<ActiveIfDemo>();
		website.AddComponent<BoxCollider>();
		website.AddComponent<UIButton>();
		website.AddComponent<UIButtonKeysWithDisable>();
		// The menu's column reuses the keys openOptions already has. Quit is then given a
		// UIButtonKeysUpdateWhenSelected with direction Up and the website's keys as its target.
		Column(play, endless, openOptions, quit, website);
		UIButtonKeysUpdateWhenSelected upToQuit = quit.AddComponent<UIButtonKeysUpdateWhenSelected>();
		upToQuit.direction = UIButtonKeysUpdateWhenSelected.Direction.Up;
		upToQuit.targets = new[] { website.GetComponent<UIButtonKeys>() };
		RaycastMenu raycast = Add<RaycastMenu>("RaycastMenu", root);
		raycast.activeButtons = new[] { Add<MeshRenderer>("RaycastPlay", raycast.gameObject).transform };
		raycast.buttonMessages = new[] { "OnClick" };
		// The raycast menu uses the UI root's camera, one active button, RaycastPlay, and the
		// message OnClick.
		raycast.myCamera = Camera.main;
		// Play is selected first, gets a hover-controlled PlayHighlight child and carries a
		// tooltip.
		play.GetComponent<UIButtonKeys>().startsSelected = true;
		play.AddComponent<UIHoverControlledObject>().target = Obj("PlayHighlight", play);
		play.AddComponent<UIButtonTooltip>().text = "Start or continue the career";
	}

	// ---- J16: the endless challenge ----

	static LeaderboardDisplay Leaderboard(GameObject parent)
	{
		LeaderboardDisplay board = Add<LeaderboardDisplay>("Leaderboard", parent);
		// The ten rows, Place1 to Place10, are set before Fill, so Fill keeps them.
		board.rows = new UILabel[10];
		for (int i = 0; i < board.rows.Length; i++)
			board.rows[i] = Label("Place" + (i + 1), board.gameObject);
		Fill(board);
		return board;
	}

	static void ChallengesIntro()
	{
		GameObject root = UIRoot();
		ChallengeIntroNew intro = root.AddComponent<ChallengeIntroNew>();
		intro.leaderboardDisplay = Leaderboard(root);
		Fill(intro);
		GameObject filters = Obj("Filters", root);
		// The three filters form one radio group under Filters, with Week checked at the start.
		// Each sends ChangeToDay, ChangeToWeek or ChangeToAllTime to the root.
		foreach (string filter in new[] { "Day", "Week", "AllTime" })
		{
			GameObject box = Obj(filter, filters);
			UICheckbox checkbox = box.AddComponent<UICheckbox>();
			checkbox.startsChecked = filter == "Week";
			checkbox.radioButtonRoot = filters.transform;
			UICheckboxMessage message = box.AddComponent<UICheckboxMessage>();
			message.target = root;
			message.message = "ChangeTo" + filter;
		}
		UIButtonKeys fight = Button(Obj("Fight", root), root, "FightPressed").AddComponent<UIButtonKeys>();
		fight.startsSelected = true;
		// Row links the filters left to right in creation order: Day, Week, AllTime. The down
		// links to Fight come after it because Row clears up and down. Fight's up leads to Week.
		Row(filters.transform.Cast<Transform>().Select(t => t.gameObject).ToArray());
		foreach (UIButtonKeys filter in filters.GetComponentsInChildren<UIButtonKeys>())
			filter.selectOnDown = fight;
		fight.selectOnUp = filters.transform.Find("Week").GetComponent<UIButtonKeys>();
	}

	static void ChallengesOver()
	{
		GameObject root = UIRoot();
		ChallengeResults results = root.AddComponent<ChallengeResults>();
		results.leaderboardDisplay = Leaderboard(root);
		results.nameInput = Add<UIInput>("NameInput", root);
		results.nameInput.label = Label("Name", results.nameInput.gameObject);
		results.achievementManager = Achievements(root);
		Fill(results);
		// Fill creates newTopScoreLabel, which starts hidden, and retryButton, which then becomes
		// a button for RetryPressed.
		results.newTopScoreLabel.gameObject.SetActive(false);
		GameObject submit = Button(Obj("Submit", root), root, "SubmitHighScore");
		Button(results.retryButton, root, "RetryPressed");
		// Submit, Retry and Back are linked left to right.
		Row(submit, results.retryButton, Button(Obj("Back", root), root, "BackPressed"));
	}

	// ---- J5-J7, J12: the career menus ----

	static void IntroCrawl()
	{
		Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
		Intermission_Intro intro = Add<Intermission_Intro>("Intro");
		intro.scrollText1 = Add<ScaledText>("ScrollText", intro.gameObject).guiText;
		// Fill runs first, and the Fade then copies whatever the intro's _sm field holds after it.
		Fill(intro);
		Add<Fade>("Fade", intro.gameObject)._sm = intro._sm;
	}

	static void SceneLoader()
	{
		// The UI root is built for its camera and keys; the loader itself sits at the scene root.
		UIRoot();
		SceneLoader loader = Add<SceneLoader>("Loader");
		loader.cells = new EnemyLoadingCell[GLO.NUM_OPPONENTS];
		for (int i = 0; i < loader.cells.Length; i++)
		{
			EnemyLoadingCell cell = Add<EnemyLoadingCell>("Cell" + (i + 1), loader.gameObject);
			Fill(cell);
			// Fill names each new child after its field, so every cell's sprite would share one
			// name. Renaming them CellSprite1, CellSprite2 and so on lets GameObject.Find and show
			// tell them apart.
			cell.characterSprite.name = "CellSprite" + (i + 1);
			// Each highlight and each bypass overlay gets a disabled tween and starts hidden.
			cell.selectedHighlight.AddComponent<TweenScale>().enabled = false;
			cell.selectedHighlight.SetActive(false);
			cell.bypassOverlay.AddComponent<TweenAlpha>().enabled = false;
			cell.bypassOverlay.SetActive(false);
			loader.cells[i] = cell;
		}
	}

	static void SceneSelect()
	{
		GameObject root = UIRoot();
		SceneSelect select = root.AddComponent<SceneSelect>();
		// NEXT FIGHT sends NextFight to the root and starts selected.
		GameObject nextFight = Button(Obj("NextFight", root), root, "NextFight");
		nextFight.AddComponent<UIButtonKeys>().startsSelected = true;
		nextFight.AddComponent<UIButtonTooltip>();
		select.nextFightButton = nextFight;
		select.nextFightLabel = Label("NextFightLabel", nextFight);
		select.tutorialButton = Obj("Training", root);
		select.rematchButton = Button(Obj("Rematch", root), root, "Rematch");
		select.prepareButton = Button(Obj("Gear", root), root, "Gear");
		select.mainMenuButton = Button(Obj("BackToMenu", root), root, "MainMenu");
		// PrepareMenu links NEXT FIGHT to Training when Rematch and Gear are hidden.
		Column(nextFight, select.rematchButton, select.prepareButton, select.tutorialButton, select.mainMenuButton);
		GameObject trainingPanel = Obj("TrainingMenu", root, false);
		TrainingMenu training = trainingPanel.AddComponent<TrainingMenu>();
		// The ten lessons are named 0 to 9 and labelled Lesson 1 to Lesson 10. Each has a collider
		// and a UIButton and sends OnTrainingSelected to the inactive TrainingMenu panel.
		training.trainingButtons = new GameObject[10];
		for (int i = 0; i < training.trainingButtons.Length; i++)
		{
			GameObject lesson = Button(Obj(i.ToString(), trainingPanel), trainingPanel, "OnTrainingSelected");
			lesson.AddComponent<BoxCollider>();
			lesson.AddComponent<UIButton>();
			Label("Lesson" + i, lesson, "Lesson " + (i + 1));
			training.trainingButtons[i] = lesson;
		}
		Column(training.trainingButtons);
		// Training got its keys in the first Column, so its click can send the selection to the
		// first lesson. Its UIButtonControlledObject targets the training panel.
		select.tutorialButton.GetComponent<UIButtonKeys>().selectOnClick = training.trainingButtons[0].GetComponent<UIButtonKeys>();
		training.fader = Obj("Fader", trainingPanel, false);
		select.tutorialButton.AddComponent<UIButtonControlledObject>().target = trainingPanel;
		// Fill creates the remaining panels: the new-tutorial popup, the two confirm panels, the
		// game over and title bout panels, and the fade overlay.
		Fill(select);
		NewTutorialPopup popup = select.newTutorialPopup.AddComponent<NewTutorialPopup>();
		popup.tutorialName = Label("TutorialName", select.newTutorialPopup);
		GameObject dismiss = Button(Obj("Dismiss", select.newTutorialPopup), select.newTutorialPopup, "OnDismissed");
		dismiss.AddComponent<UIButtonControlledObject>().target = select.newTutorialPopup;
		dismiss.GetComponent<UIButtonControlledObject>().setActive = false;
		// The popup sits above NEXT FIGHT: up reaches it while it shows.
		UIButtonKeys dismissKeys = dismiss.AddComponent<UIButtonKeys>();
		// Dismiss sends OnDismissed to the popup, hides it, and gives the selection back to NEXT
		// FIGHT on click or down.
		dismissKeys.selectOnClick = dismissKeys.selectOnDown = nextFight.GetComponent<UIButtonKeys>();
		dismissKeys.selectOnDown.selectOnUp = dismissKeys;
		YesNo(select.confirmPanel, "NGPlusYes", "NGPlusNo", nextFight.GetComponent<UIButtonKeys>());
		YesNo(select.normalRestartPanel, "NormalRestartYes", "NormalRestartNo", nextFight.GetComponent<UIButtonKeys>());
		// The panels are hidden only after their contents are built.
		foreach (GameObject panel in new[] { select.gameOverPanel, select.titleBoutPanel, select.confirmPanel, select.normalRestartPanel, select.newTutorialPopup, select.fadeOutOverlay })
			panel.SetActive(false);
	}

	/// <summary>A confirm panel's Yes and No buttons, sending to the scene's script; a key press selects Yes, No gives the selection back.</summary>
	static void YesNo(GameObject panel, string yes, string no, UIButtonKeys back)
	{
		// The panel must have a parent, and Yes and No send to that parent a message named after
		// their own object; for example, NGPlusYes sends NGPlusYes.
		GameObject root = panel.transform.parent.gameObject;
		UIButtonKeys yesKeys = Button(Obj(yes, panel), root, yes).AddComponent<UIButtonKeys>();
		UIButtonKeys noKeys = Button(Obj(no, panel), root, no).AddComponent<UIButtonKeys>();
		yesKeys.gameObject.AddComponent<ReselectOnInput>();
		// Right or down from Yes reaches No, and left or up from No returns to Yes. No's click
		// hands the selection to back.
		yesKeys.selectOnRight = yesKeys.selectOnDown = noKeys;
		noKeys.selectOnLeft = noKeys.selectOnUp = yesKeys;
		noKeys.selectOnClick = back;
	}

	static void Rematches()
	{
		GameObject root = UIRoot();
		RematchScreen screen = root.AddComponent<RematchScreen>();
		// Fill has no branch for Animation[], so an empty array is set here rather than left null.
		screen.selectionAnimations = new Animation[0];
		Fill(screen);
		screen.fadeOutOverlay.SetActive(false);
		GameObject grid = Obj("Opponents", root);
		for (int i = 0; i < GLO.NUM_OPPONENTS; i++)
		{
			string character = opponents[i];
			// Thumbnails are named from a one-based index and the character, such as 1.Pig and
			// 2.PigSanta, and tagged ThumbnailImage.
			GameObject thumb = Obj((i + 1) + "." + character, grid);
			thumb.tag = "ThumbnailImage";
			// All thumbnails form one radio group with none checked. Both the checkbox message and
			// the select message send the character's name to the root, and only the first
			// thumbnail starts selected.
			UICheckbox checkbox = thumb.AddComponent<UICheckbox>();
			checkbox.startsChecked = false;
			checkbox.radioButtonRoot = grid.transform;
			UICheckboxMessage active = thumb.AddComponent<UICheckboxMessage>();
			active.target = root;
			active.message = character;
			UICheckboxSelectMessage selected = thumb.AddComponent<UICheckboxSelectMessage>();
			selected.target = root;
			selected.message = character;
			Add<UISlicedSprite>("Portrait", thumb).spriteName = character;
			thumb.AddComponent<UIButtonKeys>().startsSelected = i == 0;
		}
		// Two rows of six, linked for the arrow keys as the grid's key setter does in the editor.
		grid.AddComponent<UIGrid>().maxPerLine = 6;
		grid.AddComponent<UIGridElementKeySetter>().ReassignUIButtonKeysWithinGrid();
	}
}

/// <summary>
/// A panel the scene loads open, so its scripts wake and finish starting (the video settings apply
/// the saved ones a frame after Awake, the controls build their rows a frame after Start), then closes.
/// </summary>
public class StartsClosed : MonoBehaviour
{
	System.Collections.IEnumerator Start()
	{
		// yield return null resumes on the next frame, and WaitForEndOfFrame then waits until that
		// frame is rendered. The panel's scripts therefore get their Awake, their Start and one
		// more frame before it closes.
		yield return null;
		yield return new WaitForEndOfFrame();
		// Only this object is deactivated, which also hides its children.
		gameObject.SetActive(false);
	}
}
