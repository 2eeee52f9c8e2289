// Stand-in for the game engine's UnityEngine API (the player loop): the host hooks Engine.Reset / Frame / Run / Objects,
// activation (Awake, OnEnable, OnDisable), Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, Destroy,
// message calls by reflection, Instantiate's deep clone, and Time on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			Resources.registry.Clear();
			Time.Reset();
			Input.Reset();
			Random.seed = 0;
		}

		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-5f; t += deltaTime) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 1f / 30f)
		{
			// A request under way takes real time: simulated frames, which run faster, wait for it up to their own length.
			System.Threading.SpinWait.SpinUntil(() => !WWW.UnderWay, (int)(deltaTime * 1000f));
			Time.Advance(deltaTime);
			StartPass();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				foreach (MonoBehaviour b in Running()) Call(b, "FixedUpdate", null, false);
				foreach (GameObject go in Objects) { Rigidbody r = go.mLive ? go.GetComponent<Rigidbody>() : null; if (r != null) r.Step(Time.fixedDeltaTime); }
				Time.inFixed = false;
				StartPass();
			}
			foreach (MonoBehaviour b in Running()) Call(b, "Update", null, false);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (!Call(i.owner, i.method, null, false)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.lastFrame != Time.frameCount && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in Running()) Call(b, "LateUpdate", null, false);
			foreach (var p in pendingDestroy.ToArray())
				if (p.Value <= Time.time + 1e-6f) { pendingDestroy.Remove(p); DestroyNow(p.Key); }
			Input.EndFrame();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return behaviours.ToArray().Where(b => b.started && b.mEnabled && !b.destroyed && b.mGameObject.mLive);
		}

		static void StartPass()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && b.mEnabled && !b.destroyed && b.mGameObject.mLive)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
		}

		// ---- activation

		internal static void Refresh(GameObject root)
		{
			foreach (Transform t in root.transform.SelfAndDescendants())
			{
				GameObject g = t.mGameObject;
				bool live = !g.destroyed && !g.isAsset && g.activeInHierarchy;
				if (live == g.mLive) continue;
				g.mLive = live;
				foreach (Component c in g.components.ToArray())
					if (live) Activate(c); else Deactivate(c);
			}
		}

		internal static void Activate(Component c)
		{
			var b = c as Behaviour;
			if (b == null || c.destroyed || !c.mGameObject.mLive) return;
			if (!b.awoken)
			{
				b.awoken = true;
				if (b is MonoBehaviour) Call(b, "Awake", null, false);
			}
			if (b.mEnabled && !b.onEnabled && c.mGameObject.mLive && !c.destroyed)
			{
				b.onEnabled = true;
				if (b is MonoBehaviour) Call(b, "OnEnable", null, false);
			}
			else if (!b.mEnabled && b.onEnabled) Disable(b);
		}

		static void Deactivate(Component c)
		{
			var b = c as Behaviour;
			if (b == null) return;
			if (b.onEnabled) Disable(b);
			StopCoroutines(co => co.owner == b);
		}

		static void Disable(Behaviour b)
		{
			b.onEnabled = false;
			if (b is MonoBehaviour) Call(b, "OnDisable", null, false);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if ((o is GameObject && ((GameObject)o).isAsset) || (o is Component && ((Component)o).mGameObject.isAsset))
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			var go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().ToArray())
					foreach (Component c in t.mGameObject.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				foreach (Transform t in go.transform.SelfAndDescendants().ToArray()) { t.mGameObject.destroyed = true; t.destroyed = true; }
				if (go.transform.mParent != null) go.transform.mParent.children.Remove(go.transform);
				objects.RemoveAll(g => g.destroyed);
				return;
			}
			var comp = o as Component;
			if (comp != null)
			{
				// Destroying a Transform destroys its whole GameObject here, whereas Unity refuses
				// and logs an error that the Transform cannot be destroyed.
				if (comp is Transform) { DestroyNow(comp.mGameObject); return; }
				var b = comp as Behaviour;
				if (b != null)
				{
					if (b.onEnabled) Disable(b);
					StopCoroutines(co => co.owner == b);
					invokes.RemoveAll(i => i.owner == b);
					if (b.awoken && b is MonoBehaviour) Call(b, "OnDestroy", null, false);
					behaviours.Remove(b as MonoBehaviour);
				}
				comp.mGameObject.components.Remove(comp);
			}
			o.destroyed = true;
		}

		// ---- messages

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name);
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[2];
				for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int n = m.GetParameters().Length;
						if (m.Name == name && n < 2 && found[n] == null && !m.IsGenericMethodDefinition) found[n] = m;
					}
				methods[key] = found;
			}
			return withArg ? found[1] ?? found[0] : found[0] ?? found[1];
		}

		internal static bool Call(Component c, string name, object value, bool withArg)
		{
			MethodInfo m = FindMethod(c.GetType(), name, withArg);
			if (m == null) return false;
			object result = null;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : new object[0]);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call " + name + " of " + c.GetType().Name + ": " + e.Message);
			}
			var routine = result as IEnumerator;
			// Any called message that returns an IEnumerator runs as a coroutine here, Awake and
			// Update included, whereas Unity runs coroutines only for messages that allow them,
			// such as Start, and reports an error for Update.
			if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine, name);
			return true;
		}

		internal static Type FindType(string name)
		{
			Type t = typeof(Engine).Assembly.GetType("UnityEngine." + name);
			if (t != null) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.mGameObject.mLive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName, lastFrame = Time.frameCount };
			c.stack.Push(routine);
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines) if (match(c)) c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.mGameObject.mLive) { c.done = true; return false; }
			if (c.wait is WaitForSeconds) return Time.time >= c.waitUntil - 1e-6f;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			// A frame stands for the real time a request takes: simulated frames run faster, so they wait for the answer.
			if (c.wait is WWW) { var w = (WWW)c.wait; System.Threading.SpinWait.SpinUntil(() => w.isDone, 10000); return w.isDone; }
			return true;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); c.done = true; return; }
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
				c.wait = cur;
				if (cur is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)cur).seconds;
				return;
			}
		}

		// ---- Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var sourceGo = original as GameObject ?? (original is Component ? ((Component)original).mGameObject : null);
			if (sourceGo == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>();
			GameObject root = CloneTree(sourceGo.transform, null, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			root.name = sourceGo.name + "(Clone)";
			Transform rt = root.transform;
			if (position.HasValue) { rt.localPosition = position.Value; rt.localRotation = rotation.Value; }
			foreach (Transform t in rt.SelfAndDescendants()) objects.Add(t.mGameObject);
			Refresh(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(Transform src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.mGameObject.tag, layer = src.mGameObject.layer };
			go.mActive = src.mGameObject.mActive;
			Transform t = go.transform;
			t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
			t.mParent = parent;
			if (parent != null) parent.children.Add(t);
			map[src.mGameObject] = go; map[src] = t;
			foreach (Component c in src.mGameObject.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.mGameObject = go;
				if (c is Behaviour) ((Behaviour)copy).mEnabled = ((Behaviour)c).mEnabled;
				go.components.Add(copy);
				if (copy is MonoBehaviour) behaviours.Add((MonoBehaviour)copy);
				map[c] = copy;
			}
			foreach (Transform child in src.children) CloneTree(child, t, map);
			return go;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == typeof(Engine).Assembly) yield return f;
				}
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v = f.GetValue(src);
				if (f.DeclaringType.Assembly == typeof(Engine).Assembly && !(v is Object)) { f.SetValue(dst, v); continue; }
				if (Copyable(f.FieldType)) f.SetValue(dst, CopyValue(v, f.FieldType, map, 0));
			}
		}

		// The field types the engine serializes (also JsonUtility's rule, engine Objects aside).
		internal static bool Copyable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			// Any struct counts as copyable here, with or without [Serializable], whereas Unity
			// serializes a custom struct only when it carries that attribute.
			return t.IsValueType || (t.IsClass && !t.IsAbstract && t != typeof(object) && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t));
		}

		// Like the engine's serializer, a class with no parameterless constructor is created without running one.
		static object NewSerializable(Type type)
		{
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		}

		// [Serializable] classes are deep-copied down to the engine's depth limit of 7; as the engine's serializer does,
		// a null string, array, List or [Serializable] class comes out empty.
		static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth)
		{
			if (depth > 7) return v;
			if (v == null)
			{
				if (type == typeof(string)) return "";
				if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
				if (typeof(Object).IsAssignableFrom(type)) return null;
				v = NewSerializable(type);
			}
			if (v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object) { object m; return map.TryGetValue(v, out m) ? m : v; }
			if (v is Array)
			{
				var a = (Array)v;
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), copy.GetType().GetElementType(), map, depth), i);
				return copy;
			}
			if (v is IList)
			{
				var list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) list.Add(CopyValue(e, v.GetType().GetGenericArguments()[0], map, depth));
				return list;
			}
			if (v.GetType().IsValueType) return v;
			object obj = NewSerializable(v.GetType());
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Copyable(f.FieldType))
					f.SetValue(obj, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
			return obj;
		}
	}

	public static class Time
	{
		static float mTime, mDelta, mLevelTime;
		internal static float fixedTime;
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static float time { get { return inFixed ? fixedTime : mTime; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : mDelta; } }
		public static float timeSinceLevelLoad { get { return mLevelTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Only simulated frames advance this here, so it does not count real time spent inside a
		/// frame as Unity's does.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		/// <summary>
		/// Not smoothed here: it equals the current scaled deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return mDelta; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			// No cap at maximumDeltaTime here, unlike Unity, so a long frame adds its full length
			// to time and to the fixed-step catch-up loop in Frame.
			mDelta = dt * timeScale;
			mTime += mDelta;
			mLevelTime += mDelta;
		}

		internal static void Reset()
		{
			mTime = mDelta = mLevelTime = fixedTime = 0f;
			unscaledDeltaTime = unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			inFixed = false;
		}
	}
}
