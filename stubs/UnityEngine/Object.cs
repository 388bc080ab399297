// Stand-in for the Unity engine (Object, Component, Behaviour; Instantiate and Destroy)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName;
		public virtual string name { get { return mName; } set { mName = value; } }

		// Unity's rule: a destroyed object compares equal to null
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Does nothing here; Unity keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		/// <summary>
		/// Takes effect at once: the object compares equal to null right after this call and no
		/// OnDestroy runs; Unity defers destruction until the end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				go.transform.SetParent(null);
				foreach (GameObject g in go.Tree(false)) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				c.gameObject.comps.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// Deep clone of a GameObject hierarchy; references inside it are moved to the clone's counterparts
		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null) return (Object)original.MemberwiseClone();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var objs = src.Tree(false);
			foreach (GameObject g in objs)
			{
				map[g] = g.MemberwiseClone();
				foreach (Component c in g.comps) map[c] = c.MemberwiseClone();
			}
			foreach (object o in map.Values) Remap(o, map);
			var clones = new List<GameObject>();
			foreach (GameObject g in objs)
			{
				var cg = (GameObject)map[g];
				clones.Add(cg);
				Engine.objects.Add(cg);
				foreach (Component c in cg.comps) c.awoken = c.started = false;
			}
			GameObject root = clones[0];
			root.transform.mParent = null;
			root.name = src.name + "(Clone)";
			foreach (GameObject g in clones) if (g.activeInHierarchy) g.AwakeAll();
			return original is Component ? (Object)map[original] : root;
		}

		static void Remap(object o, Dictionary<object, object> map)
		{
			for (Type t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o), m;
					if (v == null) continue;
					if (v is Delegate) f.SetValue(o, null); // Unity does not copy delegates
					else if (map.TryGetValue(v, out m)) f.SetValue(o, m);
					else if (v is Array a)
					{
						var b = (Array)a.Clone();
						if (b.Rank == 1) for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is object e && map.TryGetValue(e, out m)) b.SetValue(m, i);
						f.SetValue(o, b);
					}
					else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var n = (IList)Activator.CreateInstance(v.GetType(), v);
						for (int i = 0; i < n.Count; i++) if (n[i] is object e && map.TryGetValue(e, out m)) n[i] = m;
						f.SetValue(o, n);
					}
				}
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go?.name; } set { go.name = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		// stands in for what the scene would have given a new component (e.g. an input's label)
		internal virtual void Placeholders() { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
