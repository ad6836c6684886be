// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs, driven by the host
// through Player.Frame and Player.Run: Awake, OnEnable, Start, FixedUpdate, Update, Invoke,
// coroutines, LateUpdate, destroys and scene loads, and messages by reflection. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool isDone;
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal object waitFor;
		internal int lastFrame;
		internal bool done;
	}

	/// <summary>The host's control of the player loop (the stand-in's own class, not Unity's).</summary>
	public static class Player
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Queue<KeyValuePair<string, AsyncOperation>> pendingLoads = new Queue<KeyValuePair<string, AsyncOperation>>();
		static int frame;

		class Invocation { public MonoBehaviour owner; public string name; public float due; }

		/// <summary>Called by Application.LoadLevel with the scene's name: the host builds the scene.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Message(b, "Start", null); }
			// FixedUpdate runs exactly once per frame with the frame's deltaTime, whereas Unity
			// runs it zero or more times per frame on a fixed timestep.
			foreach (MonoBehaviour b in Live()) if (b.started) Message(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in Live()) if (b.started) Message(b, "Update", null);
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour b in Live()) if (b.started) Message(b, "LateUpdate", null);
			Input.EndFrame();
			RunDestroys(false);
			// As in Unity, each LoadLevelAsync call loads its scene, in the order of the calls.
			for (int n = pendingLoads.Count; n > 0; n--)
			{
				var load = pendingLoads.Dequeue();
				Application.LoadLevel(load.Key);
				load.Value.isDone = true;
			}
		}

		/// <summary>Runs frames of 1/60 s for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1f / 60) Frame(1f / 60);
		}

		/// <summary>Forgets every object, prefab, invoke and coroutine and resets time: a fresh player.</summary>
		public static void Reset()
		{
			// The forgotten objects count as destroyed, as they would be for a fresh player.
			foreach (GameObject g in scene)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			scene.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear();
			pendingLoads.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Resources.prefabs.Clear();
			Application.loadedLevelName = "";
		}

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }
		internal static void Register(GameObject g) { scene.Add(g); }
		internal static void MakeAsset(GameObject g)
		{
			scene.Remove(g);
			g.asset = true;
			foreach (Transform child in g.transform.Children()) MakeAsset(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject g in SceneObjects())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (!b.destroyed && b.enabled && g.activeInHierarchy) yield return b;
		}

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null && !c.gameObject.asset && c.gameObject.activeInHierarchy) Wake(b);
		}
		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && !b.onEnableCalled && !b.destroyed) { b.onEnableCalled = true; Call(b, "OnEnable", null); }
		}
		static void Sleep(MonoBehaviour b)
		{
			if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable", null); }
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (g.asset) return;
			foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (b.gameObject.activeInHierarchy != nowActive) continue;
				if (nowActive) Wake(b);
				else { Sleep(b); StopCoroutines(b, null); }
			}
		}
		internal static void EnabledChanged(Behaviour c)
		{
			var b = c as MonoBehaviour;
			if (b == null || b.gameObject == null || b.gameObject.asset || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		internal static Type FindType(string className)
		{
			Type found;
			if (types.TryGetValue(className, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == className && typeof(Component).IsAssignableFrom(x));
				if (t != null) return types[className] = t;
			}
			throw new ArgumentException("AddComponent: no class named " + className);
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a method by name; a method returning IEnumerator is started as a coroutine
		/// when the call is a message, and handed back otherwise.</summary>
		internal static object Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
		static void Message(MonoBehaviour b, string name, object value)
		{
			object r = Call(b, name, value);
			var routine = r as IEnumerator;
			if (routine != null) StartCoroutine(b, routine, null);
		}
		internal static bool Deliver(GameObject g, string name, object value)
		{
			bool got = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (b.destroyed || Method(b.GetType(), name) == null) continue;
				got = true;
				Message(b, name, value);
			}
			return got;
		}

		internal static void AddInvoke(MonoBehaviour b, string name, float time)
		{
			invokes.Add(new Invocation { owner = b, name = name, due = Time.time + time });
		}
		internal static void CancelInvoke(MonoBehaviour b, string name) { invokes.RemoveAll(i => i.owner == b && i.name == name); }
		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).FirstOrDefault();
				if (next == null) return;
				invokes.Remove(next);
				if (next.owner) Message(next.owner, next.name, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = b, methodName = name, lastFrame = frame };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour b, string name)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == b && (name == null || c.methodName == name))) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.lastFrame == frame) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Time.time + 1e-5f < c.waitUntil) continue;
				var op = c.waitFor as AsyncOperation;
				var inner = c.waitFor as Coroutine;
				if ((op != null && !op.isDone) || (inner != null && !inner.done)) continue;
				c.lastFrame = frame;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		static void Step(Coroutine c)
		{
			c.waitFor = null;
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext()) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				var wait = y as WaitForSeconds;
				if (wait != null) c.waitUntil = Time.time + wait.seconds;
				else c.waitFor = y;
				return;
			}
		}

		internal static void ScheduleDestroy(Object o, float t)
		{
			destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}
		static void RunDestroys(bool all)
		{
			foreach (var d in destroys.ToList())
			{
				if (!all && d.Value > Time.time + 1e-5f) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}
		static void DestroyNow(Object o)
		{
			if (!o) return;
			var g = o as GameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform.Children()) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				g.transform.SetParentKeepLocal(null);
				g.destroyed = true;
				scene.Remove(g);
				return;
			}
			var b = o as MonoBehaviour;
			if (b != null)
			{
				Sleep(b);
				StopCoroutines(b, null);
				invokes.RemoveAll(i => i.owner == b);
				if (b.awoken) Call(b, "OnDestroy", null);
			}
			var comp = o as Component;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
			o.destroyed = true;
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject g in SceneObjects())
				if (g.transform.parent == null && !g.keptOnLoad) DestroyNow(g);
			RunDestroys(true);
			if (SceneLoader != null) SceneLoader(name);
		}
		internal static AsyncOperation LoadSceneAtEndOfFrame(string name)
		{
			var operation = new AsyncOperation();
			pendingLoads.Enqueue(new KeyValuePair<string, AsyncOperation>(name, operation));
			return operation;
		}
	}

	/// <summary>Object.Instantiate: a deep copy of a hierarchy with its components' serialized
	/// fields (public or [SerializeField]); references inside the copy point to the copies.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy)
				foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>()) Player.Added(b);
			return map[original];
		}

		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name, true) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelf };
			map[source] = g;
			foreach (Component c in source.components)
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			Player.Register(g);
			foreach (Transform child in source.transform.Children())
				CopyObjects(child.gameObject, map).transform.SetParentKeepLocal(g.transform);
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			var o = value as Object;
			if (o != null)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped)) return mapped;
				var m = o as Material;
				// Each material reference gets its own copy, whereas a Unity clone shares the
				// original's material.
				return m != null ? new Material(m) : o;
			}
			var array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a serializable class, is shared with the
			// original, whereas Unity gives the clone its own copy.
			return value;
		}
	}
}
