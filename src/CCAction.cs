using UnityEngine;

public static class CCAction
{
	/// <summary>
	/// Cancels every tween on the object, whatever value it drives.
	/// </summary>
	public static void Stop (GameObject go)
	{
		LeanTween.cancel (go);
	}

	/// <summary>
	/// Tweens of the same value run side by side unless Stop is called first.
	/// </summary>
	public static void MoveLocal (GameObject go, Vector3 position, float time, LeanTweenType ease)
	{
		LeanTween.moveLocal (go, position, time).setEase (ease);
	}

	public static void MoveLocalY (GameObject go, float y, float time, LeanTweenType ease)
	{
		LeanTween.moveLocalY (go, y, time).setEase (ease);
	}

	public static void RotateTo (GameObject go, Vector3 angles, float time, LeanTweenType ease)
	{
		LeanTween.rotate (go, angles, time).setEase (ease);
	}

	public static void ScaleTo (GameObject go, Vector3 scale, float time, LeanTweenType ease)
	{
		LeanTween.scale (go, scale, time).setEase (ease);
	}
}

public static class CCPosition
{
	public static void SetLocal_Y (Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}
}
