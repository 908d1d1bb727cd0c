// Stand-in for Unity's art, sound, animation, logging, PlayerPrefs and Application: not Unity. It shows no
// picture, plays no sound and runs no animation: each prints what it would do, a line each.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Art with a name and nothing to draw.
	/// </summary>
	public class Sprite : Object
	{
	}

	/// <summary>
	/// A sound with a name and nothing to play.
	/// </summary>
	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() => Console.WriteLine("sound: " + clip.name + " plays");

		public void Stop() => Console.WriteLine("sound: " + clip.name + " stops");

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine(FormattableString.Invariant($"sound: {clip.name} at {volumeScale}"));
	}

	public class Animation : Component
	{
		public void Play() => Console.WriteLine("animation: " + name + " plays");

		public void Play(string animation) => Console.WriteLine("animation: " + name + " plays " + animation);
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		/// <summary>
		/// Printed when the value changes.
		/// </summary>
		public void SetBool(string name, bool value)
		{
			bools.TryGetValue(name, out bool before);
			bools[name] = value;
			if (before != value) Console.WriteLine("animator: " + this.name + " " + name + " = " + value);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);

		public static void LogError(object message) => Console.WriteLine("error: " + message);
	}

	public static class Application
	{
		/// <summary>
		/// Saves PlayerPrefs, as quitting a player does, and asks the host's loop to end.
		/// </summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quitRequested = true;
		}
	}

	/// <summary>
	/// Values in memory; Save writes them to a plain key=value file that Open reads back.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		static string file;

		public static IEnumerable<KeyValuePair<string, int>> all => values;

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		/// <summary>
		/// The host: the values saved in the file, none if it is missing; null keeps them in memory only.
		/// </summary>
		public static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				string[] pair = line.Split('=');
				if (pair.Length == 2 && int.TryParse(pair[1], out int value)) values[pair[0]] = value;
			}
		}
	}
}
