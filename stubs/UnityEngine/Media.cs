// Stand-in for the Unity engine's media: blank animations, sounds, particles, textures and lightmaps
// that keep time but draw and play nothing; GUI drawings are kept for the host to show.
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object {
		public float length { get; set; }
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;

		public float length {
			get { return clip.length; }
		}
	}

	public class Animation : Behaviour {
		public List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName) {
			clip.name = newName;
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public AnimationState this[string name] {
			get { return states.Find(s => s.name == name); }
		}

		public AnimationClip GetClip(string name) {
			AnimationState s = this[name];
			return s == null ? null : s.clip;
		}

		public bool Play(string name) {
			AnimationState s = this[name];
			if (s == null) return false;
			Stop();
			s.enabled = true;
			return true;
		}

		public void CrossFade(string name) {
			// Switches to the clip at once, as Play does, whereas Unity fades from the playing
			// clips to this one over a fade length.
			Play(name);
		}

		public void Stop() {
			foreach (AnimationState s in states) {
				s.enabled = false;
				s.time = 0;
			}
		}

		// A clip that neither loops nor clamps stops at its end.
		internal void Step(float dt) {
			foreach (AnimationState s in states)
				if (s.enabled) {
					s.time += dt * s.speed;
					if (s.time >= s.length && (s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once)) s.enabled = false;
				}
		}
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	// Sounds keep real time, not scaled time, and stand still while the listener is paused.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float time;
		bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play() {
			playing = true;
			time = 0;
		}

		public void Stop() {
			playing = false;
		}

		public void Pause() {
			playing = false;
		}

		internal void Step(float dt) {
			if (!playing || AudioListener.pause) return;
			time += dt;
			if (!loop && time >= clip.length) playing = false;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) {
			isPlaying = true;
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI {
		public static void DrawTexture(Rect position, Texture image) {
			Host.Drawings.Add(new KeyValuePair<Rect, Texture>(position, image));
		}
	}

	public class LightProbes : Object {
	}

	public class LightmapData {
		public Texture2D lightmapNear, lightmapFar;
	}

	public static class LightmapSettings {
		public static LightmapData[] lightmaps;
		public static LightProbes lightProbes;
	}

	public class WWW {
	}
}
