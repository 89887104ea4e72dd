// Host side of the engine stand-in, not part of the engine's API: what the engine's player loop does for
// the scripts (messages, frame step, input, levels). The example, as the host, and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>The fixed step: Time.deltaTime.</summary>
		public static float step = 0.02f;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		internal static bool building;

		internal static readonly List<Object> destroys = new List<Object>();

		internal static readonly List<Timer> timers = new List<Timer>();

		static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal class Timer
		{
			public MonoBehaviour owner;
			public float due, repeat;
			public string method;
			public IEnumerator routine;
		}

		/// <summary>Registers the next level: its name and the method that builds its objects.</summary>
		public static void AddLevel(string name, Action build) { Application.levels.Add(new KeyValuePair<string, Action>(name, build)); }

		public static string PlayerPrefsFile { set { PlayerPrefs.file = value; PlayerPrefs.values = null; } }

		/// <summary>Mouse position on the screen and whether button 0 is held, from the next frame on.</summary>
		public static void Touch(Vector3 screenPosition, bool held)
		{
			Input.mousePosition = screenPosition;
			Input.held = held;
		}

		/// <summary>
		/// One frame: pending Starts, Updates, due invokes and coroutines, LateUpdates, trigger checks, then
		/// the frame's destroys.
		/// </summary>
		public static void Step()
		{
			Time.time += step;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
				if (b.awoken && !b.started && Live(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b))
					Send(b, "Update");
			foreach (Timer t in timers.ToArray())
			{
				if (t.due > Time.time)
					continue;
				if (t.routine != null || t.repeat <= 0f || t.owner.destroyed)
					timers.Remove(t);
				else
					t.due += t.repeat;
				if (!Live(t.owner))
					continue;
				if (t.routine != null)
					Resume(t.owner, t.routine);
				else
					Send(t.owner, t.method);
			}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b))
					Send(b, "LateUpdate");
			Triggers();
			foreach (Object o in destroys.ToArray())
				Kill(o);
			destroys.Clear();
			Input.wasHeld = Input.held;
		}

		internal static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all)
				foreach (Component c in g.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>Active colliders; with started, only those of objects whose scripts have all started.</summary>
		internal static List<Collider2D> Colliders(bool started)
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject g in GameObject.all)
			{
				Collider2D c = g.GetComponent<Collider2D>();
				if (c != null && c.enabled && g.activeInHierarchy && (!started || g.components.TrueForAll(x => !(x is MonoBehaviour) || ((MonoBehaviour)x).started)))
					list.Add(c);
			}
			return list;
		}

		/// <summary>Two colliders that begin to overlap each get OnTriggerEnter2D with the other.</summary>
		static void Triggers()
		{
			List<Collider2D> cs = Colliders(true);
			Vector3[] at = cs.ConvertAll(c => c.transform.position).ToArray();
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			List<KeyValuePair<Collider2D, Collider2D>> begun = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					float r = cs[i].radius + cs[j].radius, dx = at[i].x - at[j].x, dy = at[i].y - at[j].y;
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(cs[i], cs[j]);
					if (dx * dx + dy * dy < r * r && now.Add(pair) && !touching.Contains(pair))
						begun.Add(pair);
				}
			touching = now;
			foreach (KeyValuePair<Collider2D, Collider2D> pair in begun)
			{
				Enter(pair.Key, pair.Value);
				Enter(pair.Value, pair.Key);
			}
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour && Live((MonoBehaviour)c) && other.gameObject.activeInHierarchy)
					Send((MonoBehaviour)c, "OnTriggerEnter2D", other);
		}

		/// <summary>Runs Awake on the scripts of an active object and its active children, once each.</summary>
		internal static void Awaken(GameObject g)
		{
			if (!g.activeInHierarchy)
				return;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			}
			foreach (Transform child in g.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		internal static void Kill(Object o)
		{
			o.destroyed = true;
			if (!(o is GameObject))
			{
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			GameObject g = (GameObject)o;
			GameObject.all.Remove(g);
			foreach (Component c in g.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Send((MonoBehaviour)c, "OnDestroy");
			}
			foreach (Transform child in g.transform.children.ToArray())
				Kill(child.gameObject);
			g.transform.SetParent(null);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds w = routine.Current as WaitForSeconds;
				timers.Add(new Timer { owner = owner, due = Time.time + (w != null ? w.seconds : step), routine = routine });
			}
		}

		/// <summary>Calls the named method whatever its access; an exception in it is not swallowed.</summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(b.GetType(), message);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = key.Key; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (mi.Name == message && mi.GetParameters().Length == args.Length)
							m = mi;
				methods[key] = m;
			}
			if (m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
