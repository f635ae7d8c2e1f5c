// Stand-in for the Unity engine's player loop: scenes and resources registered by the start, Unity's
// message order, coroutines, end-of-frame destruction and loading, and what the host feeds and shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static bool assetMode, loading;
		internal static int sequence, frame;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<string> sceneOrder = new List<string>();
		static List<KeyValuePair<string, Func<string, Object>>> resources = new List<KeyValuePair<string, Func<string, Object>>>();
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;
		internal static List<Action> messages = new List<Action>();

		// What the host shows: log lines of the stand-ins, the GUI drawings of the last frame, uncaught errors.
		public static List<string> Log = new List<string>();
		public static List<KeyValuePair<Rect, Texture>> Drawings = new List<KeyValuePair<Rect, Texture>>();
		public static List<string> Errors = new List<string>();
		public static bool Quit;

		// Input the host sets for the next frame.
		internal static Vector2?[] fingers = new Vector2?[2], lastFingers = new Vector2?[2];
		internal static Vector2[] positions = new Vector2[2];
		internal static bool backKey, backPressed;

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
			sceneOrder.Add(name);
		}

		// A builder serves every resource path that starts with prefix and gets the rest of the path.
		public static void RegisterResources(string prefix, Func<string, Object> build) {
			resources.Add(new KeyValuePair<string, Func<string, Object>>(prefix, build));
		}

		public static void SetFinger(int finger, Vector2? position) {
			fingers[finger] = position;
			if (position.HasValue) positions[finger] = position.Value;
		}

		public static void PressBack() {
			backKey = true;
		}

		public static IEnumerable<GameObject> SceneObjects() {
			return objects.FindAll(g => !g.destroyed);
		}

		public static void Start(string scene) {
			LoadNow(scene);
		}

		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) g.keep = false;
			pendingLevel = null;
			pendingOperation = null;
			destroyQueue.Clear();
			LoadNow(null);
			routines.Clear();
			Application.loadedLevelName = "";
			loaded.Clear();
			messages.Clear();
			Log.Clear();
			Errors.Clear();
			Drawings.Clear();
			Quit = false;
			Time.timeScale = 1;
			Random.seed = 0;
			AudioListener.pause = false;
			fingers = new Vector2?[2];
			lastFingers = new Vector2?[2];
			backKey = false;
			PlayerPrefs.Reload();
		}

		public static void Run(float seconds) {
			// Only whole fixed frames run; the small tolerance keeps float error from adding a
			// frame, so Run(1) steps 30 times, and a quit stops it early.
			for (float t = 0; t < seconds - 0.0001f && !Quit; t += FrameTime) Step();
		}

		// One frame: input, Start, Update, coroutines, LateUpdate, OnGUI, end of frame, destruction, physics, loading.
		public static void Step() {
			frame++;
			backPressed = backKey;
			backKey = false;
			Time.Advance(FrameTime);
			Action[] due = messages.ToArray();
			messages.Clear();
			foreach (Action m in due) Guard(m);
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (b.running && !b.started) {
					b.started = true;
					Invoke(b, "Start", null);
				}
			Each(list, "Update");
			Resume(null);
			Each(list, "LateUpdate");
			Drawings.Clear();
			Each(list, "OnGUI");
			Resume(typeof(WaitForEndOfFrame));
			Sweep();
			// Rigidbodies move here, after the end of the frame, and no FixedUpdate is sent,
			// whereas Unity steps physics before Update.
			Motion();
			lastFingers = (Vector2?[])fingers.Clone();
			if (pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				LoadNow(name);
				// A level asked for by LoadLevelAsync is complete at the end of the same frame,
				// where Unity loads it over several frames.
				if (pendingOperation != null) pendingOperation.isDone = true;
				pendingOperation = null;
			}
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			list.Sort((a, b) => a.sequence.CompareTo(b.sequence));
			return list;
		}

		static void Each(List<MonoBehaviour> list, string message) {
			foreach (MonoBehaviour b in list)
				if (b.running && b.started && !b.destroyed) Invoke(b, message, null);
		}

		static void Motion() {
			foreach (GameObject g in SceneObjects())
				if (g.activeInHierarchy) {
					foreach (Component c in g.components) {
						if (c is Rigidbody) ((Rigidbody)c).Step(Time.deltaTime);
						if (c is Animation) ((Animation)c).Step(Time.deltaTime);
						if (c is AudioSource) ((AudioSource)c).Step(FrameTime);
					}
				}
		}

		internal static void LoadNow(string name) {
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && !g.transform.root.gameObject.keep) Destroy(g);
			objects.RemoveAll(g => g.destroyed);
			if (name == null) return;
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.LogError("scene not registered: " + name);
				return;
			}
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			int first = objects.Count;
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			List<Component> added = new List<Component>();
			for (int i = first; i < objects.Count; i++) added.AddRange(objects[i].components);
			added.Sort((a, b) => a.sequence.CompareTo(b.sequence));
			foreach (Component c in added)
				if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
		}

		internal static Object LoadResource(string path) {
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			foreach (KeyValuePair<string, Func<string, Object>> r in resources)
				if (path.StartsWith(r.Key)) {
					bool was = assetMode;
					assetMode = true;
					try {
						o = r.Value(path.Substring(r.Key.Length));
					} finally {
						assetMode = was;
					}
					if (o != null) loaded[path] = o;
					return o;
				}
			return null;
		}

		// Life cycle --------------------------------------------------------------------------------

		internal static void Added(Component c) {
			if (c is MonoBehaviour && !loading && !c.gameObject.isAsset) Refresh((MonoBehaviour)c);
		}

		internal static void Changed(List<GameObject> tree, List<bool> before) {
			if (loading || tree[0].isAsset) return;
			for (int i = 0; i < tree.Count; i++)
				if (before[i] != tree[i].activeInHierarchy)
					foreach (Component c in tree[i].components.ToArray())
						if (c is MonoBehaviour) {
							if (!tree[i].activeInHierarchy) StopRoutines((MonoBehaviour)c, null);
							Refresh((MonoBehaviour)c);
						}
		}

		// Awake on the first activation, then OnEnable or OnDisable whenever the running state changes.
		internal static void Refresh(MonoBehaviour b) {
			if (loading || b.gameObject.isAsset || b.destroyed) return;
			if (b.gameObject.activeInHierarchy && !b.awoken) {
				b.awoken = true;
				Invoke(b, "Awake", null);
			}
			if (b.enabled && b.gameObject.activeInHierarchy) {
				if (!b.running) {
					b.running = true;
					Invoke(b, "OnEnable", null);
				}
			} else Disable(b);
		}

		static void Disable(MonoBehaviour b) {
			if (b.running) {
				b.running = false;
				Invoke(b, "OnDisable", null);
			}
		}

		static void Destroy(Object o) {
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				// Destroying a Transform silently does nothing here, where Unity refuses it with
				// an error message.
				if (c is Transform) return;
				Retire(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform c in g.transform.children.ToArray()) Destroy(c.gameObject);
			foreach (Component c in g.components.ToArray()) Retire(c);
			g.destroyed = true;
			Transform t = g.transform;
			if (t.parent != null) t.parent.children.Remove(t);
		}

		// OnDisable and OnDestroy run, and the coroutines stop, before the component counts as null.
		static void Retire(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				Disable(b);
				StopRoutines(b, null);
				if (b.awoken) Invoke(b, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		static void Sweep() {
			while (destroyQueue.Count > 0) {
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) Destroy(o);
			}
			objects.RemoveAll(g => g.destroyed);
		}

		internal static MethodInfo Find(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == name && c.GetParameters().Length <= 1) {
							m = c;
							break;
						}
				methods[key] = m;
			}
			return m;
		}

		internal static void Invoke(MonoBehaviour b, string name, object value) {
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			Guard(() => {
				object r = m.Invoke(b, args);
				if (r is IEnumerator) StartRoutine(b, (IEnumerator)r, null);
			});
		}

		// Like Unity, an exception in a script is logged and the frame goes on.
		static void Guard(Action a) {
			try {
				a();
			} catch (TargetInvocationException e) {
				Error(e.InnerException);
			} catch (Exception e) {
				Error(e);
			}
		}

		static void Error(Exception e) {
			Errors.Add(e.ToString());
			Log.Add("error: " + e.GetType().Name + ": " + e.Message);
		}

		// Coroutines --------------------------------------------------------------------------------

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public object wait;
			public float until;
			public int frame;
			public Coroutine handle = new Coroutine();
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name) {
			Routine r = new Routine { owner = owner, body = body, name = name };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return r.handle;
			}
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopRoutines(MonoBehaviour owner, string name) {
			foreach (Routine r in routines.ToArray())
				if (r.owner == owner && (name == null || r.name == name)) routines.Remove(r);
		}

		static void Advance(Routine r) {
			bool more = false;
			Guard(() => more = r.body.MoveNext());
			if (!more || r.owner.destroyed) {
				routines.Remove(r);
				return;
			}
			r.wait = r.body.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
		}

		static void Resume(Type phase) {
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r)) continue;
				bool endOfFrame = r.wait is WaitForEndOfFrame;
				if ((phase == typeof(WaitForEndOfFrame)) != endOfFrame || phase == null && r.frame == frame) continue;
				if (r.wait is WaitForSeconds && Time.time < r.until - 0.00001f) continue;
				if (r.wait is AsyncOperation && !((AsyncOperation)r.wait).isDone) continue;
				Advance(r);
			}
		}
	}

	public sealed class Coroutine {
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone;
	}
}
