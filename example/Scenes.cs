// The scenes, built in code as the Unity editor would have built them: objects, components and
// the fields that the inspector would hold. Index as in the build: 0 logo, 1 game, 2 classic mouse
// mode, 3 touch mode, 4 ads sample, 5 curve points. Art and sound are blank placeholders.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder runs inside Engine.Load and wires fields directly, the way the inspector would;
/// Engine.Frame is what later sends Awake and Start to the behaviours they add.
/// </summary>
public static class Scenes
{
	/// <summary>A fresh start of the program on that scene. It runs 0.1 s before the first
	/// command, as a user's first touch comes some frames after the scene appears.</summary>
	public static void Start(int scene)
	{
		// Reset also clears PlayerPrefs and reseeds Random with 1, so random draws repeat from one
		// start to the next.
		Engine.Reset();
		// Load calls sceneBuilder for any index of 0 or more, including a level load requested
		// during Engine.Frame, so it must be set before the first Load.
		Engine.sceneBuilder = Build;
		Engine.Load(scene);
		// Five frames of 0.02 s each bring Time.time to 0.1 s; the first of them also wakes and
		// starts the objects just built.
		for (int i = 0; i < 5; i++)
			Engine.Frame();
	}

	public static void Build(int scene)
	{
		// Any other index builds nothing: the scene stays empty and has no camera, so Camera.main
		// gives null.
		switch (scene)
		{
			case 0: Logo(); break;
			// Scene 1 opens on the menu; Mode calls Game(false) for scenes 2 and 3.
			case 1: Game(true); break;
			case 2: Classic(); break;
			case 3: Touch(); break;
			case 4: AdsSample(); break;
			case 5: Curve(); break;
		}
	}

	/// <summary>Any object of the scene by name, live or not.</summary>
	public static GameObject Named(string name)
	{
		// Unlike a search that skips inactive objects, this one also finds objects under hidden
		// parents, such as RetryButton inside the inactive GameOverPanel; it returns the first
		// match in Engine.objects order, or null.
		return Engine.objects.Find(go => go.name == name);
	}

	static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Sprite(string name, float x, float y, float z = 0, GameObject parent = null)
	{
		GameObject go = Obj(name, x, y, z, parent);
		// The Renderer is what lets Program's show command list the object, as long as the
		// renderer is enabled, the object is live and it lies in view.
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject Button(string name, float x, float y, float z = 0, GameObject parent = null)
	{
		GameObject go = Sprite(name, x, y, z, parent);
		// The collider is what Engine's mouse raycast reports, so OnMouseDown and OnMouseUp reach
		// this object's behaviours; its size defaults to one unit.
		go.AddComponent<BoxCollider>();
		return go;
	}

	static TextMesh Text(string name, float x, float y, float z, GameObject parent, string text)
	{
		// Text sits on a sprite, so show lists it with its text even when that text is empty.
		TextMesh mesh = Sprite(name, x, y, z, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A default clip that sends each message at its time.</summary>
	static void Clip(GameObject go, bool playAutomatically, params (float time, string message)[] events)
	{
		// The clip takes the object's name, so both Play() and Play with the object's name start
		// it.
		Animation animation = go.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = go.name };
		// With false, the clip waits for a Play call; with true, Engine plays it when it makes the
		// object live.
		animation.playAutomatically = playAutomatically;
		foreach ((float time, string message) e in events)
			animation.clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.message });
	}

	static Material Mat(string name, Color color)
	{
		return new Material(name) { color = color };
	}

	static Camera MainCamera(float x, float y, float size)
	{
		// The camera sits at z -10 looking along +z; orthographicSize is half the view height, so
		// 6.4 shows 12.8 world units from bottom to top.
		Camera cam = Obj("Main Camera", x, y, -10).AddComponent<Camera>();
		cam.orthographicSize = size;
		return cam;
	}

	public static void Logo()
	{
		MainCamera(0, 0, 6.4f);
		Sprite("Logo", 0, 0).AddComponent<LogoIntro>();
	}

	/// <summary>Scene 1: the menu at x -10, the game at x 0, the ad view at y 20.</summary>
	public static MyDragBoxJenny Game(bool startonMenu)
	{
		// The camera starts over the menu at x -10 whatever startonMenu is; Globals receives both
		// the menu and the game positions.
		Camera cam = MainCamera(-10, 0, 6.4f);
		// These markers share the camera's z of -10.
		GameObject menuPos = Obj("MenuPos", -10, 0, -10), gamePos = Obj("GamePos", 0, 0, -10), adPos = Obj("AdPos", 0, 20, -10);
		MyRevMob rev = cam.gameObject.AddComponent<MyRevMob>();
		rev.running = true;
		rev.theCam = cam.transform;
		rev.gamePos = gamePos.transform;
		rev.adPos = adPos.transform;
		AndroidBackButton back = cam.gameObject.AddComponent<AndroidBackButton>();

		// sfx.sounds[i] gets the clip named names[i], so the order of this list fixes each sound's
		// index.
		string[] names = { "poof", "spawn", "score", "highlight", "levelup", "highscore", "miss", "gameover", "hit", "error", "click", "nohighscore", "reward1", "reward2", "reward3" };
		SoundMaster sfx = Obj("SoundMaster", 0, 0).AddComponent<SoundMaster>();
		sfx.sounds = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			sfx.sounds[i] = new AudioClip(names[i]);
		sfx.dynamicSound = Obj("DynamicSound", 0, 0);
		GameObject bgAudio = Obj("BGAudio", 0, 0);
		AudioSource music = bgAudio.AddComponent<AudioSource>();
		music.clip = new AudioClip("bg0");
		// This Animation has no clip, so its automatic play returns false and sends nothing.
		bgAudio.AddComponent<Animation>();

		GameObject globalsObj = Obj("Globals", 0, 0);
		Globals globals = globalsObj.AddComponent<Globals>();
		MyFaceBook fb = globalsObj.AddComponent<MyFaceBook>();
		back.gobal = globals;
		MyDragBoxJenny jenny = Obj("MyDragBoxJenny", 0, 0).AddComponent<MyDragBoxJenny>();
		globals.startonMenu = startonMenu;
		globals.cam = cam.transform;
		globals.cam1Pos = menuPos.transform;
		globals.cam2Pos = gamePos.transform;
		globals.script1 = jenny;
		globals.sfxx = sfx;
		globals.pooff = Obj("Poof", 0, 0).AddComponent<ParticleSystem>();
		globals.bgAudio = music;
		globals.bg0 = music.clip;
		globals.myFBB = fb;
		globals.fallerr = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			// Parked at x 100, the fallers are left out by the view test in Program's Show while
			// the camera is at x 0 or -10, on any screen less than 15.6 times as wide as it is
			// tall (100 / 6.4).
			GameObject go = Sprite("Faller" + i, 100, -5.8f, -0.2f);
			Faller faller = go.AddComponent<Faller>();
			faller.myRend = go.renderer;
			// Four offsets a quarter of the texture apart, one for each monster type.
			faller.monsterType = new[] { new Vector2(0, 0), new Vector2(0.25f, 0), new Vector2(0.5f, 0), new Vector2(0.75f, 0) };
			Clip(go, false, (0f, "Hit"));
			globals.fallerr[i] = go;
		}

		// The game view.
		GameObject tapBox = Obj("TapBox", 0, 0, 1);
		// TapBox covers 20 by 20 units at z 1, behind the nodes at z -0.5 as seen from the camera
		// at z -10; layers 8 and 9 tell it apart from the nodes.
		tapBox.layer = 8;
		tapBox.AddComponent<BoxCollider>().size = new Vector3(20, 20, 0.1f);
		jenny.ref1 = Obj("Ref1", 0, 0).transform;
		jenny.ref2 = Obj("Ref2", 0, 0).transform;
		jenny.ref3 = Obj("Ref3", 0, 0).transform;
		jenny.myBox = new Node[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject go = Button("Node" + i, 100, 0, -0.5f);
			go.layer = 9;
			Node node = go.AddComponent<Node>();
			// Types run from 0 to 3 twice, e.g. Node5 has type 1.
			node.myType = i % 4;
			node.ref1 = jenny.ref1;
			node.ref2 = jenny.ref2;
			node.myRend = go.renderer;
			// The glow is a child of its node and starts with its renderer off, so show does not
			// list it.
			node.myHighlight = Sprite("Glow" + i, 100, 0, -0.6f, go).renderer;
			node.myHighlight.enabled = false;
			Clip(go, false, (0.3f, "Blink"));
			jenny.myBox[i] = node;
		}
		jenny.scoreText = Text("Score", 0, 5.3f, 0, null, "0");
		// A shadow 0.05 to the right of the score and 0.05 below it, at z 0.1, farther from the
		// camera.
		jenny.scoreShade = Text("ScoreShade", 0.05f, 5.25f, 0.1f, null, "0");
		jenny.resultRoot = Obj("ResultRoot", 100, 0, -1).transform;
		jenny.resultText = Text("ResultText", 100, 0, -1, jenny.resultRoot.gameObject, "");
		jenny.tutorial = Sprite("Tutorial", 0, -3, -0.6f);
		// The tutorial shows only when the game view comes first, as in scenes 2 and 3.
		jenny.tutorial.SetActive(!startonMenu);
		jenny.levelUp = Obj("LevelUp", 0, 2);
		jenny.lvlUpParticle = Obj("LevelUpParticles", 0, 2).AddComponent<ParticleSystem>();
		jenny.myLineMat = Mat("Line", Color.white);
		jenny.matRed = Mat("Red", Color.red);
		jenny.matGreen = Mat("Green", Color.green);
		jenny.matYellow = Mat("Yellow", Color.yellow);
		jenny.matDotted = Mat("Dotted", Color.white);
		jenny.levelUpMat = Mat("LevelUp", Color.white);
		jenny.resultColor = new[] { Color.cyan, Color.green, Color.yellow, Color.red };
		jenny.rainbow = new Color[10];
		for (int i = 0; i < 10; i++)
			jenny.rainbow[i] = new Color(1 - i / 9f, i / 9f, 0.5f);
		jenny.tally = Sprite("Tally", 0, 4.4f).AddComponent<SpriteAnimator>();
		jenny.tally.frames = new Vector2[9];
		for (int i = 0; i < 9; i++)
			jenny.tally.frames[i] = new Vector2(i / 9f, 0);
		jenny.bgAudio = bgAudio;
		jenny.bg0 = music.clip;
		jenny.bg1 = new AudioClip("bg1");
		jenny.bg2 = new AudioClip("bg2");
		jenny.bg3 = new AudioClip("bg3");
		jenny.uniRater = Obj("UniRater", 0, 0);
		jenny.uniRater.AddComponent<UniRate>();
		jenny.myRev = rev;
		jenny.gameOverPanel = Sprite("GameOverPanel", 0, 0, -2);
		jenny.finalScore = Text("FinalScore", 0, 1, -2.1f, jenny.gameOverPanel, "");
		jenny.bestScore = Text("BestScore", 0, 0, -2.1f, jenny.gameOverPanel, "");
		// Mode points master at its own script in place of jenny.
		Button("RetryButton", 0, -2, -2.1f, jenny.gameOverPanel).AddComponent<RetryButton>().master = jenny.gameObject;
		// Panels are hidden only after their children are made, and the children stay hidden along
		// with them.
		jenny.gameOverPanel.SetActive(false);
		jenny.hiScoreTxt = Sprite("NewBest", 0, 2.5f, -2.2f);
		jenny.hiScoreTxt.SetActive(false);
		GenericButton returnButton = Button("Return", -3, 5.8f).AddComponent<GenericButton>();
		returnButton.gobal = globals;
		returnButton.mode = ButtonMode.Return;
		Sprite("Clouds", -2, 5.9f, 2).AddComponent<Cloud>();

		// The trophies: characters on the menu, the reward screen in the game view.
		Trophy trophy = Obj("Trophy", 0, 0).AddComponent<Trophy>();
		jenny.myTrophy = trophy;
		// Nine thresholds for eight characters; the last is int.MaxValue, the largest int.
		trophy.threshold = new[] { 3, 8, 16, 24, 48, 80, 120, 168, int.MaxValue };
		trophy.charName = new[] { "Red", "Orange", "Yellow", "Green", "Cyan", "Blue", "Purple", "Gold" };
		trophy.charColor = new[] { Color.red, new Color(1, 0.5f, 0), Color.yellow, Color.green, Color.cyan, new Color(0, 0, 1), new Color(0.5f, 0, 1), new Color(1, 0.84f, 0) };
		// Both fields hold the same array, so a change to an element made through one shows
		// through the other.
		trophy.rayColor = trophy.charColor;
		trophy.chara = new GameObject[8];
		trophy.silh = new GameObject[8];
		trophy.unlocks = new GameObject[8];
		GameObject reward = Sprite("RewardScreen", 0, 0, -3);
		jenny.myReward = reward;
		trophy.rewardScreen = reward;
		RewardScript rewardScript = reward.AddComponent<RewardScript>();
		reward.AddComponent<AudioSource>().clip = new AudioClip("reward");
		// Plays by itself when Engine makes the reward screen live, sending Sound1, Sound2, Sound3
		// and PlayBG after 10, 25, 40 and 60 frames.
		Clip(reward, true, (0.2f, "Sound1"), (0.5f, "Sound2"), (0.8f, "Sound3"), (1.2f, "PlayBG"));
		trophy.ray = Sprite("Ray", 0, 0, -3.1f, reward);
		for (int i = 0; i < 8; i++)
		{
			// A row at y 3.6 running from x -12.8 to -7.2, 0.8 apart; each character starts hidden
			// over a visible silhouette in the same spot.
			trophy.chara[i] = Sprite("Char" + i, -12.8f + i * 0.8f, 3.6f);
			trophy.chara[i].SetActive(false);
			trophy.silh[i] = Sprite("Silhouette" + i, -12.8f + i * 0.8f, 3.6f);
			trophy.unlocks[i] = Sprite("Unlock" + i, 0, 1, -3.2f, reward);
			trophy.unlocks[i].SetActive(false);
		}
		trophy.charNameTxt = Text("CharName", 0, -2, -3.2f, reward, "").gameObject;
		trophy.rewardCollider = Button("RewardClose", 0, -4, -3.5f, reward);
		CloseReward close = trophy.rewardCollider.AddComponent<CloseReward>();
		close.myTrophy = trophy;
		close.myReward = rewardScript;
		// RewardClose is hidden on its own account, so it stays hidden when the reward screen is
		// shown until it is activated itself.
		trophy.rewardCollider.SetActive(false);
		reward.SetActive(false);
		trophy.DABlogo = Sprite("Logo", -10, 2.2f).renderer;
		trophy.logo2 = new Texture { name = "logo2" };

		// The menu.
		GameObject menuButtons = Obj("MenuButtons", -10, 0);
		Button("PlayButton", -10, 0.5f, 0, menuButtons).AddComponent<PlayButton>().gobal = globals;
		MyHighScore hs = Obj("MyHighScore", -10, 0).AddComponent<MyHighScore>();
		back.hs = hs;
		hs.gobal = globals;
		hs.menuButtons = menuButtons;
		hs.panel = Sprite("HiScorePanel", -10, 0, -1);
		ButtonHiScore hiScoreButton = Button("HiScoreButton", -10, -1, 0, menuButtons).AddComponent<ButtonHiScore>();
		hiScoreButton.hs = hs;
		hiScoreButton.menuButtons = menuButtons;
		hiScoreButton.myScore = Obj("HiScoreLabel", -10, 0, -1.1f, hs.panel).AddComponent<UILabel>();
		hs.panel.SetActive(false);
		Button("PostToWall", -10, -2.5f, 0, menuButtons).AddComponent<PostToWall>().myFB = fb;
		RateButton rate = Button("RateButton", -10, -4, 0, menuButtons).AddComponent<RateButton>();
		rate.linkDroid = "market://details?id=YOUR_PACKAGE_NAME";
		rate.linkIOS = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
		ResetScore resetScore = Button("ResetScore", -10, -5.6f, 0, menuButtons).AddComponent<ResetScore>();
		resetScore.myTrophy = trophy;
		resetScore.myFB = fb;
		ButtonMode[] modes = { ButtonMode.Options, ButtonMode.Rate };
		for (int i = 0; i < 2; i++)
		{
			// Each button is named after its mode, Options at x -12.5 and Rate at x -7.5, so click
			// Options finds it; RateButton is a separate object.
			GenericButton generic = Button(modes[i].ToString(), -12.5f + i * 5, -5.6f, 0, menuButtons).AddComponent<GenericButton>();
			generic.gobal = globals;
			generic.mode = modes[i];
		}
		MenuButton menuButton = Button("MenuButton", -7.5f, 5.6f, 0, menuButtons).AddComponent<MenuButton>();
		menuButton.myGlobals = globals;
		menuButton.tex1 = new Texture { name = "tex1" };
		menuButton.tex2 = new Texture { name = "tex2" };
		// Turns at -20 about the z axis.
		Sprite("Sun", -12.5f, 5, 1).AddComponent<Rotate>().speed = new Vector3(0, 0, -20);
		Sprite("Sparkle", -8, 4.5f).AddComponent<Blinker>();
		Sprite("Ground", -10, -6.2f, 1).AddComponent<SetRender>().que = 1000;

		// The ad view.
		YellowAdPanel yellow = Button("YellowPanel", 0, 20).AddComponent<YellowAdPanel>();
		yellow.rMob = rev;
		yellow.defColor = Color.yellow;
		// The panel's material starts in defColor.
		yellow.renderer.material.color = Color.yellow;
		return jenny;
	}

	/// <summary>Scene 2: the game view with MyDragBox playing, by mouse.</summary>
	public static MyDragBox Classic()
	{
		return Mode<MyDragBox>();
	}

	/// <summary>Scene 3: the game view with MyDragBoxTouch playing, by finger.</summary>
	public static MyDragBoxTouch Touch()
	{
		return Mode<MyDragBoxTouch>();
	}

	/// <summary>Scene 1 started in the game view, with another script playing it: the script's
	/// fields hold what MyDragBoxJenny's fields of the same name hold.</summary>
	static T Mode<T>() where T : MonoBehaviour, new()
	{
		// Builds scene 1 on the game view, then adds T on an object of its own; MyDragBoxJenny's
		// object stays in the scene as well.
		MyDragBoxJenny jenny = Game(false);
		T box = Obj(typeof(T).Name, 0, 0).AddComponent<T>();
		Named("RetryButton").GetComponent<RetryButton>().master = box.gameObject;
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			FieldInfo same = typeof(MyDragBoxJenny).GetField(f.Name);
			// Fields of T whose name MyDragBoxJenny lacks, or whose type differs, keep their
			// defaults; copied objects such as transforms and arrays are shared by both scripts,
			// not duplicated.
			if (same != null && same.FieldType == f.FieldType)
				f.SetValue(box, same.GetValue(jenny));
		}
		return box;
	}

	public static void AdsSample()
	{
		MainCamera(0, 0, 6.4f);
		Obj("GameObject", 0, 0).AddComponent<RevMobSampleAppJavaScript>();
	}

	/// <summary>Scene 5: three control points of a curve, in viewport units.</summary>
	public static void Curve()
	{
		// At (0.5, 0.5) with half-height 0.5 the camera shows y from 0 to 1, so y matches viewport
		// units; x matches only on a square screen, since the view reaches 0.5 × width / height to
		// each side.
		MainCamera(0.5f, 0.5f, 0.5f);
		float[] xs = { 0.3f, 0.5f, 0.7f }, ys = { 0.3f, 0.7f, 0.3f };
		Transform[] points = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Button("Point" + i, xs[i], ys[i]);
			// A box 0.05 units across, small beside the 0.2 gap in x between neighbouring points.
			go.GetComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.05f);
			// objectNumber is the point's index in controlPoints.
			go.AddComponent<CurvePointControl>().objectNumber = i;
			points[i] = go.transform;
		}
		Obj("Curve", 0, 0).AddComponent<DrawCurve>().controlPoints = points;
	}
}
