// Stand-in for the LeanTween tweening library: the calls the scripts make (alpha, move, moveLocal,
// moveLocalX, moveLocalZ, scale, value, cancel; of their options only "ease" is read) tween over the
// frames with the named ease, run by a hidden object kept across scene loads. The static ease
// functions follow the usual easing equations: the Quad "Opt" ones take start and change, the
// others start and end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LeanTween's own enum also has types this one lacks, such as punch, easeSpring, animationCurve
/// and the loop types.
/// </summary>
public enum LeanTweenType
{
	notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
	easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
	easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
	easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
	easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
}

/// <summary>
/// These calls return nothing, where LeanTween's return a handle for the tween that can be kept or
/// chained.
/// </summary>
public class LeanTween
{
	enum Kind { Move, MoveLocal, MoveLocalX, MoveLocalZ, Scale, Alpha, Value }

	class Tween
	{
		public GameObject target;
		public Kind kind;
		public Vector3 from, to;
		public float time, elapsed;
		public LeanTweenType ease;
		public Action<float> callback;
	}

	/// <summary>Runs the tweens each frame.</summary>
	class Runner : MonoBehaviour
	{
		void Update() { LeanTween.Update(); }
	}

	static readonly List<Tween> tweens = new List<Tween>();
	static Runner runner;

	internal static void Clear() { tweens.Clear(); }

	static void Add(GameObject target, Kind kind, Vector3 to, float time, LeanTweenType ease, Action<float> callback, Vector3? from)
	{
		if (!runner)
		{
			GameObject go = new GameObject("~LeanTween");
			runner = go.AddComponent<Runner>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		Tween t = new Tween { target = target, kind = kind, to = to, time = time, ease = ease, callback = callback };
		t.from = from ?? Get(t);
		tweens.Add(t);
		if (time <= 0) Update();
	}

	static Vector3 Get(Tween t)
	{
		Transform tr = t.target.transform;
		switch (t.kind)
		{
			case Kind.Move: return tr.position;
			case Kind.MoveLocal: return tr.localPosition;
			case Kind.MoveLocalX: return new Vector3(tr.localPosition.x, 0, 0);
			case Kind.MoveLocalZ: return new Vector3(tr.localPosition.z, 0, 0);
			case Kind.Scale: return tr.localScale;
			case Kind.Alpha: return new Vector3(t.target.renderer ? t.target.renderer.material.color.a : 0, 0, 0);
		}
		return Vector3.zero;
	}

	static void Set(Tween t, Vector3 v)
	{
		Transform tr = t.target.transform;
		switch (t.kind)
		{
			case Kind.Move: tr.position = v; break;
			case Kind.MoveLocal: tr.localPosition = v; break;
			case Kind.MoveLocalX: tr.localPosition = new Vector3(v.x, tr.localPosition.y, tr.localPosition.z); break;
			case Kind.MoveLocalZ: tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, v.x); break;
			case Kind.Scale: tr.localScale = v; break;
			case Kind.Alpha:
				if (t.target.renderer)
				{
					Color c = t.target.renderer.material.color;
					c.a = v.x;
					t.target.renderer.material.color = c;
				}
				break;
			case Kind.Value: t.callback(v.x); break;
		}
	}

	static void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			if (!t.target) { tweens.Remove(t); continue; }
			t.elapsed += Time.deltaTime;
			float ratio = t.time <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.time);
			float eased = ratio >= 1 ? 1 : Ease(t.ease, ratio);
			if (ratio >= 1) tweens.Remove(t);
			Set(t, t.from + (t.to - t.from) * eased);
		}
	}

	static float Ease(LeanTweenType type, float t)
	{
		switch (type)
		{
			case LeanTweenType.easeOutQuad: return easeOutQuadOpt(0, 1, t);
			case LeanTweenType.easeInQuad: return easeInQuadOpt(0, 1, t);
			case LeanTweenType.easeInOutQuad: return easeInOutQuadOpt(0, 1, t);
			case LeanTweenType.easeInCubic: return easeInCubic(0, 1, t);
			case LeanTweenType.easeOutCubic: return easeOutCubic(0, 1, t);
			case LeanTweenType.easeInOutCubic: return easeInOutCubic(0, 1, t);
			case LeanTweenType.easeInQuart: return easeInQuart(0, 1, t);
			case LeanTweenType.easeOutQuart: return easeOutQuart(0, 1, t);
			case LeanTweenType.easeInOutQuart: return easeInOutQuart(0, 1, t);
			case LeanTweenType.easeInQuint: return easeInQuint(0, 1, t);
			case LeanTweenType.easeOutQuint: return easeOutQuint(0, 1, t);
			case LeanTweenType.easeInOutQuint: return easeInOutQuint(0, 1, t);
			case LeanTweenType.easeInSine: return easeInSine(0, 1, t);
			case LeanTweenType.easeOutSine: return easeOutSine(0, 1, t);
			case LeanTweenType.easeInOutSine: return easeInOutSine(0, 1, t);
			case LeanTweenType.easeInExpo: return easeInExpo(0, 1, t);
			case LeanTweenType.easeOutExpo: return easeOutExpo(0, 1, t);
			case LeanTweenType.easeInOutExpo: return easeInOutExpo(0, 1, t);
			case LeanTweenType.easeInCirc: return easeInCirc(0, 1, t);
			case LeanTweenType.easeOutCirc: return easeOutCirc(0, 1, t);
			case LeanTweenType.easeInOutCirc: return easeInOutCirc(0, 1, t);
			case LeanTweenType.easeInBounce: return easeInBounce(0, 1, t);
			case LeanTweenType.easeOutBounce: return easeOutBounce(0, 1, t);
			case LeanTweenType.easeInOutBounce: return easeInOutBounce(0, 1, t);
			case LeanTweenType.easeInBack: return easeInBack(0, 1, t);
			case LeanTweenType.easeOutBack: return easeOutBack(0, 1, t);
			case LeanTweenType.easeInElastic: return easeInElastic(0, 1, t);
			case LeanTweenType.easeOutElastic: return easeOutElastic(0, 1, t);
			case LeanTweenType.easeInOutElastic: return easeInOutElastic(0, 1, t);
		}
		// easeInOutBack has no case above, so it runs linearly here even though its static
		// function exists; LeanTween eases it with the back curve.
		return t;
	}

	static LeanTweenType EaseOf(object[] options)
	{
		for (int i = 0; options != null && i + 1 < options.Length; i += 2)
			if ("ease".Equals(options[i]) && options[i + 1] is LeanTweenType) return (LeanTweenType)options[i + 1];
		return LeanTweenType.linear;
	}

	static LeanTweenType EaseOf(Hashtable options)
	{
		return options != null && options["ease"] is LeanTweenType ? (LeanTweenType)options["ease"] : LeanTweenType.linear;
	}

	public static void alpha(GameObject gameObject, float to, float time) { alpha(gameObject, to, time, null); }
	public static void alpha(GameObject gameObject, float to, float time, object[] options) { Add(gameObject, Kind.Alpha, new Vector3(to, 0, 0), time, EaseOf(options), null, null); }
	public static void move(GameObject gameObject, Vector3 to, float time, Hashtable options) { Add(gameObject, Kind.Move, to, time, EaseOf(options), null, null); }
	public static void moveLocal(GameObject gameObject, Vector3 to, float time) { moveLocal(gameObject, to, time, null); }
	public static void moveLocal(GameObject gameObject, Vector3 to, float time, object[] options) { Add(gameObject, Kind.MoveLocal, to, time, EaseOf(options), null, null); }
	public static void moveLocalX(GameObject gameObject, float to, float time, Hashtable options) { Add(gameObject, Kind.MoveLocalX, new Vector3(to, 0, 0), time, EaseOf(options), null, null); }
	public static void moveLocalZ(GameObject gameObject, float to, float time, Hashtable options) { Add(gameObject, Kind.MoveLocalZ, new Vector3(to, 0, 0), time, EaseOf(options), null, null); }
	public static void scale(GameObject gameObject, Vector3 to, float time) { scale(gameObject, to, time, null); }
	public static void scale(GameObject gameObject, Vector3 to, float time, object[] options) { Add(gameObject, Kind.Scale, to, time, EaseOf(options), null, null); }
	public static void value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time, object[] options)
	{
		Add(gameObject, Kind.Value, new Vector3(to, 0, 0), time, EaseOf(options), callOnUpdate, new Vector3(from, 0, 0));
	}
	public static void cancel(GameObject gameObject) { tweens.RemoveAll(t => t.target == (object)gameObject); }

	public static float easeInQuadOpt(float start, float diff, float ratio) { return diff * ratio * ratio + start; }
	public static float easeOutQuadOpt(float start, float diff, float ratio) { return -diff * ratio * (ratio - 2) + start; }
	public static float easeInOutQuadOpt(float start, float diff, float ratio)
	{
		ratio *= 2;
		if (ratio < 1) return diff / 2 * ratio * ratio + start;
		ratio--;
		return -diff / 2 * (ratio * (ratio - 2) - 1) + start;
	}

	static float Pow(float v, int p) { return Mathf.Pow(v, p); }
	static float InPow(float start, float end, float t, int p) { return (end - start) * Pow(t, p) + start; }
	static float OutPow(float start, float end, float t, int p) { return (end - start) * (1 - Pow(1 - t, p)) + start; }
	static float InOutPow(float start, float end, float t, int p)
	{
		return t < 0.5f ? (end - start) * Pow(2 * t, p) / 2 + start : (end - start) * (1 - Pow(2 - 2 * t, p) / 2) + start;
	}

	public static float easeInCubic(float start, float end, float t) { return InPow(start, end, t, 3); }
	public static float easeOutCubic(float start, float end, float t) { return OutPow(start, end, t, 3); }
	public static float easeInOutCubic(float start, float end, float t) { return InOutPow(start, end, t, 3); }
	public static float easeInQuart(float start, float end, float t) { return InPow(start, end, t, 4); }
	public static float easeOutQuart(float start, float end, float t) { return OutPow(start, end, t, 4); }
	public static float easeInOutQuart(float start, float end, float t) { return InOutPow(start, end, t, 4); }
	public static float easeInQuint(float start, float end, float t) { return InPow(start, end, t, 5); }
	public static float easeOutQuint(float start, float end, float t) { return OutPow(start, end, t, 5); }
	public static float easeInOutQuint(float start, float end, float t) { return InOutPow(start, end, t, 5); }

	public static float easeInSine(float start, float end, float t) { return (end - start) * (1 - Mathf.Cos(t * Mathf.PI / 2)) + start; }
	public static float easeOutSine(float start, float end, float t) { return (end - start) * Mathf.Sin(t * Mathf.PI / 2) + start; }
	public static float easeInOutSine(float start, float end, float t) { return (end - start) * (1 - Mathf.Cos(t * Mathf.PI)) / 2 + start; }

	public static float easeInExpo(float start, float end, float t) { return (end - start) * (t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1))) + start; }
	public static float easeOutExpo(float start, float end, float t) { return (end - start) * (t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t)) + start; }
	public static float easeInOutExpo(float start, float end, float t)
	{
		return t < 0.5f ? easeInExpo(start, (start + end) / 2, 2 * t) : easeOutExpo((start + end) / 2, end, 2 * t - 1);
	}

	public static float easeInCirc(float start, float end, float t) { return (end - start) * (1 - Mathf.Sqrt(1 - t * t)) + start; }
	public static float easeOutCirc(float start, float end, float t) { return (end - start) * Mathf.Sqrt(1 - (t - 1) * (t - 1)) + start; }
	public static float easeInOutCirc(float start, float end, float t)
	{
		return t < 0.5f ? easeInCirc(start, (start + end) / 2, 2 * t) : easeOutCirc((start + end) / 2, end, 2 * t - 1);
	}

	public static float easeOutBounce(float start, float end, float t)
	{
		float d = end - start;
		if (t < 1 / 2.75f) return d * 7.5625f * t * t + start;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return d * (7.5625f * t * t + 0.75f) + start; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return d * (7.5625f * t * t + 0.9375f) + start; }
		t -= 2.625f / 2.75f;
		return d * (7.5625f * t * t + 0.984375f) + start;
	}
	public static float easeInBounce(float start, float end, float t) { return end - easeOutBounce(0, end - start, 1 - t); }
	public static float easeInOutBounce(float start, float end, float t)
	{
		return t < 0.5f ? easeInBounce(start, (start + end) / 2, 2 * t) : easeOutBounce((start + end) / 2, end, 2 * t - 1);
	}

	const float Overshoot = 1.70158f;
	public static float easeInBack(float start, float end, float t) { return (end - start) * t * t * ((Overshoot + 1) * t - Overshoot) + start; }
	public static float easeOutBack(float start, float end, float t) { t -= 1; return (end - start) * (t * t * ((Overshoot + 1) * t + Overshoot) + 1) + start; }
	public static float easeInOutBack(float start, float end, float t)
	{
		return t < 0.5f ? easeInBack(start, (start + end) / 2, 2 * t) : easeOutBack((start + end) / 2, end, 2 * t - 1);
	}

	const float Period = 0.3f;
	public static float easeInElastic(float start, float end, float t)
	{
		if (t <= 0) return start;
		if (t >= 1) return end;
		return -(end - start) * Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1 - Period / 4) * 2 * Mathf.PI / Period) + start;
	}
	public static float easeOutElastic(float start, float end, float t)
	{
		if (t <= 0) return start;
		if (t >= 1) return end;
		return (end - start) * Mathf.Pow(2, -10 * t) * Mathf.Sin((t - Period / 4) * 2 * Mathf.PI / Period) + end;
	}
	public static float easeInOutElastic(float start, float end, float t)
	{
		return t < 0.5f ? easeInElastic(start, (start + end) / 2, 2 * t) : easeOutElastic((start + end) / 2, end, 2 * t - 1);
	}
}
