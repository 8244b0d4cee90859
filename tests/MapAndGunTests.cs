/*
 * The tests cover the level map, the gun screen and the tutorial. LevelMap and GunScreen load a
 * scene and wait out its entry so taps count, then buttons are pressed through each handler's
 * OnButtonClick. Results are read from StaticVariables, PlayerPrefs and the shown texts, and a
 * hidden text reads as null.
 */
using UnityEngine;
using Xunit;

public class MapAndGunTests : GameTest
{
	static LevelSelectionHandler LevelMap ()
	{
		Load ("LevelSelectionScene");
		Wait (1);
		return LevelSelectionHandler.Instance;
	}

	static GunSelectionHandler GunScreen (int coins)
	{
		// Coins are set before loading, so the screen shows and spends that amount, with the
		// pistol selected.
		StaticVariables.CoinValue = coins;
		StaticVariables.i_SelectedGun = 1;
		Load ("GunSelection");
		Wait (1.5f);
		return GunSelectionHandler.Instance;
	}

	[Fact]
	public void LevelMapShowsTheOpenLevelsAndALevelOpensItsThemeThroughTheGunScreen ()
	{
		StaticVariables.LevelUnlockedState = 3;
		LevelSelectionHandler map = LevelMap ();
		// A new install starts with 1000 coins.
		Assert.Equal ("1000", Shown ("Coins"));
		Assert.Equal ("Level 3", Shown ("Level3"));
		// Only levels up to LevelUnlockedState show their label.
		Assert.Null (Shown ("Level4"));
		// Only the newest open level, the third, has its skull highlighted.
		Assert.True (map.arr_LevelsObjects [2].GetComponentInChildren<LevelSkullHighLightScript> ().enabled);
		Assert.False (map.arr_LevelsObjects [1].GetComponentInChildren<LevelSkullHighLightScript> ().enabled);

		map.OnButtonClick ("2");
		// The level tap has already started the move to the gun screen, and Back in the same frame
		// does not undo it.
		map.OnButtonClick ("Back");
		Wait (1.5f);
		Assert.Equal ("GunSelection", Scene ());
		Assert.Equal (2, StaticVariables.m_iCurrentLevel);
		Assert.Equal ("Theme2", StaticVariables.str_LsSceneSelected);
	}

	[Fact]
	public void SniperLevelSkipsTheGunScreenFiresTheRifleOpensNoLevelAndPlaysAgainAfterRetry ()
	{
		// The 1500 button opens the sniper level, which loads Scene 3 directly with gun 6
		// selected.
		LevelMap ().OnButtonClick ("1500");
		Wait (1.5f);
		Assert.Equal ("Scene 3", Scene ());
		Assert.Equal (6, StaticVariables.i_SelectedGun);
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);

		ZombieController zombie = Object.Instantiate (ZombieManager.Instance._ZombiesPrefab [0]).GetComponent<ZombieController> ();
		zombie._zombieCharacteristics._fHealthVal = 150;
		WeaponBehavior rifle = FPSPlayer.Instance.WeaponBehaviorComponent;
		rifle.Fire (zombie.gameObject);
		// One rifle shot takes 100 of the 150 health and one of its 20 rounds.
		Assert.Equal (50f, zombie._zombieCharacteristics._fHealthVal);
		Assert.Equal (19, rifle.ammo);
		StaticVariables.CoinValue = 100;
		UIManager.Instance.OnButtonClick ("AmmoBuy");
		Assert.Equal (0, StaticVariables.CoinValue);
		// Here 100 coins buy a single rifle round.
		Assert.Equal (20, rifle.ammo);

		for (int i = 0; i < StaticVariables.m_iTotalZombiestoKill; i++)
			UIManager.Instance.OnZombieKilled (80, false);
		Wait (6);
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		// The sniper level opens no level, so LevelUnlockedState stays at 1.
		Assert.Equal (1, StaticVariables.LevelUnlockedState);
		UIManager.Instance.OnButtonClick ("Retry");
		Wait (2);
		Assert.Equal ("GunSelection", Scene ());
		GunSelectionHandler.Instance.OnButtonClick ("Play");
		Wait (2);
		Assert.Equal ("Scene 3", Scene ());
		// Retry goes back through the gun screen, and Play returns to Scene 3 with the rifle's
		// damage of 100.
		Assert.Equal (100, StaticVariables.i_SelectedGun_Damage);
	}

	[Fact]
	public void GunScreenBrowsesBuysUpgradesBuysAmmoAndPlays ()
	{
		GunSelectionHandler guns = GunScreen (5000);
		Assert.Equal ("Pistol", Shown ("GunName"));
		Assert.Equal ("/100", Shown ("AvailableAmmo"));
		guns.OnButtonClick ("Prev");
		// Prev on the first gun stays there.
		Assert.Equal ("Pistol", Shown ("GunName"));

		guns.OnButtonClick ("Next");
		Assert.Equal ("Shot Gun", Shown ("GunName"));
		Assert.Equal ("500", Shown ("GunPrice"));
		Assert.Equal ("3", Shown ("VideosToUnlock"));
		guns.OnButtonClick ("Buy");
		Assert.Equal (4500, StaticVariables.CoinValue);
		// The unlock string holds one character per gun; buying the second gun sets its 1.
		Assert.Equal ("11000", PlayerPrefs.GetString (StaticVariables.str_GunsUnlocked));
		Assert.Equal ("8", Shown ("ReloadAmmo"));
		Assert.Equal ("300", Shown ("UpgradePrice"));

		guns.OnButtonClick ("Upgrade");
		Assert.Equal (4200, StaticVariables.CoinValue);
		Assert.Equal ("10", Shown ("ReloadAmmo"));
		// The first upgrade of the shot gun raises damage to 70 and the reload to 10, and doubles
		// the next price to 600.
		Assert.Equal (70, StaticVariables.i_SelectedGun_Damage);
		Assert.Equal ("600", Shown ("UpgradePrice"));

		guns.OnButtonClick ("AmmoBuy");
		// Ammo costs 100 and adds 10 rounds, the gun's upgraded reload amount.
		Assert.Equal (4100, StaticVariables.CoinValue);
		Assert.Equal ("/110", Shown ("AvailableAmmo"));

		guns.OnButtonClick ("Play");
		Wait (1.5f);
		Assert.Equal ("Theme3", Scene ());
		Assert.Equal (110, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);
	}

	[Fact]
	public void WatchedVideosCountDownToAGunUnlock ()
	{
		GunSelectionHandler guns = GunScreen (0);
		guns.OnButtonClick ("Next");
		guns.OnButtonClick ("WatchVideo");
		// While PhoneServices answers no, the video counts nothing and 3 remain.
		Assert.Equal ("3", Shown ("VideosToUnlock"));

		PhoneServices.AnswerForTest (true);
		guns.OnButtonClick ("WatchVideo");
		guns.OnButtonClick ("WatchVideo");
		Assert.Equal ("1", Shown ("VideosToUnlock"));
		guns.OnButtonClick ("WatchVideo");
		// The third watched video unlocks the gun just as buying it does.
		Assert.Equal ("11000", PlayerPrefs.GetString (StaticVariables.str_GunsUnlocked));
		Assert.Equal ("Shot Gun", Shown ("GunName"));
		Assert.NotNull (Shown ("ReloadAmmo"));
	}

	[Fact]
	public void UpgradesStopAtTheThirdTier ()
	{
		// A saved tier of 2 for gun 1 makes the third upgrade cost 800.
		PlayerPrefs.SetInt (StaticVariables.str_SelectedGunUpgrade + "_1", 2);
		GunSelectionHandler guns = GunScreen (1000);
		Assert.Equal ("800", Shown ("UpgradePrice"));
		guns.OnButtonClick ("Upgrade");
		Assert.Equal (200, StaticVariables.CoinValue);
		// Past the third tier no upgrade price shows.
		Assert.Null (Shown ("UpgradePrice"));
		Assert.Equal (40, StaticVariables.i_SelectedGun_Damage);
		Assert.Equal (0.2f, guns.img_DamageUpgrade.fillAmount);
		Assert.Equal (0.2f, guns.img_DamageNextUpgrade.fillAmount);
	}

	[Fact]
	public void TooFewCoinsBuyNoGunUpgradeOrAmmoAndAGunOpensTheStore ()
	{
		// 99 coins are below the 100 for ammo and the 200 for an upgrade, so neither is bought and
		// the failed tap opens the store.
		GunSelectionHandler guns = GunScreen (99);
		guns.OnButtonClick ("AmmoBuy");
		guns.OnButtonClick ("Upgrade");
		Wait (1.5f);
		Assert.Equal (99, StaticVariables.CoinValue);
		Assert.Equal (100, StaticVariables.Gun1_ammo);
		Assert.Equal (0, PlayerPrefs.GetInt (StaticVariables.str_SelectedGunUpgrade + "_1"));
		Assert.Equal (e_MENU_STATE.Store, StaticVariables.mMenuState);

		Find<StorePageHandler> ().OnButtonClick ("Back");
		Wait (1.5f);
		guns.OnButtonClick ("Next");
		guns.OnButtonClick ("Buy");
		Wait (1.5f);
		// The shot gun's 500 price can't be paid, so its unlock flag stays 0 and the store opens
		// in place of the guns.
		Assert.Equal ("10000", PlayerPrefs.GetString (StaticVariables.str_GunsUnlocked));
		Assert.True (guns.obj_Store.activeSelf);
		Assert.False (guns.obj_GunsParent.activeSelf);
	}

	[Fact]
	public void TutorialStepsThroughTenScreensAndReturnsToTheMenu ()
	{
		Load ("Tutorial");
		TutorialHandler tutorial = Find<TutorialHandler> ();
		Assert.Equal (e_GAME_STATE.Tutorial, StaticVariables.mGameState);
		Assert.NotNull (tutorial.btn_Shoot.GetComponent<ButtonHighLightScript> ());
		Assert.True (tutorial.arr_Shoot.activeSelf);

		// The first two taps go through to the aim step.
		tutorial.OnButtonClick ();
		tutorial.OnButtonClick ();
		Assert.Equal ("Press to Aim and shoot the Zombies", Shown ("TutorialText"));
		Wait (0.3f);
		Assert.Null (tutorial.btn_Shoot.GetComponent<ButtonHighLightScript> ());
		// Once the highlight is removed, the shoot button's scale is back at one.
		Assert.Equal (Vector3.one, tutorial.btn_Shoot.transform.localScale);
		Assert.True (tutorial.arr_Aim.activeSelf);
		Assert.False (tutorial.arr_Shoot.activeSelf);

		// Eight more taps, each followed by a short wait, reach the completion screen; one more
		// tap then loads the menu.
		for (int i = 0; i < 8; i++) {
			tutorial.OnButtonClick ();
			Wait (0.3f);
		}
		Assert.Equal ("Succesfully Completed tutorial, Play and kill Zombies.. !!", Shown ("TutorialText"));
		Assert.True (PlayerPrefs.HasKey ("IsTutorialComplete"));
		tutorial.OnButtonClick ();
		Wait (1);
		Assert.Equal ("MenuScene", Scene ());
	}
}
