// Stand-in for the Unity 4 engine (UnityEngine): the frame loop the host drives (lifecycle messages found by
// name on the concrete class, coroutines, Invoke, destruction at the end of the frame, scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		/// <summary>
		/// Every frame advances time by exactly this step, whatever the frame rate, unlike Unity,
		/// where frame time varies.
		/// </summary>
		internal const float Step = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static float time;
		internal static int frame;
		/// <summary>Builds the named scene; false when the name is unknown (set by the host).</summary>
		internal static Func<string, bool> SceneBuilder;
		internal static string loadedLevel = "";
		internal static bool building, quitRequested;

		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		class Invocation { public MonoBehaviour mb; public string name; public float at, repeat; }
		static readonly List<Invocation> invokes = new List<Invocation>();
		static string pendingLevel;
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

		/// <summary>Forgets every object and all state (between tests).</summary>
		internal static void Reset()
		{
			objects.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			pendingLevel = null; pendingOps.Clear(); time = 0; frame = 0; loadedLevel = ""; building = false; quitRequested = false;
			Gui.Reset(); Input.Reset();
			QualitySettings.level = 3; AudioListener.volume = 1; Camera.current = null; Application.targetFrameRate = -1;
		}

		// ---- reflection, cached per type
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		/// <summary>The most-derived method of that name (any visibility) with at most maxArgs parameters.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int maxArgs)
		{
			var key = (type, name, maxArgs);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
					if (m.Name == name && m.GetParameters().Length <= maxArgs && !m.IsGenericMethodDefinition)
					{
						if (found == null || m.GetParameters().Length < found.GetParameters().Length) found = m;
					}
			methods[key] = found;
			return found;
		}

		internal static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), name, args.Length);
			if (m == null) return null;
			return Invoke(c, m, args);
		}
		static object Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object[] a = m.GetParameters().Length == 0 ? null : args;
				return m.Invoke(c, a);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}
		internal static void LogException(Exception e)
		{
			var trace = new List<string>();
			foreach (string l in (e.StackTrace ?? "").Split('\n')) if (!l.Contains(" System.Reflection.") && !l.Contains(" System.RuntimeMethodHandle.")) trace.Add(l.TrimEnd());
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", trace));
		}

		/// <summary>SendMessage: calls the method on every MonoBehaviour of the object; true when one had it.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), name, 1);
				if (m == null) continue;
				any = true;
				Invoke(c, m, new object[] { value });
			}
			return any;
		}

		// ---- lifecycle
		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && c.go.activeInHierarchy)
			{
				if (building) pendingAwake.Add(mb); else Awaken(mb);
			}
		}
		static void Awaken(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.go.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable"); }
		}
		static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnabled) return;
			mb.onEnabled = false;
			Call(mb, "OnDisable");
		}
		internal static void ActivityChanged(GameObject g, bool was)
		{
			var all = new List<GameObject>();
			g.Collect(all);
			foreach (GameObject o in all) ActivityChangedSingle(o, was);
		}
		internal static void ActivityChangedSingle(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (now) { if (building) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); } else Awaken(mb); }
				else
				{
					Disable(mb);
					StopCoroutines(mb);
				}
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (mb.enabled) Awaken(mb); else Disable(mb);
		}
		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken) list.Add(mb);
			}
			return list;
		}
		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (mb.started || !Runs(mb)) continue;
				mb.started = true;
				if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
			}
		}
		static void Phase(string name)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && Runs(mb) && FindMethod(mb.GetType(), name, 0) != null) Call(mb, name);
		}

		/// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, then the
		/// end of the frame (destruction, scene loading).</summary>
		internal static void Frame()
		{
			frame++;
			Input.BeginFrame();
			RunStarts();
			// FixedUpdate runs exactly once a frame in this stub, whereas Unity runs it on its own
			// fixed timestep, zero or more times a frame.
			Phase("FixedUpdate");
			RunStarts();
			Phase("Update");
			StepCoroutines();
			StepInvokes();
			Phase("LateUpdate");
			Gui.BeginFrame();
			var guis = Live().FindAll(mb => mb.started && FindMethod(mb.GetType(), "OnGUI", 0) != null);
			guis = guis.OrderByDescending(mb => mb.guiDepth).ToList();
			foreach (MonoBehaviour mb in guis)
			{
				if (!Runs(mb)) continue;
				Gui.BeginOwner(mb);
				// OnGUI is called once per frame in this stub, whereas Unity calls it once per GUI
				// event, several times a frame.
				Call(mb, "OnGUI");
				Gui.EndOwner(mb);
			}
			Gui.EndFrame();
			EndOfFrame();
			time += Step;
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			co.steppedFrame = frame;
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				if (y is WaitForSeconds w) co.until = time + w.seconds;
				return;
			}
		}
		static bool Ready(Coroutine co)
		{
			object w = co.wait;
			if (w is WaitForSeconds) return time >= co.until - 1e-4f;
			if (w is Coroutine c) return c.done;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes
			// at the next frame's coroutine step, unlike Unity, which resumes those at the end of
			// the frame or after a physics step.
			return true;
		}
		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.steppedFrame == frame) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (!Ready(co)) continue;
				co.steppedFrame = frame;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		// ---- Invoke
		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float repeat)
		{
			invokes.Add(new Invocation { mb = mb, name = name, at = time + delay, repeat = repeat });
		}
		static void StepInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.mb.destroyed) { invokes.Remove(inv); continue; }
				if (time < inv.at - 1e-4f) continue;   // as in Unity, an inactive object's Invoke still fires
				if (inv.repeat < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.repeat, Step);
				if (FindMethod(inv.mb.GetType(), inv.name, 0) == null)
					Debug.LogError("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.name + " couldn't be called.");
				else Call(inv.mb, inv.name);
			}
		}

		// ---- creation and destruction
		/// <summary>Runs the deferred Awake/OnEnable of what a scene builder made, in the order it was made.</summary>
		internal static void FlushAwake()
		{
			var list = new List<MonoBehaviour>(pendingAwake);
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in list) Awaken(mb);
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				var all = new List<GameObject>();
				g.Collect(all);
				foreach (GameObject o in all)
					foreach (Component c in o.components.ToArray()) Remove(c);
				foreach (GameObject o in all) { o.destroyed = true; objects.RemoveAll(x => ReferenceEquals(x, o)); }
				if (g.transform.par != null) g.transform.par.children.RemoveAll(x => ReferenceEquals(x, g.transform));
			}
			else if (obj is Component c) { Remove(c); c.go.components.RemoveAll(x => ReferenceEquals(x, c)); }
			else obj.destroyed = true;
		}
		static void Remove(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				Disable(mb);
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb);
				invokes.RemoveAll(i => i.mb == mb);
			}
			c.destroyed = true;
		}

		static void EndOfFrame()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadNow(name);
			}
			else if (pendingOps.Count > 0)
			{
				AsyncOperation op = pendingOps[0];
				// Progress jumps straight to 0.5 for one frame, then to 1 once the scene is built,
				// whereas Unity reports the real loading progress.
				if (op.progress < 0.5f) { op.progress = 0.5f; return; }
				pendingOps.RemoveAt(0);
				LoadNow(op.level);
				op.progress = 1; op.isDone = true;
			}
		}

		// ---- scenes
		internal static bool isLoading { get { return pendingLevel != null || pendingOps.Count > 0; } }
		internal static void RequestLoad(string name) { pendingLevel = name; }
		internal static AsyncOperation RequestLoadAsync(string name)
		{
			var op = new AsyncOperation { level = name };
			pendingOps.Add(op);
			return op;
		}
		/// <summary>Asynchronous loads are done one after the other, each over two frames (progress 0, 0.5, then
		/// loaded: 1 and isDone). Loads a scene now: the old objects (but those kept by DontDestroyOnLoad) are destroyed and the
		/// host builds the new one; Awake/OnEnable of the new objects run once it is built. False if unknown.</summary>
		internal static bool LoadNow(string name)
		{
			var old = objects.FindAll(g => !g.keep && g.transform.par == null);
			bool ok;
			building = true;
			try { ok = SceneBuilder != null && SceneBuilder(name); }
			catch (Exception e) { LogException(e); ok = true; }
			finally { building = false; }
			if (!ok)
			{
				pendingAwake.Clear();
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			foreach (GameObject g in old) DestroyNow(g);
			loadedLevel = name;
			FlushAwake();
			return true;
		}

		// ---- Instantiate
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original is Component oc ? oc.go : original as GameObject;
			if (src == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
			foreach (var kv in map) if (kv.Value is Component c && !(c is Transform)) Remap((Component)kv.Key, c, map);
			var all = new List<GameObject>();
			root.Collect(all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray()) Added(c);
			return map[original];
		}
		static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var n = new GameObject(g.name, g.activeSelf);
			n.tag = g.tag; n.layer = g.layer;
			map[g] = n;
			map[g.transform] = n.transform;
			Transform t = n.transform, s = g.transform;
			t.lpos = s.lpos; t.lrot = s.lrot; t.lscale = s.lscale;
			if (parent != null) { t.par = parent; parent.children.Add(t); }
			foreach (Component c in g.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component k;
				if (c is MonoBehaviour)
				{
					k = (Component)Activator.CreateInstance(c.GetType());
					((Behaviour)k).enabled = ((Behaviour)c).enabled;
				}
				else k = (Component)c.ShallowCopy();
				k.go = n;
				n.components.Add(k);
				map[c] = k;
			}
			foreach (Transform ch in s.children) CloneTree(ch.gameObject, t, map);
			return n;
		}
		static void Remap(Component src, Component k, Dictionary<Object, Object> map)
		{
			bool game = k is MonoBehaviour;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = k.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(flags))
				{
					if (game && (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					f.SetValue(k, Copy(f.GetValue(src), map));
				}
		}
		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return o != null && map.TryGetValue(o, out Object m) ? m : v;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object) b.SetValue(Copy(b.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Copy(e, map));
				return n;
			}
			return v;
		}
	}
}
