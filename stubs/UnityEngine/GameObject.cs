// Stand-in for the Unity engine (GameObject and Transform: the object graph, activation, components, messages)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool activeSelf = true;
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public int layer { get; set; }
		// Unity 4: reads activeInHierarchy, writes the object's own flag
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal bool activeInHierarchy { get { return activeSelf && !destroyed && (tr.mParent is null || tr.mParent.go.activeInHierarchy); } }

		public void SetActive(bool value) { ChangeActive(() => activeSelf = value); }
		public void SetActiveRecursively(bool state) { ChangeActive(() => { foreach (GameObject g in Tree(false)) g.activeSelf = state; }); }

		// runs a change, then wakes what became active and stops the coroutines of what became inactive
		internal void ChangeActive(Action change)
		{
			List<GameObject> sub = Tree(false);
			var was = new bool[sub.Count];
			for (int i = 0; i < sub.Count; i++) was[i] = sub[i].activeInHierarchy;
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				bool now = sub[i].activeInHierarchy;
				if (now && !was[i]) sub[i].AwakeAll();
				else if (!now && was[i]) Engine.StopCoroutines(sub[i]);
			}
		}

		internal void AwakeAll()
		{
			foreach (Component c in comps.ToArray())
				if (!c.awoken && !c.destroyed && activeInHierarchy) { c.awoken = true; if (c is MonoBehaviour) Engine.Call(c, "Awake"); }
		}

		// this object and its descendants, depth first
		internal List<GameObject> Tree(bool activeOnly)
		{
			var list = new List<GameObject>();
			Walk(list, activeOnly);
			return list;
		}
		void Walk(List<GameObject> list, bool activeOnly)
		{
			if (activeOnly && !activeInHierarchy) return;
			list.Add(this);
			foreach (Transform c in tr.children) c.go.Walk(list, activeOnly);
		}

		internal T Find<T>() where T : Component
		{
			foreach (Component c in comps) if (c is T t) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			c.Placeholders();
			if (activeInHierarchy) { c.awoken = true; if (c is MonoBehaviour) Engine.Call(c, "Awake"); }
			return c;
		}

		// the stand-in's scene: a missing component that can be created is added blank
		public T GetComponent<T>() where T : Component
		{
			T t = Find<T>();
			// Unity's GetComponent returns null here instead.
			if (t == null && !typeof(T).IsAbstract && typeof(T).GetConstructor(Type.EmptyTypes) != null) t = AddComponent<T>();
			return t;
		}
		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in comps) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject g in Tree(true)) foreach (Component c in g.comps) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component { return FindInChildren<T>(true); }
		internal T FindInChildren<T>(bool activeOnly) where T : Component
		{
			foreach (GameObject g in Tree(activeOnly)) { T t = g.Find<T>(); if (t != null) return t; }
			return null;
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }
		void Send(string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool got = false;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && !c.destroyed) got |= Engine.Send(c, name, value, hasValue);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale, so world positions differ under a rotated or scaled parent.
			get { return mParent is null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent is null ? value : value + mParent.position * -1f; }
		}
		public Quaternion rotation
		{
			get { return mParent is null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent is null ? value : mParent.rotation.Inverse() * value; }
		}

		/// <summary>
		/// The local position is kept, so the world position moves with the new parent; Unity's
		/// parent setter keeps the world position instead.
		/// </summary>
		public Transform parent { get { return mParent; } set { go.ChangeActive(() => SetParent(value)); } }
		internal void SetParent(Transform p)
		{
			mParent?.children.Remove(this);
			mParent = p;
			p?.children.Add(this);
		}

		// the stand-in's scene: a missing child is added blank and active
		public Transform FindChild(string name)
		{
			foreach (Transform c in children) if (c.go.name == name) return c;
			// Unity's FindChild returns null for a missing child.
			var g = new GameObject(name);
			g.transform.SetParent(this);
			return g.transform;
		}
		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
	}
}
