// Stand-in for the Unity engine's physics and cameras: ray and sphere casts against active box
// colliders with layers, rigidbodies falling under gravity, a perspective camera and renderers.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;

		public Rigidbody attachedRigidbody {
			get {
				Rigidbody r = null;
				for (Transform t = transform; t != null && r == null; t = t.parent) r = t.GetComponent<Rigidbody>();
				return r;
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Distance along the ray to the box grown by radius, or -1 when it is missed.
		internal float Cast(Ray ray, float radius) {
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 s = transform.lossyScale;
			Vector3 half = size / 2 + new Vector3(Mathf.Abs(radius / s.x), Mathf.Abs(radius / s.y), Mathf.Abs(radius / s.z));
			Vector3 lo = center - half, hi = center + half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || far < 0) return -1;
			// A ray starting inside the box hits it at distance 0, whereas Unity's raycasts do not
			// report a collider that contains the ray's origin.
			return Mathf.Max(near, 0);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform {
			get {
				Rigidbody r = collider.attachedRigidbody;
				return r != null ? r.transform : collider.transform;
			}
		}
	}

	// The project's layers: Default, the shootable targets and the NGUI interface.
	public static class LayerMask {
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "target", "NGUI" };

		public static int NameToLayer(string name) {
			return Array.IndexOf(names, name);
		}
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static List<RaycastHit> Cast(Ray ray, float radius, float distance, int layerMask) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject g in Host.SceneObjects())
				if (g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
					foreach (BoxCollider c in g.GetComponents<BoxCollider>()) {
						float t = c.enabled ? c.Cast(ray, radius) : -1;
						if (t >= 0 && t <= distance) hits.Add(new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c });
					}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			List<RaycastHit> hits = Cast(ray, 0, distance, layerMask);
			hit = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) {
			return Cast(ray, 0, distance, layerMask).ToArray();
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance, int layerMask) {
			return Cast(ray, radius, distance, layerMask).ToArray();
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool freezeRotation;

		internal void Step(float dt) {
			// Only gravity moves the body: angularVelocity is never applied and nothing stops it
			// at other colliders, unlike Unity's physics.
			velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		// The enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject g in Host.SceneObjects())
					if (g.activeInHierarchy && g.tag == "MainCamera" && g.camera != null && g.camera.enabled) return g.camera;
				return null;
			}
		}

		public static Camera mainCamera {
			get { return main; }
		}

		float TanY {
			get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
		}

		float TanX {
			get { return TanY * Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * TanX, (position.y / Screen.height * 2 - 1) * TanY, 1);
			Vector3 direction = transform.rotation * local;
			return new Ray(transform.position + direction * nearClipPlane, direction);
		}

		// z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * TanX) + 1) / 2 * Screen.width, (l.y / (l.z * TanY) + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material ownMaterial;

		public Material material {
			get { return ownMaterial ?? (ownMaterial = new Material()); }
		}

		// Seen by the main camera: in front of it and inside the screen.
		public bool isVisible {
			get {
				Camera c = Camera.main;
				if (c == null || !enabled || !gameObject.activeInHierarchy) return false;
				Vector3 p = c.WorldToScreenPoint(transform.position);
				return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class TrailRenderer : Renderer {
	}
}
