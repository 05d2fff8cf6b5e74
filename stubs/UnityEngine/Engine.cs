// A stand-in for the Unity engine, which isn't available here: its static services and the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>
	/// Here unscaledDeltaTime and fixedDeltaTime are fixed at Step, and fixedDeltaTime can't be
	/// set. In Unity the former is measured and the latter is settable.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		public static float unscaledDeltaTime => Engine.Step;
		public static float fixedDeltaTime => Engine.Step;
		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	public static class Input
	{
		internal static HashSet<string> down = new HashSet<string>();
		/// <summary>
		/// An unknown name gives false here, unlike Unity, which throws for a button that is not
		/// set up.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static void SetResolution(int width, int height, bool fullscreen) => (Screen.width, Screen.height) = (width, height);
	}

	// Kept in memory for as long as the program runs.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) => LoadLevel(Engine.scenes[index].name);
		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.Any(s => s.name == name)) Debug.LogError("Level '" + name + "' is not in the build");
			else if (Engine.inFrame) Engine.pending = name;
			else Engine.Load(name);
		}
	}

	/// <summary>
	/// The host's side: the scenes in build order, each with the code that builds it, and the frame loop.
	/// </summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(float at, MonoBehaviour owner, Action act)> later = new List<(float, MonoBehaviour, Action)>();
		static HashSet<string> pressed = new HashSet<string>();
		internal static bool inFrame;
		internal static string pending;

		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		// The button is down during the next frame.
		public static void Press(string buttonName) => pressed.Add(buttonName);
		internal static void Later(float t, MonoBehaviour owner, Action act) => later.Add((Time.time + t, owner, act));
		internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();
		static List<MonoBehaviour> Scripts(GameObject g) => g.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
		static void Each(string method) { foreach (var s in Active().SelectMany(Scripts).Where(s => s.started)) s.Call(method); }

		internal static void Load(string name)
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear();
			later.Clear();
			Application.loadedLevel = scenes.FindIndex(s => s.name == name);
			Application.loadedLevelName = name;
			scenes[Application.loadedLevel].build();
		}

		public static void Frame()
		{
			inFrame = true;
			(Input.down, pressed) = (pressed, new HashSet<string>());
			foreach (var s in Active().SelectMany(Scripts).Where(s => !s.started).ToList())
			{
				s.started = true;
				s.Call("Start");
			}
			// FixedUpdate runs exactly once a frame here; in Unity the count depends on elapsed
			// time.
			Each("FixedUpdate");
			var bodies = Active().Where(g => g.rigidbody).ToList();
			// Bodies move only by their velocity here, with no gravity, drag or collisions, unlike
			// Unity's physics.
			foreach (var b in bodies) b.transform.position += b.rigidbody.velocity * Time.deltaTime;
			foreach (var trigger in Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.isTrigger).ToList())
				foreach (var b in bodies.Where(b => b != trigger.gameObject && trigger.Holds(b.transform.position)))
					foreach (var s in Scripts(trigger.gameObject).Where(s => s.started)) s.Call("OnTriggerStay", b.GetComponent<Collider>());
			Each("Update");
			Each("LateUpdate");
			Time.time += Time.deltaTime;
			for (var due = Due(); due.act != null; due = Due())
			{
				later.Remove(due);
				if (due.owner == null || due.owner) due.act();
			}
			inFrame = false;
			var next = pending;
			pending = null;
			if (next != null) Load(next);
		}

		// The earliest call that is due, allowing for rounding in the sum of frame times.
		static (float at, MonoBehaviour owner, Action act) Due() => later.Where(l => l.at <= Time.time + 0.001f).OrderBy(l => l.at).FirstOrDefault();
	}
}
