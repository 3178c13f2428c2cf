// Stands in for the Unity engine's runtime services: Time, Debug (to the console),
// Application (scene loading through Host), PlayerPrefs (one plain file in a folder set by the
// environment variable PLAYERPREFS_DIR, the working folder when unset), Screen, Input with
// touches and the on-screen keyboard, and the orthographic Camera.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		static void Write(string line)
		{
			Host.Log.Add(line);
			Console.WriteLine(line);
		}

		public static void Log(object message)
		{
			Write(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Write("Error: " + message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			Host.RequestLoad(name);
		}

		/// <summary>
		/// Unity opens the address in a browser; this stub only logs it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("[open url] " + url);
		}
	}

	public static class PlayerPrefs
	{
		static string loadedFrom;
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		internal static string Folder {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? Directory.GetCurrentDirectory(); }
		}

		static string FilePath { get { return Path.Combine(Folder, "playerprefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values.Clear();
					if (File.Exists(loadedFrom)) {
						foreach (string line in File.ReadAllLines(loadedFrom)) {
							int tab = line.IndexOf('\t');
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : 0;
		}

		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			// Unity keeps newlines and writes to disk on Save or quit; here a newline becomes a
			// space and every set saves at once.
			Values[key] = (value ?? "").Replace('\n', ' ');
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Folder);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) {
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here; in Unity the size follows the real screen.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool autorotateToPortrait;
		public static bool autorotateToLandscapeLeft;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}

		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static Touch[] next = new Touch[0];

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 answers, from a touch that began; Unity reads the mouse.
			if (button == 0) {
				foreach (Touch t in touches) {
					if (t.phase == TouchPhase.Began) {
						return true;
					}
				}
			}
			return false;
		}
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;

		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text)
		{
			Debug.Log("[keyboard] open");
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public bool isOrthoGraphic { get { return orthographic; } }

		public static Camera main {
			get {
				GameObject tagged = GameObject.FindWithTag("MainCamera");
				return tagged != null ? tagged.GetComponent<Camera>() : (Camera)FindObjectOfType(typeof(Camera));
			}
		}

		/// <summary>
		/// Always orthographic, ignoring the flag and the camera's rotation, unlike Unity.
		/// </summary>
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
		}
	}
}
