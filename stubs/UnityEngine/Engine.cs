// Stand-in for the Unity engine's runtime: the frame loop with its messages, coroutines and
// Invoke, Time, Input, Screen, Application, PlayerPrefs, Resources, Debug and the small statics
// the scripts call. EngineHost is the host's side, not Unity's API: the scene list, one frame
// step in Unity's order, input injection, the app pause and a text screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public static class EngineHost
	{
		public const float FrameTime = 0.02f;
		/// <summary>The scene list: build index to the method that builds that scene.</summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		/// <summary>Every Debug.Log line, and a hook the host prints them with.</summary>
		public static readonly List<string> log = new List<string>();
		public static Action<string> onLog;
		/// <summary>The lines Debug.DrawLine drew since the frame began.</summary>
		public static readonly List<Vector3[]> drawnLines = new List<Vector3[]>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static int deferAwake, frame, pendingLevel = -1;
		static float fixedTime;

		class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		/// <summary>Destroys the whole world and sets time, input and preferences back, for a new run.</summary>
		public static void Reset(int seed)
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); pendingAwake.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); Physics.Reset(); global::LeanTween.Clear();
			log.Clear(); drawnLines.Clear();
			frame = 0; pendingLevel = -1; fixedTime = 0; deferAwake = 0;
			Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Screen.Reset();
			Application.loadedLevel = 0;
			Random.InitState(seed);
		}

		/// <summary>Builds scene n now, as the first scene of a run.</summary>
		public static void LoadScene(int n)
		{
			foreach (GameObject go in objects.ToArray()) if (!go.kept && go.transform.parent == null) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			Application.loadedLevel = n;
			deferAwake++;
			try { scenes[n](); }
			finally { deferAwake--; }
			FlushAwake();
		}

		/// <summary>Marks a built object and its children as a prefab: no part in the frame loop or the finds.</summary>
		public static GameObject MakePrefab(GameObject root)
		{
			root.prefab = true;
			foreach (Transform child in root.transform.children) MakePrefab(child.gameObject);
			return root;
		}

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.prefab); }
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Behaviour b)
		{
			if (deferAwake > 0) pendingAwake.Add(b);
			else if (b.gameObject.activeInHierarchy && !b.gameObject.prefab) Awake(b);
		}

		static void FlushAwake()
		{
			Behaviour[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (Behaviour b in list) if (b && b.gameObject.activeInHierarchy && !b.gameObject.prefab) Awake(b);
		}

		/// <summary>
		/// Awake is the only activation message: OnEnable is never sent, where Unity sends it after
		/// Awake and on each enabling.
		/// </summary>
		static void Awake(Behaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		internal static void Activated(GameObject go)
		{
			if (go.prefab || deferAwake > 0) return;
			foreach (Behaviour b in go.GetComponentsInChildren(typeof(Behaviour))) Awake(b);
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner && !c.owner.gameObject.activeInHierarchy) c.stopped = true;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message by name; an exception is printed and the frame goes on, as in Unity.</summary>
		internal static bool Call(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		static void LogException(Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		static List<Behaviour> Running(bool started)
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in LiveObjects().ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
					{
						Behaviour b = c as Behaviour;
						if (b != null && !b.destroyed && b.enabled && b.awoken && b.started == started) list.Add(b);
					}
			return list;
		}

		static void Broadcast(string name)
		{
			foreach (Behaviour b in Running(true)) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, name, null);
		}

		static void RunStarts()
		{
			foreach (Behaviour b in Running(false))
			{
				b.started = true;
				Call(b, "Start", null);
			}
		}

		// ---- the frame ----

		/// <summary>One frame in Unity's order.</summary>
		public static void Step()
		{
			frame++;
			drawnLines.Clear();
			Time.Advance(FrameTime);
			Input.BeginFrame();
			RunStarts();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step();
				Resume(c => c.waitFor is WaitForFixedUpdate);
			}
			// Clicks reach only 3D colliders through Physics.Raycast; Unity's OnMouseDown also
			// fires for 2D colliders.
			if (Input.GetMouseButtonDown(0) && Camera.main)
			{
				RaycastHit hit;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity))
					foreach (Component c in hit.collider.gameObject.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call(c, "OnMouseDown", null);
			}
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			Resume(c => c.waitFor == null || (c.waitFor is WaitForSeconds && Time.time >= c.resumeAt - 1e-5f) || (c.waitFor is Coroutine && ((Coroutine)c.waitFor).done));
			foreach (GameObject go in LiveObjects().ToArray())
				foreach (AudioSource a in go.GetComponents<AudioSource>()) a.Advance(Time.unscaledDeltaTime);
			Broadcast("LateUpdate");
			Resume(c => c.waitFor is WaitForEndOfFrame);
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);
			coroutines.RemoveAll(c => c.done || c.stopped || !c.owner);
			if (pendingLevel >= 0)
			{
				int n = pendingLevel;
				pendingLevel = -1;
				LoadScene(n);
			}
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (c.stopped || !c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { LogException(e); c.done = true; return; }
			c.waitFor = c.routine.Current;
			c.stepFrame = frame;
			if (c.waitFor is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitFor).seconds;
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.stopped || !c.owner) { c.done = true; continue; }
				if (c.waitFor == null && c.stepFrame == frame) continue;
				if (ready(c)) Advance(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.stopped = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(i => i.time).ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.time - 1e-5f) continue;
				if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method, null);
			}
		}

		// ---- Instantiate and Destroy ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			deferAwake++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { deferAwake--; }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			FlushAwake();
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelfFlag = source.activeSelfFlag;
			Transform t = copy.transform;
			if (parent != null) { t.parentRaw = parent; parent.children.Add(t); }
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = t;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (type == typeof(Behaviour) && f.Name != "enabled") continue;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(engineType || serialized)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Material) return new Material((Material)value);
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component comp = (Component)obj;
			// OnDisable is never sent on destroy, where Unity sends it before OnDestroy.
			if (comp is MonoBehaviour && ((Behaviour)comp).awoken) Call(comp, "OnDestroy", null);
			comp.destroyed = true;
			if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		internal static void RequestLevel(int n) { pendingLevel = n; }

		// ---- the host's input and the app ----

		public static void PointerDown(float x, float y) { Input.Press(new Vector3(x, y, 0)); Step(); }
		public static void PointerMove(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); Step(); }
		public static void PointerUp() { Input.Release(); Step(); }
		public static void Tap(float x, float y) { PointerDown(x, y); PointerUp(); }
		public static void Key(KeyCode key) { Input.PressKey(key); Step(); }
		public static void SetAxes(float h, float v) { Input.axes["Horizontal"] = h; Input.axes["Vertical"] = v; }
		public static void Tilt(Vector3 reading) { Input.acceleration = reading; }

		/// <summary>The app goes to the background: OnApplicationPause(true) to every script.</summary>
		public static void PauseApp()
		{
			foreach (Behaviour b in Running(true)) Call(b, "OnApplicationPause", true);
		}

		/// <summary>The screen point of an object, through its collider where it has one.</summary>
		public static Vector3 ScreenPointOf(GameObject go)
		{
			Vector3 p = go.collider ? go.collider.bounds.center : go.transform.position;
			return Camera.main.WorldToScreenPoint(p);
		}

		/// <summary>The first active object named or tagged so, a shown one first.</summary>
		public static GameObject FindNamed(string nameOrTag)
		{
			var found = LiveObjects().Where(g => g.activeInHierarchy && (g.name == nameOrTag || g.tag == nameOrTag)).ToList();
			return found.FirstOrDefault(IsShown) ?? found.FirstOrDefault();
		}

		static bool IsShown(GameObject g)
		{
			TextMesh text = g.GetComponent<TextMesh>();
			if (g.guiTexture && g.guiTexture.enabled) return true;
			if (g.renderer) return g.renderer.enabled && g.renderer.material.color.a > 0 && (text == null || text.text != "");
			return text != null;
		}

		/// <summary>The text screen: one line for each shown object (enabled, not transparent, not an empty text).</summary>
		public static List<string> Screenshot()
		{
			var lines = new List<string>();
			foreach (GameObject g in LiveObjects())
			{
				if (!g.activeInHierarchy || !IsShown(g)) continue;
				string line = g.name + " at " + g.transform.position + " scale " + g.transform.lossyScale;
				Renderer r = g.renderer;
				if (r)
				{
					line += " alpha " + r.material.color.a.ToString("F2");
					SpriteRenderer sr = r as SpriteRenderer;
					if (sr != null && sr.sprite) line += " sprite " + sr.sprite.name;
					else if (r.material.mainTexture) line += " texture " + r.material.mainTexture.name;
				}
				if (g.guiTexture && g.guiTexture.enabled) line += " inset " + g.guiTexture.pixelInset;
				TextMesh text = g.GetComponent<TextMesh>();
				if (text != null) line += " text \"" + text.text + "\"";
				lines.Add(line);
			}
			return lines;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset() { deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; timeScale = 1; }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			// Every step passes the same frame time, and realtimeSinceStartup counts those steps
			// rather than the wall-clock time Unity reports.
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>
	/// The names match Unity's KeyCode but the numbers don't (Unity's Space is 32), and most keys
	/// are absent.
	/// </summary>
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Menu, Mouse0 }

	public static class Input
	{
		/// <summary>
		/// A public field the host writes, where Unity's mousePosition is read-only.
		/// </summary>
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool held, pressedEdge, pressedNow;
		static KeyCode keyEdge, keyNow;
		internal static void Reset() { mousePosition = acceleration = Vector3.zero; axes.Clear(); held = pressedEdge = pressedNow = false; keyEdge = keyNow = KeyCode.None; }
		internal static void Press(Vector3 at) { mousePosition = at; held = true; pressedEdge = true; }
		internal static void Release() { held = false; }
		/// <summary>
		/// Only the last key pressed before a frame counts; Unity tracks every key at once.
		/// </summary>
		internal static void PressKey(KeyCode k) { keyEdge = k; }
		internal static void BeginFrame()
		{
			pressedNow = pressedEdge; pressedEdge = false;
			keyNow = keyEdge; keyEdge = KeyCode.None;
		}
		/// <summary>
		/// Only button 0 exists here; any other button reads as never pressed.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressedNow; }
		public static bool GetMouseButton(int button) { return button == 0 && (held || pressedNow); }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && keyNow == key; }
		/// <summary>
		/// The stored value comes back at once with no smoothing, and an axis never set gives 0,
		/// where Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
		static Screen() { Reset(); }
		internal static void Reset() { width = 800; height = 480; orientation = ScreenOrientation.LandscapeLeft; sleepTimeout = SleepTimeout.SystemSetting; }
		/// <summary>
		/// The fullscreen flag is ignored.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { EngineHost.RequestLevel(index); }
		/// <summary>
		/// Logs the URL instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only and are cleared by EngineHost.Reset; Unity writes PlayerPrefs
		/// to disk so they survive a restart. There are also no float values, HasKey, DeleteKey or
		/// Save here.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void DeleteAll() { values.Clear(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Loads path (no extension) from the Resources folder: .txt, .wav or .png; null when missing.</summary>
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			Object result;
			if (loaded.TryGetValue(key, out result)) return result;
			string name = Path.GetFileName(path), file = Path.Combine(folder, path);
			if (typeof(TextAsset).IsAssignableFrom(type) && File.Exists(file + ".txt"))
				result = new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			else if (typeof(AudioClip).IsAssignableFrom(type) && File.Exists(file + ".wav"))
				result = AudioClip.FromWav(name, File.ReadAllBytes(file + ".wav"));
			else if (File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				Texture2D texture = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
				if (type == typeof(Sprite)) result = new Sprite { name = name, texture = texture };
				else if (type.IsAssignableFrom(typeof(Texture2D))) result = texture;
			}
			if (result != null) loaded[key] = result;
			return result;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		/// <summary>
		/// Frees nothing and returns nothing; Unity's returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			EngineHost.log.Add(line);
			if (EngineHost.onLog != null) EngineHost.onLog(line);
		}
		/// <summary>
		/// Only the end points are kept; the color is ignored and nothing is drawn, where Unity
		/// draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { EngineHost.drawnLines.Add(new[] { start, end }); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Logs a line instead of vibrating.
		/// </summary>
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	/// <summary>
	/// Unity's SystemLanguage has many more languages, and its numbers differ.
	/// </summary>
	public enum SystemLanguage { English, Spanish, Basque, Catalan, Portuguese, French, German, Italian, Unknown }
}
