// Stand-in for the LeanTween tween library: tweens that the engine stand-in runs each frame,
// from the value at their start to their target, ending exactly on it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInOutSine,
	easeOutBack
}

public class LTDescr
{
	internal GameObject m_Target;
	internal Func<Vector3> m_Get;
	internal Action<Vector3> m_Set;
	internal Vector3 m_From, m_To;
	internal float m_Time, m_Passed;
	internal LeanTweenType m_Ease;

	public LTDescr setEase (LeanTweenType ease)
	{
		m_Ease = ease;
		return this;
	}

	internal float Eased (float t)
	{
		if (m_Ease == LeanTweenType.easeInOutSine) {
			return (1f - (float)Math.Cos (Math.PI * t)) / 2f;
		}
		return m_Ease == LeanTweenType.easeOutBack ? 1f + 2.70158f * (t - 1f) * (t - 1f) * (t - 1f) + 1.70158f * (t - 1f) * (t - 1f) : t;
	}
}

public static class LeanTween
{
	private static List<LTDescr> s_Tweens = new List<LTDescr> ();

	public static LTDescr moveX (GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.position.x, to, x => t.position = new Vector3 (x, t.position.y, t.position.z));
	}

	public static LTDescr moveY (GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.position.y, to, y => t.position = new Vector3 (t.position.x, y, t.position.z));
	}

	public static LTDescr moveZ (GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.position.z, to, z => t.position = new Vector3 (t.position.x, t.position.y, z));
	}

	public static LTDescr moveLocalY (GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.localPosition.y, to, y => t.localPosition.y = y);
	}

	public static LTDescr rotateZ (GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.eulerAngles.z, to, z => t.eulerAngles.z = z);
	}

	public static LTDescr moveLocal (GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.localPosition, to, v => t.localPosition = v);
	}

	public static LTDescr scale (GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.localScale, to, v => t.localScale = v);
	}

	public static LTDescr rotate (GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add (go, time, () => t.eulerAngles, to, v => t.eulerAngles = v);
	}

	public static void cancel (GameObject go)
	{
		s_Tweens.RemoveAll (tween => tween.m_Target == go);
	}

	private static LTDescr Add (GameObject go, float time, Func<float> get, float to, Action<float> set)
	{
		return Add (go, time, () => new Vector3 (get (), 0f, 0f), new Vector3 (to, 0f, 0f), v => set (v.x));
	}

	private static LTDescr Add (GameObject go, float time, Func<Vector3> get, Vector3 to, Action<Vector3> set)
	{
		LTDescr tween = new LTDescr { m_Target = go, m_Time = time, m_Get = get, m_To = to, m_Set = set };
		s_Tweens.Add (tween);
		return tween;
	}

	// Called by the engine stand-in once a frame; a tween starts from the value it finds in its
	// first frame, and tweens of destroyed objects are dropped.
	public static void update ()
	{
		foreach (LTDescr tween in s_Tweens.ToArray ()) {
			if (!tween.m_Target.inScene) {
				s_Tweens.Remove (tween);
				continue;
			}
			if (tween.m_Passed == 0f) {
				tween.m_From = tween.m_Get ();
			}
			tween.m_Passed += Time.deltaTime;
			float t = Math.Min (1f, tween.m_Passed / tween.m_Time);
			tween.m_Set (t >= 1f ? tween.m_To : tween.m_From + (tween.m_To - tween.m_From) * tween.Eased (t));
			if (t >= 1f) {
				s_Tweens.Remove (tween);
			}
		}
	}
}
