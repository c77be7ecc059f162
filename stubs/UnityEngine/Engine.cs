// Stand-in for the Unity engine (4.x API): the player loop that Unity runs for the game. It holds the
// objects, builds the levels it is handed, runs the behaviours' calls, coroutines, invokes, plain
// physics and the immediate-mode GUI frame by frame, and keeps what was printed and drawn.
// Engine is not a Unity type: it is how the player and the tests drive this stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> posted = new List<Action>();
		static int building;
		static int pendingLevel = -1;
		static float pendingAt;
		static AsyncOperation pendingOperation;

		/// <summary>The levels of the build, in order; Application.LoadLevel(i) builds levels[i].</summary>
		public static Action[] levels = new Action[0];
		public static int loadedLevel { get; private set; }
		public static int frameCount { get; private set; }
		public static bool quitRequested { get; internal set; }
		/// <summary>Everything the game printed, opened or told the phone since the last Drain.</summary>
		public static readonly List<string> printed = new List<string>();
		/// <summary>What the last frame's OnGUI calls drew, and the active GUITextures, in order.</summary>
		public static List<Drawn> screen = new List<Drawn>();
		internal static List<Drawn> drawing = new List<Drawn>();

		public class Drawn
		{
			public string kind, name, text;
			public Rect rect;
			public override string ToString()
			{
				if (kind == "sound") return "sound " + name + " on " + text;
				return kind + " " + (name ?? "") + (string.IsNullOrEmpty(text) ? "" : " \"" + text.Replace("\n", "\\n") + "\"") + " " + rect;
			}
		}

		internal class Invocation { public MonoBehaviour owner; public string method; public float next, repeat; }
		class CoroutineState { public MonoBehaviour owner; public IEnumerator routine; public string name; public Coroutine handle; public float wakeTime; public bool started; }

		public static void Print(string line)
		{
			lock (printed) printed.Add(line);
		}
		public static List<string> Drain()
		{
			lock (printed) { var l = printed.ToList(); printed.Clear(); return l; }
		}

		/// <summary>Forgets every object and state and loads level 0 of the given levels.</summary>
		public static void Boot(params Action[] levelList)
		{
			foreach (var g in objects.ToList()) g.destroyed = true;
			objects.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroy.Clear(); lock (posted) posted.Clear();
			screen = new List<Drawn>(); drawing = new List<Drawn>();
			Time.time = 0; Time.timeScale = 1; Time.realtimeSinceStartup = 0; frameCount = 0;
			Input.Reset(); GUI.Reset(); Physics.Reset();
			quitRequested = false;
			pendingLevel = -1; pendingOperation = null;
			levels = levelList;
			BuildLevel(0);
		}

		static void BuildLevel(int index)
		{
			foreach (var g in objects.ToList())
				if (!g.destroyed && !g.keep && g.transform.parentT == null) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			loadedLevel = index;
			// as when Unity loads a scene: every object is in place before the first Awake
			building++;
			try { levels[index](); }
			finally { building--; }
			foreach (var g in objects.ToList()) if (g.transform.parentT == null) Sync(g);
		}

		/// <summary>Runs an action at the start of the next frame, as a message from outside the game arrives.</summary>
		public static void Post(Action action) { lock (posted) posted.Add(action); }

		public static void LoadLevel(int index) { pendingLevel = index; pendingAt = Time.realtimeSinceStartup; }
		/// <summary>As in Unity, the level loads beside the current one: it is built half a second later, whatever the time scale.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			pendingLevel = index; pendingAt = Time.realtimeSinceStartup + 0.5f;
			return pendingOperation = new AsyncOperation();
		}

		/// <summary>Runs one frame of one fixed step.</summary>
		public static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			// Each frame here is exactly one fixed step, so FixedUpdate runs once per frame and
			// deltaTime is the fixed step times the time scale. In Unity the frame time varies,
			// and a frame can hold zero or several fixed steps.
			float dt = fixedStep * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			// In this stub realtimeSinceStartup counts simulated steps, not the wall clock as in
			// Unity.
			Time.realtimeSinceStartup += fixedStep;
			List<Action> messages;
			lock (posted) { messages = posted.ToList(); posted.Clear(); }
			foreach (var m in messages) m();

			foreach (var b in LiveBehaviours())
				if (!b.started && b.isLive && !b.destroyed) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale > 0)
			{
				foreach (var b in LiveBehaviours()) if (b.isLive && b.started) Call(b, "FixedUpdate");
				Physics.Step(fixedStep);
			}
			foreach (var b in LiveBehaviours()) if (b.isLive && b.started) Call(b, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (var b in LiveBehaviours()) if (b.isLive && b.started) Call(b, "LateUpdate");

			drawing = new List<Drawn>();
			GUI.BeginFrame();
			// as in Unity, each script's OnGUI begins with the default skin
			foreach (var b in LiveBehaviours()) if (b.isLive && b.started) { GUI.skin = null; Call(b, "OnGUI"); }
			foreach (var g in LiveObjects())
				foreach (var t in g.components.OfType<GUITexture>())
					if (t.enabled && t.texture != null)
						drawing.Add(new Drawn { kind = "guitexture", name = t.texture.name, rect = t.ScreenRect() });
			foreach (var g in LiveObjects())
				foreach (var a in g.components.OfType<AudioSource>())
					if (a.enabled && a.isPlaying) drawing.Add(new Drawn { kind = "sound", name = a.clip.name, text = g.name });
			screen = drawing;

			foreach (var p in pendingDestroy.ToList())
				if (p.Value <= Time.time) { pendingDestroy.Remove(p); DestroyNow(p.Key); }
			objects.RemoveAll(g => g.destroyed);
			if (pendingLevel >= 0 && Time.realtimeSinceStartup >= pendingAt)
			{
				int level = pendingLevel; var op = pendingOperation;
				pendingLevel = -1; pendingOperation = null;
				BuildLevel(level);
				if (op != null) op.isDone = true;
			}
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / fixedStep));
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		/// <summary>The app goes to the background: OnApplicationPause(true) on every live behaviour.</summary>
		public static void Background()
		{
			foreach (var b in LiveBehaviours()) if (b.isLive) Call(b, "OnApplicationPause", true);
		}

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g.live).ToList(); }
		static List<MonoBehaviour> LiveBehaviours()
		{
			return objects.Where(g => g.live).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		/// <summary>Brings the object tree's behaviours up to date with its state: Awake, OnEnable, OnDisable.</summary>
		internal static void Sync(GameObject go)
		{
			if (building > 0 || go.destroyed) return;
			foreach (var t in go.transform.SelfAndDescendants().ToList())
			{
				var g = t.gameObject;
				bool live = g.live;
				if (!live) StopCoroutines(g);
				foreach (var c in g.components.ToList())
				{
					if (c.destroyed) continue;
					if (live && !c.awoken) { c.awoken = true; if (c is MonoBehaviour) Call(c, "Awake"); }
					bool should = live && c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled);
					if (should != c.isLive)
					{
						c.isLive = should;
						if (c is MonoBehaviour) Call(c, should ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methodCache[key] = m;
		}

		static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			var m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			try
			{
				object result = m.Invoke(c, ps.Length == 1 ? new[] { hasArg || arg != null ? arg : DefaultOf(ps[0].ParameterType) } : new object[0]);
				if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result, null);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}
		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		internal static void LogException(Exception e) { Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		internal static void Send(GameObject go, string method, object value, bool hasValue, bool require)
		{
			if (go == null || !go.activeInHierarchy) return;
			bool received = false;
			foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
				received |= Call(c, method, value, hasValue);
			if (!received && require) Print("SendMessage " + method + " has no receiver!");
		}

		// Type lookup by class name, for AddComponent("Name") and GetComponent("Name")
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type t;
			if (typeCache.TryGetValue(name, out t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
				.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && IsNamed(x, name));
			return typeCache[name] = t;
		}
		internal static bool IsNamed(Type t, string name) { return t.Name == name || t.FullName == name; }

		// Coroutines and invokes
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var state = new CoroutineState { owner = owner, routine = routine, name = name, handle = new Coroutine() };
			coroutines.Add(state);
			Advance(state);
			return state.handle;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner && (name == null || c.name == name)).ToList()) Finish(c);
		}
		static void StopCoroutines(GameObject go)
		{
			foreach (var c in coroutines.Where(c => c.owner.gameObject == go).ToList()) Finish(c);
			invokes.RemoveAll(i => i.owner.gameObject == go);
		}
		static void Finish(CoroutineState c) { coroutines.Remove(c); c.handle.done = true; }
		static void Advance(CoroutineState c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || !coroutines.Contains(c)) { Finish(c); return; }
			var w = c.routine.Current as WaitForSeconds;
			c.wakeTime = w != null ? Time.time + w.seconds : 0;
		}
		static bool Ready(CoroutineState c)
		{
			var cur = c.routine.Current;
			if (cur is WaitForSeconds) return Time.time >= c.wakeTime - 1e-5f;
			if (cur is AsyncOperation) return ((AsyncOperation)cur).isDone;
			if (cur is Coroutine) return ((Coroutine)cur).done;
			// Only WaitForSeconds, AsyncOperation and Coroutine are waited on here. Any other
			// yielded value resumes on the next frame, so a yield instruction that Unity times
			// differently, such as WaitForEndOfFrame, is treated here like null.
			return true;
		}
		static void RunCoroutines()
		{
			foreach (var c in coroutines.ToList())
				if (coroutines.Contains(c) && !c.owner.destroyed && c.owner.gameObject.live && Ready(c)) Advance(c);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}
		static void RunInvokes()
		{
			foreach (var i in invokes.ToList())
			{
				if (i.owner.destroyed || !invokes.Contains(i)) { invokes.Remove(i); continue; }
				if (!i.owner.gameObject.live || Time.time < i.next - 1e-5f) continue;
				if (i.repeat < 0) invokes.Remove(i); else i.next += Math.Max(i.repeat, fixedStep);
				Call(i.owner, i.method);
			}
		}

		// Destroying
		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			var go = obj as GameObject;
			if (go == null)
			{
				var c = obj as Component;
				if (c == null) { obj.destroyed = true; return; }
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c.isLive && c is MonoBehaviour) { c.isLive = false; Call(c, "OnDisable"); }
				if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var all = go.transform.SelfAndDescendants().ToList();
			foreach (var t in all)
				foreach (var c in t.gameObject.components.ToList())
				{
					if (c.isLive && c is MonoBehaviour) { c.isLive = false; Call(c, "OnDisable"); }
					if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
				}
			foreach (var t in all)
			{
				StopCoroutines(t.gameObject);
				foreach (var c in t.gameObject.components) c.destroyed = true;
				t.gameObject.destroyed = true;
			}
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
		}

		/// <summary>Marks an object tree as an asset (a prefab): it takes no part in the scene until it is instantiated.</summary>
		public static GameObject Prefab(GameObject go) { go.isAsset = true; return go; }

		// Instantiate: a deep copy of the object tree
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject root;
			try
			{
				root = CloneTree(srcGo, null, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { building--; }
			root.name = srcGo.name + "(Clone)";
			root.transform.position = position ?? srcGo.transform.position;
			root.transform.rotation = rotation ?? srcGo.transform.rotation;
			Sync(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			go.activeField = src.activeField;
			map[src] = go; map[src.transform] = go.transform;
			if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// as Unity: a script's public and [SerializeField] fields are copied; an engine part copies all its state
					bool engineType = t.Namespace == "UnityEngine";
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null) return null;
			if (v is Material) return new Material((Material)v);
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var l = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in (IList)v) l.Add(CopyValue(x, map));
				return l;
			}
			return v;
		}
	}

	public class Coroutine { internal bool done; }
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
