// The host's part of the game: it loads the menu, runs the player loop and turns typed commands into
// touches, button clicks and collisions, printing what the game and the stand-ins print.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null && Run(line))
		{
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Starts the game as a player does: the saved PlayerPrefs are read and the menu loads.
	/// </summary>
	public static void Start(string prefsFile)
	{
		PlayerPrefs.Open(prefsFile);
		Engine.buildScene = Scenes.Build;
		Engine.sceneCount = Scenes.count;
		Engine.quitRequested = false;
		Input.SetMouse(Vector3.zero, false);
		Input.SetTouches();
		Engine.Load(0);
		Frame();
	}

	/// <summary>
	/// Runs one typed command; false for quit.
	/// </summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try
		{
			switch (words[0])
			{
				case "quit":
					PlayerPrefs.Save();
					return false;
				case "show":
					Show();
					return true;
				case "wait":
					for (int i = (int)Math.Round(Number(words, 1) / Engine.frameTime); i > 0 && !Engine.quitRequested; i--) Frame();
					return true;
				case "click":
					Click(words);
					break;
				case "press":
				case "drag":
					Input.SetMouse(ToScreen(Number(words, 1), Number(words, 2)), true);
					break;
				case "release":
					Input.SetMouse(Input.mousePosition, false);
					break;
				case "touch":
					Input.SetTouches(words.Length == 1 ? new Vector2[0] : new[] { new Vector2(Number(words, 1), Number(words, 2)), new Vector2(Number(words, 3), Number(words, 4)) });
					break;
				case "hit":
					Hit(words[1], words.Length > 2 ? Number(words, 2) : -1);
					break;
				case "coin":
					GameObject coin = Engine.objects.Find(o => o.tag == "stars" && o.activeInHierarchy);
					if (coin == null) throw new ArgumentException("no coin left");
					Ball().SendMessage("OnTriggerEnter2D", coin.GetComponent<BoxCollider2D>());
					break;
				case "dot":
					GameObject dot = Named("Dot (" + (int)Number(words, 1) + ")");
					if (words[2] != "in" && words[2] != "out") throw new ArgumentException("dot N in or dot N out");
					dot.SendMessage(words[2] == "in" ? "OnTriggerEnter2D" : "OnTriggerExit2D", Named("Ground").GetComponent<BoxCollider2D>());
					break;
				default:
					throw new ArgumentException("unknown command: " + words[0]);
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("? " + (e is ArgumentException ? e.Message : "bad argument in: " + line));
			return true;
		}
		Frame();
		return true;
	}

	/// <summary>
	/// One frame, and the first frame of a scene that loaded at its end, so that the new scene has started.
	/// </summary>
	static void Frame()
	{
		if (Engine.Frame()) Engine.Frame();
	}

	static float Number(string[] words, int index) => float.Parse(words[index], CultureInfo.InvariantCulture);

	static GameObject Named(string name) => Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no " + name + " in this scene");

	static GameObject Ball() => Named("Ball");

	/// <summary>
	/// A UI button as the inspector binds it: a public method of a script in the scene, with an int or none.
	/// </summary>
	static void Click(string[] words)
	{
		string[] target = words.Length > 1 ? words[1].Split('.') : new string[0];
		if (target.Length != 2) throw new ArgumentException("click Component.Method [int]");
		foreach (var obj in Engine.objects)
			foreach (var script in obj.GetComponents<MonoBehaviour>())
				if (script.GetType().Name == target[0] && script.GetType().GetMethod(target[1]) != null)
				{
					Engine.Call(script, target[1], words.Length > 2 ? (object)(int)Number(words, 2) : null);
					return;
				}
		throw new ArgumentException("no button for " + words[1] + " in this scene");
	}

	/// <summary>
	/// A world point as screen pixels through the main camera.
	/// </summary>
	static Vector3 ToScreen(float x, float y)
	{
		Camera camera = Camera.main ?? throw new ArgumentException("no camera in this scene");
		Vector3 viewport = camera.WorldToViewportPoint(new Vector3(x, y, 0));
		return new Vector3(viewport.x * Engine.screenWidth, viewport.y * Engine.screenHeight, 0);
	}

	/// <summary>
	/// The ball collides with the object of that tag, by default at its own speed; after the ground it rests.
	/// </summary>
	static void Hit(string tag, float speed)
	{
		GameObject other = Engine.objects.Find(o => o.tag == tag) ?? throw new ArgumentException("nothing tagged " + tag);
		GameObject ball = Ball();
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other, relativeVelocity = new Vector2(0, speed < 0 ? body.velocity.magnitude : speed) });
		if (tag != "ground") return;
		body.velocity = Vector2.zero;
		body.resting = true;
	}

	/// <summary>
	/// Prints each active object with what a player sees of it, if anything, then the PlayerPrefs.
	/// </summary>
	static void Show()
	{
		foreach (var obj in Engine.objects)
		{
			if (!obj.activeInHierarchy) continue;
			string seen = "";
			Text text = obj.GetComponent<Text>();
			if (text != null) seen += " \"" + text.text + "\"" + (text.color.Equals(Color.white) ? "" : text.color.Equals(Color.red) ? " in red" : " coloured");
			Image image = obj.GetComponent<Image>();
			if (image != null) seen += " image " + image.sprite?.name;
			Button button = obj.GetComponent<Button>();
			if (button != null) seen += button.interactable ? " interactable" : " locked";
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
			if (sprite != null) seen += " sprite " + sprite.sprite?.name + (sprite.enabled ? "" : " hidden") + " at " + obj.transform.position;
			Camera camera = obj.GetComponent<Camera>();
			if (camera != null) seen += " at " + obj.transform.position + " size " + camera.orthographicSize;
			Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
			if (body != null) seen += " velocity " + body.velocity;
			Console.WriteLine(obj.name + (seen == "" ? "" : ":" + seen));
		}
		string prefs = "";
		foreach (var pair in PlayerPrefs.all) prefs += " " + pair.Key + "=" + pair.Value;
		Console.WriteLine("prefs:" + prefs);
	}
}
