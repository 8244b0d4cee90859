// Stand-in for Unity's Time, Debug, PlayerPrefs (kept in memory) and AsyncOperation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeExact;

		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration)
		{
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteAll () { values.Clear (); }
	}

	public class AsyncOperation
	{
		internal readonly string sceneName;

		internal AsyncOperation (string sceneName)
		{
			this.sceneName = sceneName;
		}

		public float progress { get; internal set; }

		/// <summary>
		/// Starts false here, unlike Unity, where it starts true, so a scene load stops at 0.9
		/// until the caller sets it.
		/// </summary>
		public bool allowSceneActivation { get; set; }
	}
}
