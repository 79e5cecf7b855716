// Stand-in for the Unity engine (UnityEngine), not Unity itself: the frame loop that sends the
// scripts their messages, Invoke and coroutines, time, logging, the platform and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Does Unity's part for the start and the tests: Frame runs one frame of 0.02 s, Run runs
	/// frames for that many seconds.
	/// </summary>
	public static class Engine
	{
		internal const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static double now, fixedNow, realNow;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until, realUntil;
			public AsyncOperation load;
			public int frame;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Every frame is 0.02 s scaled by timeScale, unlike Unity, where deltaTime follows the
			// real frame length.
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			realNow += step;
			while (fixedNow + step <= now + 1e-6)
			{
				fixedNow += step;
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			foreach (var i in invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(i);
				if (i.owner)
					Send(i.owner, i.method, true);
			}
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.frame != Time.frameCount && now + 1e-6 >= r.until && realNow + 1e-6 >= r.realUntil && (r.load == null || r.load.isDone))
					Advance(r);
			}
			Each("LateUpdate");
			foreach (var d in destroys.Where(d => d.due <= now + 1e-6).ToList())
			{
				destroys.Remove(d);
				if (d.target)
				{
					d.target.transform.Attach(null);
					Kill(d.target);
				}
			}
			UnityEngine.SceneManagement.SceneManager.Step();
		}

		static void Each(string message)
		{
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (!mb || !mb.enabled || !go.activeInHierarchy)
						continue;
					if (!mb.started)
					{
						mb.started = true;
						Send(mb, "Start");
					}
					if (mb && mb.enabled && go.activeInHierarchy)
						Send(mb, message);
				}
		}

		/// <summary>Calls a message by name, public or private; an exception is printed and the game goes on.</summary>
		internal static void Send(MonoBehaviour mb, string message, bool invoked = false, params object[] args)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m))
				methods[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
			{
				if (invoked)
					Debug.LogError("Trying to Invoke method: " + type.Name + "." + message + " couldn't be called.");
				return;
			}
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + message);
			}
		}

		/// <summary>Sends a message to every script of an object.</summary>
		internal static void SendAll(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				Send(mb, message, false, arg);
		}

		/// <summary>Awake for each script of an active object tree that has not had it, once its scene is built.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToList())
				if (!c.awoken)
				{
					c.awoken = true;
					if (c is MonoBehaviour mb)
						Send(mb, "Awake");
				}
			foreach (Transform child in go.transform.children.ToList())
				Wake(child.gameObject);
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			objects.Remove(go);
			go.transform.children.ForEach(c => Kill(c.gameObject));
		}

		/// <summary>Destroys every object, as loading a scene does.</summary>
		internal static void Clear()
		{
			objects.ToList().ForEach(Kill);
			invokes.Clear();
			destroys.Clear();
			routines.Clear();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			r.frame = Time.frameCount;
			if (!r.steps.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.until = r.steps.Current is WaitForSeconds w ? now + w.seconds : 0;
			r.realUntil = r.steps.Current is WaitForSecondsRealtime rw ? realNow + rw.seconds : 0;
			r.load = r.steps.Current as AsyncOperation;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static int frameCount;
		public static float time => (float)Engine.now;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		/// <summary>The game's platform.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		/// <summary>
		/// Prints the URL, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Ints and floats by key; Save writes them to a file in the working directory that the next run reads.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		static PlayerPrefs()
		{
			if (!File.Exists(file))
				return;
			foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')))
				if (f[0] == "int")
					ints[f[1]] = int.Parse(f[2]);
				else
					floats[f[1]] = float.Parse(f[2], CultureInfo.InvariantCulture);
		}

		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static float GetFloat(string key) => floats.TryGetValue(key, out float v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void SetFloat(string key, float value) => floats[key] = value;

		public static void DeleteAll()
		{
			ints.Clear();
			floats.Clear();
		}

		/// <summary>
		/// Only this call writes the file; Unity also saves prefs when the application quits, which
		/// this stub does not.
		/// </summary>
		public static void Save() => File.WriteAllLines(file, ints.Select(p => "int\t" + p.Key + "\t" + p.Value)
			.Concat(floats.Select(p => "float\t" + p.Key + "\t" + p.Value.ToString(CultureInfo.InvariantCulture))));
	}
}
