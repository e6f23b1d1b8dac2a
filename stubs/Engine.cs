// Stand-in for the Unity engine's player loop: it keeps the scene's objects, sends the lifecycle
// and mouse messages, runs coroutines and invokes, and advances simulated time by 0.02 s a frame.
// Unity cannot run here; the example program calls Frame() in its place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		public static int frame;
		public static bool quit;
		public static Action<string> output = Console.WriteLine;
		public static Action<int> sceneBuilder;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Coroutine> repeats = new List<Coroutine>();
		internal static int levelToLoad = -1;
		static Collider hover, pressed;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Log(object message)
		{
			output(message == null ? "Null" : message.ToString());
		}

		/// <summary>A fresh start of the program: no objects, time 0, no input, prefs read again.</summary>
		public static void Reset()
		{
			Load(-1);
			frame = 0;
			quit = false;
			Input.Clear();
			PlayerPrefs.values = null;
			Random.rng = new System.Random(1);
			FB.IsLoggedIn = false;
		}

		/// <summary>Destroys the scene's objects, then builds scene index (none when negative).</summary>
		public static void Load(int index)
		{
			objects.Clear();
			routines.Clear();
			repeats.Clear();
			hover = pressed = null;
			GUI.lastFrame.Clear();
			if (index >= 0)
				sceneBuilder(index);
		}

		public static void Frame()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.initialized && go.activeInHierarchy)
					Enable(go);
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b)
						all.Add(b);
			foreach (MonoBehaviour b in all)
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in all)
				if (Runs(b))
					Call(b, "FixedUpdate", null);
			MouseMessages();
			foreach (MonoBehaviour b in all)
				if (Runs(b))
					Call(b, "Update", null);
			foreach (Coroutine r in routines.ToArray())
				if (!r.done && r.frame <= frame && Time.time >= r.time - 0.0001f)
					r.Step();
			routines.RemoveAll(r => r.done);
			foreach (Coroutine r in repeats.ToArray())
				if (Time.time >= r.time - 0.0001f && r.owner.gameObject.activeInHierarchy)
				{
					r.time += r.rate;
					Call(r.owner, r.method, null);
				}
			// As in Unity, a mouse release gets a pass of OnGUI of its own before the repaint.
			for (int pass = Input.GetMouseButtonUp(0) ? 0 : 1; pass < 2; pass++)
			{
				GUI.repaint = pass == 1;
				GUI.drawn.Clear();
				foreach (MonoBehaviour b in all)
					if (Runs(b))
						Call(b, "OnGUI", null);
			}
			GUI.lastFrame.Clear();
			GUI.lastFrame.AddRange(GUI.drawn);
			Input.EndFrame();
			frame++;
			if (levelToLoad >= 0)
			{
				int index = levelToLoad;
				levelToLoad = -1;
				Load(index);
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.enabled && b.awoken && b.gameObject.activeInHierarchy;
		}

		/// <summary>An object that has just become live: Awake, Main and OnEnable the first time,
		/// OnEnable after that; its default animation plays.</summary>
		internal static void Enable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b)
				{
					if (!b.awoken)
					{
						b.awoken = true;
						Call(b, "Awake", null);
						Call(b, "Main", null);
					}
					if (b.enabled)
						Call(b, "OnEnable", null);
				}
				else if (c is Animation a && a.playAutomatically)
					a.Play();
			}
			go.initialized = true;
		}

		static void MouseMessages()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			Collider over = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, ~0) ? hit.collider : null;
			if (over != hover)
			{
				if (hover != null)
					Send(hover.gameObject, "OnMouseExit", null, false);
				hover = over;
				if (over != null)
					Send(over.gameObject, "OnMouseEnter", null, false);
			}
			if (Input.GetMouseButtonDown(0) && over != null)
			{
				pressed = over;
				Send(over.gameObject, "OnMouseDown", null, false);
			}
			if (pressed != null && Input.GetMouseButton(0))
				Send(pressed.gameObject, "OnMouseDrag", null, false);
			if (pressed != null && Input.GetMouseButtonUp(0))
			{
				Send(pressed.gameObject, "OnMouseUp", null, false);
				pressed = null;
			}
		}

		internal static void Send(GameObject go, string name, object value, bool requireReceiver)
		{
			if (!go.activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && Call(b, name, value))
					received = true;
			if (!received && requireReceiver)
				Log("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Calls the method of that name, of any access; one that returns IEnumerator starts
		/// as a coroutine. False when the behaviour has no such method.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator e)
					b.StartCoroutine(e);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
			return methods[(type, name)] = found;
		}

		internal static void Report(Exception e)
		{
			Log("Exception: " + e.GetType().Name + ": " + e.Message);
		}
	}

	/// <summary>A running coroutine, or a repeating invoke.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal int frame;
		internal float time, rate;
		internal bool done;

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Engine.Report(e);
				done = true;
				return;
			}
			frame = Engine.frame + 1;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			time = wait == null ? 0 : Time.time + wait.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.frame * Engine.step; } }
		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log(message);
		}
	}
}
