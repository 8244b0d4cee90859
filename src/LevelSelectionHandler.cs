/*
 * Runs the level-selection screen: it shows the unlocked levels, routes button presses and moves
 * to other scenes through a fade to black. Awake seeds defaults and registers Instance, Start pops
 * in the scaling objects and lays out the level buttons, and OnButtonClick dispatches on
 * StaticVariables.mMenuState plus the button name. Before a transition the menu state is set to
 * None, which matches no case in the switch, so later clicks only play the click sound. Scene
 * changes go through the LoadingPage scene after str_SceneToLoad is set; the store is an in-scene
 * object shown and hidden behind the same fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionHandler : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake and OnEnable and cleared in OnDisable, so it is null while this object is
    /// inactive.
    /// </summary>
    public static LevelSelectionHandler Instance;//Store prefab is present in this scene...

    public Text txt_CoinStore;
    public Text txt_CoinLevelSelect;

    public GameObject btn_UnlockAllLevelsButton;
    public GameObject[] arr_ScalingObjects;

    [Header("Level Objects:")]
    public GameObject[] arr_LevelsObjects;

    public GameObject obj_Store;//Store Prefab, is present in this scene...
    public Image _fadeImg;
    /// <summary>
    /// Current alpha of the fade image, written by OnFadeValueChange so each new fade starts from
    /// wherever the last one stopped.
    /// </summary>
    float alphaVal;

    public RectTransform _content;

    /// <summary>
    /// SetSceneNameAndValues uses these lists to map level numbers to theme scene names; the three
    /// lists are disjoint and together cover levels 1 to 15.
    /// </summary>
    List<int> Theme1Levels = new List<int>() { 3, 9, 11, 15 };
    List<int> Theme2Levels = new List<int>() { 2, 5, 7, 8, 14 };
    List<int> Theme3Levels = new List<int>() { 1, 4, 6, 10, 12, 13 };

    //Level Separation based on Theme:
    //Theme 1:  3, 9, 11, 15
    //Theme 2:  2, 5, 7, 8, 14
    //Theme 3:  1, 4, 6, 10, 12, 13

    //Shooter Level list:
    //1500

    void Awake()
    {
        // Any stored balance at or below zero is replaced with 1000 each time this scene wakes.
        if (StaticVariables.CoinValue <= 0)
        {
            StaticVariables.CoinValue = 1000;
        }
        StaticVariables.mMenuState = e_MENU_STATE.LevelSelection;
        if(StaticVariables.i_SelectedGun == 0)
        {
            StaticVariables.i_SelectedGun = 1;
        }
        Instance = this;
        // alphaVal is still 0 here, so this tween runs from 0 to 0 and its updates set the fade
        // image to fully transparent black, whatever colour it had in the scene.
        FadeOut();
    }

    void OnEnable()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        UpdateCoinData();
    }

    void OnDisable()
    {
        Instance = null;
    }

    void Start()
    {
        StartCoroutine(EntryAnimation(e_MENU_STATE.LevelSelection));
        LevelsUnlockCheck();
        SetVisibilityOfUnlockLevelsButton();
    }

    void SetVisibilityOfUnlockLevelsButton()
    {
        // Only an exact match with the total hides the button. The level check is rerun so that,
        // after onInAppSuccess, the level buttons are laid out again from the current
        // LevelUnlockedState.
        if(StaticVariables.LevelUnlockedState == StaticVariables.m_iTotalLevels)
        {
            btn_UnlockAllLevelsButton.SetActive(false);
            LevelsUnlockCheck();
        }
    }

   /// <summary>
   /// Activates the first LevelUnlockedState level objects, hides the rest, then enables the
   /// highlight on the last unlocked one only. LevelUnlockedState must be between 1 and the array
   /// length, or the highlight lookup goes out of range. For 3, objects 0 to 2 are shown and index
   /// 2 is highlighted.
   /// </summary>
   void LevelsUnlockCheck()
   {
        int levelUnlockState = StaticVariables.LevelUnlockedState;
       

        for (int i = 0; i < arr_LevelsObjects.Length; ++i)
        {
            // The true argument also finds the highlight on inactive objects, so every stale
            // highlight is switched off before one is chosen.
            arr_LevelsObjects[i].GetComponentInChildren<LevelSkullHighLightScript>(true).enabled = false;
            if(i < levelUnlockState)
            {
                arr_LevelsObjects[i].SetActive(true);
            }else
            {
                arr_LevelsObjects[i].SetActive(false);
            }
        }

        arr_LevelsObjects[levelUnlockState - 1].GetComponentInChildren<LevelSkullHighLightScript>().enabled = true;

        SetContentPositionBasedOnLevelUnlocked();
    }

    public void UpdateCoinData()
    {
        txt_CoinStore.text = string.Empty + StaticVariables.CoinValue;
        txt_CoinLevelSelect.text = string.Empty + StaticVariables.CoinValue;
}

    public IEnumerator EntryAnimation(e_MENU_STATE mState, float delaytime = 0f)
    {
        //Initial Set:
        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            arr_ScalingObjects[i].transform.localScale = Vector3.zero;
        }

        yield return new WaitForSeconds(delaytime);

        //Animation 1:
        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            arr_ScalingObjects[i].transform.localEulerAngles = new Vector3(0, 0, -45);
            iTween.ScaleTo(arr_ScalingObjects[i], iTween.Hash("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
            iTween.RotateTo(arr_ScalingObjects[i], iTween.Hash("rotation", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine));
            yield return new WaitForSeconds(0.2f);
        }
        StaticVariables.mMenuState = mState;
    }

    /// <summary>
    /// Each press plays the click sound when a sound manager exists, even if the current state then
    /// ignores the press.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        if (EffectsSoundManager.Instance)
        {
            EffectsSoundManager.Instance.PlayButtonSound();
        }
        switch (StaticVariables.mMenuState)
        {
            case e_MENU_STATE.LevelSelection:
                {                
                    if (_btnName == "Back")
                    {
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(GoToMenuSelect(StaticVariables.f_DelayForButtonClick));
                    }
                    else if(_btnName == "UnlockLevels")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            // onInAppSuccess is passed as the callback, so the button and the
                            // level layout are refreshed when the handler invokes it.
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, onInAppSuccess);
                        }
                    }
                    else if (_btnName == "Store")
                    {
                        obj_Store.GetComponent<StorePageHandler>().i_PageToOpen = 3;
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(ShowStorePage(StaticVariables.f_DelayForButtonClick));
                    }
                    else if(_btnName == "1500")
                    {
                        // Level 1500 goes straight to the sniper scene and skips gun selection.
                        // GoToGamePlaySniper does not set str_SceneToLoad, so it has to be set
                        // here.
                        StaticVariables.m_iCurrentLevel = 1500;
                        StaticVariables.m_bIsSniperGamePlay = true;
                        StaticVariables.i_SelectedGun = 6;
                        StaticVariables.str_SceneToLoad = "Scene 3";
                        StaticVariables.str_LsSceneSelected = "Scene 3";
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(GoToGamePlaySniper(StaticVariables.f_DelayForButtonClick));
                    }
                    else if(_btnName == "CoinAds")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds,null);
                        }
                    }
                    else if(_btnName == "MoreGames")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                        }
                    }
                    else if (_btnName != string.Empty)
                    {
                        StaticVariables.m_bIsTimerGamePlay = false;
                        // Any other non-empty name must be a decimal number, since int.Parse
                        // throws on anything else. Numbers of 1000 or more leave m_iCurrentLevel
                        // and the theme as they were but still go to gun selection.
                        int val = int.Parse(_btnName);
                        if(val < 1000)
                        {
                            StaticVariables.m_iCurrentLevel = val;
                            SetSceneNameAndValues();
                        }
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(GoToGunSelect(StaticVariables.f_DelayForButtonClick));
                    }
                }
                break;
            case e_MENU_STATE.Store:
                {
                    if(_btnName == "Back")
                    {
                        SetVisibilityOfUnlockLevelsButton();
                        UpdateCoinData();
                        StaticVariables.mMenuState = e_MENU_STATE.None;
                        StartCoroutine(CloseStore(StaticVariables.f_DelayForButtonClick));
                    }
                    else if (_btnName == "CoinAds")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                        }
                    }
                    else if (_btnName == "MoreGames")
                    {
                        if (ExternalInterfaceHandler.Instance)
                        {
                            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                        }
                    }
                }
                break;
        }
    }

    public void onInAppSuccess(eBUTTON_CALL_STATE mState)
    {
        SetVisibilityOfUnlockLevelsButton();
    }

    void SetSceneNameAndValues()
    {
        // A level in none of the lists leaves str_LsSceneSelected unchanged; level 7, for example,
        // is in the second list and selects "Theme2".
        int val = StaticVariables.m_iCurrentLevel;

        if (Theme1Levels.Contains(val))
        {
            StaticVariables.str_LsSceneSelected = "Theme1";
        }else if (Theme2Levels.Contains(val))
        {
            StaticVariables.str_LsSceneSelected = "Theme2";
        }else if (Theme3Levels.Contains(val))
        {
            StaticVariables.str_LsSceneSelected = "Theme3";
        }
    }

    /// <summary>
    /// The three GoTo coroutines share one pattern: wait out the click delay, start the 0.25 s fade
    /// to black, wait 0.15 s, then load LoadingPage. LoadingPage reads str_SceneToLoad, so that
    /// value must be set before the load.
    /// </summary>
    IEnumerator GoToMenuSelect(float delayTime)
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        StaticVariables.str_SceneToLoad = "MenuScene";
        SceneManager.LoadScene("LoadingPage");
    }

    IEnumerator GoToGunSelect(float delayTime)
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        StaticVariables.str_SceneToLoad = "GunSelection";
        SceneManager.LoadScene("LoadingPage");
    }

    IEnumerator GoToGamePlaySniper(float delayTime)
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        SceneManager.LoadScene("LoadingPage");
    }

    IEnumerator ShowStorePage(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.25f);
        obj_Store.SetActive(true);
        // The store's coroutine is started on this handler, with the Store state and a 0.05 s
        // delay, before the fade back out.
        StartCoroutine(obj_Store.GetComponent<StorePageHandler>().EntryAnimation(e_MENU_STATE.Store, 0.05f));
        yield return new WaitForSeconds(0.05f);
        FadeOut();
    }

    IEnumerator CloseStore(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.25f);
        obj_Store.SetActive(false);
        yield return new WaitForSeconds(0.05f);
        FadeOut();
        StaticVariables.mMenuState = e_MENU_STATE.LevelSelection;
    }

    public void FadeIn()
    {
        // ValueTo adds an iTween component to the fade image, so any earlier fade still running
        // there is destroyed first to stop two tweens writing the alpha at once.
        iTween fadeTween = _fadeImg.gameObject.GetComponent<iTween>();
        if(fadeTween)
        {
            Destroy(fadeTween);
        }
        iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 1, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", gameObject));
    }

    public void FadeOut()
    {
        iTween fadeTween = _fadeImg.gameObject.GetComponent<iTween>();
        if (fadeTween)
        {
            Destroy(fadeTween);
        }
        iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 0, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", gameObject));
    }

    public void OnFadeValueChange(float val)
    {
        alphaVal = val;
        _fadeImg.color = new Color(0, 0, 0, alphaVal);
    }

    void SetContentPositionBasedOnLevelUnlocked()
    {
        int levelUnlockState = StaticVariables.LevelUnlockedState;

        // The result works out to content x = -(levelX + 510.5), held within -1021 to 0, and
        // content y = 199.5 - levelY, held within 0 to 399; a level at (200, -100) puts the
        // content at about (-710.5, 299.5).
        float normalizePosX = ((arr_LevelsObjects[levelUnlockState - 1].GetComponent<RectTransform>().anchoredPosition.x) / 1021f) + 0.5f;
        float normalizePosY = ((arr_LevelsObjects[levelUnlockState - 1].GetComponent<RectTransform>().anchoredPosition.y) / 399f) + 0.5f;

        normalizePosX = Mathf.Clamp(normalizePosX, 0f, 1f);
        normalizePosY = 1f - Mathf.Clamp(normalizePosY, 0f, 1f);

        _content.anchoredPosition = new Vector2(normalizePosX * -1021, normalizePosY * 399);
    }
}
