using System.Collections.Generic;
using UnityEngine;
using strange.extensions.injector;

namespace TabTale
{
	/// <summary>
	/// A view of the scene: its [Inject] properties are filled on Awake, it listens from Start
	/// until it is destroyed.
	/// </summary>
	public class GameView : MonoBehaviour
	{
		protected virtual void Awake ()
		{
			Injector.Inject (this);
		}

		protected virtual void Start ()
		{
			AddListeners ();
		}

		protected virtual void OnDisable ()
		{
		}

		protected virtual void AddListeners ()
		{
		}

		protected virtual void RemoveListeners ()
		{
		}

		private void OnDestroy ()
		{
			RemoveListeners ();
		}
	}

	public static class ListExtensions
	{
		public static T GetRandomItem<T> (this List<T> list)
		{
			return list [Random.Range (0, list.Count)];
		}
	}
}
