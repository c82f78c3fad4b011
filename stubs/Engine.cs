// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, messages, scene
// loading, time, input, saved settings and the log. Engine is the host's side: the host registers
// its scene builders, wires what it builds and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The builders of the scenes, by level number.</summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		/// <summary>Lets a script's exception through instead of logging it, as tests want.</summary>
		public static bool rethrow;
		internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static int nextLevel = -1;
		private static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static double now;

		/// <summary>Every component of a kind on an active object.</summary>
		public static T[] Live<T>() where T : Component
			=> objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		/// <summary>
		/// One frame: Awake then Start of the scripts added since the last frame, FixedUpdate,
		/// the physics step, Update, coroutines, animation, LateUpdate, then the destroys and a
		/// pending level load.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Time.frameCount++;
			Input.Advance();
			pending.RemoveAll(b => !b);
			MonoBehaviour[] ready = pending.Where(b => b.gameObject.activeInHierarchy).ToArray();
			foreach (MonoBehaviour b in ready) Call(b, "Awake", null);
			foreach (MonoBehaviour b in ready)
			{
				pending.Remove(b);
				b.started = true;
				Call(b, "Start", null);
			}
			Pass("FixedUpdate");
			foreach (Rigidbody body in Live<Rigidbody>()) body.Step(Time.deltaTime);
			foreach (NavMeshAgent agent in Live<NavMeshAgent>()) agent.Step(Time.deltaTime);
			Pass("Update");
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.owner) routines.Remove(c);
				else if (c.owner.gameObject.activeInHierarchy && c.frame < Time.frameCount && now >= c.wake - 1e-4) Resume(c);
			}
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			Pass("LateUpdate");
			foreach (var d in doomed.ToArray())
			{
				if (d.at > now + 1e-4) continue;
				doomed.Remove(d);
				DestroyNow(d.obj);
			}
			if (nextLevel >= 0) Load(nextLevel);
		}

		/// <summary>Runs the frames of the given seconds at full time scale.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Frame();
		}

		/// <summary>Clears the scene but what is kept with DontDestroyOnLoad, then builds the level.</summary>
		public static void Load(int level)
		{
			nextLevel = -1;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) DestroyNow(o);
			Application.loadedLevel = level;
			if (scenes.TryGetValue(level, out Action build)) build();
			else Debug.LogError("Level " + level + " is not registered");
		}

		/// <summary>Empties everything, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) DestroyNow(o);
			pending.Clear();
			routines.Clear();
			doomed.Clear();
			nextLevel = -1;
			now = Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Input.held.Clear();
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Debug.log.Clear();
			Debug.isDebugBuild = true;
		}

		private static void Pass(string method)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, method, null);
		}

		/// <summary>
		/// Calls the script's method by name with the value converted to its parameter's type; a
		/// method that returns IEnumerator starts as a coroutine. False when there is no such method.
		/// </summary>
		internal static bool Call(MonoBehaviour b, string method, object value)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
				methods[(type, method)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if (m == null) return false;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = parameters.Length == 0 ? null : new[] { Convert(value, parameters[0].ParameterType) };
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
			}
			return true;
		}

		private static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			return type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);
		}

		private static void Fail(Exception e)
		{
			if (rethrow) ExceptionDispatchInfo.Throw(e);
			Debug.LogError(e);
		}

		internal static void Send(IEnumerable<GameObject> to, string method, object value, SendMessageOptions options)
		{
			bool heard = false;
			foreach (GameObject o in to.Where(o => o.activeInHierarchy).ToArray())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
					heard |= b && Call(b, method, value);
			if (!heard && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>Runs the routine up to its first yield now, the rest in later frames.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Resume(c);
			return c;
		}

		private static void Resume(Coroutine c)
		{
			c.frame = Time.frameCount;
			routines.Remove(c);
			try
			{
				if (!c.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Fail(e);
				return;
			}
			c.wake = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
			routines.Add(c);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add((obj, now + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj || obj is Transform) return;
			obj.destroyed = true;
			if (obj is GameObject o)
			{
				foreach (Transform child in o.transform) DestroyNow(child.gameObject);
				o.components.ForEach(c => c.destroyed = true);
				o.transform.pParent?.children.Remove(o.transform);
				objects.Remove(o);
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wake;
		internal int frame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>The level is built at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.nextLevel = index;
	}

	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position;
	}

	/// <summary>The host sets the held keys, the touches and the acceleration between frames.</summary>
	public static class Input
	{
		public static readonly HashSet<string> held = new HashSet<string>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		private static HashSet<string> pLast = new HashSet<string>(), pDown = new HashSet<string>(), pUp = new HashSet<string>();

		internal static void Advance()
		{
			pDown = new HashSet<string>(held.Except(pLast));
			pUp = new HashSet<string>(pLast.Except(held));
			pLast = new HashSet<string>(held);
		}

		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => pDown.Contains(name);
		public static bool GetKeyUp(string name) => pUp.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(Name(key));
		public static bool GetKeyUp(KeyCode key) => GetKeyUp(Name(key));
		/// <summary>The arrows go by the names "up", "down", "right" and "left".</summary>
		private static string Name(KeyCode key) => key.ToString().Replace("Arrow", "").ToLowerInvariant();
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static void DeleteAll() => ints.Clear();
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo
	{
		public static int processorCount = Environment.ProcessorCount;
	}

	/// <summary>Keeps what is logged; errors are written to the console's error stream too.</summary>
	public static class Debug
	{
		public static readonly List<string> log = new List<string>();
		/// <summary>Set by the host; the example and the tests run as a development build.</summary>
		public static bool isDebugBuild = true;

		public static void Log(object message) => log.Add("" + message);

		public static void LogError(object message)
		{
			Log("Error: " + message);
			Console.Error.WriteLine("Error: " + message);
		}
	}
}
