// Stand-in for Unity's UnityEngine.Object: names, the destroyed check, Instantiate, Destroy,
// DontDestroyOnLoad, FindObjectOfType and FindObjectsOfType. Unity is not on these machines; see
// EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool destroyPending;
		string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool (Object obj)
		{
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			// Gives the name alone; Unity's ToString adds the type in parentheses after it.
			return name;
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return Clone (original, null, null, null);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone (original, position, rotation, null);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return Clone (original, position, rotation, parent);
		}

		public static void Destroy (Object obj)
		{
			EngineHost.MarkDestroyed (obj);
		}

		public static void Destroy (Object obj, float t)
		{
			EngineHost.DestroyLater (obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.keptOnLoad = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (Component c in EngineHost.ActiveComponents ())
				if (c is T)
					return (T)(Object)c;
			return null;
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T> ();
			foreach (Component c in EngineHost.ActiveComponents ())
				if (c is T)
					found.Add ((T)(Object)c);
			return found.ToArray ();
		}

		/// <summary>
		/// Clones the object's whole tree. Fields are copied; references into the cloned tree point
		/// at the clones, and [Serializable] class fields get copies of their own.
		/// </summary>
		static T Clone<T> (T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map, typeof(Component));
			if (parent != null)
				copy.transform.SetParentQuietly (parent);
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			EngineHost.Refresh (copy);
			return (T)map [original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfField = source.activeSelf;
			copy.transform.CopyFrom (source.transform);
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component clone = copy.AddComponentQuietly (c.GetType ());
				if (c is Behaviour)
					((Behaviour)clone).enabledField = ((Behaviour)c).enabledField;
				map [c] = clone;
			}
			for (int i = 0; i < source.transform.childCount; i++)
				CloneTree (source.transform.GetChild (i).gameObject, map).transform.SetParentQuietly (copy.transform);
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map, Type stopAt)
		{
			// Copies each field that is not readonly, private and non-serialized ones included,
			// from the object's type down to stopAt, Behaviour or MonoBehaviour; Unity's
			// Instantiate copies only serialized fields, so there a private field without
			// SerializeField keeps its initial value.
			for (Type t = from.GetType (); t != null && t != stopAt && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly)
						f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType ().IsValueType)
				return value;
			if (value is Object) {
				Object clone;
				return map.TryGetValue ((Object)value, out clone) ? clone : value;
			}
			if (value is Array) {
				Array array = (Array)((Array)value).Clone ();
				for (int i = 0; i < array.Length; i++)
					array.SetValue (CopyValue (array.GetValue (i), map), i);
				return array;
			}
			if (value is IList) {
				IList list = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value)
					list.Add (CopyValue (item, map));
				return list;
			}
			// Dictionaries are copied entry by entry, which Unity's serializer does not do, so a
			// cloned dictionary field keeps its entries here but not in Unity.
			if (value is IDictionary) {
				IDictionary dictionary = (IDictionary)Activator.CreateInstance (value.GetType ());
				foreach (DictionaryEntry entry in (IDictionary)value)
					dictionary [entry.Key] = CopyValue (entry.Value, map);
				return dictionary;
			}
			if (value.GetType ().IsDefined (typeof(SerializableAttribute), false) && !(value.GetType ().Namespace ?? string.Empty).StartsWith ("System", StringComparison.Ordinal)) {
				object copy = Activator.CreateInstance (value.GetType (), true);
				CopyFields (value, copy, map, typeof(object));
				return copy;
			}
			return value;
		}
	}
}
