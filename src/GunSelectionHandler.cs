/*
 * Runs the gun selection menu, where the player steps through five guns. For the shown gun it
 * shows either a locked panel (coin price and video countdown) or an unlocked panel (ammo, upgrade
 * level and stat bars). State is shared through StaticVariables and PlayerPrefs: i_SelectedGun
 * (1..5) indexes everything, a five-character '0'/'1' string records ownership, and a per-gun
 * integer holds the upgrade level 0..3. SetVisibilityOfGuns is the hub each gun change passes
 * through. OnButtonClick acts only while mMenuState matches, so the state also locks input during
 * fades, store swaps and scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One stat set per upgrade level: scr_Start is level 0, scr_Upgrade1..3 are levels 1..3, picked by
/// getUpgradeValueClass.
/// </summary>
[System.Serializable]
public class UpgradeGunClass
{
    public UpgradeDetails scr_Start;
    public UpgradeDetails scr_Upgrade1;
    public UpgradeDetails scr_Upgrade2;
    public UpgradeDetails scr_Upgrade3;
}

/// <summary>
/// Raw stats for one upgrade level. ShowUpgradeProgressBar draws them as bar fills (i_Ammo/100,
/// i_Damage/200, i_Range/400) and publishes them to StaticVariables as the selected gun's reload
/// ammo, damage and range.
/// </summary>
[System.Serializable]
public class UpgradeDetails
{
    public int i_Ammo;
    public int i_Damage;
    public int i_Range;
}

public class GunSelectionHandler : MonoBehaviour
{
    /// <summary>
    /// Awake sets this unconditionally, OnEnable only when it is empty, and OnDisable clears it, so
    /// it is null while this menu is disabled.
    /// </summary>
    public static GunSelectionHandler Instance;
    public Text txt_StoreGunCoin;
    public Text txt_StoreCoin;

    public Text txt_GunName;

    /// <summary>
    /// Objects popped in by EntryAnimation, one after another.
    /// </summary>
    public GameObject[] arr_ScalingObjects;

    /// <summary>
    /// Awake shows this on every sixth visit, and the Store button hides it.
    /// </summary>
    public GameObject obj_ArrowIndication;

    #region :: Values In locked Part

    [Header ("Locked Part:")] 
    public GameObject obj_Locked;
    public GameObject btn_FB;
    public GameObject Btn_Buy;
    public Text txt_BuyCost;
    /// <summary>
    /// Shows how many more videos are needed to unlock the gun (required minus watched).
    /// </summary>
    public Text txt_VideoAdsCount;

    #endregion 

    #region :: Values In Unlocked Part

    [Header ("UnLocked Part:")] 
    public GameObject obj_Unlocked;
    public Text txt_UpgradeCost;
    public Text txt_MaxiReloadCount;
    public Text txt_AvaliableBullet;
    [Space(10)]
    public GameObject btn_UpgradeGun;
    public Image img_ArmorNextUpgrade;
    public Image img_ArmorUpgrade;
    public Image img_RangeNextUpgrade;
    public Image img_RangeUpgrade;
    public Image img_DamageNextUpgrade;
    public Image img_DamageUpgrade;

    [Space(10)]
    public UpgradeGunClass Gun1UpgradeValue;
    public UpgradeGunClass Gun2UpgradeValue;
    public UpgradeGunClass Gun3UpgradeValue;
    public UpgradeGunClass Gun4UpgradeValue;
    public UpgradeGunClass Gun5UpgradeValue;

    #endregion 

    #region :: Common Values

    [Header ("Common :")] 
    public GameObject btn_Next;
    public GameObject btn_Prev;

    public GameObject obj_GunsParent;
    /// <summary>
    /// Indexed by i_SelectedGun - 1, so it needs an entry for each of the five guns.
    /// </summary>
    public GameObject[] obj_Guns;

    public GameObject btn_UnlockAllGuns;

    /// <summary>
    /// A black full-screen overlay whose alpha the fade tweens drive through OnFadeValueChange.
    /// </summary>
    public Image _fadeImg;

    /// <summary>
    /// The last alpha written. Each new fade starts from it, so a fade that interrupts another
    /// continues from the current darkness instead of jumping. It is 0 on a new instance.
    /// </summary>
    float alphaVal;

    #endregion

    public GameObject obj_Store;

    void OnEnable()
    {
        // Awake has already claimed the slot, so this only matters when the object is re-enabled
        // after OnDisable cleared it.
        if (Instance == null)
        {
            Instance = this;
        }

        // Refreshes both coin labels from StaticVariables.CoinValue each time the menu is shown.
        UpdateCoinData();
    }

    void OnDisable()
    {
        Instance = null;
    }

    public void UpdateCoinData()
    {
        // Both the gun page label and the store label show the same shared coin total.
        txt_StoreCoin.text = "" + StaticVariables.CoinValue;
        txt_StoreGunCoin.text = "" + StaticVariables.CoinValue;
    }

    void Awake()
    {
        Instance = this;
        // Starts a tween of the overlay toward transparent.
        FadeOut();
        // First run only. "10000" means only gun 1 is owned, because character i stands for gun
        // i+1. Every gun also gets 100 ammo added.
        if (!PlayerPrefs.HasKey(StaticVariables.str_GunsUnlocked))
        {
            PlayerPrefs.SetString(StaticVariables.str_GunsUnlocked, "10000");

            StaticVariables.Gun1_ammo += 100;
            StaticVariables.Gun2_ammo += 100;
            StaticVariables.Gun3_ammo += 100;
            StaticVariables.Gun4_ammo += 100;
            StaticVariables.Gun5_ammo += 100;
        }

        // A visit counter; GetInt yields 0 when the key is missing. For example, a stored 5
        // becomes 6, which is over 5, so the arrow shows and 0 is saved. The arrow therefore
        // appears on every sixth Awake.
        int _counter = PlayerPrefs.GetInt("ArrowIndicator_Zombie");
        _counter++;

        if(_counter > 5)
        {
            obj_ArrowIndication.SetActive(true);
            _counter = 0;
        }

        PlayerPrefs.SetInt("ArrowIndicator_Zombie", _counter);

        CheckForUnlockAllButton();
    }

    /// <summary>
    /// Collapses every scaling object to zero. After delaytime, each object is turned to -45
    /// degrees and tweened back to full size and upright, starting 0.2 s apart. mMenuState is set
    /// only at the very end, so button names are ignored until the animation finishes. For example,
    /// with 4 objects and no delay, input opens after 0.85 s.
    /// </summary>
    public IEnumerator EntryAnimation(e_MENU_STATE mState, float delaytime = 0f)
    {
        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            arr_ScalingObjects[i].transform.localScale = Vector3.zero;
        }

        yield return new WaitForSeconds(delaytime);

        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            arr_ScalingObjects[i].transform.localEulerAngles = new Vector3(0f, 0f, -45f);
            iTween.ScaleTo(arr_ScalingObjects[i], iTween.Hash("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
            iTween.RotateTo(arr_ScalingObjects[i], iTween.Hash("rotation", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine));

            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(0.05f);
        StaticVariables.mMenuState = mState;
    }

    /// <summary>
    /// Clamps i_SelectedGun into 1..5 before it is used as an index into obj_Guns and the unlock
    /// string.
    /// </summary>
    void Start()
    {
        if (StaticVariables.i_SelectedGun > 5)
        {
            StaticVariables.i_SelectedGun = 5;
        }
        if (StaticVariables.i_SelectedGun < 1)
        {
            StaticVariables.i_SelectedGun = 1;
        }
        SetVisibilityOfGuns();
        // Runs with the default zero delay. Clicks are ignored until this sets the GunSelection
        // state.
        StartCoroutine(EntryAnimation(e_MENU_STATE.GunSelection));
    }

    #region :: Common Button Logics

    /// <summary>
    /// Hides both panels, then enables exactly one. An owned gun loads its ammo and upgrade view.
    /// An unowned gun gets its video count, its price, the Buy button shown and btn_FB hidden.
    /// </summary>
    void setButtonsBasedOnGunUnlockStatus()
    {
        obj_Locked.SetActive(false);
        obj_Unlocked.SetActive(false);
        if (isSelectedGunPurchased())
        {
            obj_Unlocked.SetActive(true);
            setSelectedGunAmmo();

            CheckForUpgradeAvailability();
        }
        else
        {
            SetVideoButtonVisibilityAndCount();
            obj_Locked.SetActive(true);
            // getCostForGun also copies the gun's ammo into i_SelectedGun_avaAmmo as a side
            // effect.
            txt_BuyCost.text = "" + getCostForGun();

            btn_FB.SetActive(false);
            Btn_Buy.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the flag at position i_SelectedGun - 1. For example, with "10100" and gun 3,
    /// Substring(2,1) is "1", so the method returns true.
    /// </summary>
    bool isSelectedGunPurchased()
    {
        if (PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked).Substring(StaticVariables.i_SelectedGun - 1, 1) == "1")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stores the selected gun's ammo count for SetBulletCounts to display. Values outside 1..5
    /// leave it unchanged.
    /// </summary>
    void setSelectedGunAmmo()
    {
        switch (StaticVariables.i_SelectedGun)
        {
            case 1: StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun1_ammo; break;
            case 2: StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun2_ammo; break;
            case 3: StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun3_ammo; break;
            case 4: StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun4_ammo; break;
            case 5: StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun5_ammo; break;
        }
    }

    /// <summary>
    /// Returns 0 for a gun number outside 1..5.
    /// </summary>
    int getCostForGun()
    {
        int _gunCost = 0;
        switch (StaticVariables.i_SelectedGun)
        {
            case 1: _gunCost = StaticVariables.i_Gun1Cost; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun1_ammo; break;
            case 2: _gunCost = StaticVariables.i_Gun2Cost; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun2_ammo;  break;
            case 3: _gunCost = StaticVariables.i_Gun3Cost; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun3_ammo; break;
            case 4: _gunCost = StaticVariables.i_Gun4Cost; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun4_ammo; break;
            case 5: _gunCost = StaticVariables.i_Gun5Cost; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun5_ammo; break;
        }
        return _gunCost;
    }

    /// <summary>
    /// Does nothing at gun 5. The sound plays only when a sound manager exists.
    /// </summary>
    void OnNextClick()
    {
        if (StaticVariables.i_SelectedGun >= 5)
        {
            return;
        }

        if (EffectsSoundManager.Instance)
        {
            EffectsSoundManager.Instance.PlayGunSelectedSound();
        }

        StaticVariables.i_SelectedGun++;
        SetVisibilityOfGuns();
    }

    /// <summary>
    /// Does nothing at gun 1.
    /// </summary>
    void OnPrevClick()
    {
        if (StaticVariables.i_SelectedGun <= 1)
        {
            return;
        }

        if (EffectsSoundManager.Instance)
        {
            EffectsSoundManager.Instance.PlayGunSelectedSound();
        }

        StaticVariables.i_SelectedGun--;
        SetVisibilityOfGuns();
    }

    /// <summary>
    /// Hides and zero-scales every gun, then activates only the selected one and tweens it up to
    /// full size.
    /// </summary>
    void SetVisibilityOfGuns()
    {
        for (int i = 0; i < obj_Guns.Length; i++)
        {
            obj_Guns[i].transform.localScale = Vector3.zero;
            obj_Guns[i].SetActive(false);
        }

        obj_Guns[StaticVariables.i_SelectedGun - 1].SetActive(true);
        iTween.ScaleTo(obj_Guns[StaticVariables.i_SelectedGun - 1], iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine));

        // At gun 1 only Prev is changed (hidden), and at gun 5 only Next is changed (hidden). The
        // middle branch turns both back on.
        if (StaticVariables.i_SelectedGun <= 1)
        {
            btn_Prev.SetActive(false);
        }
        else if(StaticVariables.i_SelectedGun >= 5)
        {
            btn_Next.SetActive(false);
        }
        else
        {
            btn_Prev.SetActive(true);
            btn_Next.SetActive(true);
        }

        // Refreshes the locked or unlocked panel and the name for the newly selected gun.
        setButtonsBasedOnGunUnlockStatus();
        SetGunName();
    }

    void SetGunName()
    {
        if (StaticVariables.i_SelectedGun == 1)
        {
            txt_GunName.text = "Pistol";
        }
        else if(StaticVariables.i_SelectedGun == 2)
        {
			txt_GunName.text = "Shot Gun";
        }
        else if (StaticVariables.i_SelectedGun == 3)
        {
			txt_GunName.text = "MP5";
        }
        else if (StaticVariables.i_SelectedGun == 4)
        {
			txt_GunName.text = "AK47";
        }
        else if (StaticVariables.i_SelectedGun == 5)
        {
            txt_GunName.text = "M4";
        }
    }

    /// <summary>
    /// The click sound plays in any state. The name is acted on only in the GunSelection or Store
    /// state, and any other state, such as None during a transition, drops it.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        if (EffectsSoundManager.Instance)
        {
            EffectsSoundManager.Instance.PlayButtonSound();
        }
        switch (StaticVariables.mMenuState)
        {
            case e_MENU_STATE.GunSelection:
                {
                    #region :: GunSelection State

                    if (_btnName == "Next")
                    {
                        OnNextClick();
                    }
                    else if (_btnName == "Prev")
                    {
                        OnPrevClick();
                    }
                    else if (_btnName == "Buy")
                    {
                        OnPurchaseGunClick();
                    }
                    else if (_btnName == "FBConnect")
                    {
                        OnFBConnectPurchaseSuccess();
                    }
                    else if (_btnName == "Play")
                    {
                        // Setting None before starting the coroutine blocks further clicks during
                        // the delay and fade.
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(GoToGamePlay(StaticVariables.f_DelayForButtonClick));
                    }
                    else if (_btnName == "Upgrade")
                    {
                        OnUpgradeClick();
                    }
                    else if (_btnName == "AmmoBuy")
                    {
                        OnPurchaseAmmo();
                    }
                    else if (_btnName == "Store")
                    {
                        obj_ArrowIndication.SetActive(false);
                        // The Store button opens store page 1. A shortage of coins for a gun or an
                        // upgrade opens page 3 instead.
                        obj_Store.GetComponent<StorePageHandler>().i_PageToOpen = 1;
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(ShowStorePage(StaticVariables.f_DelayForButtonClick));
                    }
                    else if (_btnName == "Back")
                    {
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(GoToLevelSelect(StaticVariables.f_DelayForButtonClick));
                    }
                    else if (_btnName == "CoinAds")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                        }
                    }
                    else if (_btnName == "WatchVideo")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            // Only this call passes OnExternalCallBack, so a finished video can
                            // count toward unlocking the selected gun. The other external calls
                            // here pass null.
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnExternalCallBack);
                        }
                    }
                    else if (_btnName == "MoreGames")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                        }
                    }
                    else if (_btnName == "UnlockGuns")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllCharacter, null);
                        }
                    }
                    break;
                #endregion
                }
            case e_MENU_STATE.Store:
                #region :: Store
                // Refreshes the coin labels first, so they show any coin change made while the
                // store was open.
                if (_btnName == "Back")
                {
                    UpdateCoinData();
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    StartCoroutine(CloseStore(StaticVariables.f_DelayForButtonClick));
                }
                else if (_btnName == "MoreGames")
                {
                    if (ExternalInterfaceHandler.Instance)
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                    }
                }
                else if (_btnName == "CoinAds")
                {
                    if (ExternalInterfaceHandler.Instance)
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                    }
                }
                break;

                #endregion
        }
    }

    /// <summary>
    /// Only ever hides the button, and only when the string is exactly "11111".
    /// </summary>
    void CheckForUnlockAllButton()
    {
        if(PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked) == "11111")
        {
            btn_UnlockAllGuns.SetActive(false);
        }
    }

    /// <summary>
    /// A watched unlock video counts toward the selected gun. UnlockAllCharacter runs
    /// OnGunPurchaseSuccess, which flags the currently selected gun.
    /// </summary>
    public void OnExternalCallBack(eBUTTON_CALL_STATE mBtnState)
    {
        switch (mBtnState)
        {
            case eBUTTON_CALL_STATE.CharacterUnlockVideoAds: OnGunPurchaseVideoSuccess();  break;
            case eBUTTON_CALL_STATE.UnlockAllCharacter:   OnGunPurchaseSuccess();  break;
        }
    }

    /// <summary>
    /// Waits out the click delay, fades to black, and after 0.15 s passes the target scene name
    /// through str_SceneToLoad. It then loads the LoadingPage scene.
    /// </summary>
    IEnumerator GoToLevelSelect(float delayTime)
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        StaticVariables.str_SceneToLoad = "LevelSelectionScene";
        SceneManager.LoadScene("LoadingPage");
    }

    /// <summary>
    /// Same sequence as GoToLevelSelect, but the target is str_LsSceneSelected.
    /// </summary>
    IEnumerator GoToGamePlay(float delayTime)
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        StaticVariables.str_SceneToLoad = StaticVariables.str_LsSceneSelected;
        SceneManager.LoadScene("LoadingPage");
    }

    #endregion

    #region :: Ammo Purchase

    /// <summary>
    /// Returns silently when coins fall short. Otherwise it adds one reload's worth of bullets,
    /// where i_SelectedGun_ReloadAmmo comes from the current upgrade level's i_Ammo. For example, a
    /// reload of 30 turns 100 ammo into 130, and the coins drop by i_AmmoPurchaseCost.
    /// </summary>
    void OnPurchaseAmmo()
    {
        if (StaticVariables.CoinValue < StaticVariables.i_AmmoPurchaseCost)
        {
            return;
        }

        switch (StaticVariables.i_SelectedGun)
        {
            case 1: StaticVariables.Gun1_ammo += StaticVariables.i_SelectedGun_ReloadAmmo; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun1_ammo;  break;
            case 2: StaticVariables.Gun2_ammo += StaticVariables.i_SelectedGun_ReloadAmmo; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun2_ammo;  break;
            case 3: StaticVariables.Gun3_ammo += StaticVariables.i_SelectedGun_ReloadAmmo; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun3_ammo;  break;
            case 4: StaticVariables.Gun4_ammo += StaticVariables.i_SelectedGun_ReloadAmmo; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun4_ammo;  break;
            case 5: StaticVariables.Gun5_ammo += StaticVariables.i_SelectedGun_ReloadAmmo; StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun5_ammo;  break;
        }

        // Counts ammo purchases for achievements before asking the achievement handler to
        // re-check.
        StaticVariables.ACH_AmmoCount++;

        if (ZombieAchievementHandler.Instance)
        {
            ZombieAchievementHandler.Instance.CheckForAchievements();
        }

        StaticVariables.CoinValue -= StaticVariables.i_AmmoPurchaseCost;
        SetBulletCounts();
        UpdateCoinData();
    }

    #endregion

    #region :: Gun Purchase

    /// <summary>
    /// Keeps a per-gun watched count under "VideoGun_Zombie_" plus the gun number. For example, if
    /// gun 3 needs 3 videos, a stored 2 becomes 3, which meets the target and unlocks the gun.
    /// Below the target, only the remaining count is redrawn.
    /// </summary>
    public void OnGunPurchaseVideoSuccess()
    {
        int _valueStore = PlayerPrefs.GetInt("VideoGun_Zombie_" + StaticVariables.i_SelectedGun);
        _valueStore++;
        PlayerPrefs.SetInt("VideoGun_Zombie_" + StaticVariables.i_SelectedGun, _valueStore);

        if(_valueStore >= getVideoToSeeBasedOnSelectedGun())
        {
            OnGunPurchaseSuccess();
        }
        else
        {
            SetVideoButtonVisibilityAndCount();
        }
    }

    /// <summary>
    /// Returns 0 for a gun number outside 1..5.
    /// </summary>
    int getVideoToSeeBasedOnSelectedGun()
    {
        int _count = 0;
        switch (StaticVariables.i_SelectedGun)
        {
            case 1: _count = StaticVariables.i_Gun1Video; break;
            case 2: _count = StaticVariables.i_Gun2Video; break;
            case 3: _count = StaticVariables.i_Gun3Video; break;
            case 4: _count = StaticVariables.i_Gun4Video; break;
            case 5: _count = StaticVariables.i_Gun5Video; break;
        }
        return _count;
    }

     /// <summary>
     /// Remaining = required - watched. For example, 3 required minus 1 watched shows 2.
     /// </summary>
     void SetVideoButtonVisibilityAndCount()
    {
        int _valueStore = PlayerPrefs.GetInt("VideoGun_Zombie_" + StaticVariables.i_SelectedGun);
        int _count = getVideoToSeeBasedOnSelectedGun();
        _count = _count - _valueStore;
        txt_VideoAdsCount.text = "" + _count;
    }

    /// <summary>
    /// Without enough coins this opens store page 3 and changes nothing else. Otherwise it deducts
    /// the price and flags the gun as owned.
    /// </summary>
    void OnPurchaseGunClick()
    {
        if (getCostForGun() > StaticVariables.CoinValue)
        {
            obj_Store.GetComponent<StorePageHandler>().i_PageToOpen = 3;
            StaticVariables.mMenuState = e_MENU_STATE.None;
            StartCoroutine(ShowStorePage(StaticVariables.f_DelayForButtonClick));
            return;
        }

        StaticVariables.CoinValue -= getCostForGun();
        UpdateCoinData();

        OnGunPurchaseSuccess();
    }

    /// <summary>
    /// Flips the selected gun's character to '1' and saves the string back. For example, "10000"
    /// with gun 4 becomes "10010". It then redraws the panel so the unlocked view appears, hides
    /// unlock-all once every gun is owned, and re-checks achievements.
    /// </summary>
    void OnGunPurchaseSuccess()
    {
        string _gunStatus = PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked);
        char[] _gunStatusArr = _gunStatus.ToCharArray();
        _gunStatusArr[StaticVariables.i_SelectedGun - 1] = '1';

        _gunStatus = string.Empty;
        for (int i = 0; i < _gunStatusArr.Length; i++)
        {
            _gunStatus = _gunStatus + _gunStatusArr[i];
        }

        PlayerPrefs.SetString(StaticVariables.str_GunsUnlocked, _gunStatus);
        Debug.Log("Gun State: " + PlayerPrefs.GetString(StaticVariables.str_GunsUnlocked));

        setButtonsBasedOnGunUnlockStatus();

        CheckForUnlockAllButton();

        if (ZombieAchievementHandler.Instance)
        {
            ZombieAchievementHandler.Instance.CheckForAchievements();
        }
    }

    void OnFBConnectPurchaseSuccess()
    {
        OnGunPurchaseSuccess();
    }

    /// <summary>
    /// Shows the reload size, then "/" and the gun's available ammo.
    /// </summary>
    void SetBulletCounts()
    {
        txt_MaxiReloadCount.text = "" + StaticVariables.i_SelectedGun_ReloadAmmo;
        txt_AvaliableBullet.text = "/" + StaticVariables.i_SelectedGun_avaAmmo;
    }

    #endregion

    #region :: Upgrade Part

    /// <summary>
    /// Charges the cost of the next level at the current level, or opens store page 3 when coins
    /// fall short.
    /// </summary>
    void OnUpgradeClick()
    {
        if (StaticVariables.CoinValue < getUpgradeCost())
        {
            obj_Store.GetComponent<StorePageHandler>().i_PageToOpen = 3;
            StaticVariables.mMenuState = e_MENU_STATE.None;
            StartCoroutine(ShowStorePage(StaticVariables.f_DelayForButtonClick));
            return;
        }

        StaticVariables.CoinValue -= getUpgradeCost();
        UpdateCoinData();

        OnUpgradeSuccessForGun();
    }

    /// <summary>
    /// Fills the current bars from the current level and publishes that level's stats to
    /// StaticVariables. It then fills the next bars from level + 1. At level 3 the next bars reuse
    /// the current level's values. For example, i_Damage 100 gives a damage fill of 0.5.
    /// </summary>
    void ShowUpgradeProgressBar()
    {
        txt_UpgradeCost.text = "" + getUpgradeCost();
        int _val = getUpgradeStateForSelectedGun();
        UpgradeDetails _upgradeDetails =  getUpgradeValueClass(_val);
        if (_upgradeDetails != null)
        {
            img_ArmorUpgrade.fillAmount = _upgradeDetails.i_Ammo / 100f;
            img_DamageUpgrade.fillAmount = _upgradeDetails.i_Damage / 200f;
            img_RangeUpgrade.fillAmount = _upgradeDetails.i_Range / 400f;
        }

        StaticVariables.i_SelectedGun_ReloadAmmo = _upgradeDetails.i_Ammo;
        StaticVariables.i_SelectedGun_Damage = _upgradeDetails.i_Damage;
        StaticVariables.i_SelectedGun_Range = _upgradeDetails.i_Range;

        if (_val < 3)
        {
            _upgradeDetails = getUpgradeValueClass(_val + 1);
        }

        if (_upgradeDetails != null)
        {
            img_ArmorNextUpgrade.fillAmount = _upgradeDetails.i_Ammo / 100f;
            img_DamageNextUpgrade.fillAmount = _upgradeDetails.i_Damage / 200f;
            img_RangeNextUpgrade.fillAmount = _upgradeDetails.i_Range / 400f;
        }
        SetBulletCounts();
    }

    /// <summary>
    /// The upgrade button shows only below level 3. The bars and stats are refreshed in every case.
    /// </summary>
    void CheckForUpgradeAvailability()
    {
        if (getUpgradeStateForSelectedGun() < 3)
        {
            btn_UpgradeGun.SetActive(true);
        }
        else
        {
            btn_UpgradeGun.SetActive(false);
        }

        ShowUpgradeProgressBar();
    }

    /// <summary>
    /// Maps the selected gun and a level 0..3 to that gun's stat set. Any other level or gun number
    /// returns null.
    /// </summary>
    UpgradeDetails getUpgradeValueClass(int value)
    {
        UpgradeDetails _objUD = null;
        switch (StaticVariables.i_SelectedGun)
        {
            case 1:
                if (value == 0) { _objUD = Gun1UpgradeValue.scr_Start;
                } else if (value == 1) { _objUD = Gun1UpgradeValue.scr_Upgrade1;
                } else if (value == 2) { _objUD = Gun1UpgradeValue.scr_Upgrade2;
                } else if (value == 3) { _objUD = Gun1UpgradeValue.scr_Upgrade3; }
                break;

            case 2:
                if (value == 0) { _objUD = Gun2UpgradeValue.scr_Start;
                } else if (value == 1) { _objUD = Gun2UpgradeValue.scr_Upgrade1;
                } else if (value == 2) { _objUD = Gun2UpgradeValue.scr_Upgrade2;
                } else if (value == 3) { _objUD = Gun2UpgradeValue.scr_Upgrade3; }
                break;

            case 3:
                if (value == 0) { _objUD = Gun3UpgradeValue.scr_Start;
                } else if (value == 1) { _objUD = Gun3UpgradeValue.scr_Upgrade1;
                } else if (value == 2) { _objUD = Gun3UpgradeValue.scr_Upgrade2;
                } else if (value == 3) { _objUD = Gun3UpgradeValue.scr_Upgrade3; }
                break;

            case 4:
                if (value == 0) { _objUD = Gun4UpgradeValue.scr_Start;
                } else if (value == 1) { _objUD = Gun4UpgradeValue.scr_Upgrade1;
                } else if (value == 2) { _objUD = Gun4UpgradeValue.scr_Upgrade2;
                } else if (value == 3) { _objUD = Gun4UpgradeValue.scr_Upgrade3; }
                break;

            case 5:
                if (value == 0) { _objUD =  Gun5UpgradeValue.scr_Start;
                } else if (value == 1) { _objUD = Gun5UpgradeValue.scr_Upgrade1;
                } else if (value == 2) { _objUD = Gun5UpgradeValue.scr_Upgrade2;
                } else if (value == 3) { _objUD = Gun5UpgradeValue.scr_Upgrade3; }
                break;
        }

        return _objUD;
    }

    /// <summary>
    /// The key is str_SelectedGunUpgrade plus "_" plus the gun number. A missing key reads as 0, so
    /// a new gun starts at level 0.
    /// </summary>
    int getUpgradeStateForSelectedGun()
    {
        return PlayerPrefs.GetInt(StaticVariables.str_SelectedGunUpgrade + "_" + StaticVariables.i_SelectedGun);
    }

    /// <summary>
    /// Returns the price of the next level: level 0 costs Upgrade1, level 1 costs Upgrade2, and
    /// level 2 costs Upgrade3. At level 3 it returns 0.
    /// </summary>
    int getUpgradeCost()
    {
        int _val = 0;
        int _upgradeValue = getUpgradeStateForSelectedGun();
        switch (StaticVariables.i_SelectedGun)
        {
            case 1:
                if (_upgradeValue == 0)
                {
                    _val = StaticVariables.i_Gun1_Upgrade1;
                }
                if (_upgradeValue == 1)
                {
                    _val = StaticVariables.i_Gun1_Upgrade2;
                }
                if (_upgradeValue == 2)
                {
                    _val = StaticVariables.i_Gun1_Upgrade3;
                }
                break;

            case 2:
                if (_upgradeValue == 0)
                {
                    _val = StaticVariables.i_Gun2_Upgrade1;
                }
                if (_upgradeValue == 1)
                {
                    _val = StaticVariables.i_Gun2_Upgrade2;
                }
                if (_upgradeValue == 2)
                {
                    _val = StaticVariables.i_Gun2_Upgrade3;
                }
                break;

            case 3:
                if (_upgradeValue == 0)
                {
                    _val = StaticVariables.i_Gun3_Upgrade1;
                }
                if (_upgradeValue == 1)
                {
                    _val = StaticVariables.i_Gun3_Upgrade2;
                }
                if (_upgradeValue == 2)
                {
                    _val = StaticVariables.i_Gun3_Upgrade3;
                }
                break;

            case 4:
                if (_upgradeValue == 0)
                {
                    _val = StaticVariables.i_Gun4_Upgrade1;
                }
                if (_upgradeValue == 1)
                {
                    _val = StaticVariables.i_Gun4_Upgrade2;
                }
                if (_upgradeValue == 2)
                {
                    _val = StaticVariables.i_Gun4_Upgrade3;
                }
                break;

            case 5:
                if (_upgradeValue == 0)
                {
                    _val = StaticVariables.i_Gun5_Upgrade1;
                }
                if (_upgradeValue == 1)
                {
                    _val = StaticVariables.i_Gun5_Upgrade2;
                }
                if (_upgradeValue == 2)
                {
                    _val = StaticVariables.i_Gun5_Upgrade3;
                }
                break;
        }
        return _val;
    }

    /// <summary>
    /// Raises the saved level by one, then redraws. CheckForUpgradeAvailability hides the button
    /// once the level reaches 3.
    /// </summary>
    void OnUpgradeSuccessForGun()
    {
        int _val = getUpgradeStateForSelectedGun();
        _val = _val + 1;
        PlayerPrefs.SetInt(StaticVariables.str_SelectedGunUpgrade + "_" + StaticVariables.i_SelectedGun, _val);
        CheckForUpgradeAvailability();
    }

    #endregion

    #region :: Scene Fading Part

    /// <summary>
    /// Removes any running iTween on the overlay so two fades do not drive it at once. It then
    /// tweens alpha from alphaVal to 1 over 0.25 s, calling OnFadeValueChange on this object every
    /// update.
    /// </summary>
    public void FadeIn()
    {
        iTween _it = _fadeImg.gameObject.GetComponent<iTween>();
        if (_it)
        {
            Destroy(_it);
        }
        iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 1, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget",this.gameObject));
    }

    /// <summary>
    /// Same as FadeIn but tweens toward 0, revealing the scene.
    /// </summary>
    public void FadeOut()
    {
        iTween _it = _fadeImg.gameObject.GetComponent<iTween>();
        if (_it)
        {
            Destroy(_it);
        }
        iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 0, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", this.gameObject));
    }

    /// <summary>
    /// Keeps alphaVal in step with the image, so the next fade starts where this one left off.
    /// </summary>
    public void OnFadeValueChange(float val)
    {
        alphaVal = val;
        _fadeImg.color = new Color(0f, 0f, 0f, alphaVal);
    }

    #endregion

    #region :: Store Part

    /// <summary>
    /// Fades to black, hides the gun panel, shows the store and starts its entry animation, then
    /// fades back in. The state stays None until the store's EntryAnimation sets Store.
    /// </summary>
    IEnumerator ShowStorePage(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        obj_GunsParent.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        obj_Store.SetActive(true);

        StartCoroutine(obj_Store.GetComponent<StorePageHandler>().EntryAnimation(e_MENU_STATE.Store, 0.05f));
        yield return new WaitForSeconds(0.05f);
        FadeOut();
    }

    /// <summary>
    /// Waits the full 0.25 s fade before swapping panels back. Setting GunSelection last re-enables
    /// this menu's buttons.
    /// </summary>
    IEnumerator CloseStore(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.25f);
        obj_Store.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        obj_GunsParent.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        FadeOut();
        StaticVariables.mMenuState = e_MENU_STATE.GunSelection;
    }

    #endregion
}
