/*
 * Plays the end-of-level results sequence and handles the rewarded-video callbacks for that
 * screen. EntryAnimation is a coroutine that moves the three stat panels 1000 units left, zeroes
 * their texts and the scaling objects, then slides each panel back and counts its number up from
 * zero with iTween ValueTo, which calls the update methods here by name. It then sends an ad
 * event, pops in the scaling objects one by one and finally restores StaticVariables.mGameState.
 * The reward-video callbacks reuse the same rewards text and tween.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelFailedAnimation : MonoBehaviour
{
    public GameObject obj_ZombieKilled;
    public GameObject obj_HeadShot;
    public GameObject obj_RewardsEarned;

    public Text txt_ZombieKilled;
    public Text txt_HeadShot;
    public Text txt_RewardsEarned;
    public Text txt_totalAvaliableCoins;

    /// <summary>
    /// Popped in from zero scale in array order; OnWatchVideoFor2XRewardSuccess hides the entry
    /// third from the end, so that position matters.
    /// </summary>
    public GameObject[] arr_ScalingObjects;

    /// <summary>
    /// Original world x of each panel, captured before the panel is shifted so the slide-in tween
    /// knows where to return it.
    /// </summary>
    private float pos_ZombieKilled;
    private float pos_HeadShot;
    private float pos_RewardsEarned;

    /// <summary>
    /// With delaytime 0, the panels start sliding at 0, 0.75 and 1.5 s, the ad event fires at 2.25
    /// s and pop-ins start at 2.75 s, 0.2 s apart; with four scaling objects the state is restored
    /// at 3.7 s and background volume at 4.7 s.
    /// </summary>
    public IEnumerator EntryAnimation(e_GAME_STATE mState, float delaytime = 0f)
    {
        // Set to none for the whole animation so input keyed on mGameState is ignored until the
        // end of the sequence restores the passed state.
        StaticVariables.mGameState = e_GAME_STATE.none;

        if (BGSoundManager.Instance)
        {
            BGSoundManager.Instance.SetBGVolumeTween(0f);
        }

        if (mState == e_GAME_STATE.LevelFailed)
        {
            if (EffectsSoundManager.Instance)
            {
                EffectsSoundManager.Instance.PlayLFSound();
            }
        }

        //Setting Position:
        pos_ZombieKilled = obj_ZombieKilled.transform.position.x;
        // The shift happens before the first yield, so the panels are out of place during the
        // delay; the stored x, not this shifted one, is the slide-in target.
        obj_ZombieKilled.transform.position = new Vector3(obj_ZombieKilled.transform.position.x - 1000, obj_ZombieKilled.transform.position.y, obj_ZombieKilled.transform.position.z);
        pos_HeadShot = obj_HeadShot.transform.position.x;
        obj_HeadShot.transform.position = new Vector3(obj_HeadShot.transform.position.x - 1000, obj_HeadShot.transform.position.y, obj_HeadShot.transform.position.z);
        pos_RewardsEarned = obj_RewardsEarned.transform.position.x;
        obj_RewardsEarned.transform.position = new Vector3(obj_RewardsEarned.transform.position.x - 1000, obj_RewardsEarned.transform.position.y, obj_RewardsEarned.transform.position.z);
        //End Of Setting Position:
        //Reset Txt:
        onUpdateZombieKilled(0);
        OnUpdateHeadShot(0);
        onUpdateRewards(0);
        //End Of Reset Txt
        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            arr_ScalingObjects[i].transform.localScale = Vector3.zero;
        }

        yield return new WaitForSeconds(delaytime);

        //Entry Animation 1: ZombieKilled
        iTween.MoveTo(obj_ZombieKilled, iTween.Hash("x", pos_ZombieKilled, "islocal", false, "easetype", iTween.EaseType.easeOutSine, "time", 1f));
        // The 0.75 s wait overlaps the 1 s slide, so each count starts while its panel is still
        // moving. The onupdate strings are sent by name to onupdatetarget, so they must match the
        // method names here exactly, case included.
        yield return new WaitForSeconds(0.75f);
        //On Update Zombie Killed
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", UIManager.Instance.iTotalZombieKilled, "onupdate", "onUpdateZombieKilled",
                                                                                   "onupdatetarget", gameObject, "time", 1f));
        //Entry Animation 2: HeadShot
        iTween.MoveTo(obj_HeadShot, iTween.Hash("x", pos_HeadShot, "islocal", false, "easetype", iTween.EaseType.easeOutSine, "time", 1f));
        yield return new WaitForSeconds(0.75f);
        //On Update HeadShot
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", UIManager.Instance.iHeadShotCount, "onupdate", "OnUpdateHeadShot",
                                                                           "onupdatetarget", gameObject, "time", 1f));
        //Entry Animation 3: Rewards
        iTween.MoveTo(obj_RewardsEarned, iTween.Hash("x", pos_RewardsEarned, "islocal", false, "easetype", iTween.EaseType.easeOutSine, "time", 1));
        yield return new WaitForSeconds(0.75f);
        //On Update Coins
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", UIManager.Instance.iCoinsAdded, "onupdate", "onUpdateRewards",
                                                                           "onupdatetarget", gameObject, "time", 1f));
        // Any state other than LevelFailed is reported as LevelComplete.
        if (mState == e_GAME_STATE.LevelFailed)
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed);
            }
        }
        else
        {
            if (ExternalInterfaceHandler.Instance)
            {
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete);
            }      
        }
        yield return new WaitForSeconds(0.5f);
        //Entry Animation 4: Buttons and Heading...Ext...
        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            arr_ScalingObjects[i].transform.localEulerAngles = new Vector3(0, 0, -45);
            iTween.ScaleTo(arr_ScalingObjects[i], iTween.Hash("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
            iTween.RotateTo(arr_ScalingObjects[i], iTween.Hash("rotation", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine));
            yield return new WaitForSeconds(0.2f);
            // The highlight is enabled only after the 0.2 s wait, once the pop-in is under way,
            // and only on objects that carry the component.
            if (arr_ScalingObjects[i].GetComponent<ButtonHighLightScript>())
            {
                arr_ScalingObjects[i].GetComponent<ButtonHighLightScript>().enabled = true;
            }
        }

        yield return new WaitForSeconds(0.15f);

        StaticVariables.mGameState = mState;

		yield return new WaitForSeconds (1f);

        if (BGSoundManager.Instance)
        {
            BGSoundManager.Instance.SetBGVolumeTween(1f);
        }
    }



    public void onUpdateZombieKilled(int val)
    {
        // Concatenating with string.Empty turns the int into its decimal text; each of these
        // setters also serves as an iTween per-frame callback.
        txt_ZombieKilled.text = string.Empty + val;
    }

    public void OnUpdateHeadShot(int val)
    {
        txt_HeadShot.text = string.Empty + val;
    }

    public void onUpdateRewards(int val)
    {
        txt_RewardsEarned.text = string.Empty + val;
    }

    public void onUpdateCoins(int val)
    {
        txt_totalAvaliableCoins.text = string.Empty + val;
    }

    /// <summary>
    /// Adds iCoinsAdded to the coin total a second time and counts the rewards text from that
    /// amount up to double it. For iCoinsAdded 50, the total gains another 50 and the text runs
    /// from 50 to 100 over 0.25 s.
    /// </summary>
    public void OnWatchVideoFor2XRewardSuccess()
    {
        // Needs at least three scaling objects, or the index is negative.
        arr_ScalingObjects[arr_ScalingObjects.Length - 3].SetActive(false);
        StaticVariables.CoinValue += UIManager.Instance.iCoinsAdded;
        iTween.ValueTo(gameObject, iTween.Hash("from", UIManager.Instance.iCoinsAdded, "to", UIManager.Instance.iCoinsAdded * 2, "onupdate", "onUpdateRewards",
                                                                           "onupdatetarget", gameObject, "time", 0.25f));
        UIManager.Instance.UpdateCoins();
    }

    public void OnWatchVideoForCashSuccess()
    {
        UIManager.Instance.UpdateCoins();
    }
}
