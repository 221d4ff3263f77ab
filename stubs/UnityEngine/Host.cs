// Stand-in for Unity's player loop: the objects, script messages, frames, destroys and scene loads.
// Host is not Unity's: it holds the few calls that the program playing Unity's part makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static void RegisterScene(string name, Action build) { World.s_Scenes[name] = build; }

		// Builds the first scene, with what before adds to it.
		public static void LoadFirstScene(string name, Action before = null)
		{
			World.Build(name, before);
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !World.s_Quit; i++)
				World.Frame();
		}

		public static void SetAxis(string name, float value) { World.s_Axes[name] = value; }
		public static void PressButton(string name) { World.s_ButtonsPressed.Add(name); }
		public static bool quitRequested { get { return World.s_Quit; } }

		// Starts afresh: no objects, waits, input or loads; the scene builders stay.
		public static void Reset()
		{
			foreach (GameObject g in World.s_Objects)
			{
				g.m_Destroyed = true;
				g.m_Components.ForEach(c => c.m_Destroyed = true);
			}
			World.s_Objects.Clear();
			World.s_Coroutines.Clear();
			World.s_Destroys.Clear();
			World.s_Loads.Clear();
			World.s_Axes.Clear();
			World.s_ButtonsPressed.Clear();
			World.s_Quit = false;
			Physics.Reset();
		}
	}

	internal static class World
	{
		/// <summary>
		/// Each frame advances the clock by this fixed 0.02 s, whereas Unity's frame time varies
		/// from frame to frame.
		/// </summary>
		internal const float k_Step = 0.02f;
		internal static int s_Frame;
		internal static float s_Time { get { return s_Frame * k_Step; } }
		internal static bool s_Quit;
		internal static bool s_Loading;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<(Object, float)> s_Destroys = new List<(Object, float)>();
		internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> s_ButtonsPressed = new HashSet<string>();
		internal static HashSet<string> s_ButtonsDown = new HashSet<string>();

		private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Active() { return s_Objects.Where(g => g.activeInHierarchy).ToList(); }

		private static IEnumerable<MonoBehaviour> Scripts(GameObject g) { return g.m_Components.OfType<MonoBehaviour>().ToList(); }

		private static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)));
		}

		// A message is found by name whatever its access, the most derived declaration winning.
		internal static void Send(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!s_Methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				s_Methods[(type, message)] = method;
			}
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		internal static void SendAll(GameObject g, string message, params object[] args)
		{
			foreach (MonoBehaviour s in Scripts(g))
				if (s.enabled && s.m_Awoken && !s.m_Destroyed)
					Send(s, message, args);
		}

		// Awake once when first active, then OnEnable; reactivated scripts get OnEnable again.
		internal static void Awaken(GameObject root, bool reactivated = false)
		{
			foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy).ToList())
				foreach (MonoBehaviour s in Scripts(g))
				{
					bool first = !s.m_Awoken;
					s.m_Awoken = true;
					if (first)
						Send(s, "Awake");
					if (s.enabled && g.activeInHierarchy && (first || reactivated))
						Send(s, "OnEnable");
				}
		}

		internal static void Disable(GameObject root)
		{
			foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy).ToList())
				SendAll(g, "OnDisable");
		}

		internal static void DestroyLater(Object obj, float delay) { s_Destroys.Add((obj, s_Time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
				return;
			// The scripts destroy only GameObjects.
			GameObject root = (GameObject)obj;
			Disable(root);
			foreach (GameObject g in Tree(root).ToList())
			{
				foreach (MonoBehaviour s in Scripts(g).Where(s => s.m_Awoken))
					Send(s, "OnDestroy");
				g.m_Destroyed = true;
				g.m_Components.ForEach(c => c.m_Destroyed = true);
				s_Objects.Remove(g);
			}
			root.transform.SetParent(null, false);
		}

		// Runs the builder; the new objects wake after it returns, as a loaded scene does.
		internal static void Build(string scene, Action before)
		{
			s_Loading = true;
			try
			{
				before?.Invoke();
				s_Scenes[scene]();
			}
			finally
			{
				s_Loading = false;
			}
			foreach (GameObject g in s_Objects.Where(g => g.transform.parent == null).ToList())
				Awaken(g);
			Debug.Log("scene: " + scene);
		}

		internal static void Frame()
		{
			s_Frame++;
			s_ButtonsDown = new HashSet<string>(s_ButtonsPressed);
			s_ButtonsPressed.Clear();
			foreach (GameObject g in Active())
				foreach (MonoBehaviour s in Scripts(g).Where(s => s.enabled && s.m_Awoken && !s.m_Started))
				{
					s.m_Started = true;
					Send(s, "Start");
				}
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it as many times as
			// fixed steps fit into the frame, possibly none.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (Coroutine c in s_Coroutines.ToList())
				c.Step();
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (AsyncOperation load in s_Loads.ToList())
				Load(load);
			foreach ((Object, float) due in s_Destroys.Where(d => d.Item2 <= s_Time + 1e-4f).ToList())
			{
				s_Destroys.Remove(due);
				DestroyNow(due.Item1);
			}
			s_ButtonsDown.Clear();
		}

		private static void Each(string message)
		{
			foreach (GameObject g in Active())
				foreach (MonoBehaviour s in Scripts(g).Where(s => s.m_Started))
					if (s.enabled && !s.m_Destroyed && g.activeInHierarchy)
						Send(s, message);
		}

		// A load takes a few frames; progress holds at 0.9 until activation is allowed.
		private static void Load(AsyncOperation load)
		{
			// Every load finishes on the third Frame after it is queued; in Unity the time depends
			// on the scene's work.
			if (++load.m_Frames < 3)
				return;
			load.progress = 0.9f;
			if (!load.allowSceneActivation)
				return;
			s_Loads.Remove(load);
			foreach (GameObject g in s_Objects.Where(g => g.transform.parent == null && !g.m_DontDestroy).ToList())
				DestroyNow(g);
			Build(load.m_Scene, null);
			load.progress = 1f;
			load.isDone = true;
		}
	}
}
