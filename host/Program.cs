/*
 * Drives the game from standard input: it registers the scene builders, loads TitleScene, steps
 * one frame and then reads one command per line until input ends. Tap looks through
 * EngineHost.ActiveComponents for a ButtonClick whose handler type and argument match. It then
 * calls that handler's OnButtonClick or onButtonClick through EngineHost.Call. Shoot fires the
 * player's weapon at the nearest zombie that still has health. Show prints the scene, menu and
 * game states, the audio, and the texts, partial fills and actors among the active components.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Builds each scene, runs the frames and turns typed taps into the
/// buttons' calls, one command a line on standard input.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		SceneManager.LoadScene ("TitleScene");
		EngineHost.Frame (EngineHost.FrameTime);
		Console.WriteLine ("Commands: wait S | tap Type [arg] | shoot [head] | show");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Splitting into at most three words keeps everything after the type name as one
			// argument. "tap ShopHandler Buy1" gives tap, ShopHandler, Buy1, and any spaces after
			// the third word stay inside the argument.
			string[] words = line.Trim ().Split (new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			// A blank line is skipped without echo or usage text.
			if (words.Length == 0)
				continue;
			Console.WriteLine ("> " + line.Trim ());
			float seconds;
			// The invariant culture makes "0.5" parse the same on any locale; a wait without a
			// valid number falls through to the usage line.
			if (words [0] == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				EngineHost.Run (seconds);
			else if (words [0] == "tap" && words.Length >= 2)
				Tap (words [1], words.Length == 3 ? words [2] : null);
			else if (words [0] == "shoot")
				Shoot (words.Length == 2 && words [1] == "head");
			else if (words [0] == "show")
				Show ();
			else
				Console.WriteLine ("Commands: wait S | tap Type [arg] | shoot [head] | show");
		}
	}

	/// <summary>
	/// Presses the shown button that sends arg to the active component of that type, as a Unity
	/// Button's OnClick calls its handler. A hidden or greyed-out button can't be pressed.
	/// </summary>
	public static void Tap (string typeName, string arg)
	{
		// A missing argument matches buttons built with string.Empty, such as the title's
		// TapToPlay, so "tap TitlePage" presses it.
		arg = arg ?? string.Empty;
		foreach (Component c in EngineHost.ActiveComponents ()) {
			ButtonClick button = c as ButtonClick;
			// The handler's type is compared by its short Name, without namespace, and the
			// argument must match exactly; the first match in enumeration order wins.
			if (button == null || button.arg != arg || !button.handler.enabled || !button.handler.gameObject.activeInHierarchy || button.handler.GetType ().Name != typeName)
				continue;
			// An object without a Unity Button counts as pressable; one with a Button needs it
			// enabled and interactable.
			Button look = button.GetComponent<Button> ();
			if (look != null && !(look.enabled && look.interactable))
				continue;
			MethodInfo method = button.handler.GetType ().GetMethod ("OnButtonClick") ?? button.handler.GetType ().GetMethod ("onButtonClick");
			// A handler method with no parameters is called without the argument; otherwise arg is
			// passed as its single parameter.
			EngineHost.Call (button.handler, method, method.GetParameters ().Length == 0 ? new object[0] : new object[] { arg });
			return;
		}
		// Reached only when no active button matched the type and argument.
		Console.WriteLine ("No such button is shown: " + typeName + " " + arg);
	}

	/// <summary>
	/// The Shoot button, shown only while the level is played: fires at the nearest living zombie,
	/// or at its head.
	/// </summary>
	public static void Shoot (bool atHead)
	{
		// Unity's bool conversion of FPSPlayer.Instance treats a missing or destroyed player
		// alike, so Shoot needs both gameplay state and a live player.
		if (StaticVariables.mGameState != e_GAME_STATE.GamePlay || !FPSPlayer.Instance) {
			Console.WriteLine ("Shoot can't be pressed now");
			return;
		}
		ZombieController nearest = null;
		foreach (Component c in EngineHost.ActiveComponents ()) {
			ZombieController zombie = c as ZombieController;
			// Zombies at zero health or below are passed over; among the rest the one closest to
			// the player is kept, and with none left nearest stays null.
			if (zombie != null && zombie._zombieCharacteristics._fHealthVal > 0 && (nearest == null || Distance (zombie) < Distance (nearest)))
				nearest = zombie;
		}
		// With no living zombie, Fire receives null; "shoot head" aims at the Head child when the
		// zombie has one.
		GameObject target = nearest == null ? null : atHead ? Head (nearest) : nearest.gameObject;
		FPSPlayer.Instance.WeaponBehaviorComponent.Fire (target);
	}

	/// <summary>
	/// Only direct children are searched, by the exact name "Head"; without one the zombie's own
	/// object is the target.
	/// </summary>
	static GameObject Head (ZombieController zombie)
	{
		for (int i = 0; i < zombie.transform.childCount; i++)
			if (zombie.transform.GetChild (i).name == "Head")
				return zombie.transform.GetChild (i).gameObject;
		return zombie.gameObject;
	}

	static float Distance (ZombieController zombie)
	{
		return (zombie.transform.position - FPSPlayer.Instance.transform.position).magnitude;
	}

	/// <summary>
	/// Keeps up to two decimals and drops trailing zeros: 0.5 prints "0.5", 1 prints "1", 0.333
	/// prints "0.33".
	/// </summary>
	static string Number (float value)
	{
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name + " | menu " + StaticVariables.mMenuState + " | game " + StaticVariables.mGameState);
		AudioSource music = BGSoundManager.Instance._Source;
		// The clip name is read only while music plays, so a stopped source prints "none".
		Console.WriteLine ("  music " + (music.isPlaying ? music.clip.name : "none") + ", volume " + Number (music.volume) + " | effects volume " + Number (EffectsSoundManager.Instance._Source.volume));
		foreach (Component c in EngineHost.ActiveComponents ()) {
			if (c is Text)
				Console.WriteLine ("  text " + c.name + ": " + ((Text)c).text);
			else if (c is Image && ((Image)c).fillAmount < 1)
				Console.WriteLine ("  image " + c.name + ": " + ((Image)c).fillAmount.ToString ("0.00", CultureInfo.InvariantCulture));
			else if (c is ZombieController && FPSPlayer.Instance)
				Console.WriteLine ("  zombie " + ((ZombieController)c).mZombieState + ", health " + ((ZombieController)c)._zombieCharacteristics._fHealthVal + ", " + Number (Distance ((ZombieController)c)) + " m");
			else if (c is ZombieControllerMenu)
				Console.WriteLine ("  menu zombie " + c.name + " " + ((ZombieControllerMenu)c).mZombieState + " at " + c.transform.position);
			else if (c is Blip)
				Console.WriteLine ("  blip at " + c.transform.localPosition + " on the map");
			else if (c is HumanAnimationController)
				Console.WriteLine ("  person health " + Number (((HumanAnimationController)c).f_HealthVal));
		}
	}
}
