// Stand-in for the engine's player loop, driven by the host: levels, frames, callbacks by reflection, coroutines, destroys, loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public static bool Quit;
		public static List<string> Exceptions = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();
		internal static int hold, frame, pendingLevel = -1;
		internal static double now, fixedNow;
		static Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
		static Dictionary<(Type, string), (MethodInfo m, Type p)[]> methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();

		public static void Reset(string prefsPath)
		{
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (Component c in comps) c.destroyed = true;
			objects.Clear(); comps.Clear(); routines.Clear(); doomed.Clear(); levels.Clear(); Exceptions.Clear();
			hold = frame = 0; pendingLevel = -1; now = fixedNow = 0; Quit = false;
			Time.time = Time.deltaTime = 0; Time.frameCount = 0;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			RenderSettings.fog = false; RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f, 1); RenderSettings.fogStartDistance = 0;
			Input.Clear();
			PlayerPrefs.Load(prefsPath);
		}

		public static void RegisterLevel(int index, string name, Action build) { levels[index] = (name, build); }

		internal static int LevelIndex(string name)
		{
			foreach (var kv in levels) if (kv.Value.name == name) return kv.Key;
			return -1;
		}

		public static void Load(int index) { LoadNow(index, false); }

		public static GameObject[] Roots() { return objects.FindAll(g => g.transform.par is null).ToArray(); }

		static void LoadNow(int index, bool message)
		{
			if (!levels.TryGetValue(index, out var level)) { Console.WriteLine("Level " + index + " is not registered"); return; }
			foreach (GameObject g in Roots()) if (!g.keep) Kill(g);
			Sweep();
			Application.loadedLevel = index;
			Application.loadedLevelName = level.name;
			hold++;
			try { level.build(); }
			finally { hold--; }
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m && !m.awoken && !m.destroyed && m.go.activeInHierarchy) Awake(m);
			if (message)
				foreach (Component c in comps.ToArray())
					if (c is MonoBehaviour m && !m.destroyed && m.go.activeInHierarchy) Send(m, "OnLevelWasLoaded", index);
		}

		public static void Frame(float dt)
		{
			Input.BeginFrame();
			frame++;
			Time.frameCount = frame;
			now += dt;
			Time.time = (float)now;
			StartPending();
			// Fixed steps catch up with no cap here, unlike Unity, where Time.maximumDeltaTime
			// limits how much time a single long frame adds.
			while (fixedNow + Time.fixedDeltaTime <= now + 1e-6)
			{
				fixedNow += Time.fixedDeltaTime;
				Time.time = (float)fixedNow;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Time.time = (float)now;
			Time.deltaTime = dt;
			StartPending();
			// LateUpdate is never called in this stub, unlike Unity, which calls it on every
			// started, enabled behaviour after all Update calls.
			Each("Update");
			foreach (Coroutine r in routines.ToArray())
				if (!r.done && !Alive(r)) r.done = true;
				else if (!r.done && r.Ready) r.Step();
			routines.RemoveAll(r => r.done);
			foreach (Component c in comps.ToArray())
				if (!c.destroyed && c.go.activeInHierarchy) c.Tick(dt);
			GUI.BeginFrame();
			// OnGUI runs once per frame here, unlike Unity, which calls it at least twice per
			// frame, once for layout and once for repaint, plus once for each input event.
			Each("OnGUI");
			foreach (Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			Sweep();
			if (pendingLevel >= 0)
			{
				int l = pendingLevel;
				pendingLevel = -1;
				LoadNow(l, true);
			}
		}

		static bool Live(MonoBehaviour m) { return !m.destroyed && m.enabled && m.go.activeInHierarchy; }
		static bool Alive(Coroutine r) { return !r.owner.destroyed && r.owner.go.activeInHierarchy; }

		static void StartPending()
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m && !m.started && Live(m))
				{
					if (!m.awoken) Awake(m);
					m.started = true;
					Send(m, "Start", null);
				}
		}

		static void Each(string callback)
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m && m.started && Live(m)) Send(m, callback, null);
		}

		internal static void Awake(MonoBehaviour m)
		{
			m.awoken = true;
			Send(m, "Awake", null);
		}

		internal static void AwakeTree(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour m && !m.awoken && g.activeInHierarchy) Awake(m);
			foreach (Transform t in g.transform.children.ToArray())
				if (t.go.activeInHierarchy) AwakeTree(t.go);
		}

		/// <summary>
		/// No OnEnable or OnDisable is ever sent in this stub, unlike Unity, which calls OnEnable
		/// right after Awake and calls OnEnable or OnDisable whenever a behaviour's active state
		/// changes.
		/// </summary>
		internal static void ActiveChanged(GameObject g, bool was)
		{
			bool on = g.activeInHierarchy;
			if (on == was) return;
			if (!on) { foreach (Coroutine r in routines) if (!Alive(r)) r.done = true; }
			else if (hold == 0) AwakeTree(g);
		}

		// Destroys now: a GameObject with its children and components, or one component.
		internal static void Kill(Object o)
		{
			// No OnDisable or OnDestroy message reaches the destroyed behaviours here, unlike
			// Unity, which calls both on each destroyed behaviour.
			if (o.destroyed || o is Transform) return;
			o.destroyed = true;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.children.ToArray()) Kill(t.go);
				g.transform.par?.children.Remove(g.transform);
				foreach (Component c in g.comps) c.destroyed = true;
			}
			else if (o is Component c) c.go.comps.Remove(c);
		}

		static void Sweep()
		{
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
		}

		// Calls a method by name: a fitting one-parameter overload first, else the parameterless one.
		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out var ms))
			{
				var list = new List<(MethodInfo, Type)>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] ps = mi.GetParameters();
						if (mi.Name == name && ps.Length <= 1 && !mi.IsGenericMethod) list.Add((mi, ps.Length == 0 ? null : ps[0].ParameterType));
					}
				methods[(type, name)] = ms = list.ToArray();
			}
			if (ms.Length == 0) return false;
			MethodInfo pick = null;
			object[] args = null;
			if (arg != null) foreach (var x in ms) if (x.p != null && x.p.IsInstanceOfType(arg)) { pick = x.m; args = new[] { arg }; break; }
			if (pick == null) foreach (var x in ms) if (x.p == null) { pick = x.m; break; }
			if (pick == null && arg == null) foreach (var x in ms) if (!x.p.IsValueType) { pick = x.m; args = new object[1]; break; }
			if (pick == null) return false;
			try
			{
				if (pick.Invoke(b, args) is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Report(type.Name, name, ex.InnerException); }
			catch (Exception ex) { Report(type.Name, name, ex); }
			return true;
		}

		internal static void Report(string type, string method, Exception ex)
		{
			string line = "Exception in " + type + "." + method + ": " + ex.Message;
			Exceptions.Add(line);
			Console.WriteLine(line);
			string stack = ex.StackTrace ?? "";
			Console.WriteLine("  " + stack.Split('\n')[0].Trim());
		}
	}
}
