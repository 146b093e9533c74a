using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes the game loads by level name: their root objects and the game's scripts with the
/// references a scene would have set. No art or layout beyond what the code reads.
/// </summary>
public static class Scenes
{
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
	{
		{ "Splash-Movie", SplashMovie },
		{ "IntroInstructions", IntroInstructions },
		{ "MainMenu", MainMenu },
		{ "Intro-NGUI", IntroCrawl },
		{ "SceneLoader", SceneLoader },
		{ "SceneSelect", SceneSelect },
		{ "Rematches", Rematches },
	};

	public static void Build(string level)
	{
		Action build;
		if (scenes.TryGetValue(level, out build)) build();
		else Console.WriteLine("[host] the scene " + level + " is not built by the host");
	}

	/// <summary>The prefabs the game loads with Resources.Load.</summary>
	public static void RegisterPrefabs()
	{
	}

	// ---- helpers ----

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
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
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return go;
	}

	/// <summary>The UI root every menu scene has: a camera with NGUI's UICamera.</summary>
	static GameObject UIRoot()
	{
		GameObject root = Obj("UI Root");
		GameObject cam = Obj("Camera", root);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		return root;
	}

	/// <summary>Gives each unset public Component or GameObject field of c a placeholder child object.</summary>
	public static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) as UnityEngine.Object) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
			else if (f.FieldType == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
				f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(f.FieldType));
		}
	}

	// ---- J1: the splash and the first-run instructions ----

	static void SplashMovie()
	{
		dj splash = Add<dj>("Splash");
		splash.movieTexture = new MovieTexture { name = "Splash" };
		splash.movieMaterial = new Material();
		splash.movieAudio = splash.gameObject.AddComponent<AudioSource>();
	}

	static void IntroInstructions()
	{
		GameObject root = UIRoot();
		InstructionsSequence sequence = root.AddComponent<InstructionsSequence>();
		sequence.textLabel = new UILabel[3];
		for (int i = 0; i < sequence.textLabel.Length; i++)
		{
			UILabel page = Label("Instructions" + (i + 1), root);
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
		PressAnyKey pressAnyKey = menu.AddComponent<PressAnyKey>();
		pressAnyKey.animationToTrigger = menu.animation;
		pressAnyKey.clipName = "MenuOpen";
		pressAnyKey.pressAnyKeyLabel = Label("PressAnyKey", root, "PRESS ANY KEY");

		GameObject news = Obj("News", root);
		news.AddComponent<Animation>();
		NewsChecker newsChecker = news.AddComponent<NewsChecker>();
		newsChecker.newsURL = GameHost.ServerUrl.TrimEnd('/') + "/news.txt";
		newsChecker.newsAnim = news.animation;
		newsChecker.newsPanel = Add<UIDraggablePanel>("NewsPanel", news);
		newsChecker.newsLabel = Label("NewsLabel", newsChecker.newsPanel.gameObject);
		newsChecker.refreshActivityIcon = Obj("RefreshActivityIcon", news);

		// How to play: pages opened from the menu, stepped on keys, then the tutorial stage.
		GameObject howTo = Obj("IntroPages", root, false);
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
	}

	// ---- J5-J7, J12: the career menus ----

	static void IntroCrawl()
	{
		Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
		Intermission_Intro intro = Add<Intermission_Intro>("Intro");
		intro.scrollText1 = Add<ScaledText>("ScrollText", intro.gameObject).guiText;
		Fill(intro);
	}

	static void SceneLoader()
	{
		UIRoot();
		SceneLoader loader = Add<SceneLoader>("Loader");
		loader.cells = new EnemyLoadingCell[GLO.NUM_OPPONENTS];
		for (int i = 0; i < loader.cells.Length; i++)
		{
			EnemyLoadingCell cell = Add<EnemyLoadingCell>("Cell" + (i + 1), loader.gameObject);
			Fill(cell);
			cell.characterSprite.name = "CellSprite" + (i + 1);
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
		GameObject nextFight = Button(Obj("NextFight", root), root, "NextFight");
		nextFight.AddComponent<UIButtonKeys>().startsSelected = true;
		nextFight.AddComponent<UIButtonTooltip>();
		select.nextFightButton = nextFight;
		select.nextFightLabel = Label("NextFightLabel", nextFight);
		select.tutorialButton = Obj("Training", root);
		select.tutorialButton.AddComponent<UIButtonKeys>();
		select.rematchButton = Button(Obj("Rematch", root), root, "Rematch");
		select.prepareButton = Button(Obj("Gear", root), root, "Gear");
		select.mainMenuButton = Button(Obj("BackToMenu", root), root, "MainMenu");
		Fill(select);
		foreach (GameObject panel in new[] { select.gameOverPanel, select.titleBoutPanel, select.confirmPanel, select.normalRestartPanel, select.newTutorialPopup, select.fadeOutOverlay })
			panel.SetActive(false);
	}

	static void Rematches()
	{
		GameObject root = UIRoot();
		RematchScreen screen = root.AddComponent<RematchScreen>();
		screen.selectionAnimations = new Animation[0];
		Fill(screen);
		screen.fadeOutOverlay.SetActive(false);
		GameObject grid = Obj("Opponents", root);
		BeastBoxingInfo.Instance.LoadCharacterData();
		for (int i = 0; i < GLO.NUM_OPPONENTS; i++)
		{
			string character = BeastBoxingInfo.Instance.matchCharacters[i];
			GameObject thumb = Obj((i + 1) + "." + character, grid);
			thumb.tag = "ThumbnailImage";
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
		}
	}
}
