// Stand-in for Unity's UI, events and scene management: state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Listeners.Add(call); }
		public void RemoveAllListeners() { m_Listeners.Clear(); }
		public void Invoke() { foreach (UnityAction l in m_Listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation load = new AsyncOperation { m_Scene = sceneName };
			World.s_Loads.Add(load);
			return load;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = new Color(0, 0, 0, 1);
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Behaviour
	{
		private bool m_IsOn;

		public UnityEvent onValueChanged = new UnityEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (value == m_IsOn)
					return;
				m_IsOn = value;
				// Listeners get no argument here, unlike Unity's Toggle, whose onValueChanged
				// passes the new bool.
				onValueChanged.Invoke();
			}
		}
	}

	public class VerticalLayoutGroup : Behaviour { }
	public class CanvasRenderer : Component { }
}
