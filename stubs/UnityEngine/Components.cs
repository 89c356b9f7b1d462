// Stand-in for Unity's animation, audio, rendering and camera components (not Unity's code): they
// keep what the scripts set and play; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Once, Loop }

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationEvent {
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object {
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState {
		public string name;
		public float speed = 1f;
		public float time;
		/// <summary>Clips have no data here: each lasts this long, one second unless set.</summary>
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Once;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationState playing;
		List<string> queue = new List<string>();

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public bool isPlaying { get { return playing != null; } }

		public bool IsPlaying(string name) { return playing != null && playing.name == name; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation) {
			queue.Clear();
			if (!IsPlaying(animation)) {
				playing = this[animation];
				playing.time = 0f;
			}
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string animation, QueueMode queueMode) {
			if (queueMode == QueueMode.PlayNow || playing == null) {
				playing = this[animation];
				playing.time = 0f;
			} else
				queue.Add(animation);
			return this[animation];
		}

		internal void Step(float dt) {
			if (playing == null)
				return;
			AnimationState state = playing;
			float from = state.time, to = state.time += dt * Mathf.Abs(state.speed);
			bool ended = state.wrapMode != WrapMode.Loop && to >= state.length;
			if (ended) {
				playing = null;
				if (queue.Count > 0) {
					playing = this[queue[0]];
					playing.time = 0f;
					queue.RemoveAt(0);
				}
			}
			// The clip's events passed in this step go to the object's scripts once its state has moved on.
			AnimationClip played;
			if (clips.TryGetValue(state.name, out played))
				foreach (AnimationEvent e in played.events.ToArray())
					if (from <= e.time && (e.time < to || ended))
						Engine.SendToAll(gameObject, e.functionName, null);
		}

		internal override Component CloneFor() {
			var copy = (Animation)MemberwiseClone();
			copy.states = new Dictionary<string, AnimationState>();
			copy.queue = new List<string>();
			copy.playing = null;
			return copy;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void PlayOneShot(AudioClip oneShot) { isPlaying = true; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		// Named shader textures (the laser's noise) are not drawn, so their offset and scale are not kept.
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public void SetTextureScale(string propertyName, Vector2 scale) { }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		Material instance;

		public Material material { get { return instance ?? (instance = new Material()); } }

		internal override Component CloneFor() {
			var copy = (Renderer)MemberwiseClone();
			if (instance != null)
				copy.instance = new Material { color = instance.color, mainTextureOffset = instance.mainTextureOffset, mainTextureScale = instance.mainTextureScale };
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object {
		public Rect rect;
		public Rect textureRect;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];
		public float startWidth;

		public void SetWidth(float start, float end) { startWidth = start; }

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }

		internal override Component CloneFor() {
			var copy = (LineRenderer)base.CloneFor();
			copy.positions = (Vector3[])positions.Clone();
			return copy;
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		// Every camera here sees 60 degrees vertically.
		float TanHalf { get { return Mathf.Sin(30f * Mathf.Deg2Rad) / Mathf.Cos(30f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position) {
			var local = new Vector3((2f * position.x / Screen.width - 1f) * TanHalf * Aspect, (2f * position.y / Screen.height - 1f) * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1f) * 0.5f * Screen.width,
				(local.y / (local.z * TanHalf) + 1f) * 0.5f * Screen.height, local.z);
		}
	}
}
