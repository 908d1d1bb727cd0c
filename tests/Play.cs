using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the scripts' statics are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, drives it with the example's commands and reads what a player sees.
/// </summary>
public abstract class Play
{
	protected readonly string prefsFile = Path.GetTempFileName();

	/// <summary>
	/// A new start with these lines in the prefs file.
	/// </summary>
	protected string Start(params string[] prefs)
	{
		File.WriteAllLines(prefsFile, prefs);
		return Restart();
	}

	/// <summary>
	/// The game started again on the same prefs file, its statics as a new process has them.
	/// </summary>
	protected string Restart()
	{
		PanelHelper.isSound = PanelHelper.isMusic = PanelHelper.isVibrate = false;
		StaticHelper.isFinish = trajectoryScript.isMouseDown = TransformCamera.transformIs = false;
		UnityEngine.Random.InitState(0);
		return Capture(() => Host.Start(prefsFile));
	}

	protected string Level(int level, params string[] prefs)
	{
		Start(prefs);
		return Do("click PanelHelper.LevelChangerButton " + level);
	}

	protected string Do(params string[] commands) => Capture(() =>
	{
		foreach (var command in commands) Host.Run(command);
	});

	/// <summary>
	/// Presses and releases the ball in place: a try used and no shot.
	/// </summary>
	protected void UseTries(int tries)
	{
		for (int i = 0; i < tries; i++) Do("press 0 0", "release");
	}

	static string Capture(Action action)
	{
		var output = new StringWriter();
		TextWriter before = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(before);
		}
		return output.ToString();
	}

	protected static GameObject Obj(string name) => Engine.objects.Find(o => o.name == name);

	protected static bool Shown(string name) => Obj(name) != null && Obj(name).activeInHierarchy;

	protected static string Text(string name) => Obj(name).GetComponent<Text>().text;

	protected static string Sprite(string name) => Obj(name).GetComponent<SpriteRenderer>().sprite.name;

	protected static Vector3 Position(string name) => Obj(name).transform.position;

	protected static Rigidbody2D Body => Obj("Ball").GetComponent<Rigidbody2D>();

	protected static trajectoryScript Game => Obj("Ball").GetComponent<trajectoryScript>();

	protected string SavedPrefs => File.ReadAllText(prefsFile);

	protected static void Near(float x, float y, Vector3 actual)
	{
		Assert.Equal(x, actual.x, 2);
		Assert.Equal(y, actual.y, 2);
	}
}
