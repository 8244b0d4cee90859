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

/// <summary>Starts a level as the gun screen leaves it: level, gun, its ammo and damage set.</summary>
public abstract class LevelTest : GameTest
{
	protected static void StartLevel (string scene, int level)
	{
		Load ("TitleScene");
		StaticVariables.m_iCurrentLevel = level;
		StaticVariables.i_SelectedGun = 1;
		StaticVariables.i_SelectedGun_avaAmmo = 100;
		StaticVariables.i_SelectedGun_Damage = 25;
		Load (scene);
		Wait (0.2f);
	}

	protected static ZombieController[] Zombies ()
	{
		System.Collections.Generic.List<ZombieController> zombies = new System.Collections.Generic.List<ZombieController> ();
		foreach (UnityEngine.Component c in EngineHost.ActiveComponents ())
			if (c is ZombieController)
				zombies.Add ((ZombieController)c);
		return zombies.ToArray ();
	}
}
