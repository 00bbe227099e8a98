// Stand-in for the Unity engine: time, input, screen, application, logging, saved preferences and
// the machine's description.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine {
	/// <summary>
	/// Static engine services backed by plain fields. Time.Advance steps the clocks by a given real
	/// step, scaled by timeScale. Input.BeginFrame snapshots held keys, buttons and touches, so the
	/// Down and Up queries compare two snapshots. Application and Debug pass their output to
	/// EngineLoop.
	/// </summary>
	public static class Time {
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float realStep) {
			frameCount++;
			unscaledDeltaTime = realStep;
			realtimeSinceStartup += realStep;
			deltaTime = realStep * timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode {
		None, Backspace, Delete, Tab, Return, Escape, Space, Minus, Equals,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static readonly HashSet<int> mouseHeld = new HashSet<int>();
		internal static readonly List<Vector2> touchesHeld = new List<Vector2>();
		static HashSet<string> now = new HashSet<string>(), last = new HashSet<string>();
		static HashSet<int> mouseNow = new HashSet<int>(), mouseLast = new HashSet<int>();
		static Touch[] frameTouches = new Touch[0];
		public static Vector3 mousePosition;

		internal static void BeginFrame() {
			last = now;
			now = new HashSet<string>(held);
			mouseLast = mouseNow;
			mouseNow = new HashSet<int>(mouseHeld);
			List<Touch> touches = new List<Touch>();
			for (int i = 0; i < touchesHeld.Count; i++) {
				bool continued = i < frameTouches.Length && frameTouches[i].phase != TouchPhase.Ended;
				touches.Add(new Touch { fingerId = i, position = touchesHeld[i], phase = continued ? TouchPhase.Stationary : TouchPhase.Began });
			}
			for (int i = touchesHeld.Count; i < frameTouches.Length; i++) {
				if (frameTouches[i].phase != TouchPhase.Ended) touches.Add(new Touch { fingerId = i, position = frameTouches[i].position, phase = TouchPhase.Ended });
			}
			frameTouches = touches.ToArray();
		}

		internal static string KeyName(KeyCode key) {
			switch (key) {
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftShift: return "left shift";
				case KeyCode.RightShift: return "right shift";
				case KeyCode.Minus: return "-";
				case KeyCode.Equals: return "=";
				default: return key.ToString().ToLowerInvariant();
			}
		}

		public static bool GetKey(string name) { return now.Contains(name); }
		public static bool GetKeyDown(string name) { return now.Contains(name) && !last.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
		public static bool GetMouseButton(int button) { return mouseNow.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return mouseNow.Contains(button) && !mouseLast.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return !mouseNow.Contains(button) && mouseLast.Contains(button); }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
		/// <summary>
		/// Always empty in this stub, unlike Unity, which lists the connected joysticks.
		/// </summary>
		public static string[] GetJoystickNames() { return new string[0]; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 in this stub whatever the window, unlike Unity, which reports the
		/// current resolution.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool fullScreen;
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform { get { return EngineLoop.Platform; } }

		public static void Quit() {
			EngineLoop.Quit();
		}

		public static void LoadLevel(string name) {
			EngineLoop.LoadLevel(name);
		}

		public static void ExternalCall(string functionName, params object[] args) {
			EngineLoop.Output("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class Debug {
		public static void Log(object message) {
			EngineLoop.Output(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message) {
			EngineLoop.Output("Error: " + (message == null ? "Null" : message.ToString()));
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) {
		}
	}

	/// <summary>Kept in a text file, a key and its value on each line; the host sets its path (EngineLoop.PlayerPrefsPath).</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values {
			get {
				string path = EngineLoop.PlayerPrefsPath;
				if (values == null || loadedFrom != path) {
					loadedFrom = path;
					values = new Dictionary<string, string>();
					if (File.Exists(path)) {
						foreach (string line in File.ReadAllLines(path)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save() {
			string dir = Path.GetDirectoryName(Path.GetFullPath(EngineLoop.PlayerPrefsPath));
			Directory.CreateDirectory(dir);
			List<string> lines = new List<string>();
			// Newlines in a value are saved as spaces, so a value read back after a reload can
			// differ from what was set, unlike Unity, which keeps the string as given.
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value.Replace("\n", " "));
			File.WriteAllLines(EngineLoop.PlayerPrefsPath, lines);
		}
	}

	public static class SystemInfo {
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static string deviceModel { get { return RuntimeInformation.OSDescription; } }
	}

	public static class QualitySettings {
		public static int currentLevel { get; private set; }

		/// <summary>
		/// Only records the index in this stub, unlike Unity, which also switches to that level's
		/// quality settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) {
			currentLevel = index;
		}
	}
}
