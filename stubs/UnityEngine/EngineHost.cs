// Stand-in for Unity's player loop (the engine is not rebuilt): the one entry for whoever drives the engine (reset, scenes, frames, log, screen pixels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<long, Color> screen = new Dictionary<long, Color>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool inFrame, building;
		internal static bool drawn;	// the frame's picture is done: WaitForEndOfFrame code runs, ReadPixels reads the screen
		static AsyncOperation pendingOp;
		static double time, fixedTime;

		public static event Action Resetting;
		public static event Action FrameStarted;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>(); // exceptions thrown by scripts the engine called (also in Log)
		public static bool Echo;
		public static string PendingLevel { get; private set; }

		public static void AddLog(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); toDestroy.Clear(); delayedDestroy.Clear();
			scenes.Clear(); sceneOrder.Clear(); screen.Clear(); Log.Clear(); Exceptions.Clear();
			PendingLevel = null; pendingOp = null; inFrame = building = false;
			time = fixedTime = 0;
			Time.Reset(); Input.Clear(); PlayerPrefs.DeleteAll(); Screen.Reset(); Application.Reset();
			QualitySettings.Reset(); RenderSettings.Reset(); AudioListener.pause = false;
			Resetting?.Invoke();
		}

		// ---- scenes
		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		public static void LoadScene(string name)
		{
			PendingLevel = null;
			if (pendingOp != null) { pendingOp.done = true; pendingOp = null; }
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			toDestroy.Clear(); delayedDestroy.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = SceneIndex(name);
			Action build;
			if (!scenes.TryGetValue(name, out build)) { AddLog("Scene '" + name + "' is not registered: the scene is empty"); return; }
			var before = new HashSet<GameObject>(objects);
			building = true;
			try { build(); }
			finally { building = false; }
			AwakeCopies(objects.FindAll(g => !before.Contains(g)));
		}

		internal static void RequestLevel(string name, AsyncOperation op)
		{
			// Outside a frame the scene is built at once, while Unity always finishes a scene load
			// in a later frame.
			if (op == null && !inFrame) { LoadScene(name); return; }
			PendingLevel = name;
			pendingOp = op;
		}

		// a prefab: the object leaves the scene (not found, not run, kept across scenes: an asset) and Instantiate copies it into the scene
		public static GameObject MakePrefab(GameObject g)
		{
			bool was = g.activeInHierarchy;
			g.transform.SetParent(null, true);
			g.asset = true;
			if (was) ActiveChanged(g, false);
			var list = new List<GameObject>();
			Subtree(g, list);
			foreach (GameObject x in list) objects.Remove(x);
			return g;
		}

		// ---- frames
		public static void RunFrames(int n, float dt = 0.02f) { for (int i = 0; i < n; i++) Frame(dt); }

		public static void Frame(float dt = 0.02f)
		{
			inFrame = true;
			try
			{
				Time.deltaTime = dt * Time.timeScale;
				time += Time.deltaTime;
				Time.time = (float)time;
				Time.frameCount++;
				FrameStarted?.Invoke();

				foreach (MonoBehaviour mb in Behaviours())
					if (mb.awoken && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start", null); }

				float frameDelta = Time.deltaTime;
				// Every missed fixed step runs, however long dt is, while Unity limits the
				// catch-up per frame with Time.maximumDeltaTime.
				while (Time.fixedDeltaTime > 0 && fixedTime + Time.fixedDeltaTime <= time + 1e-5)
				{
					fixedTime += Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
						if (!rb.isKinematic) rb.transform.position += rb.velocity * Time.fixedDeltaTime; // plain motion, no forces
					foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate", null);
				}
				Time.deltaTime = frameDelta;

				// This frame loop never calls LateUpdate, which Unity runs after Update and the
				// yield-null coroutine step.
				foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null);
				StepCoroutines(false);
				// OnGUI runs once a frame here, while Unity calls it once per GUI event, such as
				// layout, repaint and input.
				foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "OnGUI", null);
				drawn = true;
				StepCoroutines(true);
			}
			finally
			{
				drawn = false;
				EndOfFrame();
				inFrame = false;
			}
		}

		static void EndOfFrame()
		{
			foreach (var kv in delayedDestroy.ToArray())
				if (kv.Value <= Time.time) { delayedDestroy.Remove(kv); toDestroy.Add(kv.Key); }
			while (toDestroy.Count > 0)
			{
				Object[] all = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in all) DestroyNow(o);
			}
			Input.EndFrame();
			if (PendingLevel != null && (pendingOp == null || pendingOp.allowSceneActivation)) LoadScene(PendingLevel);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var r = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components) if (c is MonoBehaviour mb) r.Add(mb);
			return r;
		}

		// ---- life cycle
		internal static void ComponentAdded(Component c)
		{
			if (!building && c is MonoBehaviour mb && c.go.activeInHierarchy) Activate(mb);
		}
		internal static void AwakeCopies(List<GameObject> gos)
		{
			if (building) return;
			foreach (GameObject g in gos)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb && !c.destroyed) Activate(mb);
		}
		static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (mb.enabledFlag && !mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable", null); }
		}
		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null); }
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (building || !(b is MonoBehaviour mb) || !b.go.activeInHierarchy) return;
			if (b.enabledFlag) Activate(mb); else Deactivate(mb);
		}
		internal static void ActiveChanged(GameObject g, bool active)
		{
			if (building) return;
			var list = new List<GameObject>();
			Subtree(g, list);
			foreach (GameObject o in list)
			{
				if (o != g && !o.activeSelfFlag) continue;
				foreach (Component c in o.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.destroyed) continue;
					if (active) { if (o.activeInHierarchy) Activate(mb); }
					else { Deactivate(mb); coroutines.ForEach(k => { if (k.owner == mb) k.done = true; }); }
				}
			}
		}
		static void Subtree(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform t in g.transform.children) Subtree(t.gameObject, list);
		}

		// ---- destroy
		internal static void ScheduleDestroy(Object o, float t)
		{
			if (t > 0) delayedDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
			else if (!toDestroy.Contains(o)) toDestroy.Add(o);
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				var list = new List<GameObject>();
				Subtree(g, list);
				foreach (GameObject x in list)
					foreach (Component c in x.components.ToArray()) if (c is MonoBehaviour mb) EndBehaviour(mb);
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
				g.transform.parentT = null;
				foreach (GameObject x in list)
				{
					x.destroyed = true;
					foreach (Component c in x.components) c.destroyed = true;
					objects.Remove(x);
				}
			}
			else if (o is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (c is MonoBehaviour mb) EndBehaviour(mb);
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}
		static void EndBehaviour(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			Deactivate(mb);
			if (mb.awoken) Call(mb, "OnDestroy", null);
			mb.destroyed = true;
			coroutines.ForEach(k => { if (k.owner == mb) k.done = true; });
		}

		// ---- calling script methods (private too), exceptions logged as Unity does
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition) { m = x; break; }
			methods[key] = m;
			return m;
		}
		// message: false = a life-cycle call (no parameter); true = SendMessage (with or without the argument as the method takes it)
		static bool Call(MonoBehaviour mb, string name, object arg, bool message = false)
		{
			MethodInfo m = message && arg != null ? FindMethod(mb.GetType(), name, 1) : null;
			if (m == null) m = FindMethod(mb.GetType(), name, 0);
			if (m == null && message) m = FindMethod(mb.GetType(), name, 1);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException, mb.GetType().Name + "." + name); }
			catch (ArgumentException ex) { Report(ex, mb.GetType().Name + "." + name); }
			return true;
		}
		static void Report(Exception e, string where)
		{
			Exceptions.Add(e);
			AddLog(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
			if (Echo) Console.WriteLine(e);
		}
		internal static bool SendMessageTo(GameObject g, string name, object value)
		{
			if (!g || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed) any |= Call(mb, name, value, true);
			return any;
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				bool eof = c.wait is WaitForEndOfFrame;
				if (eof != endOfFrame) continue;
				if (!eof && c.stepFrame == Time.frameCount) continue;
				if (!Waiting(c)) Step(c);
			}
		}
		static bool Waiting(Coroutine c)
		{
			object w = c.wait;
			if (w is WaitForSeconds) return Time.time < c.resumeAt;
			if (w is Coroutine k) return !k.done;
			if (w is AsyncOperation op) return !op.isDone;
			if (w == null || w is YieldInstruction) return false;
			PropertyInfo p = w.GetType().GetProperty("isDone"); // e.g. WWW
			return p != null && p.PropertyType == typeof(bool) && !(bool)p.GetValue(w);
		}
		static void Step(Coroutine c)
		{
			c.stepFrame = Time.frameCount;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); c.done = true; break; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator ie) { c.stack.Push(ie); continue; }
				c.wait = y;
				if (y is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
				return;
			}
			coroutines.Remove(c);
		}

		// ---- the stand-in screen that Texture2D.ReadPixels reads (unpainted pixels are black)
		public static void ScreenColor(int x, int y, Color c) { screen[((long)x << 32) | (uint)y] = c; }
		public static Color ScreenPixel(int x, int y) { Color c; return screen.TryGetValue(((long)x << 32) | (uint)y, out c) ? c : Color.black; }
	}
}
