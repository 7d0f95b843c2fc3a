// Stand-in for the Unity engine's UI, event system and scene manager (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement).
using System;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}

	// While it is disabled, the host lets no tap through.
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		private void OnEnable ()
		{
			current = this;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		private static Scene s_Active;
		public static event Action<Scene> sceneUnloaded = delegate {};

		// Destroys the scene's objects; the new scene starts empty and its name is logged.
		public static void LoadScene (string sceneName)
		{
			foreach (GameObject root in Host.s_Roots.ToArray ()) {
				Host.Kill (root);
			}
			Host.s_Destroyed.Clear ();
			sceneUnloaded (s_Active);
			s_Active.name = sceneName;
			Debug.Log ("Scene loaded: " + sceneName);
		}

		public static Scene GetActiveScene ()
		{
			return s_Active;
		}
	}
}
