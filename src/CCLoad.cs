using System;
using UnityEngine;

public static class CCLoad
{
	public static GameObject LoadGameObject (string path, Transform parent, bool active)
	{
		GameObject go = UnityEngine.Object.Instantiate (Resources.Load<GameObject> (path), parent);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// The screen read into a texture of that width, its height in the screen's proportion.
	/// </summary>
	public static Texture2D GetScreenShotWithWidth (int width)
	{
		Texture2D texture = new Texture2D (width, width * Screen.height / Screen.width);
		texture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply ();
		return texture;
	}
}

public static class CCTool
{
	private static long s_LastTime;

	public static string RecordCurTime ()
	{
		return DateTime.Now.ToString ("yyyyMMddHHmmss");
	}

	/// <summary>
	/// The clock in ticks, or one past the last value while the clock has not moved on, so no two
	/// calls get the same.
	/// </summary>
	public static long GetTime ()
	{
		s_LastTime = Math.Max (DateTime.Now.Ticks, s_LastTime + 1);
		return s_LastTime;
	}

	public static Sprite TextureToSprite (Texture2D texture)
	{
		return Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
	}
}
