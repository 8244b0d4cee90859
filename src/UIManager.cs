/*
 * Runs the in-level HUD and pop-ups of a zombie shooter. Kills, power-up taps, ammo purchases and
 * health changes update coins, pack counts and progress bars that are read from and written back
 * to StaticVariables. StaticVariables.mGameState gates input: OnButtonClick only acts on buttons
 * that belong to the current state, and every screen change first sets the state to none and then
 * runs a timed coroutine. That coroutine fades a black overlay in, swaps the panels, and fades
 * out. Scene exits store the destination in StaticVariables.str_SceneToLoad and load LoadingPage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Expects one instance in the gameplay scene, with every Inspector reference below assigned; most
/// methods use them without null checks.
/// </summary>
public class UIManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and OnEnable and cleared in OnDisable, so other scripts see null while this
	/// component is disabled.
	/// </summary>
	public static UIManager Instance;
    /// <summary>
    /// Sum of the whole-coin payouts from OnZombieKilled in this level; it is kept separately from
    /// StaticVariables.CoinValue, which those same payouts also raise.
    /// </summary>
    [HideInInspector]
    public int iCoinsAdded;
    /// <summary>
    /// Head-shot kills this level, clamped in OnZombieKilled so it never exceeds
    /// StaticVariables.m_iTotalZombiestoKill.
    /// </summary>
    [HideInInspector]
    public int iHeadShotCount;

    /// <summary>
    /// True only between an AmmoBuy tap and the PurchaseAmmo call it triggers; PurchaseAmmo clears
    /// it on every path.
    /// </summary>
    bool isPurchaseFromButtonClick; //for ammo btn

    #region Gameplay:
    [Header("Game Play:")]
    public GameObject obj_Map;
    /// <summary>
    /// Kill-progress bar: UpdateZombieTarget sets its fillAmount and slides the indicator between
    /// the start and end markers' world x positions.
    /// </summary>
    public Image img_TargetZombieBar;
    public GameObject obj_FillBarStart;
    public GameObject Obj_FillbarEnd;
    public GameObject obj_ZombieTargetIndicator;
    public GameObject Obj_Target;
    public GameObject Obj_Timer;

    /// <summary>
    /// Count labels for the four packs; the Freeze count is shown in txt_SlMoPackCount.
    /// </summary>
    public Text txt_HealthPackCount;
    public Text txt_SlMoPackCount;
    public Text txt_DistractionPackCount;
    public Text txt_grenadePackCount;

    //Btns
    public GameObject btn_HealthPack;
    public GameObject btn_SlMoPack;
    public GameObject btn_DistractionPack;
    public GameObject btn_grenadePack;

    /// <summary>
    /// Inactive templates that are cloned under this object for floating messages; the clone is
    /// activated, and the template stays untouched.
    /// </summary>
    public GameObject obj_HitMoneyParent;
    public GameObject obj_AmmoBuyMoneyParent;
    public GameObject obj_BuyBulletsParent;

    /// <summary>
    /// Kills this level; when it equals m_iTotalZombiestoKill, the level completes.
    /// </summary>
    [HideInInspector]
    public int iTotalZombieKilled;
    /// <summary>
    /// Kills since the player last moved; reset to 0 each time the count reaches
    /// m_iZombiesToKillInPoint.
    /// </summary>
    [HideInInspector]
    public int iZombieKilledInPosition;

    /// <summary>
    /// All three coin labels always show the same value and are refreshed together by UpdateCoins.
    /// </summary>
    public Text txt_CoinsPause;
    public Text txt_CoinsLevelFailed;
    public Text txt_Coins_LevelWin;


    /// <summary>
    /// Shared hand material; SetHandBasedOnGlovesSelected swaps its main texture, and
    /// _HandTexture[n - 1] is used for glove n.
    /// </summary>
    public Material _handMat;
    public Texture[] _HandTexture;

    /// <summary>
    /// Plain health bar, filled from 0 to 1 by HealthProgressBar through iTween.
    /// </summary>
    public Image spr_HealthProgressBar;

    /// <summary>
    /// Armor bar showing only the health above 200, as worked in HealthProgressBar.
    /// </summary>
    public Image spr_HealthArmorProgressBar;

    public GameObject obj_Armor;
    #endregion

    #region Pop UPS:
    [Header("Pop Ups:")]
    public GameObject obj_Instruction;
    public GameObject obj_WatchAds;
    public Text _UnlimitedBuyCost;
    public Text _UnlimtedFreeResume;

    public GameObject obj_LevelFailed;
    public GameObject obj_LevelCompleted;

    /// <summary>
    /// Full-screen overlay whose alpha goes from 0 (clear) to 1 (black) during transitions.
    /// </summary>
    public Image _fadeImg;
    /// <summary>
    /// Current overlay alpha; each new fade starts from it, so a fade that interrupts another
    /// continues from the alpha already shown.
    /// </summary>
    float alphaVal = 0.0f;
    #endregion

    #region Pause:
    [Header("Pause :")]
    public GameObject obj_Pause;
    public GameObject obj_SoundOn;
    public GameObject obj_SoundOff;
    public GameObject obj_MusicOn;
    public GameObject obj_MusicOff;
    public GameObject obj_AutoBuyOn;
    public GameObject obj_AutoBuyOff;
    public GameObject obj_ControlsOn;
    public GameObject obj_ControlsOff;
    #endregion

    #region Controls:
    /// <summary>
    /// Live control buttons; SetControlsBasedOnSelected moves each one onto the matching Lft_ or
    /// Rft_ template.
    /// </summary>
    [Header("Buttons:")]
    public GameObject btn_DirectionSwipe;
    public GameObject btn_Shoot;
    public GameObject btn_Grenade;
    public GameObject btn_Aim;
    public GameObject btn_Reload;
    public GameObject btn_Health;
    public GameObject btn_Freeze;

    /// <summary>
    /// Layout templates; only their RectTransform anchors and anchored positions are read.
    /// </summary>
    [Header("Left:")]
    public GameObject Lft_DirectionSwipe;
    public GameObject Lft_Shoot;
    public GameObject Lft_Grenade;
    public GameObject Lft_Aim;
    public GameObject Lft_Reload;
    public GameObject Lft_Health;
    public GameObject Lft_Freeze;

    [Header("Right:")]
    public GameObject Rft_DirectionSwipe;
    public GameObject Rft_Shoot;
    public GameObject Rft_Grenade;
    public GameObject Rft_Aim;
    public GameObject Rft_Reload;
    public GameObject Rft_Health;
    public GameObject Rft_Freeze;

    #endregion

    //theme level numbers
    private List<int> Theme1Levels = new List<int>() { 3, 9, 11, 15 };
    /// <summary>
    /// The three lists split levels 1 to 15 so that each number is in exactly one list;
    /// SetSceneNameAndValues uses them to pick a theme name.
    /// </summary>
    private List<int> Theme2Levels = new List<int>() { 2, 5, 7, 8, 14 };
    private List<int> Theme3Levels = new List<int>() { 1, 4, 6, 10, 12, 13 };


    /// <summary>
    /// Registering in Awake lets other objects' Start methods find Instance before this Start runs.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

	void OnEnable()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Clearing on disable means callers that check Instance skip the UI instead of reaching a
	/// disabled manager.
	/// </summary>
	void OnDisable()
	{
		Instance = null;
	}

	
	/// <summary>
	/// Runs once per level load, and the order matters: flags and labels are reset first, then the
	/// overlay fades out, then the game state is chosen, and last the control layout and ads are
	/// set.
	/// </summary>
	void Start () 
	{
        // Both power-up flags are static and survive scene loads, so they are cleared here;
        // otherwise OnButtonClick would keep ignoring Distraction and Freeze taps in the new
        // level.
        StaticVariables.m_bDistractionPowerUp = false; //for shrink cs object
        StaticVariables.m_bFreezePowerUp = false; //for freeze powerup

        UpdateCoins();
        UpdateCountOfPacks();

        SetHandBasedOnGlovesSelected();  

        // Starts at whatever alpha is left in alphaVal and tweens to 0 over 0.25 s.
        FadeOut();

        //tutorial or instruction
        if(SceneManager.GetActiveScene().name == "Tutorial")
        {
            StaticVariables.mGameState = e_GAME_STATE.Tutorial;
        }
        else
        {
            // Level 9 opens the instruction pop-up, which sets the Instruction state; gameplay
            // buttons stay inactive until its Close button sets GamePlay.
            if(StaticVariables.m_iCurrentLevel == 9)
            {
                ShowInstruction();
            }
            else
            {
                StaticVariables.mGameState = e_GAME_STATE.GamePlay;
            }
           
        }

        // Applied before the first frame, so the buttons already sit on the saved left or right
        // layout.
        SetControlsBasedOnSelected();

        if (ExternalInterfaceHandler.Instance)
        {
            ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay);
        }
        // Runs by name through Invoke after 0.1 s; OnZombieKilled also calls it after each kill.
        Invoke("UpdateZombieTarget",0.1f);
	}

	#region Button

	/// <summary>
	/// Single handler for every UI button, called with the button's name; the same name means
	/// different things in different states (Retry, Home, MoreGames). The click sound plays even
	/// when no state case matches.
	/// </summary>
	public void OnButtonClick(string _btnName)
	{
		Debug.Log("Btn :"+_btnName);
		if(EffectsSoundManager.Instance)
		{
			EffectsSoundManager.Instance.PlayButtonSound();
		}

		// While the state is none (during any transition), no case matches, so taps that arrive
		// during a fade do nothing.
		switch(StaticVariables.mGameState)
		{
		 case e_GAME_STATE.GamePlay:
			if(_btnName == "Pause")
			{
				// Setting none before the delayed coroutine starts means a second Pause tap within
				// f_DelayForButtonClick is ignored.
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(ShowPausePage(StaticVariables.f_DelayForButtonClick));
			}
            if(_btnName == "HealthIncrease")
            {
                OnHealthPackClick();
            }
            if(_btnName == "Distraction")
            {
                // While a distraction or freeze is active, its flag blocks another use; a tap then
                // spends no pack.
                if (!StaticVariables.m_bDistractionPowerUp)
                {
                    OnDistractionPackClick();
                }
            }
            if(_btnName == "Freeze")
            {
                if (!StaticVariables.m_bFreezePowerUp)
                {
                    OnFreezePackClick();
                }
            }
            if(_btnName == "Grenade")
            {
                OnGrenadePackClick();
            }
            if(_btnName == "AmmoBuy")
            {
                // Marks this purchase as user-initiated, so a shortfall shows the no-cash message;
                // other callers of PurchaseAmmo leave the flag false.
                isPurchaseFromButtonClick = true;
                PurchaseAmmo();
            }
			break;

		// Settings toggles apply at once and keep the Pause state; only Retry, Home and Resume
		// leave the page.
		case e_GAME_STATE.Pause:
			if(_btnName == "Retry")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(OnRetryClick(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Home")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(OnHomeClick(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Resume")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(ClosePause(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Sound")
			{
				OnSoundClick();
			}
            else if (_btnName == "Music")
            {
                OnMusicClick();
            }
            else if (_btnName == "AutoBuy")
            {
                OnAutoBuyClick();
            }
            else if (_btnName == "Controls")
            {
                OnControlsClick();
            }
                else if (_btnName == "MoreGames")
            {
                if (ExternalInterfaceHandler.Instance)
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
            }
            break;

		case e_GAME_STATE.LevelFailed:
			if(_btnName == "Retry")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(OnRetryClick(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Home")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(OnHomeClick(StaticVariables.f_DelayForButtonClick));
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
			break;

		case e_GAME_STATE.LevelComplete:
			if(_btnName == "Retry")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(OnRetryClick(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Home")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(OnHomeClick(StaticVariables.f_DelayForButtonClick));
			}
			else if(_btnName == "Next")
			{
				StaticVariables.mGameState = e_GAME_STATE.none;
                StartCoroutine(OnNextClick(StaticVariables.f_DelayForButtonClick));
			}
            else if (_btnName == "RewardVideo")
            {
                if (ExternalInterfaceHandler.Instance)
                {
                    // OnInAppSuccess is passed as the callback and is invoked with the ad type
                    // that finished.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds,OnInAppSuccess);
                }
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
            else if (_btnName == "Share")
            {
                if (ExternalInterfaceHandler.Instance)
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null); //sharing in game
                }
            }
            else if (_btnName == "Like")
            {
                if (ExternalInterfaceHandler.Instance)
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike, null);
                }
            }
            break;

        // Resume prompt opened by OnLevelFailed: a watched video or a free resume revives the
        // player, and No moves on to the failed pop-up.
        case e_GAME_STATE.WatchAds:
            if(_btnName == "WatchVideo")
            {
                if(ExternalInterfaceHandler.Instance)
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ResumeVideoAds, OnInAppSuccess);
                }
            }
            else if(_btnName == "Yes")
            {
                if (StaticVariables.UnlimitedResumes == 0)
                {
                }
                else
                {
                    // Use unlimited
                    OnVideoViewSuccess();
                }
            }
            else if (_btnName == "No")
            {
                // Starts ShowLevelFailed, which replaces the prompt with the LevelFailed panel and
                // state.
                OnWatchVideoFailed();
            }
            break;
		case e_GAME_STATE.Rate:
			if(_btnName == "Yes")
			{
			}
			else if(_btnName == "No")
			{
			}
			break;
		case e_GAME_STATE.FeedBack:
			if(_btnName == "Submit")
			{
			}
			else if(_btnName == "Close")
			{
			}
			break;
		// Close sets the state back to GamePlay and hides the panel.
		case e_GAME_STATE.Instruction:
			if(_btnName == "Close")
			{
				CloseInstruction();
			}
			break;

		}
	}
	#endregion

    /// <summary>
    /// Ad callback that branches on which ad finished: a reward video passes the doubling to the
    /// completed panel's LevelFailedAnimation, and a resume video revives the player exactly like a
    /// free resume.
    /// </summary>
    public void OnInAppSuccess(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.RewardVideoAds:
                obj_LevelCompleted.GetComponent<LevelFailedAnimation>().OnWatchVideoFor2XRewardSuccess();
                break;

            case eBUTTON_CALL_STATE.ResumeVideoAds:
                OnVideoViewSuccess();
                break;

        }
    }
	
    void EnableMap()
    {
        obj_Map.SetActive(true);
    }

    /// <summary>
    /// Glove 0 leaves the material's current texture as it is; glove n needs _HandTexture to have
    /// at least n entries.
    /// </summary>
    void SetHandBasedOnGlovesSelected()
    {
        int nGlove = StaticVariables.GlovesSelected;
        if(nGlove > 0)
        {
            _handMat.mainTexture = _HandTexture[nGlove - 1];
        }
    }
    //-------------------Zombie Kill Function------------------------
    public void OnZombieKilled(float coinToAdd, bool isHeadShot)
    {
        // The reward is scaled by the glove level and then halved twice; for example, 100 coins
        // with glove 2 gives 100 × 2 × 0.5 = 100, then 50.
        coinToAdd = coinToAdd * (1 + 0.5f * StaticVariables.GlovesSelected) * 0.5f;
        coinToAdd = coinToAdd * 0.5f; 
        // A scaled value above 200 is replaced by a random whole number from 150 to 199, because
        // Random.Range with int arguments excludes the maximum; for example, 1000 with glove 0
        // gives 250 and is replaced.
        if (coinToAdd > 200f)
        {
            coinToAdd = Random.Range(150, 200);
        }
        
        // Both counters go up before the completion and move checks below, which read them.
        iTotalZombieKilled++;
        iZombieKilledInPosition++;

        if (isHeadShot)
        {
            iHeadShotCount++;
            // Clamped to the level target, so head shots never count past the number of zombies
            // required.
            if(iHeadShotCount >= StaticVariables.m_iTotalZombiestoKill)
            {
                iHeadShotCount = StaticVariables.m_iTotalZombiestoKill;
            }
            StaticVariables.ACH_HEadShotCount++;
            if (ZombieAchievementHandler.Instance)
            {
                ZombieAchievementHandler.Instance.CheckForAchievements();
            }
            // The head-shot label appears 0.25 s after the coin label, so the two clones don't
            // spawn together.
            Invoke("OnHeadShot", 0.25f);
        }

        // The float reward is cast to int, which drops the fraction, and the same whole amount
        // goes to iCoinsAdded, CoinValue and the label.
        iCoinsAdded += (int)coinToAdd;
        OnHitShowEffect((int)coinToAdd);

        if (iTotalZombieKilled >= StaticVariables.m_iTotalZombiestoKill)
        {
            // Only the kill that reaches the target completes the level; kills after it in the
            // same moment pay but start no second completion.
            if (iTotalZombieKilled == StaticVariables.m_iTotalZombiestoKill)
            {
                OnLevelComplete();
            }
        }
        else
        {
            // Movement between points only happens while the level target is unmet; a kill that
            // finishes the level never moves the player.
            if (iZombieKilledInPosition >= StaticVariables.m_iZombiesToKillInPoint)
            {
                iZombieKilledInPosition = 0;
                StartCoroutine(LevelData.Instance.MovePlayerToNextPoint());
            }
        }
        // Runs last so the bar shows the count after this kill.
        UpdateZombieTarget();
    }

    /// <summary>
    /// Adds the coins to the stored total, refreshes the labels, and spawns a "+amount" clone from
    /// the hit-money template.
    /// </summary>
    void OnHitShowEffect(int currencyToAdd)
    {
        StaticVariables.CoinValue += currencyToAdd;
        UpdateCoins();
        // Cloned with this object as parent and at the template's position, so each message
        // appears where the template was placed.
        GameObject obj = Instantiate(obj_HitMoneyParent, obj_HitMoneyParent.transform.position, Quaternion.identity, transform);
        obj.SetActive(true);
        obj.GetComponentInChildren<Text>().text = "+" + currencyToAdd;
    }

    /// <summary>
    /// Reuses the coin template but hides its first child Image and shows red text, so no coin icon
    /// appears.
    /// </summary>
    void OnHeadShot()
    {
        GameObject obj = Instantiate(obj_HitMoneyParent, obj_HitMoneyParent.transform.position, Quaternion.identity, transform);
        obj.SetActive(true);
        obj.GetComponentInChildren<Image>().enabled = false;
        obj.GetComponentInChildren<Text>().text = "HEAD SHOT";
        obj.GetComponentInChildren<Text>().color = Color.red;
    }

    /// <summary>
    /// Shows the purchase cost as a negative floating message; PurchaseAmmo calls it only after it
    /// has taken the coins.
    /// </summary>
    void OnBuyAmmoCoins()
    {
        GameObject obj = Instantiate(obj_AmmoBuyMoneyParent, obj_AmmoBuyMoneyParent.transform.position, Quaternion.identity, transform);
        obj.SetActive(true);
        obj.GetComponentInChildren<Text>().text = "-" + StaticVariables.i_AmmoPurchaseCost;
    }

    /// <summary>
    /// true shows the bullets-unavailable message and false the cash-unavailable one; PurchaseAmmo
    /// passes false when coins fall short.
    /// </summary>
    public void OnBuyBullets(bool isBuyBullets)
    {
        string str = string.Empty;
        if(isBuyBullets)
        {
            str = "Bullets Not Avaliable..";
        }
        else
        {
            str = "Cash Not Avaliable..";
        }
        GameObject obj = Instantiate(obj_BuyBulletsParent, obj_BuyBulletsParent.transform.position, Quaternion.identity, transform);
        obj.SetActive(true);
        obj.GetComponentInChildren<Text>().text = str;
    }

    //-------------------Progress bar Function------------------------
    void UpdateZombieTarget()
    {
        // Timer levels hide the kill-target widget and show the timer instead; the fill is
        // computed only for kill-count levels.
        if (!StaticVariables.m_bIsTimerGamePlay)
        {
            //fillAmount
            float value = (iTotalZombieKilled * 1f) / (1f * StaticVariables.m_iTotalZombiestoKill);
            if (value > 1)
            {
                value = 1.0f;
            }
            if (value < 0)
            {
                value = 0.0f;
            }

            // Moves the indicator linearly between the markers; with start x = -100 and end x =
            // 300, the span is 400, and 0.25 gives 400 × 0.25 - 100 = 0.
            float Xpos = (Obj_FillbarEnd.transform.position.x - obj_FillBarStart.transform.position.x);
            Xpos = (Xpos * value) + obj_FillBarStart.transform.position.x;
            obj_ZombieTargetIndicator.transform.position = new Vector3(Xpos, obj_ZombieTargetIndicator.transform.position.y, obj_ZombieTargetIndicator.transform.position.z);
            img_TargetZombieBar.fillAmount = value;
        }
        else
        {
            Obj_Target.SetActive(false);
            Obj_Timer.SetActive(true);
        }
    }

    /// <summary>
    /// Health with a maximum of exactly 200 is plain health; anything above 200 is treated as armor
    /// stacked on 200 base points, and each bar tweens from its current fill over 0.25 s.
    /// </summary>
    public void HealthProgressBar(float currentHealth, float maxHealth)
    {
        // No armor: the armor icon is hidden and the plain bar goes to current / 200, clamped at 0
        // but not above.
        if (maxHealth == 200f)
        {
            if (obj_Armor)
            {
                obj_Armor.SetActive(false);
            }
            float value = (currentHealth) / ( maxHealth);
            if (value < 0)
            {
                value = 0;
            }

            iTween.ValueTo(gameObject, iTween.Hash("from", spr_HealthProgressBar.fillAmount, "to", value, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "HealthBarUpdateItween", "onupdatetarget", gameObject));
        }
        else
        {
            // Armor case: only the part above 200 is used; with max 300 and current 250, the armor
            // bar goes to 50 / 100 = 0.5 and the health bar is left as it is.
            float fMaxHealth = maxHealth - 200f;
            float fCurrentHealth = currentHealth - 200f;
            float value1 = (fCurrentHealth) / (fMaxHealth);
            if(value1 < 0)
            {
                value1 = 0;
            }
            // These clamps come after value1 is computed, so they only affect the health fraction
            // below.
            if(fMaxHealth < 0)
            {
                fMaxHealth = 0;
            }
            if(fCurrentHealth < 0)
            {
                fCurrentHealth = 0;
            }
            
            iTween.ValueTo(gameObject, iTween.Hash("from", spr_HealthArmorProgressBar.fillAmount, "to", value1, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "HealthArmorBarUpdateItween", "onupdatetarget", gameObject));
            // Once armor reaches 0, the health bar is updated too; with max 300 and current 150,
            // value1 = -0.5 clamps to 0 and fCurrentHealth to 0, giving 150 / (300 - 100) = 0.75.
            if(value1 == 0)
            {
                float value = (currentHealth - fCurrentHealth) / (maxHealth - fMaxHealth);
                if (value < 0)
                {
                    value = 0;
                }

                iTween.ValueTo(gameObject, iTween.Hash("from", spr_HealthProgressBar.fillAmount, "to", value, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "HealthBarUpdateItween", "onupdatetarget", gameObject));
           }
        }
       
    }
    /// <summary>
    /// Called by name by iTween's onupdate on this GameObject, so its name and public access must
    /// match the strings passed to iTween.ValueTo.
    /// </summary>
    public void HealthBarUpdateItween(float value)
    {
        spr_HealthProgressBar.fillAmount = value;
    }
    /// <summary>
    /// Called by iTween by name for the armor bar, in the same way as HealthBarUpdateItween.
    /// </summary>
    public void HealthArmorBarUpdateItween(float value)
    {
        spr_HealthArmorProgressBar.fillAmount = value;
    }
    //-------------Powerup button
    void OnHealthPackClick()
    {
        // With no packs left, the tap does nothing: no count change, no achievement and no heal.
        if(StaticVariables.HealthPackCount <= 0)
        {
            return;
        }
        StaticVariables.HealthPackCount--;
        StaticVariables.ACH_HealthPackCount++;
        if (ZombieAchievementHandler.Instance)
        {
            ZombieAchievementHandler.Instance.CheckForAchievements();
        }
        
        if(FPSPlayer.Instance)
        {
            // Heals a third of the player's maximum hit points; for example, a maximum of 300
            // heals 100.
            FPSPlayer.Instance.HealPlayer(FPSPlayer.Instance.maximumHitPoints / 3.0f, false);
        }

        UpdateCountOfPacks();
    }

    void OnGrenadePackClick()
    {
        // Grenade, freeze and distraction all read the static count, return on zero or less, and
        // store the count minus one before the effect starts.
        int iVal = StaticVariables.GrenadeCount;
        if (iVal <= 0)
        {
            return;
        }
        StaticVariables.ACH_GrenadeCount++;
        if (ZombieAchievementHandler.Instance)
        {
            ZombieAchievementHandler.Instance.CheckForAchievements();
        }
        iVal--;
        StaticVariables.GrenadeCount = iVal;

        UpdateCountOfPacks();
        // The grenade is thrown after the count and labels are updated.
        FPSPlayer.Instance.ThrowGrenade();
    }

    void OnFreezePackClick()
    {
        int iVal = StaticVariables.FreezeCount;
        if (iVal <= 0)
        {
            return;
        }
        StaticVariables.ACH_FreezeCount++;
        if (ZombieAchievementHandler.Instance)
        {
            ZombieAchievementHandler.Instance.CheckForAchievements();
        }
        iVal--;
        StaticVariables.FreezeCount = iVal;
        UpdateCountOfPacks();
        // The flag is set before the effect starts, so OnButtonClick blocks further Freeze taps
        // from this point until something clears it.
        StaticVariables.m_bFreezePowerUp = true;
        // Finds the freeze effect by type in the scene at tap time; there must be one
        // FreezePowerUpScript present.
        FindObjectOfType<FreezePowerUpScript>().OnEnableFreeze();       
    }

    void OnDistractionPackClick()
    {
        int iVal = StaticVariables.DistractionCount;
        if(iVal <= 0)
        {
            return;
        }
        iVal--;
        StaticVariables.DistractionCount = iVal;
        StaticVariables.m_bDistractionPowerUp = true;
        UpdateCountOfPacks();
        // The distraction logic lives on the distraction button itself, which must carry a
        // DistractionScript.
        btn_DistractionPack.GetComponent<DistractionScript>().OnEnableDistraction();
      
    }

    /// <summary>
    /// Writes all four counts to their labels and dims and disables any button whose count is zero
    /// or less.
    /// </summary>
    public void UpdateCountOfPacks()
    {
        int iHealthPack = StaticVariables.HealthPackCount;
        int iDistraction = StaticVariables.DistractionCount;
        int iFreeze = StaticVariables.FreezeCount;
        int iGrenade = StaticVariables.GrenadeCount;

        txt_DistractionPackCount.text = string.Empty + iDistraction;
        txt_grenadePackCount.text = string.Empty + iGrenade;
        txt_HealthPackCount.text = string.Empty + iHealthPack;
        txt_SlMoPackCount.text = string.Empty + iFreeze;

        // Buttons are only dimmed and disabled here at half alpha; nothing in this class turns
        // them back on once a count reaches zero.
        if(iDistraction <= 0)
        {
            btn_DistractionPack.GetComponent<Image>().color = new Color(1f,1f,1f,0.5f);
            btn_DistractionPack.GetComponent<Image>().raycastTarget = false;
            btn_DistractionPack.GetComponent<Button>().interactable = false;
            btn_DistractionPack.GetComponent<Button>().enabled = false;

        }
        if(iHealthPack <= 0)
        {

            btn_HealthPack.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            btn_HealthPack.GetComponent<Image>().raycastTarget = false;
            btn_HealthPack.GetComponent<Button>().interactable = false;
            btn_HealthPack.GetComponent<Button>().enabled = false;
        }
        if(iFreeze <= 0)
        {
            btn_SlMoPack.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            btn_SlMoPack.GetComponent<Image>().raycastTarget = false;
            btn_SlMoPack.GetComponent<Button>().interactable = false;
            btn_SlMoPack.GetComponent<Button>().enabled = false;
        }
        if(iGrenade <= 0)
        {

            btn_grenadePack.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            btn_grenadePack.GetComponent<Image>().raycastTarget = false;
            btn_grenadePack.GetComponent<Button>().interactable = false;
            btn_grenadePack.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Buys one reload for the selected gun: it checks coins, charges i_AmmoPurchaseCost, adds
    /// i_SelectedGun_ReloadAmmo to that gun's stored ammo, and pushes the new total to the equipped
    /// weapon.
    /// </summary>
    public void PurchaseAmmo() //only in game
    {
        // Example: with 90 coins and a cost of 100, nothing is bought; the message appears only
        // for a button tap.
        if(StaticVariables.CoinValue < StaticVariables.i_AmmoPurchaseCost)
        {
            if(isPurchaseFromButtonClick)
            {
                OnBuyBullets(false);
                isPurchaseFromButtonClick = false;
            }
            return;
        }
        else
        {
            isPurchaseFromButtonClick = false;
        }
        // Example: 250 coins and a cost of 100 leave 150, and guns 1 to 5 then gain
        // i_SelectedGun_ReloadAmmo rounds.
        StaticVariables.CoinValue -= StaticVariables.i_AmmoPurchaseCost;
        // A selected gun outside 1 to 5 (the sniper rifle) still charges the coins and counts the
        // achievement; it keeps no stored total, so the weapon gets back the load its scene set.
        switch (StaticVariables.i_SelectedGun)
        {
            case 1:
                //		Gun1
                StaticVariables.Gun1_ammo += StaticVariables.i_SelectedGun_ReloadAmmo;
                StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun1_ammo;
                break;
            case 2:
                //		Gun2
                StaticVariables.Gun2_ammo += StaticVariables.i_SelectedGun_ReloadAmmo;
                StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun2_ammo;
                break;
            case 3:				//Gun3
                StaticVariables.Gun3_ammo += StaticVariables.i_SelectedGun_ReloadAmmo;
                StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun3_ammo;
                break;
            case 4:				//Gun4
                StaticVariables.Gun4_ammo += StaticVariables.i_SelectedGun_ReloadAmmo;
                StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun4_ammo;
                break;
            case 5:				//Gun5
                StaticVariables.Gun5_ammo += StaticVariables.i_SelectedGun_ReloadAmmo;
                StaticVariables.i_SelectedGun_avaAmmo = StaticVariables.Gun5_ammo;
                break;
        }
        // The achievement counter rises on every successful purchase, whatever gun is selected.
        StaticVariables.ACH_AmmoCount ++;
        if (ZombieAchievementHandler.Instance)
        {
            ZombieAchievementHandler.Instance.CheckForAchievements();
        }
        UpdateCoins();
        OnBuyAmmoCoins();
        // The equipped weapon's ammo is overwritten with the stored total, so what the weapon
        // shows matches StaticVariables.
        FPSPlayer.Instance.WeaponBehaviorComponent.ammo = StaticVariables.i_SelectedGun_avaAmmo;
    }

    /// <summary>
    /// Removes one round from the stored total of the selected gun (1 to 5); any other gun number
    /// changes nothing, and the count is not stopped at zero.
    /// </summary>
    public void UpdateAmmoCount()
    {
        switch (StaticVariables.i_SelectedGun)
        {
            case 1:
                //		Gun1
                StaticVariables.Gun1_ammo -= 1;
                break;
            case 2:
                //		Gun2               
                StaticVariables.Gun2_ammo -= 1;
                break;
            case 3:				//Gun3
                StaticVariables.Gun3_ammo -= 1;
                break;
            case 4:				//Gun4
                StaticVariables.Gun4_ammo -= 1;
                break;
            case 5:				//Gun5  
                StaticVariables.Gun5_ammo -= 1;
                break;
        }
    }

    /// <summary>
    /// The pause, failed and win panels each show StaticVariables.CoinValue, so every coin change
    /// calls this.
    /// </summary>
    public void UpdateCoins()
    {
        txt_CoinsPause.text = string.Empty + StaticVariables.CoinValue;
        txt_CoinsLevelFailed.text = string.Empty + StaticVariables.CoinValue;
        txt_Coins_LevelWin.text = string.Empty + StaticVariables.CoinValue;
    }

    /// <summary>
    /// Hides the health button when true and shows it otherwise.
    /// </summary>
    public void SetButtonsBasedOnSavePeople(bool isSavePeople)
    {
        if(isSavePeople)
        {
            btn_Health.SetActive(false);
        }
        else
        {
            btn_Health.SetActive(true);
        }
    }

    //--------------Instruction-------------- 
    void ShowInstruction()
    {
        // Setting the Instruction state leaves only the Close button active in OnButtonClick.
        StaticVariables.mGameState = e_GAME_STATE.Instruction;
        obj_Instruction.SetActive(true);
    }
    void CloseInstruction()
    {
        StaticVariables.mGameState = e_GAME_STATE.GamePlay;
        obj_Instruction.SetActive(false);
    }

    void OnWatchVideo()
    {
        // Enters WatchAds so that WatchVideo, Yes and No are handled, then fills in the
        // resume-offer labels.
        StaticVariables.mGameState = e_GAME_STATE.WatchAds;
        obj_WatchAds.SetActive(true);
        SetUnlimitedResumeText();
    }

    /// <summary>
    /// With a nonzero free-resume count, the cost label is cleared and the button reads as a free
    /// resume; with zero, the labels stay as they are.
    /// </summary>
    void SetUnlimitedResumeText()
    {
        if(StaticVariables.UnlimitedResumes == 0)
        {
        }
        else
        {
            _UnlimitedBuyCost.text = string.Empty;
            _UnlimtedFreeResume.text = "Use Free Resume";
        }
    }

    /// <summary>
    /// Opens the resume prompt; its No shows the failed pop-up.
    /// </summary>
    public void OnLevelFailed()
    {
        OnWatchVideo();
    }

    IEnumerator ShowLevelFailed()
    {
        // Blocks all button handling until the failed panel's entry animation runs.
        StaticVariables.mGameState = e_GAME_STATE.none;
        FadeIn();
        yield return new WaitForSeconds(0.25f);
        // The panels are swapped after the 0.25 s fade-in, while the screen is dark, so the swap
        // is never seen.
        obj_WatchAds.SetActive(false);
        obj_LevelFailed.SetActive(true);
        // The panel's animation gets the LevelFailed state, which OnButtonClick needs for the
        // failed-panel buttons.
        StartCoroutine(obj_LevelFailed.GetComponent<LevelFailedAnimation>().EntryAnimation(e_GAME_STATE.LevelFailed, 0.05f));
        yield return new WaitForSeconds(0.05f);
        FadeOut();
    }

    public void OnLevelComplete()
    {
        // OnZombieKilled calls this only on the kill that reaches the target, so one completion
        // sequence starts per level.
        StartCoroutine(ShowLevelCompleted());
    }

    IEnumerator ShowLevelCompleted()
    {

        // Unlocks the next level only when this is the furthest unlocked level of the map and the
        // last level is not yet unlocked, so replays and the sniper level never change progress.
        if ((StaticVariables.m_iCurrentLevel >= StaticVariables.LevelUnlockedState) && (StaticVariables.m_iCurrentLevel < StaticVariables.m_iTotalLevels))
        {
            StaticVariables.LevelUnlockedState = StaticVariables.m_iCurrentLevel + 1;
        }

        // The 0.25 s wait comes after the unlock and before the state becomes none, so progress is
        // saved at once while input is still possible.
        yield return new WaitForSeconds(0.25f);
        StaticVariables.mGameState = e_GAME_STATE.none;
        FadeIn();
        yield return new WaitForSeconds(0.25f);
        obj_LevelCompleted.SetActive(true);
        // Same sequence as ShowLevelFailed: the panel activates while the screen is dark, the
        // entry animation is given the LevelComplete state, and the fade-out follows 0.05 s later.
        StartCoroutine(obj_LevelCompleted.GetComponent<LevelFailedAnimation>().EntryAnimation(e_GAME_STATE.LevelComplete, 0.05f));
        yield return new WaitForSeconds(0.05f);
        FadeOut();
    }

    #region Fade In And Fade Out
    /// <summary>
    /// FadeIn and FadeOut each remove any iTween already on the overlay before starting a new one,
    /// so two fades never drive the alpha at once.
    /// </summary>
    public void FadeIn()
    {
        iTween iTweenScript = _fadeImg.gameObject.GetComponent<iTween>();
        if (iTweenScript)
            Destroy(iTweenScript);
        // Tweens the alpha from its current value to 1 over 0.25 s; OnFadeValueChange on this
        // object receives each step by name.
        iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 1, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", gameObject));
    }

    public void FadeOut()
    {
        iTween iTweenScript = _fadeImg.gameObject.GetComponent<iTween>();
        if (iTweenScript)
            Destroy(iTweenScript);
        iTween.ValueTo(_fadeImg.gameObject, iTween.Hash("from", alphaVal, "to", 0, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdate", "OnFadeValueChange", "onupdatetarget", gameObject));
    }

    /// <summary>
    /// iTween callback that records the alpha and applies it to the overlay as black.
    /// </summary>
    public void OnFadeValueChange(float val)
    {
        alphaVal = val;
        _fadeImg.color = new Color(0.0f, 0.0f, 0.0f, alphaVal);
    }
    #endregion

    #region Buttons

    /// <summary>
    /// Retry always goes through GunSelection; all navigation coroutines wait for the button delay,
    /// fade in for 0.15 s, store the target and then load LoadingPage.
    /// </summary>
    public IEnumerator OnRetryClick(float delayTime = 0f)
    {
        StaticVariables.mGameState = e_GAME_STATE.none;
        if (StaticVariables.mGameState == e_GAME_STATE.LevelFailed)
        {
            StaticVariables.str_SceneToLoad = "GunSelection";
        }
        else
        {
            StaticVariables.str_SceneToLoad = "GunSelection";
        }
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        // The chosen level is not loaded directly; it is named in str_SceneToLoad and the
        // LoadingPage scene is opened.
        SceneManager.LoadScene("LoadingPage");
    }

    public IEnumerator OnHomeClick(float delayTime = 0f)
    {
        StaticVariables.mGameState = e_GAME_STATE.none;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        // The target is set after the fade and just before the load, because the loading scene
        // reads it.
        StaticVariables.str_SceneToLoad = "MenuScene";
        SceneManager.LoadScene("LoadingPage");
    }

    public IEnumerator OnNextClick(float delayTime = 0f)
    {
        StaticVariables.mGameState = e_GAME_STATE.none;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        StaticVariables.str_SceneToLoad = "LevelSelectionScene";
        SceneManager.LoadScene("LoadingPage");
    }

    /// <summary>
    /// Stores Theme1, Theme2 or Theme3 in str_LsSceneSelected for level numbers 1 to 15; any other
    /// number leaves the previous value.
    /// </summary>
    void SetSceneNameAndValues()
    {
        int currentLevel = StaticVariables.m_iCurrentLevel;
        if (Theme1Levels.Contains(currentLevel))
        {
            StaticVariables.str_LsSceneSelected = "Theme1";
        }
        else if (Theme2Levels.Contains(currentLevel))
        {
            StaticVariables.str_LsSceneSelected = "Theme2";
        }
        else if (Theme3Levels.Contains(currentLevel))
        {
            StaticVariables.str_LsSceneSelected = "Theme3";
        }
    }

    public IEnumerator OnGunSelectionClick(float delayTime)
    {
        // Reads the state before it is reset below, because after a failure the theme selection is
        // skipped.
        if (StaticVariables.mGameState == e_GAME_STATE.LevelFailed)
        {
            StaticVariables.str_SceneToLoad = "GunSelection";
        }
        else
        {
            SetSceneNameAndValues();
            StaticVariables.str_SceneToLoad = "GunSelection";
        }
        StaticVariables.mGameState = e_GAME_STATE.none;

        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        SceneManager.LoadScene("LoadingPage");
    }

    /// <summary>
    /// Same fade-and-load sequence as OnNextClick, also leading to LevelSelectionScene.
    /// </summary>
    public IEnumerator OnLevelSelectionClick(float delayTime)
    {
        StaticVariables.mGameState = e_GAME_STATE.none;
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.15f);
        StaticVariables.str_SceneToLoad = "LevelSelectionScene";
        SceneManager.LoadScene("LoadingPage");
    }

    /// <summary>
    /// Revives the player through LevelData's coroutine, if LevelData is present, and closes the
    /// resume prompt; this method does not set GamePlay again.
    /// </summary>
    public void OnVideoViewSuccess()
    {
        if(LevelData.Instance)
        {
            StartCoroutine(LevelData.Instance.OnRetryAfterVideo());
        }
        StaticVariables.mGameState = e_GAME_STATE.none;
        obj_WatchAds.SetActive(false);
    }

    void OnWatchVideoFailed()
    {
        StartCoroutine(ShowLevelFailed());
    }

    /// <summary>
    /// Fades in, shows the pause panel with its toggles already matching the saved settings, starts
    /// its animation with the Pause state, and fades out 0.05 s later.
    /// </summary>
    IEnumerator ShowPausePage(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.25f);
        obj_Pause.SetActive(true);
        SetButtonsBasedOnStateInSettings();
        StartCoroutine(obj_Pause.GetComponent<PopUpAnimations>().EntryAnimation(e_GAME_STATE.Pause, 0.05f));
        yield return new WaitForSeconds(0.05f);
        FadeOut();
    }

    /// <summary>
    /// GamePlay is set again only at the end, about 0.4 s after the delay, so gameplay taps are
    /// ignored while the pause panel closes.
    /// </summary>
    IEnumerator ClosePause(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        FadeIn();
        yield return new WaitForSeconds(0.25f);
        obj_Pause.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        FadeOut();
        StaticVariables.mGameState = e_GAME_STATE.GamePlay;
    }
    #endregion

    //-------------------------------------Controls--------------------------------------------------
     void OnSoundClick()
    {
        // Each settings toggle flips between 1 and 0; any stored value other than 1 becomes 1.
        if(StaticVariables.SoundState == 1)
        {
            StaticVariables.SoundState = 0;
        }
        else
        {
            StaticVariables.SoundState = 1;
        }
        // Refreshing the toggles also reapplies the control layout, and then the new value goes to
        // the effects volume.
        SetButtonsBasedOnStateInSettings();
        if(EffectsSoundManager.Instance)
        {
            EffectsSoundManager.Instance.SetEffectsVolume(StaticVariables.SoundState);
        }
    }

     void OnMusicClick()
    {
        if(StaticVariables.MusicState == 1)
        {
            StaticVariables.MusicState = 0;
        }
        else
        {
            StaticVariables.MusicState = 1;
        }
        SetButtonsBasedOnStateInSettings();
        if(BGSoundManager.Instance)
        {
            BGSoundManager.Instance.SetBGVolume(StaticVariables.MusicState);
        }
    }

     void OnAutoBuyClick()
    {
        if(StaticVariables.AutoBuy == 1)
        {
            StaticVariables.AutoBuy = 0;
        }
        else
        {
            StaticVariables.AutoBuy = 1;
        }
        SetButtonsBasedOnStateInSettings();
    }

    void OnControlsClick()
    {
        // 1 means right-handed; the layout changes at once through
        // SetButtonsBasedOnStateInSettings.
        if(StaticVariables.RightControlState == 1)
        {
            StaticVariables.RightControlState = 0;
        }
        else
        {
            StaticVariables.RightControlState = 1;
        }
        SetButtonsBasedOnStateInSettings();
    }

    /// <summary>
    /// Shows exactly one of each on and off icon pair based on the stored value, where 1 means on,
    /// and then reapplies the control layout.
    /// </summary>
    void SetButtonsBasedOnStateInSettings()
    {
        if(StaticVariables.SoundState == 1)
        {
            obj_SoundOn.SetActive(true);
            obj_SoundOff.SetActive(false);
        }
        else
        {
            obj_SoundOn.SetActive(false);
            obj_SoundOff.SetActive(true);
        }

        if(StaticVariables.MusicState == 1)
        {
            obj_MusicOn.SetActive(true);
            obj_MusicOff.SetActive(false);
        }
        else
        {
            obj_MusicOn.SetActive(false);
            obj_MusicOff.SetActive(true);
        }

        if(StaticVariables.AutoBuy == 1)
        {
            obj_AutoBuyOn.SetActive(true);
            obj_AutoBuyOff.SetActive(false);
        }
        else
        {
            obj_AutoBuyOn.SetActive(false);
            obj_AutoBuyOff.SetActive(true);
        }

        if(StaticVariables.RightControlState == 1)
        {
            obj_ControlsOn.SetActive(true);
            obj_ControlsOff.SetActive(false);
        }
        else
        {
            obj_ControlsOn.SetActive(false);
            obj_ControlsOff.SetActive(true);
        }
        SetControlsBasedOnSelected();
    }

    /// <summary>
    /// Copies anchorMin, anchorMax and anchoredPosition3D from the right-hand templates when
    /// RightControlState is 1, and otherwise from the left-hand ones, so each live button takes its
    /// template's place.
    /// </summary>
    void SetControlsBasedOnSelected()
    {
        if(StaticVariables.RightControlState == 1)
        {//Right Hand
            // All three values are copied so the button matches its template on any screen size,
            // because both are placed through the same anchors.
            btn_DirectionSwipe.GetComponent<RectTransform>().anchorMin = Rft_DirectionSwipe.GetComponent<RectTransform>().anchorMin;
            btn_DirectionSwipe.GetComponent<RectTransform>().anchorMax = Rft_DirectionSwipe.GetComponent<RectTransform>().anchorMax;
            btn_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D = Rft_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Shoot.GetComponent<RectTransform>().anchorMin = Rft_Shoot.GetComponent<RectTransform>().anchorMin;
            btn_Shoot.GetComponent<RectTransform>().anchorMax = Rft_Shoot.GetComponent<RectTransform>().anchorMax;
            btn_Shoot.GetComponent<RectTransform>().anchoredPosition3D = Rft_Shoot.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Grenade.GetComponent<RectTransform>().anchorMin = Rft_Grenade.GetComponent<RectTransform>().anchorMin;
            btn_Grenade.GetComponent<RectTransform>().anchorMax = Rft_Grenade.GetComponent<RectTransform>().anchorMax;
            btn_Grenade.GetComponent<RectTransform>().anchoredPosition3D = Rft_Grenade.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Aim.GetComponent<RectTransform>().anchorMin = Rft_Aim.GetComponent<RectTransform>().anchorMin;
            btn_Aim.GetComponent<RectTransform>().anchorMax = Rft_Aim.GetComponent<RectTransform>().anchorMax;
            btn_Aim.GetComponent<RectTransform>().anchoredPosition3D = Rft_Aim.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Reload.GetComponent<RectTransform>().anchorMin = Rft_Reload.GetComponent<RectTransform>().anchorMin;
            btn_Reload.GetComponent<RectTransform>().anchorMax = Rft_Reload.GetComponent<RectTransform>().anchorMax;
            btn_Reload.GetComponent<RectTransform>().anchoredPosition3D = Rft_Reload.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Health.GetComponent<RectTransform>().anchorMin = Rft_Health.GetComponent<RectTransform>().anchorMin;
            btn_Health.GetComponent<RectTransform>().anchorMax = Rft_Health.GetComponent<RectTransform>().anchorMax;
            btn_Health.GetComponent<RectTransform>().anchoredPosition3D = Rft_Health.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Freeze.GetComponent<RectTransform>().anchorMin = Rft_Freeze.GetComponent<RectTransform>().anchorMin;
            btn_Freeze.GetComponent<RectTransform>().anchorMax = Rft_Freeze.GetComponent<RectTransform>().anchorMax;
            btn_Freeze.GetComponent<RectTransform>().anchoredPosition3D = Rft_Freeze.GetComponent<RectTransform>().anchoredPosition3D;

        }
        else
        {//Left Hand
            btn_DirectionSwipe.GetComponent<RectTransform>().anchorMin = Lft_DirectionSwipe.GetComponent<RectTransform>().anchorMin;
            btn_DirectionSwipe.GetComponent<RectTransform>().anchorMax = Lft_DirectionSwipe.GetComponent<RectTransform>().anchorMax;
            btn_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D = Lft_DirectionSwipe.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Shoot.GetComponent<RectTransform>().anchorMin = Lft_Shoot.GetComponent<RectTransform>().anchorMin;
            btn_Shoot.GetComponent<RectTransform>().anchorMax = Lft_Shoot.GetComponent<RectTransform>().anchorMax;
            btn_Shoot.GetComponent<RectTransform>().anchoredPosition3D = Lft_Shoot.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Grenade.GetComponent<RectTransform>().anchorMin = Lft_Grenade.GetComponent<RectTransform>().anchorMin;
            btn_Grenade.GetComponent<RectTransform>().anchorMax = Lft_Grenade.GetComponent<RectTransform>().anchorMax;
            btn_Grenade.GetComponent<RectTransform>().anchoredPosition3D = Lft_Grenade.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Aim.GetComponent<RectTransform>().anchorMin = Lft_Aim.GetComponent<RectTransform>().anchorMin;
            btn_Aim.GetComponent<RectTransform>().anchorMax = Lft_Aim.GetComponent<RectTransform>().anchorMax;
            btn_Aim.GetComponent<RectTransform>().anchoredPosition3D = Lft_Aim.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Reload.GetComponent<RectTransform>().anchorMin = Lft_Reload.GetComponent<RectTransform>().anchorMin;
            btn_Reload.GetComponent<RectTransform>().anchorMax = Lft_Reload.GetComponent<RectTransform>().anchorMax;
            btn_Reload.GetComponent<RectTransform>().anchoredPosition3D = Lft_Reload.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Health.GetComponent<RectTransform>().anchorMin = Lft_Health.GetComponent<RectTransform>().anchorMin;
            btn_Health.GetComponent<RectTransform>().anchorMax = Lft_Health.GetComponent<RectTransform>().anchorMax;
            btn_Health.GetComponent<RectTransform>().anchoredPosition3D = Lft_Health.GetComponent<RectTransform>().anchoredPosition3D;

            btn_Freeze.GetComponent<RectTransform>().anchorMin = Lft_Freeze.GetComponent<RectTransform>().anchorMin;
            btn_Freeze.GetComponent<RectTransform>().anchorMax = Lft_Freeze.GetComponent<RectTransform>().anchorMax;
            btn_Freeze.GetComponent<RectTransform>().anchoredPosition3D = Lft_Freeze.GetComponent<RectTransform>().anchoredPosition3D;
        }
    }
}
