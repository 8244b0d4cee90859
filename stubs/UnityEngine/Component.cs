// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke), with
// WaitForSeconds and the inspector attributes the scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool awoken;
		internal bool isOn;
		internal bool started;

		/// <summary>Switching it calls OnEnable or OnDisable.</summary>
		public bool enabled {
			get { return enabledField; }
			set {
				enabledField = value;
				EngineHost.Refresh (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the first step at once, then goes on each frame.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine (this, routine);
			if (coroutine.Step ())
				EngineHost.Add (coroutine);
			return coroutine;
		}

		public void Invoke (string methodName, float time)
		{
			EngineHost.Invoke (this, methodName, time);
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal double resumeAt;
		internal int lastFrame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push (routine);
		}

		/// <summary>Runs to the next yield; false once the routine has ended.</summary>
		internal bool Step ()
		{
			lastFrame = EngineHost.frameCount;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek ();
				if (!top.MoveNext ()) {
					stack.Pop ();
					continue;
				}
				if (top.Current is IEnumerator) {
					stack.Push ((IEnumerator)top.Current);
					continue;
				}
				WaitForSeconds wait = top.Current as WaitForSeconds;
				resumeAt = Time.timeExact + (wait != null ? wait.seconds : 0);
				return true;
			}
			return false;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	/// <summary>
	/// The header text is dropped here, unlike Unity, whose HeaderAttribute keeps it in a readonly
	/// header field; SpaceAttribute below likewise drops the height that Unity keeps.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height)
		{
		}
	}

	/// <summary>Adding a component adds what it requires.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}
}
