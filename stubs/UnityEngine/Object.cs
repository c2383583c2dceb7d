// Stand-in for the Unity engine (UnityEngine.dll), not Unity itself: objects, components, messages and the
// hierarchy, enough to run the game's scripts. StandIn.cs holds the frame loop that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string strName;
		internal bool bDestroyed;

		public virtual string name { get { return strName; } set { strName = value; } }

		public static void Destroy(Object obj) { if (!(obj is null)) StandIn.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of whatever object is given. Unity acts only on root objects and
			// their components, so here a child carries its whole hierarchy across loads.
			if (go != null) go.transform.root.gameObject.bKeep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			if (original is Component c) {
				GameObject goClone = Instantiate(c.gameObject);
				return goClone.components[c.gameObject.components.IndexOf(c)];
			}
			GameObject go = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = go.CloneTree(null, map);
			clone.name = go.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Value is Component comp) StandIn.RemapFields(comp, map);
			}
			StandIn.Wake(clone);
			return clone;
		}

		public static implicit operator bool(Object o) { return !(o is null) && !o.bDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool bANull = a is null || a.bDestroyed, bBNull = b is null || b.bDestroyed;
			if (bANull || bBNull) return bANull && bBNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool bActiveSelf = true;
		internal bool bKeep;
		internal bool bAsset;
		internal bool bPlaceholder;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			StandIn.roots.Add(this);
		}

		public bool activeSelf { get { return bActiveSelf; } }
		public bool activeInHierarchy
		{
			get {
				if (!bActiveSelf || bDestroyed) return false;
				Transform p = transform.parent;
				return p == null ? !bAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (bActiveSelf == value) return;
			bActiveSelf = value;
			// Deactivating calls no OnDisable here, unlike Unity, which calls OnDisable on the
			// object's enabled scripts.
			if (value) StandIn.Wake(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T t && !c.bDestroyed) return t;
			}
			// A placeholder makes and returns a missing component on request, whereas Unity
			// returns null.
			if (bPlaceholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract) return (T)(object)AddComponent(typeof(T));
			return default(T);
		}

		public T[] GetComponents<T>() { return components.Where(c => !c.bDestroyed).OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) StandIn.Wake(this);
			return c;
		}

		public void SendMessage(string methodName) { StandIn.Send(this, methodName, false, null); }
		public void SendMessage(string methodName, object value) { StandIn.Send(this, methodName, true, value); }

		// Find: an active object by name, or by a path of names ("a/b"; "/a/b" starts at a root object).
		public static GameObject Find(string name)
		{
			string[] strArrPath = name.TrimStart('/').Split('/');
			return StandIn.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.MatchPath(strArrPath, name.StartsWith("/")));
		}

		bool MatchPath(string[] strArrPath, bool bFromRoot)
		{
			Transform t = transform;
			for (int i = strArrPath.Length - 1; i >= 0; i--, t = t.parent) {
				if (t == null || t.gameObject.name != strArrPath[i]) return false;
			}
			return !bFromRoot || t == null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return StandIn.SceneObjects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return StandIn.SceneObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(name) { tag = tag, bActiveSelf = bActiveSelf, bPlaceholder = bPlaceholder };
			clone.SetParentRaw(parent);
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.localRotation = transform.localRotation;
			foreach (Component c in components) {
				if (c is Transform || c.bDestroyed) continue;
				Component cc = c.CloneFor(clone);
				clone.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CloneTree(clone.transform, map);
			return clone;
		}

		internal void SetParentRaw(Transform parent)
		{
			Transform old = transform.parent;
			if (old != null) old.children.Remove(transform); else StandIn.roots.Remove(this);
			transform.parentRaw = parent;
			if (parent != null) parent.children.Add(transform); else StandIn.roots.Add(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal virtual Component CloneFor(GameObject go)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform parentRaw;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Transform parent
		{
			get { return parentRaw; }
			// localPosition is kept as it is. Unity's parent setter keeps the world position
			// instead, changing localPosition to match the new parent.
			set { gameObject.SetParentRaw(value); StandIn.Wake(gameObject); }
		}
		public Transform root { get { return parentRaw == null ? this : parentRaw.root; } }

		// FindChild: a path of names below this one, inactive children included.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string strName in name.Split('/')) {
				Transform next = t.children.FirstOrDefault(c => c.gameObject.name == strName && !c.gameObject.bDestroyed);
				// Under a placeholder, a missing child is made on request, whereas Unity's
				// FindChild returns null.
				if (next == null && t.gameObject.bPlaceholder) {
					var go = new GameObject(strName) { bPlaceholder = true };
					go.SetParentRaw(t);
					StandIn.Wake(go);
					next = go.transform;
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}

	public class Behaviour : Component
	{
		bool bEnabled = true;
		public bool enabled
		{
			get { return bEnabled; }
			set {
				if (bEnabled == value) return;
				bEnabled = value;
				if (gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.bAwoken) StandIn.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bAwoken;
		internal bool bStarted;

		internal override Component CloneFor(GameObject go)
		{
			var c = (MonoBehaviour)base.CloneFor(go);
			c.bAwoken = false;
			c.bStarted = false;
			return c;
		}

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return StandIn.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = StandIn.Call(this, methodName, value != null, value) as System.Collections.IEnumerator;
			if (routine == null) {
				StandIn.Report("error", "Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StandIn.StartRoutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { StandIn.StopRoutines(c => c.owner == this && c.strMethodName == methodName); }
		public void StopCoroutine(System.Collections.IEnumerator routine) { StandIn.StopRoutines(c => c.owner == this && c.root == routine); }
		public void StopCoroutine(Coroutine routine) { StandIn.StopRoutines(c => c == routine); }

		public void Invoke(string methodName, float time) { StandIn.invokes.Add(new StandIn.Invocation { owner = this, strMethodName = methodName, fTime = Time.time + time }); }
		public bool IsInvoking(string methodName) { return StandIn.invokes.Any(i => i.owner == this && i.strMethodName == methodName); }
		public void CancelInvoke(string methodName) { StandIn.invokes.RemoveAll(i => i.owner == this && i.strMethodName == methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float fSeconds;
		public WaitForSeconds(float seconds) { fSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string strMethodName;
		internal System.Collections.IEnumerator root;
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal object waitFor;
		internal float fResumeTime;
		internal int iResumeFrame;
		internal bool bDone;
	}
}
