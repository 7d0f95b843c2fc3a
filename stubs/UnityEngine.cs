// Stand-in for the Unity engine (UnityEngine): objects, components, their lifecycle and
// coroutines on a virtual frame clock that the Host steps. No renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class Object
	{
		public string name;

		public static void Destroy (Object obj)
		{
			// Destroying a component does nothing here; Unity removes it from its GameObject.
			if (obj is GameObject) {
				Host.s_Destroyed.Add ((GameObject)obj);
			}
		}

		// Copies the prefab's objects and components, and their serialized fields with references
		// inside the prefab pointed at the copies.
		public static GameObject Instantiate (GameObject original, Transform parent)
		{
			Dictionary<object, object> copies = new Dictionary<object, object> ();
			GameObject copy = original.Copy (copies);
			foreach (KeyValuePair<object, object> pair in copies) {
				for (Type type = pair.Key.GetType (); pair.Key is Component && type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.IsPublic || field.IsDefined (typeof(SerializeField))) {
							object value = field.GetValue (pair.Key);
							// Arrays and lists stay shared with the original, their elements
							// unmapped; Unity gives the copy its own, with references remapped.
							field.SetValue (pair.Value, value != null && copies.ContainsKey (value) ? copies [value] : value);
						}
					}
				}
			}
			copy.transform.SetParent (parent, false);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		internal List<Component> m_Components = new List<Component> ();
		internal bool m_InScene;
		private bool m_Active = true;

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			transform = new Transform (this);
			m_InScene = inScene;
			if (inScene) {
				Host.s_Roots.Add (this);
			}
		}

		public bool activeSelf {
			get { return m_Active; }
		}

		public bool activeInHierarchy {
			get { return m_Active && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : m_InScene); }
		}

		internal bool inScene {
			get { return transform.parent != null ? transform.parent.gameObject.inScene : m_InScene; }
		}

		public void SetActive (bool value)
		{
			m_Active = value;
			Host.Refresh (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.m_GameObject = this;
			m_Components.Add (component);
			Host.Refresh (this);
			return component;
		}

		public T GetComponent<T> ()
		{
			return m_Components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return m_Active ? m_Components.OfType<T> ().Concat (transform.m_Children.SelectMany (child => child.gameObject.GetComponentsInChildren<T> ())).ToArray () : new T[0];
		}

		public static GameObject Find (string name)
		{
			return Host.Active ().FirstOrDefault (go => go.name == name);
		}

		internal GameObject Copy (Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject (name, false);
			copy.m_Active = m_Active;
			copies [this] = copy;
			copies [transform] = copy.transform;
			foreach (Component component in m_Components) {
				Component clone = (Component)Activator.CreateInstance (component.GetType ());
				clone.m_GameObject = copy;
				copy.m_Components.Add (clone);
				copies [component] = clone;
			}
			foreach (Transform child in transform.m_Children) {
				child.gameObject.Copy (copies).transform.SetParent (copy.transform, false);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject {
			get { return m_GameObject; }
		}

		public Transform transform {
			get { return m_GameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return m_GameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return m_GameObject.GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return m_GameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_On, m_Started;
		private List<Coroutine> m_Coroutines = new List<Coroutine> ();

		// Calls the lifecycle method of that name declared on the class or a base, whatever its
		// access, as the engine does.
		internal void Call (string method)
		{
			for (Type type = GetType (); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo info = type.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (info != null) {
					info.Invoke (this, null);
					return;
				}
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine (routine);
			m_Coroutines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		public void StopCoroutine (Coroutine coroutine)
		{
			coroutine.m_Done = true;
		}

		internal void StopAllCoroutines ()
		{
			m_Coroutines.ForEach (StopCoroutine);
		}

		internal void RunCoroutines ()
		{
			m_Coroutines.RemoveAll (coroutine => coroutine.m_Done);
			foreach (Coroutine coroutine in m_Coroutines.ToArray ()) {
				if (coroutine.Ready ()) {
					coroutine.Step ();
				}
			}
		}
	}

	public class Coroutine
	{
		private IEnumerator m_Routine;
		internal bool m_Done;
		private int m_Frame;
		private float m_Until;
		private Coroutine m_Wait;

		internal Coroutine (IEnumerator routine)
		{
			m_Routine = routine;
		}

		internal bool Ready ()
		{
			return !m_Done && Time.frameCount > m_Frame && Time.time + 0.0001f >= m_Until && (m_Wait == null || m_Wait.m_Done);
		}

		internal void Step ()
		{
			if (!m_Routine.MoveNext ()) {
				m_Done = true;
				return;
			}
			m_Frame = Time.frameCount;
			WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
			m_Until = wait != null ? Time.time + wait.m_Seconds : 0f;
			m_Wait = m_Routine.Current as Coroutine;
		}
	}

	public class WaitForSeconds
	{
		internal float m_Seconds;

		public WaitForSeconds (float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/30 s, unlike Unity's per-frame value.
		/// </summary>
		public const float deltaTime = 1f / 30f;
		public static int frameCount;

		public static float time {
			get { return frameCount * deltaTime; }
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		internal List<Transform> m_Children = new List<Transform> ();
		private Transform m_Parent;

		internal Transform (GameObject gameObject)
		{
			m_GameObject = gameObject;
		}

		public Transform parent {
			get { return m_Parent; }
			set { SetParent (value); }
		}

		public Vector3 position {
			// World position ignores the parents' rotation and scale, which Unity applies.
			get { return m_Parent != null ? m_Parent.position + localPosition : localPosition; }
			set { localPosition = m_Parent != null ? value - m_Parent.position : value; }
		}

		public void SetParent (Transform parent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (m_Parent != null) {
				m_Parent.m_Children.Remove (this);
			}
			Host.s_Roots.Remove (gameObject);
			m_Parent = parent;
			if (parent != null) {
				parent.m_Children.Add (this);
			} else {
				Host.s_Roots.Add (gameObject);
				gameObject.m_InScene = true;
			}
			if (worldPositionStays) {
				position = world;
			}
			Host.Refresh (gameObject);
		}

		public Transform Find (string name)
		{
			// Matches only a direct child's name; Unity's Find also takes a path like "a/b".
			return m_Children.FirstOrDefault (child => child.gameObject.name == name);
		}

		// Turns the object so that it faces the point, with no roll.
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			eulerAngles = new Vector3 ((float)-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)), (float)Math.Atan2 (d.x, d.z), 0f) * (180f / (float)Math.PI);
		}
	}
}
