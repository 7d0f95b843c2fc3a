using UnityEngine;

/// <summary>
/// Analytics events; the analytics service is not linked, so each is logged with its parameters.
/// </summary>
public static class CCFlurry
{
	public static void Count (string eventName, params object[] parameters)
	{
		string line = "Flurry: " + eventName;
		for (int i = 0; i + 1 < parameters.Length; i += 2) {
			line += " " + parameters [i] + "=" + parameters [i + 1];
		}
		Debug.Log (line);
	}

	public static string SceneName (GameSceneID scene)
	{
		return scene.ToString ();
	}
}

/// <summary>
/// The scene state to report with the next scene entry, and this launch's session number.
/// </summary>
public static class CCBehavior
{
	public static string m_SceneEnterEvent;
	public static string m_SceneStateName;
	private static int s_SessionNumber;

	public static int SessionNumber {
		get {
			if (s_SessionNumber == 0) {
				s_SessionNumber = PlayerPrefs.GetInt ("Session_Number", 0) + 1;
				PlayerPrefs.SetInt ("Session_Number", s_SessionNumber);
			}
			return s_SessionNumber;
		}
	}

	public static void SetSceneState (string enterEvent, string stateName)
	{
		m_SceneEnterEvent = enterEvent;
		m_SceneStateName = stateName;
	}
}
