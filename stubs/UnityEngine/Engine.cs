// Stand-in of the Unity 4 engine's static services (no engine here): time, input, screen, log, 2D physics
// queries, player prefs, levels. Only what the scripts call; the host drives them through EngineHost.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The host's fixed step.</summary>
		public static float deltaTime { get { return EngineHost.step; } }

		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 960;

		public static int height = 640;
	}

	/// <summary>The host sets the mouse position and whether button 0 is held.</summary>
	public static class Input
	{
		internal static bool held, wasHeld;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Physics2D
	{
		/// <summary>The nearest active collider the ray meets within distance; one containing the origin is met at once.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			Vector2 d = ((Vector3)direction).normalized;
			float nearest = distance;
			foreach (Collider2D c in EngineHost.Colliders(false))
			{
				Vector3 p = c.transform.position;
				float mx = origin.x - p.x, my = origin.y - p.y;
				float b = mx * d.x + my * d.y, e = mx * mx + my * my - c.radius * c.radius, disc = b * b - e, t = 0f;
				if (e > 0f)
				{
					if (b > 0f || disc < 0f)
						continue;
					t = -b - (float)Math.Sqrt(disc);
				}
				if (t <= nearest)
				{
					nearest = t;
					hit.collider = c;
					hit.point = new Vector2(origin.x + d.x * t, origin.y + d.y * t);
				}
			}
			return hit;
		}
	}

	/// <summary>Ints kept in a small text file, read on first use and written by Save.</summary>
	public static class PlayerPrefs
	{
		internal static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
							values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values)
				lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Application
	{
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();

		public static int loadedLevel { get; private set; }

		public static void LoadLevel(string name) { LoadLevel(levels.FindIndex(l => l.Key == name)); }

		/// <summary>Destroys every object of the current scene and builds the other.</summary>
		public static void LoadLevel(int index)
		{
			Action build = levels[index].Value;
			foreach (GameObject g in GameObject.all.ToArray())
				EngineHost.Kill(g);
			loadedLevel = index;
			EngineHost.building = true;
			build();
			EngineHost.building = false;
			foreach (GameObject g in GameObject.all.ToArray())
				EngineHost.Awaken(g);
		}

		/// <summary>Sends OnApplicationQuit and tells the host to stop.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in EngineHost.Behaviours())
				if (EngineHost.Live(b))
					EngineHost.Send(b, "OnApplicationQuit");
			EngineHost.quitRequested = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
