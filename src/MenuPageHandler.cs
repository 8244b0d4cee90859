/*
 * Runs the main menu: OnButtonClick routes each named button by the current
 * StaticVariables.mMenuState, either calling ExternalInterfaceHandler directly or starting a
 * coroutine that switches panels or scenes. Each coroutine fades a black overlay in, swaps the
 * store or settings panel or loads a scene, then fades the overlay out. The menu state is set to
 * None while a transition runs, which stops further routing until the state is set back. Settings
 * toggles flip 0/1 values in StaticVariables and redraw the matching on/off objects. Fades are
 * iTween value tweens that feed OnFadeValueChange, which keeps the current alpha in alphaVal.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuPageHandler : MonoBehaviour {

	// static instance
	public static MenuPageHandler Instance;

	// text values
	public Text txt_StoreCoinValuesMenu, txt_StoreCoinValuesStore, txt_SettingsCoinStore, txt_SignIn;

	// game object holders
	public GameObject obj_Store, obj_Settings, obj_SoundOn, obj_SoundOff, obj_MusicOn, obj_MusicOff, obj_AutoBuyOn,
						obj_AutoBuyOff, obj_ControlsOn, obj_ControlsOff;

	// image fader
	public Image _fadeImg;
	/// <summary>
	/// Current overlay alpha, written on every fade update; each new fade starts from it, so a fade
	/// begun during another continues from the shown alpha instead of jumping. Starts at 0.
	/// </summary>
	private float alphaVal;
	// Use this for initialization
	void Awake () {
		Instance = this;
		// Because alphaVal starts at 0, this tween runs from 0 to 0, and its updates set the
		// overlay to transparent black when the menu loads.
		FadeOut ();
	}

	void OnEnable()
	{
		// Awake already sets Instance; this restores it when the object is enabled again after
		// OnDisable cleared it.
		if (Instance == null) {
			Instance = this;
		}
		// Coin labels are refreshed every time the menu is enabled, so values changed while it was
		// inactive are shown.
		UpdateCoinData ();
	}

	void OnDisable()
	{
		// Clearing Instance lets ShopHandler.OnShopSuccess skip this handler and fall through to
		// the level or gun selection handler.
		Instance = null;
	}

	void Start()
	{
		if (ExternalInterfaceHandler.Instance)
			ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.Menu);

		if (ExternalInterfaceHandler.Instance)
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.ShowGPlus, null);

		// The sign-in label is set half a second after Start, from whatever PlayerPrefs holds at
		// that moment.
		Invoke ("CheckForAuthenticationSuccess", 0.5f);
	}

	/// <summary>
	/// Invoked from ExternalInterfacehandler
	/// check if authentication success is done
	/// </summary>
	public void CheckForAuthenticationSuccess()
	{
		// Only the exact string "Success" shows Sign Out; a missing key returns an empty string
		// and shows Sign In.
		if (PlayerPrefs.GetString ("PlayerAuthenticated") == "Success") {
			txt_SignIn.text = "Sign Out";
		} else {
			txt_SignIn.text = "Sign In";
		}
	}

	/// <summary>
	/// Listeners for sign in response
	/// </summary>
	public void SignInResponse()
	{
		txt_SignIn.text = "Sign Out";
	}

	/// <summary>
	/// Listeners for sign out respons
	/// </summary>
	public void SignOutCall()
	{
		txt_SignIn.text = "Sign In";
	}

	/// <summary>
	/// Update the coin values
	/// invoked from shop handler
	/// </summary>
	public void UpdateCoinData()
	{
		// Concatenating with string.Empty turns the number into text; all three labels show the
		// same value.
		txt_StoreCoinValuesMenu.text = string.Empty + StaticVariables.CoinValue;
		txt_StoreCoinValuesStore.text = string.Empty + StaticVariables.CoinValue;
		txt_SettingsCoinStore.text = string.Empty + StaticVariables.CoinValue;
	}

	/// <summary>
	/// Manipulates the buttons from UI
	/// </summary>
	/// <param name="_btnName">_btn name.</param>
	public void OnButtonClick(string _btnName)
	{
		Debug.Log (string.Empty + StaticVariables.mMenuState + " :: " + _btnName);
		if (EffectsSoundManager.Instance)
			EffectsSoundManager.Instance.PlayButtonSound ();
		// Clicks are routed by the current menu state; None has no case, so during a transition a
		// click only logs and plays the button sound.
		switch (StaticVariables.mMenuState)
		{
		case e_MENU_STATE.Menu:
			if (_btnName == "Play")
			{
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus,null);

				// The state is set to None before the coroutine starts, so a second tap during the
				// delay cannot start a second transition.
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine(GoToLevelSelect(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Store")
			{
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus,null);

				// Tells the store page which page to open; it is set before ShowStorePage
				// activates the store object.
				obj_Store.GetComponent<StorePageHandler>().i_PageToOpen = 3;
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine(ShowStorePage(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Settings")
			{
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus,null);

				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine(ShowSettingsPage(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "CoinAds")
			{
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds,null);
			}
			else if(_btnName == "SignIn")
			{
				Debug.Log ("Sing In");
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.SignIn,0);
			}
			else if(_btnName == "LB")
			{
				Debug.Log ("LB");
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.ShowLeaderboard,0);
			}
			else if(_btnName == "AH")
			{
				Debug.Log ("AH");
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.ShowAchievement,0);
			}
			else if (_btnName == "MoreGames") {
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,null);
			}
			break;
		case e_MENU_STATE.Store:
			if (_btnName == "Back") {
                // Reverses the HideGPlus call made when the store opened, and refreshes the coin
                // labels before the panel closes.
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus, null);
                UpdateCoinData();
                
				StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine(CloseStore(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "CoinAds")
			{
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds,null);
			}
			else if (_btnName == "MoreGames") {
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,null);
			}
			break;
		case e_MENU_STATE.Settings:
			if(_btnName == "Back")
			{
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus, null);
                
                StaticVariables.mMenuState = e_MENU_STATE.None;
				StartCoroutine(CloseSettings(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Sound")
			{
				OnSoundClick();
			}
			else if(_btnName == "Music")
			{
				OnMusicClick();
			}
			else if(_btnName == "AutoBuy")
			{
				OnAutoBuyClick();
			}
			else if(_btnName == "Controls")
			{
				OnControlsClick();
			}
			else if (_btnName == "MoreGames") {
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,null);
			}
			else if(_btnName == "Promo")
			{
				if(ExternalInterfaceHandler.Instance)
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode,null);
			}
			break;
		}
	}
	/// <summary>
	/// Goes to level select.
	/// </summary>
	/// <returns>The to level select.</returns>
	/// <param name="delayTime">Delay time.</param>
	IEnumerator GoToLevelSelect(float delayTime)
	{
		StaticVariables.mMenuState = e_MENU_STATE.None;
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.15f);
		// Only the key's presence matters: any stored value sends the player to level selection,
		// and no key sends them to the tutorial.
		if (PlayerPrefs.HasKey ("IsTutorialComplete"))
			StaticVariables.str_SceneToLoad = "LevelSelectionScene";
		else
			StaticVariables.str_SceneToLoad = "Tutorial";

		// The target scene name is left in StaticVariables.str_SceneToLoad, and LoadingPage is
		// loaded instead of that scene.
		SceneManager.LoadScene ("LoadingPage");
	}
	/// <summary>
	/// Shows the store page.
	/// </summary>
	/// <returns>The store page.</returns>
	IEnumerator ShowStorePage(float delayTime)
	{
		// With delay d, the fade starts at d, the panel is activated at d + 0.25 s when the fade
		// has reached full black, and the fade back starts at d + 0.30 s while the entry animation
		// runs.
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		obj_Store.SetActive (true);
		// Store is passed as the state for the entry animation; this coroutine itself never sets
		// the menu state.
		StartCoroutine (obj_Store.GetComponent<StorePageHandler> ().EntryAnimation (e_MENU_STATE.Store, 0.05f));
		yield return new WaitForSeconds (0.05f);
		FadeOut ();
	}
	/// <summary>
	/// Closes the store.
	/// </summary>
	/// <returns>The store.</returns>
	IEnumerator CloseStore(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		obj_Store.SetActive (false);
		yield return new WaitForSeconds (0.05f);
		FadeOut ();
		// The Menu state is restored only after the fade back has started, so clicks stay ignored
		// until the panel is gone.
		StaticVariables.mMenuState = e_MENU_STATE.Menu;
	}
	/// <summary>
	/// Shows the settings page.
	/// </summary>
	/// <returns>The settings page.</returns>
	IEnumerator ShowSettingsPage(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		obj_Settings.SetActive (true);
		// Toggle visuals are synced to the stored values right after activation, before the entry
		// animation scales them in.
		SetButtonsBasedOnStateInSettings ();
		// SettingsPageScript.EntryAnimation sets the menu state to Settings when it finishes,
		// which lets OnButtonClick handle settings buttons again.
		StartCoroutine (obj_Settings.GetComponent<SettingsPageScript> ().EntryAnimation (e_MENU_STATE.Settings, 0.05f));
		yield return new WaitForSeconds (0.05f);
		FadeOut ();
	}
	/// <summary>
	/// Closes the settings page.
	/// </summary>
	/// <returns>The settings.</returns>
	IEnumerator CloseSettings(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		FadeIn ();
		yield return new WaitForSeconds (0.25f);
		obj_Settings.SetActive (false);
		yield return new WaitForSeconds (0.05f);
		FadeOut ();
		StaticVariables.mMenuState = e_MENU_STATE.Menu;
	}
	/// <summary>
	/// Raises the sound click event.
	/// </summary>
	void OnSoundClick()
	{
		// Any value other than 1 turns sound on, so after one toggle the value is always 0 or 1.
		if (StaticVariables.SoundState == 1)
			StaticVariables.SoundState = 0;
		else
			StaticVariables.SoundState = 1;
		
		SetButtonsBasedOnStateInSettings ();
		// The button visuals are updated first, then the effects volume receives the new 0 or 1.
		if (EffectsSoundManager.Instance)
			EffectsSoundManager.Instance.SetEffectsVolume (StaticVariables.SoundState);
	}
	/// <summary>
	/// Raises the music click event.
	/// </summary>
	void OnMusicClick()
	{
		if (StaticVariables.MusicState == 1)
			StaticVariables.MusicState = 0;
		else
			StaticVariables.MusicState = 1;
		
		if (BGSoundManager.Instance)
			BGSoundManager.Instance.SetBGVolume (StaticVariables.MusicState);
		
		SetButtonsBasedOnStateInSettings ();
	}
	/// <summary>
	/// Raises the auto buy click event.
	/// </summary>
	void OnAutoBuyClick()
	{
		// AutoBuy only updates its own button pair here; no other handler is told of the change.
		if (StaticVariables.AutoBuy == 1)
			StaticVariables.AutoBuy = 0;
		else
			StaticVariables.AutoBuy = 1;
		
		SetButtonsBasedOnStateInSettings ();
	}
	/// <summary>
	/// Raises the controls click event.
	/// </summary>
	void OnControlsClick()
	{
		if (StaticVariables.RightControlState == 1)
			StaticVariables.RightControlState = 0;
		else
			StaticVariables.RightControlState = 1;

		SetButtonsBasedOnStateInSettings ();
	}
	/// <summary>
	/// Sets the buttons based on state in settings.
	/// </summary>
	void SetButtonsBasedOnStateInSettings()
	{
		// Each setting drives an on/off pair with exactly one object active; any value other than
		// 1 counts as off.
		if (StaticVariables.SoundState == 1) {
			obj_SoundOn.SetActive (true);
			obj_SoundOff.SetActive (false);
		} else {
			obj_SoundOn.SetActive (false);
			obj_SoundOff.SetActive (true);
		}

		if (StaticVariables.MusicState == 1) {
			obj_MusicOn.SetActive (true);
			obj_MusicOff.SetActive (false);
		} else {
			obj_MusicOn.SetActive (false);
			obj_MusicOff.SetActive (true);
		}

		if (StaticVariables.AutoBuy == 1) {
			obj_AutoBuyOn.SetActive (true);
			obj_AutoBuyOff.SetActive (false);
		} else {
			obj_AutoBuyOn.SetActive (false);
			obj_AutoBuyOff.SetActive (true);
		}

		if (StaticVariables.RightControlState == 1) {
			obj_ControlsOn.SetActive (true);
			obj_ControlsOff.SetActive (false);
		} else {
			obj_ControlsOn.SetActive (false);
			obj_ControlsOff.SetActive (true);
		}
	}

	public void FadeIn()
	{
		// Removing a running iTween on the overlay stops it; otherwise the old and new value
		// tweens would both call OnFadeValueChange and overwrite each other's alpha.
		iTween tween = _fadeImg.gameObject.GetComponent<iTween> ();
		if (tween)
			Destroy (tween);
		// Tweens from the current alpha to 1 over 0.25 s; iTween calls OnFadeValueChange on this
		// object with each new value.
		iTween.ValueTo (_fadeImg.gameObject, iTween.Hash ("from", alphaVal, "to", 1, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", this.gameObject));
	}
	
	public void FadeOut()
	{
		iTween tween = _fadeImg.gameObject.GetComponent<iTween> ();
		if (tween)
			Destroy (tween);
		// Works like FadeIn but toward 0; a fade-out started at alpha 0.6 runs from 0.6, not from
		// 1.
		iTween.ValueTo (_fadeImg.gameObject, iTween.Hash ("from", alphaVal, "to", 0, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", this.gameObject));
	}
	
	public void OnFadeValueChange(float val)
	{
		alphaVal = val;
		// The color is always rebuilt as black, so only the alpha comes from the tween.
		_fadeImg.color = new Color (0, 0, 0, alphaVal);
	}
}
