// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name;
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		internal static bool Alive(Object o) { return (object)o != null && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { return Alive(a) ? (object)a == b : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj, float delay = 0f) { World.DestroyLater(obj, delay); }
		public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.m_DontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return World.Active().SelectMany(g => g.m_Components).OfType<T>().FirstOrDefault();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, t => { t.position = position; t.rotation = rotation; });
		}

		private static T Instantiate<T>(T original, System.Action<Transform> place) where T : Object
		{
			// A Component passed here is copied alone and still points at the same GameObject,
			// with no new object and no Awake. Unity instead clones the component's whole
			// GameObject and returns the copy's component.
			T clone = (T)original.CloneObject();
			GameObject go = clone as GameObject;
			if (go != null)
			{
				place?.Invoke(go.transform);
				World.Awaken(go);
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_DontDestroy;
		private readonly Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inWorld)
		{
			this.name = name;
			m_Transform = Add(new Transform());
			if (inWorld)
				World.s_Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		internal bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == m_Active)
				return;
			if (!value)
				World.Disable(this);
			m_Active = value;
			if (value)
				World.Awaken(this, true);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Add(new T());
			// While a scene is being built, Awake is deferred to the end of the build, whereas
			// Unity's AddComponent on an active object calls Awake at once.
			if (!World.s_Loading)
				World.Awaken(this);
			return c;
		}

		internal T Add<T>(T c) where T : Component
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>()
		{
			T c = GetComponent<T>();
			foreach (Transform child in transform)
				if (c == null && child.gameObject.m_Active)
					c = child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		/// <summary>
		/// Only a plain name matches here; Unity's Find also accepts a hierarchy path such as
		/// "Parent/Child".
		/// </summary>
		public static GameObject Find(string name) { return World.Active().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, whereas Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return World.Active().FirstOrDefault(g => g.tag == tag); }

		internal override Object CloneObject()
		{
			GameObject clone = Copy();
			clone.name = name + "(Clone)";
			return clone;
		}

		private GameObject Copy()
		{
			GameObject clone = new GameObject(name) { tag = tag, layer = layer, m_Active = m_Active };
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (Component c in m_Components.Where(c => !(c is Transform)))
				clone.Add(c.CloneFor(clone));
			foreach (Transform child in transform)
				child.gameObject.Copy().transform.SetParent(clone.transform, false);
			return clone;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.m_GameObject = owner;
			c.m_Awoken = c.m_Started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (value == m_Enabled)
					return;
				m_Enabled = value;
				if (m_Awoken && gameObject.activeInHierarchy)
					World.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			c.Step();
			World.s_Coroutines.Add(c);
			return c;
		}

		public void StopAllCoroutines() { World.s_Coroutines.ForEach(c => c.m_Done |= c.m_Owner == this); }
	}
}
