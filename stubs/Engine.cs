// Stand-in for Unity's player loop: not Unity. It holds the loaded scene's objects, which the host in
// example/ builds in code, and runs them frame by frame, calling the scripts' messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;

		/// <summary>
		/// The host's builder for the scene with a build index, and how many scenes the build holds.
		/// </summary>
		public static Action<int> buildScene;
		public static int sceneCount;

		/// <summary>
		/// The screen's size in pixels.
		/// </summary>
		public static float screenWidth = 1920;
		public static float screenHeight = 1080;

		/// <summary>
		/// Set by Application.Quit: the host's loop ends.
		/// </summary>
		public static bool quitRequested;

		/// <summary>
		/// The loaded scene's objects, in the order they were made.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();

		internal static int activeScene;
		internal static int frameCount;
		static int sceneToLoad = -1;
		static bool loading;
		static GameObject mouseTarget;
		static readonly List<GameObject> toDestroy = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<string> errorsShown = new HashSet<string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int wakeFrame;
		}

		/// <summary>
		/// Loads a scene at once: the old objects go, the host builds the new ones and their scripts wake.
		/// </summary>
		public static void Load(int buildIndex)
		{
			foreach (var obj in objects) obj.destroyed = true;
			objects.Clear();
			routines.Clear();
			toDestroy.Clear();
			mouseTarget = null;
			activeScene = buildIndex;
			loading = true;
			buildScene(buildIndex);
			loading = false;
			WakeActive();
		}

		internal static void LoadAtEndOfFrame(int buildIndex)
		{
			if (buildIndex < 0 || buildIndex >= sceneCount) Console.WriteLine("error: scene " + buildIndex + " is not in the build");
			else sceneToLoad = buildIndex;
		}

		/// <summary>
		/// Runs one frame; true when a scene was loaded at its end.
		/// </summary>
		public static bool Frame()
		{
			RunStarts();
			MouseMessages();
			Send("FixedUpdate");
			Physics2D.Step();
			RunStarts();
			Send("Update");
			foreach (var routine in routines.ToArray())
			{
				if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (frameCount >= routine.wakeFrame) Step(routine);
			}

			foreach (var obj in toDestroy) Remove(obj);
			toDestroy.Clear();
			Input.EndFrame();
			frameCount++;
			if (sceneToLoad < 0) return false;
			Load(sceneToLoad);
			sceneToLoad = -1;
			return true;
		}

		internal static void Destroy(GameObject obj) => toDestroy.Add(obj);

		static void Remove(GameObject obj)
		{
			obj.destroyed = true;
			objects.Remove(obj);
			foreach (var child in objects.ToArray())
				if ((object)child.transform.parent == obj.transform) Remove(child);
		}

		internal static void WakeActive()
		{
			if (loading) return;
			foreach (var behaviour in Behaviours())
			{
				if (behaviour.awoken) continue;
				behaviour.awoken = true;
				Call(behaviour, "Awake", null);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			var found = new List<MonoBehaviour>();
			foreach (var obj in objects.ToArray())
				if (obj.activeInHierarchy)
					foreach (var component in obj.components)
						if (component is MonoBehaviour behaviour) found.Add(behaviour);
			return found;
		}

		static void RunStarts()
		{
			foreach (var behaviour in Behaviours())
			{
				if (behaviour.started || !behaviour.gameObject.activeInHierarchy) continue;
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
		}

		static void Send(string message)
		{
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour.gameObject.activeInHierarchy) Call(behaviour, message, null);
		}

		/// <summary>
		/// OnMouseDown goes to the object whose collider lies under the pointer as the button goes down,
		/// OnMouseUp to that same object as it comes up.
		/// </summary>
		static void MouseMessages()
		{
			if (Input.GetMouseButtonDown(0) && Camera.main != null)
			{
				Collider2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero).collider;
				mouseTarget = hit == null ? null : hit.gameObject;
				if (mouseTarget != null) mouseTarget.SendMessage("OnMouseDown", null);
			}
			else if (Input.GetMouseButtonUp(0) && mouseTarget != null)
			{
				mouseTarget.SendMessage("OnMouseUp", null);
				mouseTarget = null;
			}
		}

		/// <summary>
		/// Calls a script's method by name, private or public; an exception is printed, each distinct one once.
		/// </summary>
		public static void Call(MonoBehaviour behaviour, string method, object argument)
		{
			var key = (behaviour.GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo info))
				methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) return;
			try
			{
				info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, behaviour.GetType().Name + "." + method);
			}
		}

		static void Report(Exception e, string where)
		{
			string line = e.GetType().Name + " in " + where + ": " + e.Message;
			if (errorsShown.Add(line)) Console.WriteLine(line);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
				{
					routines.Remove(routine);
					return;
				}
			}
			catch (Exception e)
			{
				routines.Remove(routine);
				Report(e, routine.owner.GetType().Name + " coroutine");
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.wakeFrame = frameCount + (wait == null ? 1 : Math.Max(1, (int)Math.Round(wait.seconds / frameTime)));
		}
	}
}
