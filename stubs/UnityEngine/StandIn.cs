// Stand-in for the Unity engine's player loop, not Unity itself. The host (examples/Host) does Unity's part
// through this class: it names the scene builder, ticks frames on the game clock and reads the reports that
// the stand-ins make (scene loads, sounds, URLs, ads, purchases, Debug.Log, errors).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		// Settings: where Resources and PlayerPrefs live, the frame length, and the scene builder (the host's).
		public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PlayerPrefsPath;
		public static float FrameTime = 1f / 30f;
		public static Action<string> SceneBuilder;
		public static event Action<string> Reported;
		public static readonly List<string> Reports = new List<string>();
		public static bool bQuit;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static string strPendingScene;
		internal static string strLoadedScene = "";

		internal class Invocation { public MonoBehaviour owner; public string strMethodName; public float fTime; public int iFrame = Time.frameCount; }

		public static void Report(string kind, string text)
		{
			string strLine = "[" + kind + "] " + text;
			Reports.Add(strLine);
			Reported?.Invoke(strLine);
		}

		// A new start: every object goes, the clock and PlayerPrefs' memory are cleared.
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			routines.Clear(); invokes.Clear(); destroyQueue.Clear(); Reports.Clear();
			strPendingScene = null; strLoadedScene = ""; bQuit = false;
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
			PlayerPrefs.Forget();
		}

		public static void LoadScene(string sceneName) { strPendingScene = sceneName; }

		public static void Run(float seconds)
		{
			float fEnd = Time.time + seconds - FrameTime / 2;
			do { Tick(); } while (Time.time < fEnd);
		}

		public static void Pause(bool pauseStatus) { Broadcast("OnApplicationPause", pauseStatus); }
		// Quit: OnApplicationQuit, then every object goes (OnDestroy) and PlayerPrefs are written.
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			PlayerPrefs.Save();
			bQuit = true;
		}

		public static void Tick()
		{
			Time.deltaTime = FrameTime;
			// The clock moves by the fixed FrameTime on each tick, however much real time has
			// passed, unlike Unity, where deltaTime is the measured length of the last frame.
			Time.time += FrameTime;
			Time.frameCount++;

			List<MonoBehaviour> behaviours = Behaviours().ToList();
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.bStarted || !mb.enabled || !Alive(mb) || destroyQueue.Contains(mb.gameObject)) continue;
				mb.bStarted = true;
				if (Call(mb, "Start") is IEnumerator routine) StartRoutine(mb, routine, "Start");
			}
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.enabled || !Alive(mb)) continue;
				Call(mb, "Update");
				// OnGUI runs once per tick in this stub, unlike Unity, which calls it once for
				// each GUI event, so often several times in a frame.
				Call(mb, "OnGUI");
			}
			foreach (Invocation inv in invokes.Where(i => i.fTime <= Time.time + 1e-4f && i.iFrame < Time.frameCount).OrderBy(i => i.fTime).ToList()) {
				if (!invokes.Remove(inv)) continue;
				if (!inv.owner.bDestroyed) Call(inv.owner, inv.strMethodName);
			}
			foreach (Coroutine c in routines.ToList()) {
				if (c.bDone) continue;
				if (!Alive(c.owner)) { routines.Remove(c); c.bDone = true; continue; }
				bool bReady = c.waitFor is WaitForSeconds ? Time.time >= c.fResumeTime - 1e-4f
					: c.waitFor is Coroutine inner ? inner.bDone
					: c.waitFor is WWW www ? www.isDone
					: Time.frameCount > c.iResumeFrame;
				if (bReady) Step(c);
			}
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			if (strPendingScene != null) LoadPendingScene();
		}

		static void LoadPendingScene()
		{
			string strScene = strPendingScene;
			strPendingScene = null;
			foreach (GameObject go in roots.Where(r => !r.bKeep).ToList()) DestroyNow(go);
			strLoadedScene = strScene;
			Report("scene", strScene);
			if (SceneBuilder != null) SceneBuilder(strScene);
			// OnLevelWasLoaded always gets 0 in this stub, unlike Unity, which passes the build
			// index of the scene that was loaded.
			Broadcast("OnLevelWasLoaded", 0);
		}

		public static IEnumerable<GameObject> ActiveObjects() { return SceneObjects().Where(go => go.activeInHierarchy).ToList(); }

		static bool Alive(MonoBehaviour mb) { return !mb.bDestroyed && mb.gameObject.activeInHierarchy; }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (stack.Count > 0) {
				GameObject go = stack.Pop();
				if (go.bDestroyed) continue;
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return SceneObjects().ToList().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).Where(mb => mb.bAwoken);
		}

		static void Broadcast(string methodName, object value)
		{
			foreach (MonoBehaviour mb in Behaviours().ToList()) if (!mb.bDestroyed) Call(mb, methodName, value != null, value);
		}

		// Awake for each behaviour of an object, and of its children, that is active and not yet awake.
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) {
				if (mb.bAwoken || mb.bDestroyed) continue;
				mb.bAwoken = true;
				Call(mb, "Awake");
			}
			foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
		}

		internal static void QueueDestroy(Object obj) { if (!obj.bDestroyed && !destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

		static void DestroyNow(Object obj)
		{
			if (obj.bDestroyed) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.bDestroyed = true;
				go.SetParentRaw(null);
				roots.Remove(go);
			} else if (obj is Component c && !(c is Transform)) {
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			} else if (!(obj is Component)) {
				obj.bDestroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb) {
				if (mb.bAwoken) Call(mb, "OnDestroy");
				routines.RemoveAll(r => r.owner == mb);
				invokes.RemoveAll(i => i.owner == mb);
			}
			c.bDestroyed = true;
		}

		// SendMessage: every behaviour of the object that has the method, public or not, as Unity does.
		internal static void Send(GameObject go, string methodName, bool bHasArg, object value)
		{
			bool bFound = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) {
				if (mb.bDestroyed || FindMethod(mb.GetType(), methodName, bHasArg, value) == null) continue;
				bFound = true;
				Call(mb, methodName, bHasArg, value);
			}
			if (!bFound) Report("error", "SendMessage " + methodName + " has no receiver! (" + go.name + ")");
		}

		internal static object Call(Component target, string methodName, bool bHasArg = false, object value = null)
		{
			MethodInfo m = FindMethod(target.GetType(), methodName, bHasArg, value);
			if (m == null) return null;
			try {
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				ReportException(e.InnerException ?? e);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string methodName, bool bHasArg, object value)
		{
			if (!methodCache.TryGetValue((type, methodName), out MethodInfo[] candidates)) {
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
					list.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.Where(m => m.Name == methodName && m.GetParameters().Length <= 1));
				}
				methodCache[(type, methodName)] = candidates = list.ToArray();
			}
			if (bHasArg) {
				foreach (MethodInfo m in candidates) {
					if (m.GetParameters().Length != 1) continue;
					Type p = m.GetParameters()[0].ParameterType;
					if (value == null ? !p.IsValueType : p.IsInstanceOfType(value)) return m;
				}
			}
			return candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
		}

		internal static void ReportException(Exception e)
		{
			string strWhere = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Report("exception", e.GetType().Name + ": " + e.Message + " " + strWhere);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Report("error", "Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, strMethodName = methodName, root = routine };
			c.stack.Push(routine);
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in routines.Where(r => match(r)).ToList()) { c.bDone = true; routines.Remove(c); }
		}

		static void Step(Coroutine c)
		{
			while (true) {
				IEnumerator top = c.stack.Peek();
				bool bMoved;
				try {
					bMoved = top.MoveNext();
				} catch (Exception e) {
					ReportException(e);
					c.bDone = true;
					routines.Remove(c);
					return;
				}
				if (c.bDone) return;
				if (!bMoved) {
					c.stack.Pop();
					if (c.stack.Count == 0) { c.bDone = true; routines.Remove(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y;
				c.iResumeFrame = Time.frameCount;
				if (y is WaitForSeconds w) c.fResumeTime = Time.time + w.fSeconds;
				return;
			}
		}

		// Instantiate: references between the copied objects point at the copies, as Unity does.
		internal static void RemapFields(Component comp, Dictionary<Object, Object> map)
		{
			for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					object v = f.GetValue(comp);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) {
						f.SetValue(comp, mapped);
					} else if (v != null && !(v is Object) && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !(v is string) && !(v is Array)) {
						object copy = v.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
						f.SetValue(comp, copy);
					}
				}
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { StandIn.Report("log", message?.ToString()); }
	}
}
