/*
 * Runs the store panel: StoreParent slides between a consumables page at x 0 and a non-consumables
 * page at x -1000. Each time the panel is enabled, it fills the price labels from
 * ExternalInterfaceHandler, hides unlock buttons that are already owned and slides to the current
 * page. Buy buttons are forwarded to ExternalInterfaceHandler. Unlock purchases also pass
 * OnShopSuccess as a callback, which rechecks button visibility and refreshes coin labels on
 * whichever page handler is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour {

	/// <summary>
	/// The store parent.
	/// </summary>
	public GameObject StoreParent;

	/// <summary>
	/// The object for consumables and non consumables
	/// </summary>
	public GameObject obj_Consumables, obj_NonConsumables,obj_Next,obj_Prev;
	/// <summary>
	/// The unlock levels,unlock guns ,no ads buttons
	/// </summary>
	public GameObject btn_UnlockLevels,btn_UnlockGuns,btn_UnlockAll,btn_NoAds;
	/// <summary>
	/// The pack1 cost - pack5 cost,no ads,levels guns
	/// </summary>
	public Text txt_Pack1Cost,txt_Pack2Cost,txt_Pack3Cost,txt_Pack4Cost,txt_Pack5Cost,txt_NoAds,txt_Levels,txt_Guns,txt_LevelsGuns;

	/// <summary>
	/// Is this consumable.
	/// </summary>
	bool isConsumable = true;

	void OnEnable()
	{
		// The parent starts at x 500 and then slides from there to the selected page; isConsumable
		// is not reset here, so the last page viewed is kept.
		StoreParent.transform.localPosition = new Vector3 (500, 32, 0);
		SetButtonCost ();
		CheckForButtonVisibility ();
		SetStoreBasedOnSelected ();
	}

	/// <summary>
	/// Sets the store based on selected items.
	/// </summary>
	void SetStoreBasedOnSelected()
	{
		// Both arrows are hidden first, so only the arrow toward the other page is shown.
		obj_Next.SetActive (false);
		obj_Prev.SetActive (false);
		if (isConsumable) {
			iTween.MoveTo(StoreParent,iTween.Hash("x",0,"time",0.5f,"islocal",true));
			obj_Next.SetActive (true);
		}
		else {
			iTween.MoveTo(StoreParent,iTween.Hash("x",-1000,"time",0.5f,"islocal",true));
			obj_Prev.SetActive (true);
		}
	}
	/// <summary>
	/// Sets the cost of the buttones
	/// </summary>
	void SetButtonCost()
	{
		// Each label takes its text from ExternalInterfaceHandler by a fixed numeric index.
		txt_Pack1Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (4);
		txt_Pack2Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (5);
		txt_Pack3Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (6);
		txt_Pack4Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (7);
		txt_Pack5Cost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (8);
		// for levels and all
		txt_Levels.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (1);
		txt_Guns.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (0);
		txt_LevelsGuns.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (2);
	}

	void CheckForButtonVisibility()
	{
		bool isGuns = false, isLevels = false;
		// Guns count as owned only when the stored string equals this exact value; any other or
		// missing value leaves the button visible.
		if (PlayerPrefs.GetString (StaticVariables.str_GunsUnlocked) == "11111") {
			isGuns = true;
		}
		if (isGuns) {
			btn_UnlockGuns.SetActive (false);
		}
		// Levels count as owned only when the unlocked level state equals the total number of
		// levels.
		if (StaticVariables.LevelUnlockedState == StaticVariables.m_iTotalLevels) {
			isLevels = true;
		}
		// This method only hides buttons and never shows them again, so it must run after the
		// buttons are active.
		if (isLevels) {
			btn_UnlockLevels.SetActive (false);
		}
		// The combined unlock is hidden only when guns and levels are both owned.
		if (isGuns && isLevels) {
			btn_UnlockAll.SetActive (false);
		}
	}

	/// <summary>
	/// button click
	/// </summary>
	/// <param name="_btnName">_btn name.</param>
	public void onButtonClick(string _btnName)
	{
		if (EffectsSoundManager.Instance)
			EffectsSoundManager.Instance.PlayButtonSound ();
		if (_btnName == "next")
		{
			isConsumable = false;
			SetStoreBasedOnSelected();
		}else if(_btnName == "prev")
		{
			isConsumable = true;
			SetStoreBasedOnSelected();
		}else if(_btnName == "Buy1")
		{
			// Coin packs pass no callback; coin labels are refreshed elsewhere, for example by
			// MenuPageHandler when the store closes.
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack1,null);
		}else if(_btnName == "Buy2")
		{
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack2,null);
		}else if(_btnName == "Buy3")
		{
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack3,null);
		}else if(_btnName == "Buy4")
		{
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack4,null);
		}else if(_btnName == "Buy5")
		{
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack5,null);
		}
		else if(_btnName == "levels")
		{
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels,OnShopSuccess);
		}else if(_btnName == "guns")
		{
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllCharacter,OnShopSuccess);
		}else if(_btnName == "all")
		{
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels_Character,OnShopSuccess);
		}

	}

	void OnShopSuccess(eBUTTON_CALL_STATE state)
	{
		// Only the first handler found, in the order menu, level selection and then gun selection,
		// gets its coin labels refreshed.
		CheckForButtonVisibility ();

		if (MenuPageHandler.Instance) {
			MenuPageHandler.Instance.UpdateCoinData();
		} else if (LevelSelectionHandler.Instance) {
			LevelSelectionHandler.Instance.UpdateCoinData();
		} else if (GunSelectionHandler.Instance) {
			GunSelectionHandler.Instance.UpdateCoinData();
		}
	}
}
