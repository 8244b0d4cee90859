/*
 * Holds the game's shared state as static members that any script reads or writes directly. The
 * plain statics start from their initializers on each launch, while the properties go to
 * PlayerPrefs on every get and set, so they keep no copy of their own and survive a restart. A
 * property that passes no default to GetInt reads 0 for a new player. LevelData fills the kill
 * counts when a level starts, ExternalInterfaceHandler adds coins and unlocks after a service says
 * yes, and ZombieAchievementHandler reads the counters and purchase strings.
 */
using UnityEngine;

/// <summary>
/// LevelData sets none while the player walks between points and sets GamePlay again once he
/// arrives or once a restarted point's wait ends.
/// </summary>
public enum e_GAME_STATE
{
	none,
	GamePlay,
	Pause,
	LevelFailed,
	LevelComplete,
	WatchAds,
	Rate,
	FeedBack,
	Instruction,
	Tutorial
}

public enum e_MENU_STATE
{
	None,
	Menu,
	Store,
	Settings,
	LevelSelection,
	GunSelection
}

/// <summary>
/// State shared by every screen: the running game's values, the prices and counts, and the values
/// kept between runs in PlayerPrefs.
/// </summary>
public static class StaticVariables
{
	#region Running Game

	public static e_GAME_STATE mGameState = e_GAME_STATE.none;
	public static e_MENU_STATE mMenuState = e_MENU_STATE.None;
	public static float f_DelayForButtonClick = 0.1f;
	public static string str_SceneToLoad = "MenuScene";
	public static string str_LsSceneSelected = "Theme3";

	/// <summary>
	/// LevelData.Start picks the LevelPoints whose i_LevelNumber equals this; when several match,
	/// the last one in the array is used.
	/// </summary>
	public static int m_iCurrentLevel = 1;
	// The level map's count of levels.
	public static int m_iTotalLevels = 15;
	/// <summary>
	/// LevelData.Start sums every generator's i_TotalZombiesToCreate over all points of the level,
	/// e.g. points holding 4 and 6, then 5, give 15.
	/// </summary>
	public static int m_iTotalZombiestoKill;
	/// <summary>
	/// Recomputed from the point's own generators each time a point is activated, e.g. 5 when the
	/// player reaches that last point.
	/// </summary>
	public static int m_iZombiesToKillInPoint;
	public static int m_iPeopleHealth = 100;

	/// <summary>
	/// Cleared by DistractionScript once f_DistractionTime has passed, and the freeze flag below by
	/// FreezePowerUpScript after f_FreezeTime, both through Invoke.
	/// </summary>
	public static bool m_bDistractionPowerUp;
	public static bool m_bFreezePowerUp;
	public static bool m_bIsSniperGamePlay;
	public static bool m_bIsTimerGamePlay;

	// Gun 1 to 5; 0 means none chosen yet.
	public static int i_SelectedGun;
	public static int i_SelectedGun_avaAmmo;
	public static int i_SelectedGun_ReloadAmmo;
	public static int i_SelectedGun_Damage;
	public static int i_SelectedGun_Range;

	#endregion

	#region Prices And Counts

	public const int i_AmmoPurchaseCost = 100;

	public const int i_Gun1Cost = 0;
	public const int i_Gun2Cost = 500;
	public const int i_Gun3Cost = 1500;
	public const int i_Gun4Cost = 3000;
	public const int i_Gun5Cost = 5000;

	// Videos to watch to unlock each gun.
	public const int i_Gun1Video = 0;
	public const int i_Gun2Video = 3;
	public const int i_Gun3Video = 5;
	public const int i_Gun4Video = 7;
	public const int i_Gun5Video = 10;

	public const int i_Gun1_Upgrade1 = 200, i_Gun1_Upgrade2 = 400, i_Gun1_Upgrade3 = 800;
	public const int i_Gun2_Upgrade1 = 300, i_Gun2_Upgrade2 = 600, i_Gun2_Upgrade3 = 1200;
	public const int i_Gun3_Upgrade1 = 400, i_Gun3_Upgrade2 = 800, i_Gun3_Upgrade3 = 1600;
	public const int i_Gun4_Upgrade1 = 500, i_Gun4_Upgrade2 = 1000, i_Gun4_Upgrade3 = 2000;
	public const int i_Gun5_Upgrade1 = 600, i_Gun5_Upgrade2 = 1200, i_Gun5_Upgrade3 = 2400;

	// Each buys three of its pack.
	public const int i_GrenadeConsumableCost = 150;
	public const int i_FreezeConsumableCost = 100;
	public const int i_HealthConsumableCost = 120;

	public const int i_Armor1Cost = 500, i_Armor2Cost = 1000, i_Armor3Cost = 2000, i_Armor4Cost = 4000;
	public const int i_Gloves1Cost = 500, i_Gloves2Cost = 1000, i_Gloves3Cost = 2000, i_Gloves4Cost = 4000;

	#endregion

	#region PlayerPrefs Keys

	/// <summary>
	/// Holds one '0' or '1' flag per gun; buying all guns writes "11111", and
	/// ZombieAchievementHandler counts the '1's against a target of 5, the armour and gloves
	/// strings against 4.
	/// </summary>
	public const string str_GunsUnlocked = "GunsUnlocked";
	public const string str_ArmorPurchased = "ArmorPurchased";
	public const string str_GlovesPurchased = "GlovesPurchased";
	public const string str_SelectedGunUpgrade = "SelectedGunUpgrade";

	#endregion

	#region Kept Between Runs

	/// <summary>
	/// ExternalInterfaceHandler adds a coin pack's value here, e.g. CoinPack3 adds 6000, so 500
	/// coins become 6500.
	/// </summary>
	public static int CoinValue { get { return PlayerPrefs.GetInt ("CoinValue"); } set { PlayerPrefs.SetInt ("CoinValue", value); } }
	/// <summary>
	/// Both default to 1 and are used as the AudioSource volume, so 1 plays at full and 0 is
	/// silent; SetBGVolumeTween clamps to MusicState, so with 0 any fade stays at 0.
	/// </summary>
	public static int SoundState { get { return PlayerPrefs.GetInt ("SoundState", 1); } set { PlayerPrefs.SetInt ("SoundState", value); } }
	public static int MusicState { get { return PlayerPrefs.GetInt ("MusicState", 1); } set { PlayerPrefs.SetInt ("MusicState", value); } }
	public static int AutoBuy { get { return PlayerPrefs.GetInt ("AutoBuy"); } set { PlayerPrefs.SetInt ("AutoBuy", value); } }
	public static int RightControlState { get { return PlayerPrefs.GetInt ("RightControlState", 1); } set { PlayerPrefs.SetInt ("RightControlState", value); } }
	public static int GlovesSelected { get { return PlayerPrefs.GetInt ("GlovesSelected"); } set { PlayerPrefs.SetInt ("GlovesSelected", value); } }
	/// <summary>
	/// LevelData sets the player's maximum to 200 × (1 + 0.5 × tier), e.g. tier 2 gives 400, and
	/// heals him to it.
	/// </summary>
	public static int ArmorSelected { get { return PlayerPrefs.GetInt ("ArmorSelected"); } set { PlayerPrefs.SetInt ("ArmorSelected", value); } }
	/// <summary>
	/// Defaults to 1, so only the first level is open; buying all levels sets it to m_iTotalLevels.
	/// </summary>
	public static int LevelUnlockedState { get { return PlayerPrefs.GetInt ("LevelUnlockedState", 1); } set { PlayerPrefs.SetInt ("LevelUnlockedState", value); } }

	// Distraction packs are sold nowhere; the three a new player has are all there are.
	public static int HealthPackCount { get { return PlayerPrefs.GetInt ("HealthPackCount", 3); } set { PlayerPrefs.SetInt ("HealthPackCount", value); } }
	public static int GrenadeCount { get { return PlayerPrefs.GetInt ("GrenadeCount", 3); } set { PlayerPrefs.SetInt ("GrenadeCount", value); } }
	public static int FreezeCount { get { return PlayerPrefs.GetInt ("FreezeCount", 3); } set { PlayerPrefs.SetInt ("FreezeCount", value); } }
	public static int DistractionCount { get { return PlayerPrefs.GetInt ("DistractionCount", 3); } set { PlayerPrefs.SetInt ("DistractionCount", value); } }

	public static int Gun1_ammo { get { return PlayerPrefs.GetInt ("Gun1_ammo"); } set { PlayerPrefs.SetInt ("Gun1_ammo", value); } }
	public static int Gun2_ammo { get { return PlayerPrefs.GetInt ("Gun2_ammo"); } set { PlayerPrefs.SetInt ("Gun2_ammo", value); } }
	public static int Gun3_ammo { get { return PlayerPrefs.GetInt ("Gun3_ammo"); } set { PlayerPrefs.SetInt ("Gun3_ammo", value); } }
	public static int Gun4_ammo { get { return PlayerPrefs.GetInt ("Gun4_ammo"); } set { PlayerPrefs.SetInt ("Gun4_ammo", value); } }
	public static int Gun5_ammo { get { return PlayerPrefs.GetInt ("Gun5_ammo"); } set { PlayerPrefs.SetInt ("Gun5_ammo", value); } }

	public static int UnlimitedResumes { get { return PlayerPrefs.GetInt ("UnlimitedResumes"); } set { PlayerPrefs.SetInt ("UnlimitedResumes", value); } }

	/// <summary>
	/// ZombieAchievementHandler compares these five counters, in this order, with the targets 25,
	/// 10, 10, 10 and 10, and stores "Achievement_" plus the index so each achievement is sent
	/// once.
	/// </summary>
	public static int ACH_HEadShotCount { get { return PlayerPrefs.GetInt ("ACH_HEadShotCount"); } set { PlayerPrefs.SetInt ("ACH_HEadShotCount", value); } }
	public static int ACH_HealthPackCount { get { return PlayerPrefs.GetInt ("ACH_HealthPackCount"); } set { PlayerPrefs.SetInt ("ACH_HealthPackCount", value); } }
	public static int ACH_GrenadeCount { get { return PlayerPrefs.GetInt ("ACH_GrenadeCount"); } set { PlayerPrefs.SetInt ("ACH_GrenadeCount", value); } }
	public static int ACH_FreezeCount { get { return PlayerPrefs.GetInt ("ACH_FreezeCount"); } set { PlayerPrefs.SetInt ("ACH_FreezeCount", value); } }
	public static int ACH_AmmoCount { get { return PlayerPrefs.GetInt ("ACH_AmmoCount"); } set { PlayerPrefs.SetInt ("ACH_AmmoCount", value); } }

	#endregion
}
