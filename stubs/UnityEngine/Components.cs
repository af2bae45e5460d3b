// Stand-in for UnityEngine's built-in components and assets (Camera, colliders, rigidbodies,
// Physics, renderers, Material, Shader, Texture, Sprite, TextMesh, GUITexture, Animator, AudioClip,
// AudioSource): the members the scripts call. Nothing is drawn or heard; each keeps what it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A plain orthographic mapping through the camera's transform.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		float _aspect = -1;
		public float aspect { get { return _aspect > 0 ? _aspect : (float)Screen.width / Screen.height; } set { _aspect = value; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// Always an orthographic mapping: there is no orthographic flag here, where a Unity camera
		/// in perspective projects through fieldOfView.
		/// </summary>
		Vector3 PlanePoint(Vector3 screen)
		{
			float u = (screen.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect;
			float v = (screen.y / Screen.height - 0.5f) * 2 * orthographicSize;
			return transform.position + transform.right * u + transform.up * v;
		}

		public Ray ScreenPointToRay(Vector3 screen) { return new Ray(PlanePoint(screen), transform.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 screen) { return PlanePoint(screen) + transform.forward * screen.z; }
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 d = world - transform.position;
			float u = Vector3.Dot(d, transform.right), v = Vector3.Dot(d, transform.up);
			return new Vector3((u / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (v / (2 * orthographicSize) + 0.5f) * Screen.height, Vector3.Dot(d, transform.forward));
		}
	}

	/// <summary>A box of size around center in the object's space; its bounds follow the transform.</summary>
	public class Collider : Component
	{
		/// <summary>
		/// Collider itself is a box here, with center and size; in Unity Collider is a base class
		/// and these belong to BoxCollider.
		/// </summary>
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal virtual Vector3 LocalSize { get { return size; } }

		public Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				Vector3 e = LocalSize * 0.5f;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Under non-uniform scale the sphere becomes a box here; Unity scales the radius by the
		/// largest axis of the scale.
		/// </summary>
		internal override Vector3 LocalSize { get { return Vector3.one * (2 * radius); } }
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = Vector2.one;
		public Bounds bounds
		{
			get
			{
				// Centered on the position with no offset or rotation; Unity's 2D box turns with
				// the object.
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	/// <summary>
	/// There is no gravity, mass or drag: only velocity moves a body, where Unity's Rigidbody and
	/// Rigidbody2D fall under gravity by default.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public static class Physics
	{
		static readonly HashSet<Tuple<Component, Component>> touching = new HashSet<Tuple<Component, Component>>();

		static List<T> Live<T>(Func<T, bool> enabled) where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in EngineHost.LiveObjects())
				if (go.activeInHierarchy) list.AddRange(go.GetComponents<T>().Where(enabled));
			return list;
		}

		/// <summary>The nearest enabled collider's bounds along the ray within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Live<Collider>(c => c.enabled))
			{
				Bounds b = c.bounds;
				float near = 0, far = float.PositiveInfinity;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
					if (Math.Abs(d) < 1e-7f) { missed = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					missed = near > far;
				}
				// A ray starting inside a box hits it at distance 0 here; Unity's Raycast skips
				// colliders that contain the origin.
				if (!missed && near <= distance && near < best)
				{
					best = near;
					hit = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
				}
			}
			return hit.collider != null;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : (axis == 1 ? v.y : v.z); }

		static bool Overlap(Bounds a, Bounds b, int axes)
		{
			for (int axis = 0; axis < axes; axis++)
				if (Get(a.max, axis) < Get(b.min, axis) || Get(b.max, axis) < Get(a.min, axis)) return false;
			return true;
		}

		/// <summary>One physics step: rigidbodies move by their velocity, then trigger messages.</summary>
		internal static void Step()
		{
			foreach (Rigidbody r in Live<Rigidbody>(r => true)) r.position += r.velocity * Time.fixedDeltaTime;
			foreach (Rigidbody2D r in Live<Rigidbody2D>(r => true)) r.transform.position += (Vector3)(r.velocity * Time.fixedDeltaTime);
			var now = new HashSet<Tuple<Component, Component>>();
			// Any two overlapping enabled colliders on different objects get OnTriggerEnter,
			// trigger or not and with no rigidbody needed, and neither OnTriggerStay nor the
			// collision messages are sent. Unity needs a trigger and a rigidbody, and pushes solid
			// colliders apart.
			Pairs(Live<Collider>(c => c.enabled), c => ((Collider)c).bounds, 3, "OnTriggerEnter", now);
			Pairs(Live<Collider2D>(c => c.enabled), c => ((Collider2D)c).bounds, 2, "OnTriggerEnter2D", now);
			foreach (var pair in touching.ToArray())
				if (!now.Contains(pair) && pair.Item1 && pair.Item2 && Enabled(pair.Item1) && Enabled(pair.Item2) && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
				{
					string exit = pair.Item1 is Collider ? "OnTriggerExit" : "OnTriggerExit2D";
					Send(pair.Item1, pair.Item2, exit);
					Send(pair.Item2, pair.Item1, exit);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Enabled(Component c) { return c is Collider ? ((Collider)c).enabled : ((Collider2D)c).enabled; }

		static void Pairs<T>(List<T> colliders, Func<Component, Bounds> bounds, int axes, string enter, HashSet<Tuple<Component, Component>> now) where T : Component
		{
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (colliders[i].gameObject == colliders[j].gameObject || !Overlap(bounds(colliders[i]), bounds(colliders[j]), axes)) continue;
					var pair = Tuple.Create((Component)colliders[i], (Component)colliders[j]);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					Send(colliders[i], colliders[j], enter);
					if (colliders[j] && Enabled(colliders[j])) Send(colliders[j], colliders[i], enter);
				}
		}

		static void Send(Component to, Component other, string message)
		{
			if (!to || !to.gameObject.activeInHierarchy) return;
			// Only enabled scripts hear these messages here; Unity sends trigger messages to
			// disabled ones too.
			foreach (Component c in to.gameObject.GetComponents<MonoBehaviour>())
				if (((Behaviour)c).enabled) EngineHost.Call(c, message, other);
		}

		internal static void Reset() { touching.Clear(); }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader here; Unity's Find returns null for an unknown one.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture; shader = source.shader;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
		/// <summary>
		/// Only _MainTex is kept; Unity's Material keeps offset and scale for any texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		public Material[] materials { get { return new[] { material }; } }
		public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); } }
	}

	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	/// <summary>Keeps the parameters it is given; its state is the one the scene sets.</summary>
	public class Animator : Behaviour
	{
		public string state = "Base Layer.Idle";
		readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { int v; return parameters.TryGetValue(name, out v) ? v : 0; }
		public void SetTrigger(string name) { parameters[name] = GetInteger(name) + 1; }
		/// <summary>
		/// The layer is ignored and state changes only when something sets it, where Unity's state
		/// follows the controller's transitions.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = StringToHash(state) }; }
		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char ch in name) h = (h ^ ch) * 16777619;
				return h;
			}
		}
	}

	public class AudioClip : Object
	{
		public int frequency { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}

		/// <summary>A clip from a WAV file's header: its format chunk and the size of its data.</summary>
		internal static AudioClip FromWav(string name, byte[] wav)
		{
			int channels = 1, frequency = 44100, bits = 16, dataSize = 0;
			for (int at = 12; at + 8 <= wav.Length;)
			{
				string id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
				int size = BitConverter.ToInt32(wav, at + 4);
				if (id == "fmt ") { channels = BitConverter.ToInt16(wav, at + 10); frequency = BitConverter.ToInt32(wav, at + 12); bits = BitConverter.ToInt16(wav, at + 22); }
				if (id == "data") dataSize = size;
				at += 8 + size + (size & 1);
			}
			return Create(name, dataSize / Math.Max(1, channels * bits / 8), channels, frequency, false);
		}
	}

	/// <summary>Plays nothing: timeSamples advances with game time while playing and stops at the clip's end.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		bool playing, paused;
		double seconds;

		public bool isPlaying { get { return playing; } }
		public int timeSamples { get { return clip ? (int)(seconds * clip.frequency) : 0; } set { seconds = clip ? (double)value / clip.frequency : 0; } }

		public void Play()
		{
			if (!enabled || !clip) return;
			if (!paused) seconds = 0;
			paused = false;
			playing = true;
		}
		public void Pause() { if (playing) { playing = false; paused = true; } }
		public void Stop() { playing = paused = false; seconds = 0; }

		internal void Advance(float dt)
		{
			if (!playing || !clip) return;
			seconds += dt;
			// The clip always stops at its end: there is no loop member, which in Unity makes the
			// clip repeat.
			if (seconds >= clip.length) Stop();
		}
	}
}
