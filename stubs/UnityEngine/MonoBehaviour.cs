// Stand-in for the Unity engine (MonoBehaviour, coroutines, Invoke, messages called by name)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			var r = new Engine.Routine { owner = this, frame = Time.frameCount, handle = new Coroutine() };
			r.stack.Push(routine);
			Engine.routines.Add(r);
			Engine.Step(r);
			return r.handle;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			// If no parameterless method of that name exists, Invoke returns null and
			// StartCoroutine(null) returns null with no message; Unity logs an error that the
			// coroutine couldn't be started.
			return StartCoroutine((IEnumerator)Engine.Invoke(Engine.Method(GetType(), methodName, 0), this, null));
		}
		public void StopAllCoroutines() { Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoker { target = this, name = methodName, next = Time.clock + time, rate = repeatRate, frame = Time.frameCount });
		}
		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.target == this && i.name == methodName);
		}
	}

	public static partial class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public double until;
			public int frame;
			public Coroutine handle;
		}
		internal class Invoker
		{
			public MonoBehaviour target;
			public string name;
			public double next;
			public float rate;
			public int frame;
		}
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invoker> invokes = new List<Invoker>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		// runs a coroutine up to its next yield; false when it has ended
		internal static bool Step(Routine r)
		{
			while (true)
			{
				IEnumerator e = r.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogError(ex); more = false; r.stack.Clear(); }
				if (!more)
				{
					if (r.stack.Count > 0) r.stack.Pop();
					r.wait = null;
					if (r.stack.Count > 0) return true;
					r.handle.done = true;
					routines.Remove(r);
					return false;
				}
				object y = e.Current;
				if (y is IEnumerator sub) { r.stack.Push(sub); continue; }
				r.wait = y;
				// The wait is measured on Time.clock, which in this stub is also
				// realtimeSinceStartup and has no time scale; Unity's WaitForSeconds counts scaled
				// game time.
				if (y is WaitForSeconds w) r.until = Time.clock + w.seconds;
				return true;
			}
		}

		static bool Ready(Routine r)
		{
			object w = r.wait;
			if (w is WaitForSeconds) return Time.clock >= r.until - 1e-6;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			if (w is Coroutine c) return c.done;
			return true;
		}

		internal static void RunCoroutines()
		{
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed) routines.Remove(r);
				else if (r.frame != Time.frameCount && routines.Contains(r) && Ready(r)) Step(r);
		}

		internal static void StopCoroutines(GameObject g)
		{
			routines.RemoveAll(r => ReferenceEquals(r.owner.go, g));
		}

		internal static void RunInvokes()
		{
			foreach (Invoker i in invokes.ToArray())
			{
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.frame == Time.frameCount || Time.clock < i.next - 1e-6 || !invokes.Contains(i)) continue;
				if (i.rate > 0) i.next += i.rate; else invokes.Remove(i);
				// A name with no parameterless method is skipped silently here, because Method
				// gives null and Invoke returns at once; Unity logs an error that the method
				// couldn't be called.
				Invoke(Method(i.target.GetType(), i.name, 0), i.target, null);
			}
		}

		// methods of that name, the most derived class first, private ones included
		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			lock (methods)
			{
				if (methods.TryGetValue((type, name), out found)) return found;
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) list.Add(m);
				return methods[(type, name)] = list.ToArray();
			}
		}
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == parameters) return m;
			return null;
		}

		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return null;
		}

		// a Unity message without argument (Awake, Start, Update...); a coroutine Start is started
		internal static void Call(Component c, string name)
		{
			object r = Invoke(Method(c.GetType(), name, 0), c, null);
			if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
		}

		// SendMessage to one component: a method without parameter also takes a message with a value
		internal static bool Send(Component c, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{ Invoke(m, c, new[] { value }); return true; }
			}
			MethodInfo none = Method(c.GetType(), name, 0);
			if (none != null) Invoke(none, c, null);
			else Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name);
			return true;
		}
	}
}
