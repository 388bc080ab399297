// Stand-in for the Unity engine (the player's frame loop, and a console as screen and input device)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static partial class Engine
	{
		public static float FrameTime = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool quitting;
		static TextWriter screen;
		internal static TextWriter Out { get { return screen ?? Console.Out; } }
		public static bool Quitting { get { return quitting; } }

		public static void Frame() { Frame(FrameTime); }
		static void Frame(float dt)
		{
			Time.clock += dt;
			Time.deltaTime = dt;
			Time.frameCount++;
			objects.RemoveAll(g => g.destroyed);
			var live = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour m) live.Add(m);
			foreach (MonoBehaviour m in live)
				if (!m.started && Runs(m)) { m.started = true; Call(m, "Start"); }
			// Scripts get Update here; LateUpdate, which Unity sends after every Update, is not
			// sent by this loop.
			foreach (MonoBehaviour m in live)
				if (m.started && Runs(m)) Call(m, "Update");
			RunCoroutines();
			RunInvokes();
			Input.pressed.Clear();
			if (screen != null) Report();
		}
		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void RunFor(float seconds)
		{
			double end = Time.clock + seconds;
			while (Time.clock < end - 1e-6 && !quitting) Frame();
		}
		// for waiting on the outside world (servers, HTTP): frames paced on the real clock
		public static bool RunUntil(Func<bool> cond, float maxSeconds)
		{
			double end = Time.clock + maxSeconds;
			var clock = Stopwatch.StartNew();
			while (!cond() && Time.clock < end - 1e-6 && !quitting)
			{
				Frame();
				double rest = Time.clock - (end - maxSeconds) - clock.Elapsed.TotalSeconds;
				if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
			}
			return cond();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			Input.pressed.Clear();
			UICamera.mSel = null;
			Time.clock = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			quitting = false;
		}

		// frames on the real clock; console commands run between frames, one a frame
		public static void Run(TextReader input, TextWriter output)
		{
			screen = output;
			var lines = new ConcurrentQueue<string>();
			var reader = new Thread(() => { string l; while ((l = input.ReadLine()) != null) lines.Enqueue(l); lines.Enqueue(null); });
			reader.IsBackground = true;
			reader.Start();
			var clock = Stopwatch.StartNew();
			double last = 0, waitUntil = 0;
			string line;
			while (!quitting)
			{
				double now = clock.Elapsed.TotalSeconds;
				Frame((float)Math.Min(now - last, 0.333));
				last = now;
				if (Time.clock >= waitUntil && lines.TryDequeue(out line))
				{
					if (line == null) quitting = true;
					else if (line.Trim().StartsWith("wait ")) waitUntil = Time.clock + Num(line.Trim().Substring(5));
					else try { Execute(line, output); } catch (Exception e) { output.WriteLine(e.Message); }
				}
				output.Flush();
				double rest = FrameTime - (clock.Elapsed.TotalSeconds - now);
				if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
			}
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour && !c.destroyed) Call(c, "OnApplicationQuit");
			output.Flush();
			screen = null;
		}

		static float Num(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

		static IEnumerable<GameObject> Roots() { return objects.Where(g => !g.destroyed && g.transform.mParent is null); }

		/// <summary>
		/// Unlike Unity's GameObject.Find, which returns only active objects, this also returns an
		/// inactive object when no active one has that name.
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Trim('/').Split('/');
			GameObject g = Pick(Roots(), names[0]);
			for (int i = 1; i < names.Length && g != null; i++) g = Pick(g.transform.children.Select(c => c.gameObject), names[i]);
			return g;
		}

		// of several of that name, an active one ("Pai(Clone)#2": the third of them)
		static GameObject Pick(IEnumerable<GameObject> gs, string name)
		{
			string[] n = name.Split('#');
			return gs.Where(g => g.name == n[0]).OrderBy(g => g.activeInHierarchy ? 0 : 1).Skip(n.Length > 1 ? int.Parse(n[1]) : 0).FirstOrDefault();
		}

		static string PathOf(GameObject g) { return g.transform.mParent is null ? g.name : PathOf(g.transform.mParent.gameObject) + "/" + g.name; }

		public static void Execute(string commandLine, TextWriter output)
		{
			string[] w = commandLine.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			string cmd = w[0], arg = w.Length > 2 ? w[2] : "";
			if (cmd == "quit") { quitting = true; return; }
			if (cmd == "wait" && w.Length > 1) { RunFor(Num(w[1])); return; }
			if (cmd == "show")
			{
				foreach (GameObject r in w.Length > 1 ? new[] { Find(w[1]) } : Roots().ToArray())
					if (r != null) Show(r, 0, output); else output.WriteLine(w[1] + " not found");
				return;
			}
			if (cmd == "key")
			{
				KeyCode k;
				if (w.Length > 1 && Enum.TryParse(w[1], true, out k)) Input.pressed.Add(k); else output.WriteLine("unknown key");
				return;
			}
			GameObject go = w.Length > 1 ? Find(w[1]) : null;
			if (go == null || !go.activeInHierarchy) { output.WriteLine(w.Length > 1 ? w[1] + " is not on the screen" : "which object?"); return; }
			if (cmd == "click" || cmd == "type") UICamera.selectedObject = go;   // NGUI: a press selects (an input takes the keys)
			switch (cmd)
			{
				case "click":   // NGUI's camera does not hit a disabled collider
					if (Array.Exists(go.GetComponents<Collider>(), c => !c.enabled)) output.WriteLine(w[1] + " is disabled");
					else go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					break;
				case "submit": go.SendMessage("OnSubmit", SendMessageOptions.DontRequireReceiver); break;
				case "type": Need<UIInput>(go, output, i => i.text = arg); break;
				case "select": Need<UIPopupList>(go, output, p => p.selection = arg); break;
				case "slide": Need<UISlider>(go, output, s => s.sliderValue = Num(arg)); break;
				default: output.WriteLine("commands: click PATH, type PATH TEXT, submit PATH, key NAME, select PATH ITEM, slide PATH VALUE, wait SECONDS, show [PATH], quit"); break;
			}
		}

		static void Need<T>(GameObject go, TextWriter output, Action<T> act) where T : Component
		{
			T c = go.Find<T>();
			if (c == null) output.WriteLine(go.name + " has no " + typeof(T).Name); else act(c);
		}

		static void Show(GameObject g, int depth, TextWriter output)
		{
			if (!g.activeInHierarchy) return;
			string line = new string(' ', depth * 2) + g.name;
			UILabel l = g.Find<UILabel>();
			UIInput i = g.Find<UIInput>();
			if (l != null && l.enabled) line += ": " + l.text;
			if (i != null) line += " [" + i.text + "]";
			output.WriteLine(line);
			foreach (Transform c in g.transform.children.ToArray()) Show(c.gameObject, depth + 1, output);
		}

		// what a screen would show: windows shown or hidden, texts that change
		static void Report()
		{
			foreach (GameObject r in Roots().ToArray())
				foreach (GameObject g in r.Tree(false))
				{
					bool on = g.activeInHierarchy;
					foreach (Component c in g.comps)
					{
						if (c is UIPanel p && p.shown != (on && p.enabled))
						{
							p.shown = on && p.enabled;
							screen.WriteLine((p.shown ? "[shown] " : "[hidden] ") + PathOf(g));
						}
						else if (c is UILabel l)
						{
							bool vis = on && l.enabled;
							string now = vis ? l.text : "";
							if (vis && now != l.shown) screen.WriteLine(PathOf(g) + ": " + now);
							l.shown = now;
						}
						else if (c is UITextList t && on && t.total != t.shownTotal)
						{
							foreach (string s in t.lines.Skip(Math.Max(0, t.lines.Count - (t.total - t.shownTotal)))) screen.WriteLine(PathOf(g) + ": " + s);
							t.shownTotal = t.total;
						}
					}
				}
		}
	}
}
