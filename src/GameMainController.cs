using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameMainController
{
	public static Camera UICamera { get; set; }

	public void SetTouchEnable (bool enable)
	{
		EventSystem.current.enabled = enable;
	}

	/// <summary>
	/// Reports the scene state that CCBehavior holds, then loads the scene.
	/// </summary>
	public static void EnterScene (GameSceneID scene)
	{
		if (CCBehavior.m_SceneEnterEvent != null) {
			CCFlurry.Count ("Scene_Entry", CCBehavior.m_SceneEnterEvent, CCBehavior.m_SceneStateName, "Session_Number", CCBehavior.SessionNumber);
			CCBehavior.SetSceneState (null, null);
		}
		SceneManager.LoadScene (scene.ToString ());
	}
}
