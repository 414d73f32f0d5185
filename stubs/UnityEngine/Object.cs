// Stand-in for Unity's UnityEngine (engine host): object model and lifecycle, written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		public virtual string name { get; set; }
		static bool N(Object o) => o is null || o.dead;
		public static implicit operator bool(Object o) => !N(o);
		public static bool operator ==(Object a, Object b) => N(a) ? N(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o is null && dead;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// This stub returns the name alone, while Unity's ToString also adds the type in brackets
		/// after it.
		/// </summary>
		public override string ToString() => name;

		static Dictionary<(Type, string), (MethodInfo m, bool a)> mc = new();
		internal static void Call(object o, string n, object a = null)
		{
			var k = (o.GetType(), n);
			if (!mc.TryGetValue(k, out var c))
			{
				MethodInfo m = null;
				for (var t = k.Item1; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(i => i.Name == n && i.GetParameters().Length < 2).OrderBy(i => i.GetParameters().Length).FirstOrDefault();
				mc[k] = c = (m, m?.GetParameters().Length > 0);
			}
			if (c.m == null) return;
			try
			{
				if (c.m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, c.a ? new[] { a } : null, null) is IEnumerator e && o is MonoBehaviour b)
					b.StartCoroutine(e);
			}
			catch (Exception e) { Debug.LogError(e); }
		}

		internal static List<(Object o, float t)> dq = new();
		public static void Destroy(Object o, float t = 0) { if (o) dq.Add((o, Time.time + t)); }
		internal static void Flush()
		{
			var d = dq.Where(x => x.t <= Time.time).ToList();
			dq.RemoveAll(d.Contains);
			foreach (var x in d) Kill(x.o);
		}
		internal static void Kill(Object o)
		{
			if (o is null || o.dead) return;
			if (o is GameObject g)
			{
				g.self = false; g.Sync();
				foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
				foreach (var c in g.comps.ToArray()) Kill(c);
				g.transform.p?.kids.Remove(g.transform);
				g.dead = g.transform.dead = true; GameObject.all.Remove(g);
			}
			else if (o is Component c && c is not Transform)
			{
				if (c is Behaviour b)
				{
					if (b.on) { b.on = false; Call(b, "OnDisable"); }
					if (b.awoke) Call(b, "OnDestroy");
					Coroutine.list.RemoveAll(x => x.o == b);
					Behaviour.all.Remove(b);
				}
				c.dead = true; c.gameObject.comps.Remove(c);
			}
		}

		public static T FindObjectOfType<T>() where T : Object =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
		/// <summary>
		/// For an object that is not a root, this stub keeps its whole root hierarchy, while Unity
		/// applies DontDestroyOnLoad only to root GameObjects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			var t = (o as GameObject ?? ((Component)o).gameObject).transform;
			while (t.p is not null) t = t.p;
			t.gameObject.keep = true;
		}

		public static T Instantiate<T>(T o) where T : Object => Clone(o, null, null, default);
		public static T Instantiate<T>(T o, Transform parent) where T : Object => Clone(o, parent, null, default);
		public static T Instantiate<T>(T o, Vector3 p, Quaternion r, Transform parent = null) where T : Object => Clone(o, parent, p, r);
		static T Clone<T>(T o, Transform parent, Vector3? p, Quaternion r) where T : Object
		{
			var s = o as GameObject ?? ((Component)(Object)o).gameObject;
			var m = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var g = Copy(s, m, null);
			g.name = s.name + "(Clone)";
			if (parent is not null) g.transform.SetParent(parent, false);
			if (p != null) { g.transform.position = p.Value; g.transform.rotation = r; }
			foreach (var kv in m.ToArray())
				if (kv.Key is Component c && c is not Transform)
				{
					// This stub copies every instance field, private ones included, remapping
					// references into the cloned hierarchy within arrays and generic lists; other
					// reference values such as dictionaries stay shared with the source, while
					// Unity copies only serialized fields.
					for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(kv.Value, Map(f.GetValue(c), m));
					if (c is Behaviour b) ((Behaviour)kv.Value).en = b.en;
				}
			g.SetActive(s.self);
			return (T)m[o];
		}
		static GameObject Copy(GameObject s, Dictionary<object, object> m, Transform par)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.self = par is not null && s.self;
			Transform t = g.transform, st = s.transform;
			m[s] = g; m[st] = t;
			t.p = par; par?.kids.Add(t); t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			foreach (var c in s.comps) if (c is not Transform) m[c] = g.Add(c.GetType());
			foreach (var k in st.kids) Copy(k.gameObject, m, t);
			return g;
		}
		static object Map(object v, Dictionary<object, object> m)
		{
			if (v is Object && m.TryGetValue(v, out var r)) return r;
			if (v is Array a)
			{
				a = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), m), i);
				return a;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(Map(e, m));
				return n;
			}
			return v;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new();
		internal List<Component> comps = new();
		internal bool self = true, keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject(string name = "New Game Object") { this.name = name; all.Add(this); transform = (Transform)Add(typeof(Transform)); }
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => !dead && self && (transform.p is null || transform.p.gameObject.activeInHierarchy);
		public void SetActive(bool v) { if (self != v) { self = v; Sync(); } }
		internal void Sync()
		{
			foreach (var c in comps.ToArray()) (c as Behaviour)?.Refresh();
			foreach (var k in transform.kids.ToArray()) k.gameObject.Sync();
		}
		internal Component Add(Type t)
		{
			Component.next = this;
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this; comps.Add(c);
			if (c is Behaviour b) Behaviour.all.Add(b);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t) { var c = Add(t); (c as Behaviour)?.Refresh(); return c; }
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		/// <summary>
		/// A method that no component has is ignored here, while Unity's SendMessage by default
		/// logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string n, object a = null) { foreach (var c in comps.ToArray()) if (!c.dead) Call(c, n, a); }
		public static GameObject Find(string n)
		{
			var s = n.Trim('/').Split('/');
			foreach (var g in all.Where(g => g.name == s[0] && g.activeInHierarchy).OrderBy(g => g.transform.p is not null))
			{
				var t = g.transform;
				for (int i = 1; i < s.Length && t is not null; i++) t = t.kids.FirstOrDefault(k => k.name == s[i]);
				if (t is not null) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal static GameObject next;
		protected Component() { gameObject = next; }
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public void SendMessage(string n, object a = null) => gameObject.SendMessage(n, a);
	}

	public class Behaviour : Component
	{
		internal static List<Behaviour> all = new();
		internal bool en = true, on, awoke, started;
		public bool enabled { get => en; set { en = value; Refresh(); } }
		public bool isActiveAndEnabled => on;
		internal void Refresh()
		{
			if (dead) return;
			if (!awoke && gameObject.activeInHierarchy) { awoke = true; Call(this, "Awake"); }
			bool a = gameObject.activeInHierarchy, w = a && en && !dead;
			if (w && !on) { on = true; Call(this, "OnEnable"); }
			else if (!w && on)
			{
				on = false;
				if (!a) Coroutine.list.RemoveAll(x => x.o == this);
				Call(this, "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator e)
		{
			if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started: " + name + " is inactive"); return null; }
			var c = new Coroutine { e = e, o = this };
			Coroutine.list.Add(c); c.Next();
			return c;
		}
	}

	internal interface IYieldWait { bool keepWaiting { get; } }
	public sealed class Coroutine
	{
		internal static List<Coroutine> list = new();
		internal IEnumerator e; internal MonoBehaviour o;
		object w; int f;
		internal void Next()
		{
			try
			{
				if (!e.MoveNext()) { list.Remove(this); return; }
			}
			catch (Exception x) { list.Remove(this); Debug.LogError(x); return; }
			w = e.Current; f = Host.frame;
		}
		internal static void Tick()
		{
			foreach (var c in list.ToArray())
				if (c.o.dead) list.Remove(c);
				else if (list.Contains(c) && c.f < Host.frame && !(c.w is IYieldWait y && y.keepWaiting)) c.Next();
		}
	}
}
