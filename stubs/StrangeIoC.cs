// Stand-in for StrangeIoC: signals, and one small injector that fills [Inject] properties with
// the one shared instance of their type; a new scene starts with none.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

[AttributeUsage (AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}

namespace strange.extensions.injector
{
	public static class Injector
	{
		private static Dictionary<Type, object> s_Instances = new Dictionary<Type, object> ();

		static Injector ()
		{
			SceneManager.sceneUnloaded += scene => s_Instances.Clear ();
		}

		public static T GetInstance<T> ()
		{
			return (T)GetInstance (typeof(T));
		}

		public static object GetInstance (Type type)
		{
			// Any type is made on first request here; StrangeIoC throws for a type that has no
			// binding.
			if (!s_Instances.ContainsKey (type)) {
				s_Instances [type] = Activator.CreateInstance (type);
			}
			return s_Instances [type];
		}

		public static void Inject (object target)
		{
			foreach (PropertyInfo property in target.GetType ().GetProperties ()) {
				if (property.IsDefined (typeof(InjectAttribute))) {
					property.SetValue (target, GetInstance (property.PropertyType));
				}
			}
		}
	}
}

namespace strange.extensions.signal.impl
{
	public class Signal
	{
		private Action m_Listeners = delegate {};

		public void AddListener (Action listener)
		{
			m_Listeners += listener;
		}

		public void RemoveListener (Action listener)
		{
			m_Listeners -= listener;
		}

		public void Dispatch ()
		{
			m_Listeners ();
		}
	}

	public class Signal<T>
	{
		private Action<T> m_Listeners = delegate {};

		public void AddListener (Action<T> listener)
		{
			m_Listeners += listener;
		}

		public void RemoveListener (Action<T> listener)
		{
			m_Listeners -= listener;
		}

		public void Dispatch (T value)
		{
			m_Listeners (value);
		}
	}
}
