using UnityEngine;

public static class CCSound
{
	public static void Play (GameAudioType type)
	{
		// The clip is looked up by the enum value's name, on every call.
		AudioSource.PlayClipAtPoint (Resources.Load<AudioClip> (type.ToString ()), Vector3.zero);
	}
}
