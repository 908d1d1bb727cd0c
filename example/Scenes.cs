// The host's scenes, built in code as the editor would hold them: scene 0 is the menu, scenes 1 to 3 the
// levels. The art and sounds are blank placeholders with a name.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code when Engine.Load calls it with a build index. Each scene starts with
/// the menu canvas, whose PanelHelper holds the panels, level buttons, ball sprites, sounds and
/// coin text. Levels 1 to 3 then add the ball, its trajectory dots, the solids and the camera, and
/// take sprites, sounds and the coin text from that same PanelHelper. Objects register in
/// Engine.objects as they are made. During the build, Engine.Load's loading flag keeps SetActive
/// from waking scripts, so every Awake runs only once the whole scene exists.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Host copies this into Engine.sceneCount, so LoadAtEndOfFrame rejects any index outside 0 to
	/// 3.
	/// </summary>
	public const int count = 4;

	public static void Build(int buildIndex)
	{
		PanelHelper panel = BuildMenu();
		// Index 0 is the menu alone; a level adds its objects to that same canvas.
		if (buildIndex > 0) BuildLevel(buildIndex, panel);
	}

	/// <summary>
	/// The UI that PanelHelper drives, which every scene holds.
	/// </summary>
	static PanelHelper BuildMenu()
	{
		GameObject canvas = Obj("Canvas", null);
		PanelHelper panel = canvas.AddComponent<PanelHelper>();
		canvas.AddComponent<AudioSource>().clip = Clip("button click");
		canvas.AddComponent<StaticHelper>();

		// Both fields name one object, which starts inactive along with its buttons.
		panel.panelLevels = panel.levelsPanel = Obj("Levels Panel", canvas, false);
		panel.buttons = new GameObject[3];
		for (int i = 0; i < panel.buttons.Length; i++)
		{
			panel.buttons[i] = Obj("Level " + (i + 1), panel.panelLevels);
			panel.buttons[i].AddComponent<Button>().interactable = false;
			Label("Level " + (i + 1) + " Text", panel.buttons[i], "");
		}
		panel.settingPanel = Obj("Settings Panel", canvas, false);

		panel.ballsPanel = Obj("Balls Panel", canvas, false);
		// Sprites and icons share an index: icon 5 pairs with "ball 5", and each icon starts with
		// the locked art and cannot be clicked.
		panel.balls = new Sprite[24];
		panel.icons = new GameObject[24];
		for (int i = 0; i < 24; i++)
		{
			panel.balls[i] = Art("ball " + i);
			panel.icons[i] = Obj("Ball Icon " + i, panel.ballsPanel);
			panel.icons[i].AddComponent<Image>().sprite = Art("locked ball");
			panel.icons[i].AddComponent<Button>().interactable = false;
		}

		panel.panelGetBall = Obj("Get Ball Panel", canvas, false);
		panel.imageBall = Obj("Won Ball", panel.panelGetBall).AddComponent<Image>();
		panel.standartImageBall = Art("standard ball");
		panel.buttonGetForCoins = Obj("Get For Coins", panel.panelGetBall);
		panel.buttonGetForCoins.AddComponent<Button>();
		panel.textWon = Label("Won Text", panel.panelGetBall, "You won a new ball!");
		panel.textLose = Label("Lose Text", panel.panelGetBall, "No ball this time");

		panel.textCoins = Label("Coins Text", canvas, "");
		panel.menuSpriteBall = panel.characterBall = Obj("Menu Ball", canvas);
		panel.menuSpriteBall.AddComponent<Image>();
		panel.textLevel = Label("Level Label", canvas, "");
		panel.textLevel1 = Label("Level Label 1", canvas, "");
		panel.winSound = Clip("win");
		panel.loseSound = Clip("lose");
		panel.music = Obj("Music", canvas).AddComponent<AudioSource>();
		panel.music.clip = Clip("music");
		return panel;
	}

	static void BuildLevel(int level, PanelHelper panel)
	{
		// The level's labels and panels hang under the menu canvas, so hiding the canvas hides
		// them too.
		GameObject canvas = panel.gameObject;
		GameObject ball = Obj("Ball", null);
		trajectoryScript game = ball.AddComponent<trajectoryScript>();
		ball.AddComponent<SpriteRenderer>();
		// While resting, Physics2D.Step leaves the ball in place until something gives it a
		// velocity.
		ball.AddComponent<Rigidbody2D>().resting = true;
		ball.AddComponent<Animation>();
		ball.AddComponent<AudioSource>();
		game.usingHelpGesture = game.grabWhileMoving = true;
		game.dotSprite = Art("dot");
		game.initialDotSize = 1;
		game.numberOfDots = 5;
		game.dotSeparation = 5;
		game.dotShift = 3;
		game.idleTime = 5;
		game.shootingPowerX = game.shootingPowerY = 5;
		// Five empty slots, matching numberOfDots and the five Dot objects built below.
		game.dots = new GameObject[5];
		game.ballsSprite = panel.balls;
		game.gameOverSmyle = Art("face game over");
		game.gameOverSmyle1 = Art("face go on");
		game.winSound = panel.winSound;
		game.loseSound = panel.loseSound;
		game.kickBall = Clip("kick");
		game.coinsSound = Clip("coin");
		game.textStars = panel.textCoins;
		game.textTimer = Label("Timer Text", canvas, "");
		game.textTry = Label("Try Text", canvas, "");
		game.menuPanel = Obj("Level End Panel", canvas, false);
		game.adsPanel = Obj("Ads Panel", canvas, false);
		Obj("EmptyPanel", canvas);

		GameObject clickArea = Obj("Ball Click Area", ball);
		clickArea.AddComponent<BoxCollider2D>();
		IsClicked clicked = clickArea.AddComponent<IsClicked>();
		clicked.textTry = game.textTry;
		clicked.spritesDown = new Sprite[6];
		for (int i = 0; i < 6; i++) clicked.spritesDown[i] = Art("face " + i);

		GameObject smyle = Obj("Smyle", null);
		smyle.AddComponent<Faces>();
		smyle.AddComponent<SpriteRenderer>().sprite = Art("face smile");
		GameObject blick = Obj("Blick", null);
		Blick shine = blick.AddComponent<Blick>();
		shine.x = shine.y = 0.2f;
		blick.AddComponent<SpriteRenderer>().sprite = Art("blick");
		GameObject hand = Obj("Help Gesture", null);
		hand.AddComponent<Animator>();
		hand.AddComponent<SpriteRenderer>().sprite = Art("hand");

		GameObject dots = Obj("Trajectory Dots", null);
		for (int i = 0; i < 5; i++)
		{
			// These names, "Dot (0)" to "Dot (4)", are what Host's dot command looks up.
			GameObject dot = Obj("Dot (" + i + ")", dots);
			dot.AddComponent<SpriteRenderer>();
			dot.AddComponent<DotTrigger>();
		}

		Solid("Ground", "ground", 0, -1.5f).size = new Vector2(200, 1);
		// The enemy and finish move right as the level rises: in level 2 the enemy sits at x 10
		// and the finish at x 18; coins sit at x 3, 5 and 7, at y 2.
		Solid("Enemy", "enemy", 8 + level, 0);
		Solid("Finish", "Finish", 14 + 2 * level, 0);
		for (int i = 0; i < 3; i++)
			Solid("Coin " + i, "stars", 3 + 2 * i, 2).gameObject.AddComponent<SpriteRenderer>().sprite = Art("coin");

		GameObject camera = Obj("Main Camera", null);
		// Camera.main finds the camera by this tag; Host.ToScreen and the engine's mouse raycast
		// both depend on it.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(-1, 0.75f, -10);
		camera.AddComponent<Camera>().orthographicSize = 8;
		camera.AddComponent<SmoothMainCamera>().targetBall = ball.transform;
		camera.AddComponent<TransformCamera>();
	}

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		var obj = new GameObject(name);
		// The parent is set before SetActive, so activeInHierarchy already follows the parent's
		// state.
		if (parent != null) obj.transform.parent = parent.transform;
		// SetActive(true) calls WakeActive, which returns at once while a scene loads.
		obj.SetActive(active);
		return obj;
	}

	static BoxCollider2D Solid(string name, string tag, float x, float y)
	{
		GameObject obj = Obj(name, null);
		obj.tag = tag;
		obj.transform.position = new Vector3(x, y, 0);
		// The collider is a 1 by 1 box centred on the position unless its size is changed, which
		// is the box that Physics2D.Raycast tests.
		return obj.AddComponent<BoxCollider2D>();
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	static AudioClip Clip(string name) => new AudioClip { name = name };
}
