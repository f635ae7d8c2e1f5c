// Stand-in for the Unity engine: objects, game objects and components, with Unity's life cycle run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public override bool Equals(object o) {
			return o is Object ? this == (Object)o : o == null && destroyed;
		}

		public override int GetHashCode() {
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString() {
			return name;
		}

		public static Object Instantiate(Object original) {
			return Cloner.Clone(original);
		}

		// Destruction happens at the end of the frame.
		public static void Destroy(Object o) {
			if (!IsNull(o)) Host.destroyQueue.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject g in Host.SceneObjects())
				if (g.activeInHierarchy) {
					Component c = g.GetComponent(type);
					if (c != null) return c;
				}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, isAsset, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			isAsset = Host.assetMode;
			AddComponent<Transform>();
			if (!isAsset) Host.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			List<GameObject> tree = Tree();
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			activeSelf = value;
			Host.Changed(tree, before);
		}

		public void SetActiveRecursively(bool value) {
			List<GameObject> tree = Tree();
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			foreach (GameObject g in tree) g.activeSelf = value;
			Host.Changed(tree, before);
		}

		internal List<GameObject> Tree() {
			List<GameObject> list = new List<GameObject>();
			Collect(transform, list);
			return list;
		}

		static void Collect(Transform t, List<GameObject> list) {
			list.Add(t.gameObject);
			foreach (Transform c in t.children) Collect(c, list);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.sequence = ++Host.sequence;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject g in Tree())
				if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
			return list.ToArray();
		}

		// Reaches private methods of every script on the object, as Unity's SendMessage does.
		public void SendMessage(string methodName, object value = null) {
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Host.Invoke((MonoBehaviour)c, methodName, value);
		}

		public static GameObject Find(string name) {
			// Compares whole names only, whereas Unity also reads a name containing a slash as a
			// path through the hierarchy.
			foreach (GameObject g in Host.SceneObjects())
				if (g.activeInHierarchy && g.name == name) return g;
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Component : Object {
		internal int sequence;
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour) Host.Refresh((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, running, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Host.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null) {
			MethodInfo m = Host.Find(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) {
			Host.StopRoutines(this, methodName);
		}

		public void StopAllCoroutines() {
			Host.StopRoutines(this, null);
		}

	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		internal Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Reparenting keeps the world position, rotation and scale, as Unity's parent setter does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}


		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = (parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition;
			local = Quaternion.Inverse(localRotation) * local;
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public int GetChildCount() {
			return children.Count;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) {
			Quaternion q = Quaternion.Euler(x, y, z);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

	}

	public enum Space { World, Self }

	// Instantiate: a deep copy of the object's hierarchy whose references into that hierarchy point at
	// the copies. Engine state and public or [SerializeField] script fields are copied, as Unity serializes them.
	static class Cloner {
		static readonly string[] skipped = { "children", "parentTransform", "<gameObject>k__BackingField", "sequence", "destroyed", "awoken", "running", "started", "ownMaterial" };

		internal static Object Clone(Object original) {
			// Only a GameObject or a component can be copied here, since any other Object fails
			// this cast, whereas Unity's Instantiate also copies assets such as materials.
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = Copy(root.transform, null, map, made);
			copy.name = root.name + "(Clone)";
			copy.transform.localPosition = root.transform.position;
			copy.transform.localRotation = root.transform.rotation;
			copy.transform.localScale = root.transform.lossyScale;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) Fields(pair.Key, pair.Value, map);
			foreach (GameObject g in made)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Host.Refresh((MonoBehaviour)c);
			return map[original];
		}

		static GameObject Copy(Transform t, Transform parent, Dictionary<Object, Object> map, List<GameObject> made) {
			GameObject g = new GameObject(t.name);
			made.Add(g);
			g.tag = t.gameObject.tag;
			g.layer = t.gameObject.layer;
			g.activeSelf = t.gameObject.activeSelf;
			map[t.gameObject] = g;
			map[t] = g.transform;
			g.transform.localPosition = t.localPosition;
			g.transform.localRotation = t.localRotation;
			g.transform.localScale = t.localScale;
			if (parent != null) {
				g.transform.parentTransform = parent;
				parent.children.Add(g.transform);
			}
			foreach (Component c in t.gameObject.components)
				if (!(c is Transform) && !c.destroyed) {
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = g;
					n.sequence = ++Host.sequence;
					g.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in t.children) Copy(child, g.transform, map, made);
			return g;
		}

		static void Fields(object from, object to, Dictionary<Object, Object> map) {
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
				bool engine = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (Array.IndexOf(skipped, f.Name) >= 0 || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					f.SetValue(to, Value(f.GetValue(from), map));
				}
			}
		}

		static object Value(object v, Dictionary<Object, Object> map) {
			Object o = v as Object;
			if (o != null) return map.ContainsKey(o) ? map[o] : o;
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Value(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Value(e, map));
				return l;
			}
			// Any other value, including an instance of a plain class, is shared between original
			// and copy, whereas Unity's serializer gives the copy its own instance of a
			// serializable class.
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}
