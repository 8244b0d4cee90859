// Stand-in for Unity's GameObject: the object tree, activation, components, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfField = true;
		internal bool keptOnLoad;

		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			EngineHost.Register (this);
			// Each object starts with a RectTransform, where Unity gives a plain Transform to
			// objects made with this constructor.
			AddComponentQuietly (typeof(RectTransform));
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy {
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (activeSelfField == value)
				return;
			activeSelfField = value;
			EngineHost.Refresh (this);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (required.type) == null)
					AddComponent (required.type);
			Component c = AddComponentQuietly (type);
			if (c is Behaviour)
				EngineHost.Refresh ((Behaviour)c);
			return c;
		}

		internal Component AddComponentQuietly (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (c is Behaviour)
				EngineHost.Register ((Behaviour)c);
			return c;
		}

		Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		/// <summary>Depth first, on active objects only unless includeInactive.</summary>
		public T GetComponentInChildren<T> (bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy)
				return default(T);
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> (includeInactive);
			return found;
		}

		/// <summary>
		/// Compares the whole name only; Unity also reads a name containing slashes as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in EngineHost.Objects ())
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in EngineHost.Objects ())
				if (go.activeInHierarchy && go.tag == tag)
					return go;
			return null;
		}

		/// <summary>
		/// Calls the method on each component that has it, the value converted to its parameter's
		/// type.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A message that no component has is skipped silently; Unity's default for SendMessage
			// logs an error when there is no receiver.
			foreach (Component c in components.ToArray ()) {
				if (!c)
					continue;
				MethodInfo method = c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
					continue;
				ParameterInfo[] parameters = method.GetParameters ();
				if (parameters.Length == 0) {
					EngineHost.Call (c, method);
				} else {
					Type type = parameters [0].ParameterType;
					object arg = type == typeof(int) && !(value is int) ? (object)(int)Math.Round (Convert.ToDouble (value)) : Convert.ChangeType (value, type);
					EngineHost.Call (c, method, arg);
				}
			}
		}
	}
}
