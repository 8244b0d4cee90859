using UnityEngine;

public enum eBUTTON_CALL_STATE
{
	ShowGPlus,
	HideGPlus,
	MoreGames,
	FBShare,
	FBLike,
	PromoCode,
	CoinVideoAds,
	RewardVideoAds,
	ResumeVideoAds,
	CharacterUnlockVideoAds,
	CoinPack1,
	CoinPack2,
	CoinPack3,
	CoinPack4,
	CoinPack5,
	UnlockAllLevels,
	UnlockAllCharacter,
	UnlockAllLevels_Character,
	SignIn,
	ShowLeaderboard,
	ShowAchievement,
	UnlockAchievement
}

public enum eADS_STATE
{
	Menu,
	GamePlay,
	LevelFailed,
	LevelComplete
}

/// <summary>
/// The game's one door to the phone's services: ads, billing, Play Games, Facebook and the store
/// page. Made in the first scene and kept across scenes.
/// </summary>
public class ExternalInterfaceHandler : KeptAcrossScenes<ExternalInterfaceHandler>
{
	// Price labels by product index: 0 all guns, 1 all levels, 2 both, 3 no ads, 4 to 8 coin packs 1 to 5.
	string[] arr_ProductPrices = { "$2.99", "$1.99", "$3.99", "$0.99", "$0.99", "$1.99", "$4.99", "$9.99", "$19.99" };
	int[] arr_CoinPackValues = { 1000, 2500, 6000, 15000, 40000 };
	int i_CoinVideoValue = 100;

	void Awake ()
	{
		KeepFirstCopy ();
	}

	/// <summary>
	/// Asks the services; on a yes the coins or unlocks are given, then callBack is called. On a no
	/// nothing changes.
	/// </summary>
	public void OnExternalCallFromGame (eBUTTON_CALL_STATE mState, System.Action<eBUTTON_CALL_STATE> callBack)
	{
		// The calls up to PromoCode are only passed on; videos go to ads, the rest to billing.
		if (mState <= eBUTTON_CALL_STATE.PromoCode) {
			PhoneServices.Request ("external", string.Empty + mState);
			return;
		}
		string service = mState <= eBUTTON_CALL_STATE.CharacterUnlockVideoAds ? "ads" : "billing";
		if (!PhoneServices.Request (service, string.Empty + mState))
			return;

		int coins = 0;
		if (mState == eBUTTON_CALL_STATE.CoinVideoAds)
			coins = i_CoinVideoValue;
		else if (mState >= eBUTTON_CALL_STATE.CoinPack1 && mState <= eBUTTON_CALL_STATE.CoinPack5)
			coins = arr_CoinPackValues [mState - eBUTTON_CALL_STATE.CoinPack1];
		if (mState == eBUTTON_CALL_STATE.UnlockAllLevels || mState == eBUTTON_CALL_STATE.UnlockAllLevels_Character)
			StaticVariables.LevelUnlockedState = StaticVariables.m_iTotalLevels;
		if (mState == eBUTTON_CALL_STATE.UnlockAllCharacter || mState == eBUTTON_CALL_STATE.UnlockAllLevels_Character)
			PlayerPrefs.SetString (StaticVariables.str_GunsUnlocked, "11111");
		StaticVariables.CoinValue += coins;

		if (callBack != null)
			callBack (mState);
		if (coins > 0)
			ShowCoins ();
	}

	/// <summary>
	/// New coins show on the open screen, or in a level on the shown result pop-up.
	/// </summary>
	void ShowCoins ()
	{
		if (MenuPageHandler.Instance)
			MenuPageHandler.Instance.UpdateCoinData ();
		else if (LevelSelectionHandler.Instance)
			LevelSelectionHandler.Instance.UpdateCoinData ();
		else if (GunSelectionHandler.Instance)
			GunSelectionHandler.Instance.UpdateCoinData ();
		else if (FindObjectOfType<LevelFailedAnimation> ())
			FindObjectOfType<LevelFailedAnimation> ().OnWatchVideoForCashSuccess ();
	}

	public void OnAdsRelatedCalls (eADS_STATE mState)
	{
		PhoneServices.Request ("ads", string.Empty + mState);
	}

	/// <summary>
	/// Sign-in signs out when already signed in; the other calls are passed on, value naming the
	/// achievement to unlock.
	/// </summary>
	public void OnPGSRelatedCalls (eBUTTON_CALL_STATE mState, int value)
	{
		if (mState != eBUTTON_CALL_STATE.SignIn) {
			PhoneServices.Request ("pgs", mState + " " + value);
		} else if (PlayerPrefs.GetString ("PlayerAuthenticated") == "Success") {
			PlayerPrefs.SetString ("PlayerAuthenticated", string.Empty);
			MenuPageHandler.Instance.SignOutCall ();
		} else if (PhoneServices.Request ("pgs", string.Empty + mState)) {
			PlayerPrefs.SetString ("PlayerAuthenticated", "Success");
			MenuPageHandler.Instance.SignInResponse ();
		}
	}

	public string getStringForBuyButtons (int index)
	{
		return arr_ProductPrices [index];
	}
}
