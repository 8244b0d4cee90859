/*
 * Runs the store menu: one of three pages is shown at a time (consumables, upgrades, store),
 * consumables are bought with coins, and four tiers each of armour and gloves are bought and
 * equipped. Coins, consumable counts, costs and equipped tiers live in StaticVariables. Ownership
 * of tiers is kept in PlayerPrefs as one four-character string per kind, where '1' at position n-1
 * means tier n is owned. UI buttons route through OnButtonClick, which does nothing unless the
 * shared menu state is Store. On the upgrades page, isArmorPage and selectedIndex record the tab
 * and tier in view, and the cost, description, buy and equip paths all read them, so a tab switch
 * and tier selection must run before buying or equipping.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StorePageHandler : MonoBehaviour
{
	/// <summary>
	/// Objects that EntryAnimation scales in from zero, one after another.
	/// </summary>
	public GameObject[] arr_ScalingObjects;
	public GameObject obj_ConsumablesParent;
	public GameObject obj_UpgradesParent;
	public GameObject obj_StoreParent;
	public GameObject btn_Consumables;
	public GameObject btn_Upgrades;
	public GameObject bnt_Store;

	[Header("Consumables:")]
	public Text txt_Coin;
	public Text txt_GrenadeAvaliable;
	public Text txt_FreezeAvaliable;
	public Text txt_HealthAvaliable;
	public Text txt_GrenadeCost;
	public Text txt_FreezeCost;
	public Text txt_HealthCost;

	[Header("Upgrades:")]
	public Text txt_SelectedArmorValue;
	public Text txt_SelectedGlovesValue;
	public Text txt_ArmorDescription;
	public Text txt_GlovesDescription;
	public Text txt_UpgradesBuyValue;
	public GameObject btn_UpgradesBuy;
	public GameObject btn_UpgradesEquip;
	public GameObject obj_ArmorParent;
	public GameObject obj_GlovesParent;
	public GameObject btn_SelectedGlovesHighlight;
	public GameObject btn_SelectedArmorHighlight;
	public Image spr_SelectedGloves;
	public Image spr_SelectedArmor;
	public Sprite[] spr_Gloves;
	public Sprite[] spr_Armor;
	public Image[] obj_GlowArmor;
	public Image[] obj_GlowGloves;

	/// <summary>
	/// Tab in view on the upgrades page: true for armour, false for gloves. Set only by
	/// SelectUpgradesTab.
	/// </summary>
	private bool isArmorPage;
	/// <summary>
	/// Tier in view, normally 1 to 4, set in OnSelectUpgrades and used as a one-based index into
	/// the purchase strings and glow arrays.
	/// </summary>
	private int selectedIndex;

	/// <summary>
	/// Page shown on enable: 1 consumables, 2 upgrades, 3 store. Any other value leaves all three
	/// pages hidden.
	/// </summary>
	public int i_PageToOpen = 1;

	void Awake( )
	{
		// Seeds both purchase strings with four '0' flags on first run, so the one-character reads
		// in OnSelectUpgrades, BuyUpgrades and EquipUpgrades find a flag for every tier from 1 to
		// 4.
		if ( !PlayerPrefs.HasKey ( StaticVariables.str_ArmorPurchased ) )
			PlayerPrefs.SetString ( StaticVariables.str_ArmorPurchased , "0000" );
		if ( !PlayerPrefs.HasKey ( StaticVariables.str_GlovesPurchased ) )
			PlayerPrefs.SetString ( StaticVariables.str_GlovesPurchased , "0000" );
	}

	void OnEnable( )
	{
		// On the first enable, OnEnable runs before Start, so this page switch happens before
		// SetTextValues fills the labels.
		ActivateParentBasedOnSelection ( i_PageToOpen );
		// The upgrades page opens as its button opens it: armour tab, tier 1.
		if ( i_PageToOpen == 2 )
			SelectUpgradesTab ( true );
	}

	// Use this for initialization
	void Start( )
	{
		// Cost labels are written only here, while coin and count labels are refreshed again after
		// every accepted click.
		SetTextValues ( );
	}

	/// <summary>
	/// Coroutine that must be started with StartCoroutine. It hides every scaling object, waits
	/// delaytime, then pops each one in with a bounce scale and a rotation from -45° to 0, spaced
	/// 0.2 s apart. For example, 5 objects with no delay start at 0, 0.2, 0.4, 0.6 and 0.8 s, and
	/// the last wait ends at 1.0 s. The menu state is set to mState only after that, so store
	/// clicks stay ignored until then if the state was not already Store.
	/// </summary>
	public IEnumerator EntryAnimation ( e_MENU_STATE mState , float delaytime = 0.0f )
	{
		for ( int x = 0 ; x < arr_ScalingObjects.Length ; x++ )
			arr_ScalingObjects[x].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds ( delaytime );
		for ( int i = 0 ; i < arr_ScalingObjects.Length ; i++ ) {
			arr_ScalingObjects[i].transform.localEulerAngles = new Vector3 ( 0.0f , 0.0f , -45.0f );
			iTween.ScaleTo ( arr_ScalingObjects[i] , iTween.Hash ( "scale" , Vector3.one , "time" , 0.35f , "easetype" , iTween.EaseType.easeOutBounce , "islocal" , true ) );
			iTween.RotateTo ( arr_ScalingObjects[i] , iTween.Hash ( "rotation" , Vector3.zero , "time" , 0.25f , "easetype" , iTween.EaseType.easeOutSine ) );
			yield return new WaitForSeconds ( 0.2f );
		}
		StaticVariables.mMenuState = mState;
	}

	void SetTextValues( )
	{
		// Appending to string.Empty turns each integer cost into its decimal text.
		txt_GrenadeCost.text = string.Empty + StaticVariables.i_GrenadeConsumableCost;
		txt_FreezeCost.text = string.Empty + StaticVariables.i_FreezeConsumableCost;
		txt_HealthCost.text = string.Empty + StaticVariables.i_HealthConsumableCost;

		updateTextValues ( );
	}

	void updateTextValues( )
	{
		// Coins and the three counts are read fresh from StaticVariables on every call.
		txt_Coin.text = string.Empty + StaticVariables.CoinValue;
		txt_GrenadeAvaliable.text = string.Empty + StaticVariables.GrenadeCount;
		txt_FreezeAvaliable.text = string.Empty + StaticVariables.FreezeCount;
		txt_HealthAvaliable.text = string.Empty + StaticVariables.HealthPackCount;
	}

	/// <summary>
	/// Hides all three pages and their header buttons first, so exactly one page is visible
	/// afterwards for 1, 2 or 3.
	/// </summary>
	void ActivateParentBasedOnSelection ( int parentVal )
	{
		obj_StoreParent.SetActive ( false );
		obj_ConsumablesParent.SetActive ( false );
		obj_UpgradesParent.SetActive ( false );

		btn_Consumables.SetActive ( false );
		btn_Upgrades.SetActive ( false );
		bnt_Store.SetActive ( false );

		switch ( parentVal ) {
			case 1 : { //Consumables Page
					// Puts the consumables scroll content back at y = -100, keeping x and z, so
					// the list reopens at the same position every time.
					RectTransform scroll = obj_ConsumablesParent.GetComponent<ScrollRect> ( ).content;
					scroll.localPosition = new Vector3 ( scroll.localPosition.x , -100.0f , scroll.localPosition.z );
					obj_ConsumablesParent.SetActive ( true );
					btn_Consumables.SetActive ( true );
				}
				break;
			case 2 : { // Upgrades Page
					obj_UpgradesParent.SetActive ( true );
					btn_Upgrades.SetActive ( true );
				}
				break;
			case 3 : { // Store Page
					obj_StoreParent.SetActive ( true );
					bnt_Store.SetActive ( true );
				}
				break;
		}
	}

	public void OnButtonClick ( string _btnName )
	{
		// Clicks are ignored unless the shared menu state is Store.
		if ( StaticVariables.mMenuState != e_MENU_STATE.Store )
			return;
		if ( EffectsSoundManager.Instance )
			EffectsSoundManager.Instance.PlayButtonSound ( );

		// Names are matched exactly and case-sensitively. An unknown name still plays the sound
		// and refreshes the labels but changes nothing else.
		if ( _btnName == "Consumables" ) { //Consumables Page
			ActivateParentBasedOnSelection ( 1 );
		}
		else if ( _btnName == "Upgrades" ) { // Upgrades Page
			ActivateParentBasedOnSelection ( 2 );
			SelectUpgradesTab ( true );
		}
		else if ( _btnName == "Shop" ) { // Store Page
			ActivateParentBasedOnSelection ( 3 );
		}
		else if ( _btnName == "grenade" ) { // Grenade Purchase
			// Each purchase adds 3 items for one cost. For example, with 100 coins and a cost of
			// 40, coins drop to 60 and the count rises by 3.
			if ( StaticVariables.CoinValue >= StaticVariables.i_GrenadeConsumableCost ) {
				StaticVariables.CoinValue -= StaticVariables.i_GrenadeConsumableCost;
				StaticVariables.GrenadeCount += 3;
			}
			else {
				// The recursive call passes the same state check, so the button sound plays a
				// second time and the labels are refreshed twice.
				OnButtonClick ( "Shop" ); // Open Store when money is unavaliable
			}
		}
		else if ( _btnName == "freeze" ) { // Freeze Purchase
			if ( StaticVariables.CoinValue >= StaticVariables.i_FreezeConsumableCost ) {
				StaticVariables.CoinValue -= StaticVariables.i_FreezeConsumableCost;
				StaticVariables.FreezeCount += 3;
			}
			else {
				OnButtonClick ( "Shop" );// Open Store when money is unavaliable
			}
		}
		else if ( _btnName == "health" ) { // Health Pack Purchase
			if ( StaticVariables.CoinValue >= StaticVariables.i_HealthConsumableCost ) {
				StaticVariables.CoinValue -= StaticVariables.i_HealthConsumableCost;
				StaticVariables.HealthPackCount += 3;
			}
			else {
				OnButtonClick ( "Shop" );// Open Store when money is unavaliable
			}
		}
		else if ( _btnName == "Back" ) {
			// Back goes to the first handler instance found, checked in this order. If none
			// exists, nothing happens.
			if ( MenuPageHandler.Instance ) // Open Store from Menu Page
				MenuPageHandler.Instance.OnButtonClick ( "Back" );
			else if ( GunSelectionHandler.Instance ) // Open Store from Play Page
				GunSelectionHandler.Instance.OnButtonClick ( "Back" );
			else if ( LevelSelectionHandler.Instance ) // Open Store from Cooperative screen
				LevelSelectionHandler.Instance.OnButtonClick ( "Back" );
		}
		// Upgrades
		else if ( _btnName == "BuyUpgrades" ) {
			BuyUpgrades ( );
		}
		else if ( _btnName == "EquipUpgrades" ) {
			EquipUpgrades ( );
		}
		else if ( _btnName == "1" ) {
			OnSelectUpgrades ( 1 );
		}
		else if ( _btnName == "2" ) {
			OnSelectUpgrades ( 2 );
		}
		else if ( _btnName == "3" ) {
			OnSelectUpgrades ( 3 );
		}
		else if ( _btnName == "4" ) {
			OnSelectUpgrades ( 4 );
		}
		else if ( _btnName == "ArmorUpgrade" ) {
			SelectUpgradesTab ( true );
		}
		else if ( _btnName == "GlovesUpgrade" ) {
			SelectUpgradesTab ( false );
		}
		// Runs after every branch, so coin and count labels reflect any purchase just made.
		updateTextValues ( );
	}

	/// <summary>
	/// Shows the armour or gloves tab with tier 1 selected.
	/// </summary>
	void SelectUpgradesTab ( bool isArmor )
	{
		// Must be set before the three calls below, since each of them reads isArmorPage.
		isArmorPage = isArmor;
		ChangeArmorGlovesPage ( );
		SetSelectedGloveAndArmor ( );
		OnSelectUpgrades ( 1 );
	}

	/// <summary>
	/// Shows only the current tab's item list and its tab highlight.
	/// </summary>
	void ChangeArmorGlovesPage ( )
	{
		obj_ArmorParent.SetActive ( false );
		obj_GlovesParent.SetActive ( false );

		btn_SelectedGlovesHighlight.SetActive ( false );
		btn_SelectedArmorHighlight.SetActive ( false );

		if ( isArmorPage ) {
			obj_ArmorParent.SetActive ( true );
			btn_SelectedArmorHighlight.SetActive ( true );
		}
		else {
			obj_GlovesParent.SetActive ( true );
			btn_SelectedGlovesHighlight.SetActive ( true );
		}
	}

	/// <summary>
	/// An equipped value of 0 leaves the sprite and label as they were. Values 1 to 4 pick sprite
	/// n-1 and the label 50% × n, so 3 gives "150%".
	/// </summary>
	void SetSelectedGloveAndArmor ( )
	{
		if ( StaticVariables.ArmorSelected != 0 ) {
			spr_SelectedArmor.sprite = spr_Armor[StaticVariables.ArmorSelected - 1];

			if ( StaticVariables.ArmorSelected == 1 )
				txt_SelectedArmorValue.text = "50%";

			if ( StaticVariables.ArmorSelected == 2 )
				txt_SelectedArmorValue.text = "100%";

			if ( StaticVariables.ArmorSelected == 3 )
				txt_SelectedArmorValue.text = "150%";

			if ( StaticVariables.ArmorSelected == 4 )
				txt_SelectedArmorValue.text = "200%";
		}

		if ( StaticVariables.GlovesSelected != 0 ) {
			spr_SelectedGloves.sprite = spr_Gloves[StaticVariables.GlovesSelected - 1];

			if ( StaticVariables.GlovesSelected == 1 )
				txt_SelectedGlovesValue.text = "50%";

			if ( StaticVariables.GlovesSelected == 2 )
				txt_SelectedGlovesValue.text = "100%";

			if ( StaticVariables.GlovesSelected == 3 )
				txt_SelectedGlovesValue.text = "150%";

			if ( StaticVariables.GlovesSelected == 4 )
				txt_SelectedGlovesValue.text = "200%";
		}
	}

	void OnSelectUpgrades ( int Index )
	{
		// Index 0 is moved to tier 1 so the one-based lookups below start from a real tier.
		if ( Index == 0 )
			Index = 1;
		// Clears every glow to transparent white before only the selected tier is lit.
		for ( int i = 0 ; i < obj_GlowArmor.Length ; i++ ) {
			obj_GlowArmor[i].color = new Color ( 1 , 1 , 1 , 0 );
			obj_GlowGloves[i].color = new Color ( 1 , 1 , 1 , 0 );
		}
		// Stored here so the cost, description, buy and equip methods all act on this tier.
		selectedIndex = Index;
		string str;
		if ( isArmorPage ) {
			str = PlayerPrefs.GetString ( StaticVariables.str_ArmorPurchased );

			// Not Purchased
			if ( str.Substring ( selectedIndex - 1 , 1 ) == "0" ) {
				btn_UpgradesBuy.SetActive ( true );
				btn_UpgradesEquip.SetActive ( false );
				// The buy button's first child holds the price label.
				btn_UpgradesBuy.transform.GetChild ( 0 ).transform.GetComponent<Text> ( ).text = string.Empty + getCostForUpgrades ( );
			}
			// Purchased
			else {
				btn_UpgradesBuy.SetActive ( false );
				btn_UpgradesEquip.SetActive ( true );
				// Already Equipped
				if ( StaticVariables.ArmorSelected == selectedIndex )
					btn_UpgradesEquip.SetActive ( false );
			}
			txt_ArmorDescription.text = getDescriptionBasedOnUpgradesSelected ( );

			// Lights the selected tier's glow at full alpha.
			if ( selectedIndex > 0 )
				obj_GlowArmor[selectedIndex - 1].color = new Color ( 1 , 1 , 1 , 1 );
		}
		else {
			// Same flow as the armour branch, using the gloves string and the equipped gloves
			// value.
			str = PlayerPrefs.GetString ( StaticVariables.str_GlovesPurchased );

			// Not Purchased
			if ( str.Substring ( selectedIndex - 1 , 1 ) == "0" ) {
				btn_UpgradesBuy.SetActive ( true );
				btn_UpgradesEquip.SetActive ( false );
				btn_UpgradesBuy.transform.GetChild ( 0 ).transform.GetComponent<Text> ( ).text = string.Empty + getCostForUpgrades ( );
			}
			// Purchased
			else {
				btn_UpgradesBuy.SetActive ( false );
				btn_UpgradesEquip.SetActive ( true );
				// Already Equipped
				if ( StaticVariables.GlovesSelected == selectedIndex )
					btn_UpgradesEquip.SetActive ( false );
			}
			txt_GlovesDescription.text = getDescriptionBasedOnUpgradesSelected ( );

			if ( selectedIndex > 0 )
				obj_GlowGloves[selectedIndex - 1].color = new Color ( 1 , 1 , 1 , 1 );
		}
	}

	/// <summary>
	/// Picks text by tab and tier. A tier outside 1 to 4 returns an empty string.
	/// </summary>
	string getDescriptionBasedOnUpgradesSelected ( )
	{
		string str = string.Empty;
		if ( isArmorPage ) {
			if ( selectedIndex == 1 )
				str = "Increases Player Health by 50%";
			else if ( selectedIndex == 2 )
				str = "Increases Player Health by 100%";
			else if ( selectedIndex == 3 )
				str = "Increases Player Health by 150%";
			else if ( selectedIndex == 4 )
				str = "Increases Player Health by 200%";
		}
		else {
			if ( selectedIndex == 1 )
				str = "Increases Cash Reward by 50%";
			else if ( selectedIndex == 2 )
				str = "Increases Cash Reward by 100%";
			else if ( selectedIndex == 3 )
				str = "Increases Cash Reward by 150%";
			else if ( selectedIndex == 4 )
				str = "Increases Cash Reward by 200%";
		}
		return str;
	}

	/// <summary>
	/// When coins cover the cost, it deducts the cost, sets this tier's flag to '1' and saves the
	/// string. It then equips the tier and reruns the selection, so neither Buy nor Equip stays
	/// visible. For example, buying armour tier 3 over "1000" saves "1010". When coins fall short,
	/// it opens the store page through OnButtonClick.
	/// </summary>
	void BuyUpgrades ( )
	{
		if ( getCostForUpgrades ( ) <= StaticVariables.CoinValue ) {
			StaticVariables.CoinValue -= getCostForUpgrades ( );
			string str = string.Empty;
			if ( isArmorPage )
				str = PlayerPrefs.GetString ( StaticVariables.str_ArmorPurchased );
			else
				str = PlayerPrefs.GetString ( StaticVariables.str_GlovesPurchased );

			// The rebuilt string keeps its length. Only position selectedIndex-1 changes.
			char[] strArr = str.ToCharArray ( );
			strArr[selectedIndex - 1] = '1';

			str = string.Empty;
			for ( int i = 0 ; i < strArr.Length ; i++ )
				str = str + strArr[i];

			if ( isArmorPage )
				PlayerPrefs.SetString ( StaticVariables.str_ArmorPurchased , str );
			else
				PlayerPrefs.SetString ( StaticVariables.str_GlovesPurchased , str );

			// Runs only when an achievement handler instance exists, after the new string is
			// saved.
			if ( ZombieAchievementHandler.Instance )
				ZombieAchievementHandler.Instance.CheckForAchievements ( );

			EquipUpgrades ( );
			OnSelectUpgrades ( selectedIndex );
		}
		else
			OnButtonClick ( "Shop" );
	}

	/// <summary>
	/// Equips only when this tier's flag is '1'; otherwise nothing changes. On success it updates
	/// the shared equipped value, refreshes the selected sprite and label, and hides Equip.
	/// </summary>
	void EquipUpgrades ( )
	{
		string str = string.Empty;
		if ( isArmorPage ) {
			str = PlayerPrefs.GetString ( StaticVariables.str_ArmorPurchased );
			if ( str.Substring ( selectedIndex - 1 , 1 ) == "1" ) {
				StaticVariables.ArmorSelected = selectedIndex;
				SetSelectedGloveAndArmor ( );
				btn_UpgradesEquip.SetActive ( false );
			}
		}
		else {
			str = PlayerPrefs.GetString ( StaticVariables.str_GlovesPurchased );
			if ( str.Substring ( selectedIndex - 1 , 1 ) == "1" ) {
				StaticVariables.GlovesSelected = selectedIndex;
				SetSelectedGloveAndArmor ( );
				btn_UpgradesEquip.SetActive ( false );
			}
		}
	}

	/// <summary>
	/// Maps tab and tier to a cost from StaticVariables. A tier outside 1 to 4 gives 0.
	/// </summary>
	int getCostForUpgrades ( )
	{
		int cost = 0;
		if ( isArmorPage ) {
			if ( selectedIndex == 1 )
				cost = StaticVariables.i_Armor1Cost;
			else if ( selectedIndex == 2 )
				cost = StaticVariables.i_Armor2Cost;
			else if ( selectedIndex == 3 )
				cost = StaticVariables.i_Armor3Cost;
			else if ( selectedIndex == 4 )
				cost = StaticVariables.i_Armor4Cost;
		}
		else {
			if ( selectedIndex == 1 )
				cost = StaticVariables.i_Gloves1Cost;
			else if ( selectedIndex == 2 )
				cost = StaticVariables.i_Gloves2Cost;
			else if ( selectedIndex == 3 )
				cost = StaticVariables.i_Gloves3Cost;
			else if ( selectedIndex == 4 )
				cost = StaticVariables.i_Gloves4Cost;
		}
		return cost;
	}
}
