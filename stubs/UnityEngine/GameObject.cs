// Stand-in for the game engine's UnityEngine API (GameObject): a named node holding components, active flag,
// tag and layer; Awake/OnEnable run when it becomes active in hierarchy, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool mActive = true;
		[NonSerialized] internal bool mLive;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			var tr = new Transform();
			tr.mGameObject = this;
			components.Add(tr);
			if (live) { Engine.objects.Add(this); mLive = true; }
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.mParent)
					if (!t.mGameObject.mActive) return false;
				return true;
			}
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			mActive = value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.SelfAndDescendants()) t.mGameObject.mActive = value;
			Engine.Refresh(this);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			if (mLive) Engine.Activate(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }

		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			foreach (Transform t in transform.SelfAndDescendants())
				if (includeInactive || t.mGameObject.activeInHierarchy) list.AddRange(t.mGameObject.GetComponents(type));
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.mParent)
			{
				Component c = t.mGameObject.activeInHierarchy ? t.mGameObject.GetComponent(type) : null;
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) any |= Engine.Call(c, methodName, value, true);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		/// <summary>
		/// The options argument is ignored and every level is sent with DontRequireReceiver, so no
		/// error is logged when nothing handles the message, unlike Unity, which logs one under
		/// RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform; t != null; t = t.mParent) t.mGameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Options is ignored here too, so a broadcast that no object receives logs no error,
		/// unlike Unity under RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Transform t in transform.SelfAndDescendants().ToArray())
				if (t.mGameObject.activeInHierarchy) t.mGameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy) continue;
				if (name.Contains('/'))
				{
					string path = name.TrimStart('/');
					if (go.transform.parent == null && path.StartsWith(go.name + "/"))
					{
						Transform t = go.transform.Find(path.Substring(go.name.Length + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				}
				else if (go.name == name) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		/// <summary>
		/// An undefined tag gives an empty array here, so FindWithTag above gives null, unlike
		/// Unity, which throws for a tag that is not defined in the tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
