// Stand-in for Unity's services, assets, sound, animation, attributes and waits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// A fixed step here, unlike Unity, where deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return World.k_Step; } }
		public static float realtimeSinceStartup { get { return World.s_Time; } }
	}

	public static class Input
	{
		/// <summary>
		/// An axis or button not set gives 0 or false here; Unity throws an ArgumentException for
		/// names not set up in its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) { return World.s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButtonDown(string buttonName) { return World.s_ButtonsDown.Contains(buttonName); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing here; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		private static string s_DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(s_DataPath); return s_DataPath; }
			// Settable here; in Unity persistentDataPath is read-only.
			set { s_DataPath = value; }
		}

		public static void Quit() { World.s_Quit = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process here, unlike Unity, which keeps them on disk
		/// between runs.
		/// </summary>
		private static readonly Dictionary<string, string> s_Strings = new Dictionary<string, string>();

		public static string GetString(string key) { return s_Strings.TryGetValue(key, out string v) ? v : string.Empty; }
		public static void SetString(string key, string value) { s_Strings[key] = value; }
	}

	// Reads Resources/<path>.json, .wav or .prefab beside the build.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".json"))
				return new TextAsset { name = name, text = File.ReadAllText(file + ".json") };
			if (File.Exists(file + ".wav"))
			{
				byte[] wav = File.ReadAllBytes(file + ".wav");
				return new AudioClip { name = name, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
			}
			if (!File.Exists(file + ".prefab"))
				return null;
			GameObject template = new GameObject(name, false);
			// Types come from this assembly and those that use it, such as the game's.
			IEnumerable<Type> types = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine"))
				.SelectMany(a => a.GetTypes());
			foreach (string line in File.ReadAllLines(file + ".prefab").Where(l => l.Trim() != string.Empty))
				template.Add((Component)Activator.CreateInstance(types.First(t => t.Name == line.Trim() && typeof(Component).IsAssignableFrom(t))));
			return template;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		private bool m_Playing;
		private float m_StartTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying { get { return m_Playing && clip != null && (loop || World.s_Time < m_StartTime + clip.length); } }

		public void Play()
		{
			m_Playing = true;
			m_StartTime = World.s_Time;
			// Only logs the clip name and volume; no sound is output, unlike Unity.
			Debug.Log("sound: " + (clip != null ? clip.name : "none") + " volume " + volume);
		}

		public void Stop() { m_Playing = false; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return World.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
	}

	public class Avatar : Object { }
	public class Sprite : Object { }

	public class Animator : Behaviour
	{
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public Avatar avatar;

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool v) && v; }

		internal override Component CloneFor(GameObject owner)
		{
			Animator a = (Animator)base.CloneFor(owner);
			a.m_Bools = new Dictionary<string, bool>(m_Bools);
			return a;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	// What a coroutine may wait on; the frame loop resumes it once Waiting is false.
	public class YieldInstruction
	{
		internal virtual bool Waiting { get { return false; } }
	}

	public class WaitForSeconds : YieldInstruction
	{
		private readonly float m_End;

		public WaitForSeconds(float seconds) { m_End = World.s_Time + seconds; }

		internal override bool Waiting { get { return World.s_Time < m_End - 1e-4f; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		private readonly IEnumerator m_Routine;
		private object m_Wait;
		private int m_Frame = -1;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Routine = routine; }

		internal override bool Waiting { get { return !m_Done; } }

		// Runs the routine to its next yield, once a frame at the most; stops with its owner.
		internal void Step()
		{
			m_Done |= !m_Owner;
			YieldInstruction wait = m_Wait as YieldInstruction;
			if (m_Done || m_Frame == World.s_Frame || (wait != null && wait.Waiting))
				return;
			m_Frame = World.s_Frame;
			try
			{
				m_Done = !m_Routine.MoveNext();
				m_Wait = m_Routine.Current;
			}
			catch (Exception e)
			{
				m_Done = true;
				Debug.Log(e);
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal int m_Frames;

		public bool allowSceneActivation = true;
		public bool isDone;
		public float progress;

		internal override bool Waiting { get { return !isDone; } }
	}
}
