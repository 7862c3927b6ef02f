// Stand-in for the Unity engine (not Unity's code): objects, components, messages and the scene's
// objects, written from what the game's scripts call. It renders nothing and detects no collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }

		/// <summary>Destroys an object or a component at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) EngineHost.pendingDestroy.Add(obj); }
		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			EngineHost.delayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Given a child, this marks the child's root to be kept; Unity keeps only root objects
			// this way and logs a warning when DontDestroyOnLoad gets an object that is not a
			// root.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) list.Add(c);
			}
			// Like Unity, an array of the type asked for, so "as MeshCollider[]" works.
			var found = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(found);
			return found;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>The old property: reads activeInHierarchy, sets like SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			var before = Hierarchy().Where(g => g.activeInHierarchy).ToList();
			activeSelfValue = value;
			if (value) foreach (GameObject g in Hierarchy().ToList()) { if (g.activeInHierarchy && !before.Contains(g)) g.Activated(); }
			else foreach (GameObject g in before) g.Deactivated();
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform c in transform.children.ToList())
				foreach (GameObject g in c.gameObject.Hierarchy()) yield return g;
		}

		internal void Activated()
		{
			// Each script's Awake, then its OnEnable, unless an Awake turned the object off.
			foreach (Component c in components.ToList())
			{
				if (!activeInHierarchy) return;
				c.AwakeOnce();
				if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed && activeInHierarchy) Messenger.Invoke(c, "OnEnable");
			}
		}
		internal void Deactivated()
		{
			foreach (Component c in components.ToList())
			{
				if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
				if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed) Messenger.Invoke(c, "OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
			{
				c.AwakeOnce();
				if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed && activeInHierarchy) Messenger.Invoke(c, "OnEnable");
			}
			return c;
		}
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
		public T GetComponentInChildren<T>() where T : Component
		{
			return Hierarchy().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string method) { Messenger.Send(new[] { this }, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { Messenger.Send(new[] { this }, method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { Messenger.Send(new[] { this }, method, null, false, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Messenger.Send(new[] { this }, method, value, true, options); }
		public void SendMessageUpwards(string method) { Messenger.Send(Upwards(), method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value) { Messenger.Send(Upwards(), method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { Messenger.Send(Upwards(), method, null, false, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { Messenger.Send(Upwards(), method, value, true, options); }
		public void BroadcastMessage(string method) { Messenger.Send(Hierarchy(), method, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value) { Messenger.Send(Hierarchy(), method, value, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, SendMessageOptions options) { Messenger.Send(Hierarchy(), method, null, false, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { Messenger.Send(Hierarchy(), method, value, true, options); }
		IEnumerable<GameObject> Upwards()
		{
			for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject;
		}

		/// <summary>The active object with that name, or a path "a/b" from a root object.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in all.Where(g => !g.destroyed && g.transform.parent == null && g.name == parts[0]).ToList())
				{
					Transform t = root.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal void AwakeOnce()
		{
			if (awoken || destroyed) return;
			awoken = true;
			Messenger.Invoke(this, "Awake");
		}
		/// <summary>After Instantiate copied the fields: lets a component make its own copies.</summary>
		internal virtual void Cloned() { }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
		public void SendMessageUpwards(string method) { gameObject.SendMessageUpwards(method); }
		public void SendMessageUpwards(string method, object value) { gameObject.SendMessageUpwards(method, value); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { gameObject.SendMessageUpwards(method, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { gameObject.SendMessageUpwards(method, value, options); }
		public void BroadcastMessage(string method) { gameObject.BroadcastMessage(method); }
		public void BroadcastMessage(string method, SendMessageOptions options) { gameObject.BroadcastMessage(method, options); }
		public void BroadcastMessage(string method, object value) { gameObject.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { gameObject.BroadcastMessage(method, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (gameObject == null || !gameObject.activeInHierarchy || destroyed) return;
				if (value) { AwakeOnce(); Messenger.Invoke(this, "OnEnable"); }
				else
				{
					Messenger.Invoke(this, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<CoroutineRunner> coroutines = new List<CoroutineRunner>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new CoroutineRunner(this, routine);
			coroutines.Add(r);
			r.Resume();
			return new Coroutine(r);
		}
		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Messenger.Call(this, method, null, false)); }
		public void StopAllCoroutines() { foreach (var r in coroutines) r.done = true; coroutines.Clear(); }

	}

	/// <summary>Calls a script's method by name, as Unity does for its messages.</summary>
	internal static class Messenger
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static MethodInfo Find(Type type, string method, bool withArg, object value = null)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var found = t.GetMethods(Flags | BindingFlags.DeclaredOnly).Where(m => m.Name == method && m.GetParameters().Length <= 1).ToList();
				if (found.Count == 0) continue;
				if (!withArg) return found.FirstOrDefault(m => m.GetParameters().Length == 0) ?? found[0];
				var one = found.Where(m => m.GetParameters().Length == 1).ToList();
				return one.FirstOrDefault(m => m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					?? one.FirstOrDefault(m => value is IConvertible && m.GetParameters()[0].ParameterType.IsPrimitive)
					?? one.FirstOrDefault() ?? found[0];
			}
			return null;
		}


		/// <summary>An engine call (Awake, Start, Update...) on one script, if it has that method.</summary>
		internal static void Invoke(Component c, string method)
		{
			if (!(c is MonoBehaviour) || Find(c.GetType(), method, false) == null) return;
			// As in Unity, a script's exception is logged and the frame goes on.
			try { Call(c, method, null, false); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " in " + c.GetType().Name + "." + method); }
		}

		internal static object Call(Component c, string method, object value, bool withArg)
		{
			MethodInfo m = Find(c.GetType(), method, withArg, value);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible && pt.IsPrimitive)
					value = Convert.ChangeType(value, pt);
				else if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
				args[0] = value;
			}
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator && c is MonoBehaviour && m.ReturnType == typeof(IEnumerator))
				((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			return result;
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object value, bool withArg, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets.ToList())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToList())
				{
					if (c.destroyed || !(c is MonoBehaviour) || Find(c.GetType(), method, withArg) == null) continue;
					received = true;
					Call(c, method, value, withArg);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly CoroutineRunner runner;
		internal Coroutine(CoroutineRunner r) { runner = r; }
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	internal sealed class CoroutineRunner
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float waitUntil = -1;
		CoroutineRunner waitingFor;
		internal bool done;

		internal CoroutineRunner(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		/// <summary>Runs the routine until its next yield, when what it waits for has come.</summary>
		internal void Resume()
		{
			if (done) return;
			if (waitUntil >= 0 && Time.time < waitUntil - 1e-5f) return;
			if (waitingFor != null && !waitingFor.done) return;
			waitUntil = -1; waitingFor = null;
			while (stack.Count > 0)
			{
				if (owner.destroyed) { done = true; return; }
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds) { waitUntil = Time.time + ((WaitForSeconds)y).seconds; return; }
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) { waitingFor = ((Coroutine)y).runner; if (!waitingFor.done) return; continue; }
				return;
			}
			done = true;
		}
	}

	/// <summary>Instantiate: copies an object, its children and its components' fields.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// MemberwiseClone is shallow, so a list or other reference field of this copy is
				// the same instance as the original's; Unity's Instantiate copies such an object
				// through serialization, giving the clone its own lists.
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			GameObject root = CopyTree(source, null, map, made);
			foreach (var pair in map.ToList())
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				CopyFields(pair.Key, pair.Value, map);
				((Component)pair.Value).Cloned();
			}
			root.name = source.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (GameObject g in made) if (g.activeInHierarchy) g.Activated();
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.activeSelfValue = src.activeSelfValue;
			made.Add(go);
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, st = src.transform;
			t.localPositionValue = st.localPositionValue; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (parent != null) { t.parentValue = parent; parent.children.Add(t); }
			foreach (Component c in src.components.Skip(1))
			{
				if (c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, t, map, made);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.DeclaringType == typeof(MonoBehaviour)) continue;
					// Like Unity, a script's clone gets its public and [SerializeField] fields only.
					bool own = f.DeclaringType.Assembly == typeof(Object).Assembly;
					if (!own && (f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					object v = f.GetValue(from);
					if (v is Object && map.ContainsKey((Object)v)) v = map[(Object)v];
					else if (v is Object[])
					{
						var arr = (Object[])((Array)v).Clone();
						for (int i = 0; i < arr.Length; i++) if (arr[i] is Object && map.ContainsKey(arr[i])) arr[i] = map[arr[i]];
						v = arr;
					}
					else if (v is Array && !(v is Object[])) v = ((Array)v).Clone();
					f.SetValue(to, v);
				}
			}
		}
	}
}
