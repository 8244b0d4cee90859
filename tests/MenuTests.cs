/*
 * These tests drive the title, loading page, main menu, settings, sign-in, coin video and menu
 * zombies through the GameTest helpers, then check scene names, shown text, shared StaticVariables
 * state and the requests recorded by PhoneServices. Most steps act, then wait game time before
 * checking, because scene and panel changes happen after a delay.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TitlePlaysTheMenuTrackAndIgnoresATapUntilItHasMostlyFadedIn ()
	{
		Assert.True (BGSoundManager.Instance._Source.isPlaying);
		Assert.Equal ("BGTrack1", BGSoundManager.Instance._Source.clip.name);
		// A tap two seconds in must be ignored, so the scene is still TitleScene; at about nine
		// seconds in, the same tap opens MenuScene.
		Wait (2);
		Find<TitlePage> ().OnButtonClick ();
		Wait (0.1f);
		Assert.Equal ("TitleScene", Scene ());

		Wait (7);
		Find<TitlePage> ().OnButtonClick ();
		Wait (0.1f);
		Assert.Equal ("MenuScene", Scene ());
	}

	[Fact]
	public void LoadingPageCountsUpThenOpensItsTargetWithItsMusic ()
	{
		StaticVariables.str_SceneToLoad = "MenuScene";
		Load ("LoadingPage");
		Assert.Equal ("Loading.. 0%", Shown ("LoadingText"));
		Assert.Equal ("BGTrack1", BGSoundManager.Instance._Source.clip.name);
		Assert.True (BGSoundManager.Instance._Source.isPlaying);
		// Opening the loading page is expected to send this request at once, before any progress
		// is shown.
		Assert.Contains ("external HideGPlus", PhoneServices.Requests);

		// WaitUntil returns false if the condition stays unmet within the timeout, so this asserts
		// that progress moves within one second. The first step lands on 33%.
		Assert.True (WaitUntil (() => Shown ("LoadingText") != "Loading.. 0%", 1));
		Assert.Equal ("Loading.. 33%", Shown ("LoadingText"));
		Wait (0.2f);
		Assert.Equal ("MenuScene", Scene ());
	}

	[Fact]
	public void PlayOpensTheTutorialFirstAndTheLevelMapOnceItIsDone ()
	{
		Menu ().OnButtonClick ("Play");
		// A Settings click right after Play must not override it: the scene still becomes
		// Tutorial.
		MenuPageHandler.Instance.OnButtonClick ("Settings");
		Wait (1.5f);
		Assert.Equal ("Tutorial", Scene ());

		// The tutorial flag is read as the string "True", not as a number.
		PlayerPrefs.SetString ("IsTutorialComplete", "True");
		Menu ().OnButtonClick ("Play");
		Wait (1.5f);
		Assert.Equal ("LevelSelectionScene", Scene ());
	}

	[Fact]
	public void SettingsTogglesStayToggledAndCreditsGoBackToSettings ()
	{
		MenuPageHandler menu = Menu ();
		menu.OnButtonClick ("Settings");
		// Store is pressed while Settings is still opening, and it is expected to be ignored: the
		// state stays Settings and the store stays hidden.
		menu.OnButtonClick ("Store");
		Wait (1.5f);
		Assert.Equal (e_MENU_STATE.Settings, StaticVariables.mMenuState);
		Assert.False (menu.obj_Store.activeSelf);

		// Each toggle is pressed once from its default, so sound and music drop both volumes to
		// zero, AutoBuy turns on and Controls switches to left hand.
		menu.OnButtonClick ("Sound");
		menu.OnButtonClick ("Music");
		menu.OnButtonClick ("AutoBuy");
		menu.OnButtonClick ("Controls");
		Assert.Equal (0f, EffectsSoundManager.Instance._Source.volume);
		Assert.Equal (0f, BGSoundManager.Instance._Source.volume);
		Assert.Equal ("Sound: off", Shown ("SoundOff"));
		Assert.Equal ("AutoBuy: on", Shown ("AutoBuyOn"));
		Assert.Equal ("Controls: left hand", Shown ("ControlsOff"));

		SettingsPageScript settings = Find<SettingsPageScript> ();
		settings.onButtonClick ("Credits");
		Assert.Equal ("Credits", Shown ("SettingsTitle"));
		settings.onButtonClick ("Back");
		Assert.Equal ("Settings", Shown ("SettingsTitle"));
		// Credits is a sub-page, so the first Back returns to Settings and only the second Back
		// leaves to the menu.
		settings.onButtonClick ("Back");
		Wait (1);
		Assert.Equal (e_MENU_STATE.Menu, StaticVariables.mMenuState);
		Assert.False (menu.obj_Settings.activeSelf);

		// Reopening must show the toggles as left, and left hand is stored as RightControlState 0.
		menu.OnButtonClick ("Settings");
		Wait (1.5f);
		Assert.Equal ("Music: off", Shown ("MusicOff"));
		Assert.Equal (0, StaticVariables.RightControlState);
	}

	[Fact]
	public void SignInStaysSignedOutWhileTheServiceSaysNo ()
	{
		MenuPageHandler menu = Menu ();
		menu.OnButtonClick ("SignIn");
		menu.OnButtonClick ("LB");
		menu.OnButtonClick ("AH");
		Wait (0.5f);
		Assert.Equal ("Sign In", Shown ("SignIn"));
		// FindAll keeps the order in which the requests were sent. All three are sent even while
		// the service refuses sign-in.
		Assert.Equal (new[] { "pgs SignIn", "pgs ShowLeaderboard 0", "pgs ShowAchievement 0" }, PhoneServices.Requests.FindAll (r => r.StartsWith ("pgs")));

		// From here on the service answers yes, so sign-in succeeds and a second press signs out
		// again.
		PhoneServices.AnswerForTest (true);
		menu.OnButtonClick ("SignIn");
		Assert.Equal ("Sign Out", Shown ("SignIn"));
		Assert.Equal ("Success", PlayerPrefs.GetString ("PlayerAuthenticated"));
		menu.OnButtonClick ("SignIn");
		Assert.Equal ("Sign In", Shown ("SignIn"));
	}

	[Fact]
	public void CoinVideoPaysOnlyWhenWatched ()
	{
		MenuPageHandler menu = Menu ();
		// While the service answers no, the video pays nothing; once it answers yes, the balance
		// goes from 0 to 100.
		menu.OnButtonClick ("CoinAds");
		Assert.Equal ("0", Shown ("Coins"));

		PhoneServices.AnswerForTest (true);
		menu.OnButtonClick ("CoinAds");
		Assert.Equal (100, StaticVariables.CoinValue);
		Assert.Equal ("100", Shown ("Coins"));
	}

	[Fact]
	public void MenuZombiesIdleThenWalkAndOneFollowsItsPath ()
	{
		Menu ();
		// Zombie 0 should already be walking near its start, and zombie 1 should have received its
		// walking trigger.
		ZombieControllerMenu[] zombies = { GameObject.Find ("MenuZombie1").GetComponent<ZombieControllerMenu> (), GameObject.Find ("MenuZombie2").GetComponent<ZombieControllerMenu> () };
		Vector3 start = zombies [0].transform.position;
		Assert.Equal (ZombieState.Walk, zombies [0].mZombieState);
		Assert.Equal ("WalkingTrigger", zombies [1].GetComponent<Animator> ().lastTrigger);
		Assert.True (zombies [0].transform.position.z < 8);

		Transform firstPoint = GameObject.Find ("MenuPath1").transform;
		// Zombie 1 must reach its first path point within 20 seconds and, five seconds later, have
		// moved on past it.
		Assert.True (WaitUntil (() => (zombies [1].transform.position - firstPoint.position).magnitude < 1, 20));
		Wait (5);
		Assert.True ((zombies [1].transform.position - firstPoint.position).magnitude > 1);
		Assert.True ((zombies [0].transform.position - start).magnitude > 2);
	}
}
