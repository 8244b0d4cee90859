using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new install: no objects, empty PlayerPrefs, the game's state as at start, the
/// services answering no, and a fixed random seed. Scenes are the host's, started from the title
/// scene as the game starts. A test fails when a script threw during its frames.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly Dictionary<FieldInfo, object> atStart = new Dictionary<FieldInfo, object> ();

	static GameTest ()
	{
		foreach (FieldInfo f in typeof(StaticVariables).GetFields (BindingFlags.Static | BindingFlags.Public))
			if (!f.IsLiteral)
				atStart [f] = f.GetValue (null);
	}

	protected GameTest ()
	{
		EngineHost.Reset ();
		PlayerPrefs.DeleteAll ();
		PhoneServices.Requests.Clear ();
		PhoneServices.AnswerForTest (false);
		foreach (KeyValuePair<FieldInfo, object> start in atStart)
			start.Key.SetValue (null, start.Value);
		UnityEngine.Random.InitState (1);
		Scenes.Register ();
		Load ("TitleScene");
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

	/// <summary>Runs frames until the condition holds, at most for the given seconds.</summary>
	protected static bool WaitUntil (Func<bool> condition, float seconds = 60)
	{
		for (float t = 0; t < seconds && !condition (); t += EngineHost.FrameTime)
			EngineHost.Frame (EngineHost.FrameTime);
		return condition ();
	}

	protected static T Find<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static string Scene ()
	{
		return SceneManager.GetActiveScene ().name;
	}

	/// <summary>The text of the last active Text of that name, or null when none shows.</summary>
	protected static string Shown (string name)
	{
		string shown = null;
		foreach (Component c in EngineHost.ActiveComponents ())
			if (c is Text && c.name == name)
				shown = ((Text)c).text;
		return shown;
	}

	/// <summary>The menu, once its entry animation lets taps in.</summary>
	protected static MenuPageHandler Menu ()
	{
		Load ("MenuScene");
		Wait (3.5f);
		return MenuPageHandler.Instance;
	}
}

/// <summary>Starts a level as the gun screen leaves it: level, pistol, its ammo and stats set.</summary>
public abstract class LevelTest : GameTest
{
	protected static void StartLevel (string scene, int level)
	{
		StaticVariables.m_iCurrentLevel = level;
		StaticVariables.i_SelectedGun = 1;
		StaticVariables.Gun1_ammo = 100;
		StaticVariables.i_SelectedGun_avaAmmo = 100;
		StaticVariables.i_SelectedGun_ReloadAmmo = 12;
		StaticVariables.i_SelectedGun_Damage = 25;
		Load (scene);
		Wait (0.2f);
	}

	protected static List<ZombieController> Zombies ()
	{
		List<ZombieController> zombies = new List<ZombieController> ();
		foreach (Component c in EngineHost.ActiveComponents ())
			if (c is ZombieController)
				zombies.Add ((ZombieController)c);
		return zombies;
	}

	protected static List<ZombieController> Living ()
	{
		return Zombies ().FindAll (z => z._zombieCharacteristics._fHealthVal > 0);
	}

	/// <summary>The generators at a point of Theme3's level 1, as LevelData finds them.</summary>
	protected static ZombieGenerationPointController[] Generators (int point)
	{
		Transform holder = LevelData.Instance.arr_Levels [0].arr_ZombiePoints [point].transform;
		ZombieGenerationPointController[] generators = new ZombieGenerationPointController[holder.childCount];
		for (int i = 0; i < holder.childCount; i++)
			generators [i] = holder.GetChild (i).GetComponent<ZombieGenerationPointController> ();
		return System.Array.FindAll (generators, g => g != null);
	}

	protected static GameObject Head (ZombieController zombie)
	{
		return zombie.transform.GetChild (0).gameObject;
	}

	protected static void Shoot (GameObject target)
	{
		FPSPlayer.Instance.WeaponBehaviorComponent.Fire (target);
	}
}
