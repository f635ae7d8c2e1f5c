// Stand-in for the Unity engine's device side: time, input, screen, application, resources, saved
// preferences, system information, the log, and the Android activity with its ad, video and billing services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float frame) {
			// Every frame lasts the host's fixed FrameTime scaled by timeScale, where Unity
			// measures the real frame time; at timeScale 0.5 each step adds 1/60 s.
			deltaTime = frame * timeScale;
			time += deltaTime;
			// This also grows by the fixed frame length rather than by wall-clock time as in
			// Unity.
			realtimeSinceStartup += frame;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch {
		public Vector2 position;
	}

	// Mouse button N and touch N are the host's finger N.
	public static class Input {
		public static bool GetMouseButton(int button) {
			return Host.fingers[button].HasValue;
		}

		public static bool GetMouseButtonDown(int button) {
			return Host.fingers[button].HasValue && !Host.lastFingers[button].HasValue;
		}

		public static bool GetMouseButtonUp(int button) {
			return !Host.fingers[button].HasValue && Host.lastFingers[button].HasValue;
		}

		public static Vector3 mousePosition {
			get { return Host.positions[0]; }
		}

		public static Touch GetTouch(int index) {
			return new Touch { position = Host.positions[index] };
		}

		public static bool GetKeyDown(KeyCode key) {
			// Only Escape can read as pressed, and only during the frame that follows the host's
			// back press; every other key gives false.
			return key == KeyCode.Escape && Host.backPressed;
		}
	}

	public static class Screen {
		/// <summary>
		/// These are fixed values the host may overwrite, where Unity's width and height report the
		/// actual screen.
		/// </summary>
		public static int width = 960;
		public static int height = 540;
		public static bool showCursor = true;
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		// The load happens at the end of the frame.
		public static void LoadLevel(string name) {
			Host.pendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			Host.pendingLevel = name;
			Host.pendingOperation = new AsyncOperation();
			return Host.pendingOperation;
		}

		public static void Quit() {
			Debug.Log("application: quit");
			Host.Quit = true;
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			return Host.LoadResource(path);
		}

		public static AsyncOperation UnloadUnusedAssets() {
			// This empties the whole cache and is done at once, unlike Unity, which frees only
			// unreferenced assets over time; a later Load for the same path runs its builder
			// again.
			Host.loaded.Clear();
			return new AsyncOperation { isDone = true };
		}
	}

	// Kept in the file named by PLAYERPREFS_FILE (default playerprefs.txt), written on every change.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		static string FilePath {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) Reload();
				return values;
			}
		}

		internal static void Reload() {
			values = new Dictionary<string, string>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath)) {
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		}

		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				} else b.Append(s[i]);
			}
			return b.ToString();
		}

		static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> v in values) lines.Add(Escape(v.Key) + "\t" + Escape(v.Value));
			File.WriteAllLines(FilePath, lines);
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static string GetString(string key) {
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
			Save();
		}

		public static void DeleteKey(string key) {
			if (Values.Remove(key)) Save();
		}
	}

	// Reports this machine; LOW_END_DEVICE=1 makes it a low-end phone.
	public static class SystemInfo {
		static bool Low {
			get { return Environment.GetEnvironmentVariable("LOW_END_DEVICE") == "1"; }
		}

		public static int processorCount {
			get { return Low ? 1 : Environment.ProcessorCount; }
		}

		public static int systemMemorySize {
			get { return Low ? 512 : (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); }
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Host.Log.Add("" + message);
		}

		public static void LogError(object message) {
			Host.Log.Add("error: " + message);
		}
	}

	public static class Handheld {
		public static void Vibrate() {
			Debug.Log("device: vibrate");
		}
	}

	public class AndroidJavaException : Exception {
		public AndroidJavaException(string message) : base(message) {
		}
	}

	public class AndroidJavaObject {
		internal virtual object Invoke(string methodName, object[] args) {
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
		}

		public void Call(string methodName, params object[] args) {
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args) {
			return (T)Invoke(methodName, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		string className;

		public AndroidJavaClass(string className) {
			this.className = className;
		}

		public T GetStatic<T>(string fieldName) {
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)Activity.current;
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
	}

	// The activity stand-in: no ad is ever loaded, a video always completes, billing answers unpaid.
	class Activity : AndroidJavaObject {
		internal static Activity current = new Activity();
		internal static bool paid;

		static void Send(string method, string value) {
			Host.messages.Add(() => {
				GameObject receiver = GameObject.Find("AndroidReceiver");
				if (receiver != null) receiver.SendMessage(method, value);
			});
		}

		internal override object Invoke(string methodName, object[] args) {
			switch (methodName) {
			case "showAds": case "hideAds": case "showFeatureview": case "hideFeatureview": case "showExitAds": case "hideExitAds":
				Debug.Log("ads: " + methodName + " (no ad loaded)");
				return null;
			case "isFullScreenSmallIsReady": case "isFullScreenSmallIsShowing":
				return false;
			case "CanShowVideo":
				return true;
			case "ShowVideo":
				Debug.Log("video: played to the end");
				Send("onVideoCompleted", "");
				return null;
			case "purchase":
				Debug.Log("billing: purchase " + args[0] + (paid ? " paid" : " unpaid"));
				if (paid) Send("Purchase", "" + args[0]);
				return null;
			case "rate": case "moreGames":
				Debug.Log("store: " + methodName);
				return null;
			case "Exit":
				Application.Quit();
				return null;
			case "getDeviceId":
				return Environment.MachineName;
			}
			return base.Invoke(methodName, args);
		}
	}
}
