// The part of the engine stand-in that only a host uses, not Unity's: a builder for each scene name
// and the frame loop. It keeps the object lists and calls the scripts' messages in Unity's order.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30;

		/// <summary>What the scripts' messages threw; each is printed as it comes and play goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception> ();

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Behaviour> behaviours = new List<Behaviour> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>> invokes = new List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>> ();
		static readonly List<KeyValuePair<double, Object>> laterDestroys = new List<KeyValuePair<double, Object>> ();
		static readonly List<Object> pending = new List<Object> ();
		static bool building;
		internal static int frameCount;
		internal static string pendingScene;
		internal static AsyncOperation loading;
		internal static string activeScene = string.Empty;

		public static void RegisterScene (string name, Action builder)
		{
			builders [name] = builder;
		}

		/// <summary>Runs frames of FrameTime for that many seconds.</summary>
		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--)
				Frame (FrameTime);
		}

		/// <summary>
		/// One frame: the pending scene, Start where due, Update, then coroutines, invokes and
		/// animation events, then what was destroyed goes.
		/// </summary>
		public static void Frame (float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.timeExact += deltaTime;
			if (pendingScene != null)
				SwitchScene ();
			if (loading != null) {
				// Progress climbs 0.3 a frame and stops at 0.9, reached on the third frame (0.3,
				// 0.6, 0.9), until allowSceneActivation is set; Unity also holds at 0.9, but there
				// the pace follows the actual load.
				loading.progress = Math.Min (0.9f, loading.progress + 0.3f);
				if (loading.progress >= 0.9f && loading.allowSceneActivation) {
					pendingScene = loading.sceneName;
					loading = null;
				}
			}
			foreach (Behaviour b in behaviours.ToArray ()) {
				if (b.isOn && !b.started && !b.destroyPending) {
					b.started = true;
					// Call discards what the method returns, so a Start written as an IEnumerator
					// runs none of its body here, while Unity runs it as a coroutine.
					Call (b, "Start");
				}
			}
			foreach (Behaviour b in behaviours.ToArray ())
				if (b.isOn && b.started && !b.destroyPending)
					Call (b, "Update");
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.owner || c.owner.destroyPending || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove (c);
				else if (c.lastFrame != frameCount && Time.timeExact >= c.resumeAt - 1e-4 && !Step (c))
					coroutines.Remove (c);
			}
			foreach (var invoke in invokes.ToArray ()) {
				if (Time.timeExact >= invoke.Key - 1e-4) {
					invokes.Remove (invoke);
					if (invoke.Value.Key && !invoke.Value.Key.destroyPending)
						Call (invoke.Value.Key, invoke.Value.Value);
				}
			}
			foreach (Behaviour b in behaviours.ToArray ())
				if (b is Animator && b.isOn)
					((Animator)b).Advance (deltaTime);
			foreach (var later in laterDestroys.ToArray ()) {
				if (Time.timeExact >= later.Key - 1e-4) {
					laterDestroys.Remove (later);
					MarkDestroyed (later.Value);
				}
			}
			Flush ();
		}

		static bool Step (Coroutine c)
		{
			try {
				return c.Step ();
			} catch (Exception e) {
				Report (e);
				return false;
			}
		}

		/// <summary>Destroys every object, kept ones too, and clears time and what is pending.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ())
				MarkDestroyed (go);
			Flush ();
			coroutines.Clear ();
			invokes.Clear ();
			laterDestroys.Clear ();
			Errors.Clear ();
			pendingScene = null;
			loading = null;
			activeScene = string.Empty;
			Time.timeExact = 0;
		}

		/// <summary>The components of every active object, in the order they were made.</summary>
		public static IEnumerable<Component> ActiveComponents ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c)
							yield return c;
		}

		internal static GameObject[] Objects ()
		{
			return objects.ToArray ();
		}

		static void SwitchScene ()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.keptOnLoad)
					MarkDestroyed (go);
			Flush ();
			activeScene = name;
			int first = behaviours.Count;
			building = true;
			try {
				builders [name] ();
			} finally {
				building = false;
			}
			foreach (Behaviour b in behaviours.GetRange (first, behaviours.Count - first))
				Refresh (b);
		}

		internal static void Register (GameObject go)
		{
			objects.Add (go);
		}

		internal static void Register (Behaviour b)
		{
			behaviours.Add (b);
		}

		/// <summary>Awake once the object is first active; OnEnable or OnDisable as it turns on or off.</summary>
		internal static void Refresh (Behaviour b)
		{
			if (building || b.destroyed)
				return;
			if (!b.awoken && b.gameObject.activeInHierarchy) {
				b.awoken = true;
				Call (b, "Awake");
			}
			bool on = b.awoken && b.enabledField && b.gameObject.activeInHierarchy && !b.destroyed;
			if (on != b.isOn) {
				b.isOn = on;
				Call (b, on ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Refresh (GameObject go)
		{
			if (building)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is Behaviour)
					Refresh ((Behaviour)c);
			Transform[] children = new Transform[go.transform.childCount];
			for (int i = 0; i < children.Length; i++)
				children [i] = go.transform.GetChild (i);
			foreach (Transform child in children)
				Refresh (child.gameObject);
		}

		internal static void Add (Coroutine coroutine)
		{
			coroutines.Add (coroutine);
		}

		internal static void Invoke (MonoBehaviour owner, string method, float delay)
		{
			invokes.Add (new KeyValuePair<double, KeyValuePair<MonoBehaviour, string>> (Time.timeExact + delay, new KeyValuePair<MonoBehaviour, string> (owner, method)));
		}

		internal static void DestroyLater (Object obj, float delay)
		{
			laterDestroys.Add (new KeyValuePair<double, Object> (Time.timeExact + delay, obj));
		}

		internal static void MarkDestroyed (Object obj)
		{
			if (!obj || obj.destroyPending)
				return;
			obj.destroyPending = true;
			pending.Add (obj);
			GameObject go = obj as GameObject;
			if (go == null)
				return;
			foreach (Component c in go.components)
				MarkDestroyed (c);
			for (int i = 0; i < go.transform.childCount; i++)
				MarkDestroyed (go.transform.GetChild (i).gameObject);
		}

		static void Flush ()
		{
			while (pending.Count > 0) {
				Object[] batch = pending.ToArray ();
				pending.Clear ();
				foreach (Object obj in batch) {
					Behaviour b = obj as Behaviour;
					if (b != null) {
						if (b.isOn) {
							b.isOn = false;
							Call (b, "OnDisable");
						}
						if (b.awoken)
							Call (b, "OnDestroy");
						behaviours.Remove (b);
					}
					if (obj is Component && !(obj is Transform))
						((Component)obj).gameObject.components.Remove ((Component)obj);
					if (obj is GameObject) {
						objects.Remove ((GameObject)obj);
						((GameObject)obj).transform.SetParentQuietly (null);
					}
					obj.destroyed = true;
				}
			}
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo> ();

		static void Call (object target, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string> (target.GetType (), name);
			MethodInfo method;
			if (!messages.TryGetValue (key, out method))
				messages [key] = method = target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				Call (target, method);
		}

		/// <summary>Calls a script's method; what it throws is reported, as Unity logs it, and play goes on.</summary>
		public static void Call (object target, MethodInfo method, params object[] args)
		{
			try {
				method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		static void Report (Exception e)
		{
			Errors.Add (e);
			Console.WriteLine ("Exception: " + e);
		}
	}
}
