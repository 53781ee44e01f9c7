// Stand-in for the LeanTween library: tweens that move or turn their object frame by frame, then call their completion.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub has only three ease types, where LeanTween's enum holds many more, such as
/// easeInOutQuad.
/// </summary>
public enum LeanTweenType { linear, easeOutCubic, easeOutBounce }

/// <summary>A running tween.</summary>
public class LTDescr
{
	internal GameObject go;
	internal bool bound;
	internal float time, passed;
	internal Action<float> apply;
	internal LeanTweenType ease;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

	internal float Eased(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
			case LeanTweenType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			default: return t;
		}
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Engine.Tick += Update;
		Engine.Restarted += tweens.Clear;
	}

	static void Update()
	{
		foreach (var tw in tweens.ToArray())
		{
			if (!tweens.Contains(tw)) continue;
			if (tw.bound && tw.go == null) { tweens.Remove(tw); continue; }
			tw.passed += Time.deltaTime;
			bool done = tw.passed >= tw.time - Engine.Step / 2;
			tw.apply?.Invoke(done ? 1 : tw.Eased(tw.passed / tw.time));
			if (!done) continue;
			tweens.Remove(tw);
			if (!(tw.onComplete?.Target is UnityEngine.Object target) || target) tw.onComplete?.Invoke();
		}
	}

	static LTDescr Add(GameObject go, float time, Action<float> apply)
	{
		var tw = new LTDescr { go = go, bound = go != null, time = time, apply = apply };
		tweens.Add(tw);
		return tw;
	}

	public static LTDescr rotateY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		Vector3 e = t.eulerAngles;
		float delta = Mathf.DeltaAngle(e.y, to);
		return Add(go, time, k => t.eulerAngles = new Vector3(e.x, e.y + delta * k, e.z));
	}

	public static LTDescr moveLocalZ(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = t.localPosition.z;
		return Add(go, time, k => { var p = t.localPosition; p.z = from + (to - from) * k; t.localPosition = p; });
	}

	public static LTDescr moveY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = t.position.y;
		return Add(go, time, k => { var p = t.position; p.y = from + (to - from) * k; t.position = p; });
	}

	/// <summary>Turns the object by add degrees about the axis through its position.</summary>
	public static LTDescr rotateAround(GameObject go, Vector3 axis, float add, float time)
	{
		Transform t = go.transform;
		float done = 0;
		return Add(go, time, k => { t.RotateAround(t.position, axis, add * k - done); done = add * k; });
	}

	public static LTDescr delayedCall(float delay, Action callback) => Add(null, delay, null).setOnComplete(callback);

	/// <summary>Stops the object's tweens without their completion.</summary>
	public static void cancel(GameObject go) => tweens.RemoveAll(tw => (object)tw.go == go);
}
