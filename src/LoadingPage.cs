/*
 * Shows loading progress while the scene named in StaticVariables.str_SceneToLoad loads
 * asynchronously, and picks a background track for it. Start resets the display and picks the
 * track, the coroutine starts the load after 0.1 s, and Update reports progress once the load has
 * begun.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingPage : MonoBehaviour
{
    public Image _progressBar;
    public Text _LoadingText;

    AsyncOperation _AsyncProcess;

    void Start()
    {       
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus,null);
        _progressBar.fillAmount = 0;
        _LoadingText.text = "Loading.. 0%";
        StartCoroutine(ChangeSceneWithDelay(0.1f));
        if (BGSoundManager.Instance)
        {
            // The checks run in order and the first substring match wins; a name that matches
            // none, such as "Scene 3", plays no new track.
            if (StaticVariables.str_SceneToLoad.Contains("Menu") || StaticVariables.str_SceneToLoad.Contains("Gun"))
            {
                BGSoundManager.Instance.PlayBGSound(1);
            }else if (StaticVariables.str_SceneToLoad.Contains("Theme3") || StaticVariables.str_SceneToLoad.Contains("Theme1"))
            {
                BGSoundManager.Instance.PlayBGSound(3);
            }else if (StaticVariables.str_SceneToLoad.Contains("Level"))
            {
                BGSoundManager.Instance.PlayBGSound(2);
            }else if(StaticVariables.str_SceneToLoad.Contains("Theme2"))
            {
                BGSoundManager.Instance.PlayBGSound(4);
            }
        }
    }

    IEnumerator ChangeSceneWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        _AsyncProcess = SceneManager.LoadSceneAsync(StaticVariables.str_SceneToLoad);
        _AsyncProcess.allowSceneActivation = true;
    }

    void Update()
    {
        if (_AsyncProcess != null)
        {
            // The load itself reports progress only up to 0.9, with activation taking the rest, so
            // dividing by 0.9 spreads loading over 0 to 100 percent.
            _LoadingText.text = "Loading.. " + Mathf.FloorToInt(_AsyncProcess.progress / 0.9f * 100) + "%";
        }
    }
}
