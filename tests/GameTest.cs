using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new install: no objects, empty PlayerPrefs, the game's state as at start, the
/// services answering no, and a fixed random seed. Scenes are the host's. A test fails when a
/// script threw during its frames.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		EngineHost.Reset ();
		PlayerPrefs.DeleteAll ();
		PhoneServices.Requests.Clear ();
		PhoneServices.AnswerForTest (false);
		foreach (FieldInfo f in typeof(StaticVariables).GetFields (BindingFlags.Static | BindingFlags.Public))
			if (!f.IsLiteral)
				f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		typeof(StaticVariables).TypeInitializer.Invoke (null, null);
		UnityEngine.Random.InitState (1);
		Scenes.Register ();
	}

	public void Dispose ()
	{
		Assert.Empty (EngineHost.Errors);
	}

	/// <summary>Loads a scene as the game does and runs its first frame.</summary>
	protected static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		EngineHost.Frame (EngineHost.FrameTime);
	}

	protected static void Wait (float seconds)
	{
		EngineHost.Run (seconds);
	}

	protected static T Find<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static string Scene ()
	{
		return SceneManager.GetActiveScene ().name;
	}

	/// <summary>The text of the active Text of that name, or null when none shows.</summary>
	protected static string Shown (string name)
	{
		foreach (Component c in EngineHost.ActiveComponents ())
			if (c is Text && c.name == name)
				return ((Text)c).text;
		return null;
	}
}
