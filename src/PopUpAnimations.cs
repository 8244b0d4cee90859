using UnityEngine;
using System.Collections;

/// <summary>
/// Pop up animations.
/// Responses for playing the Entry animation of the menu and few popups
/// </summary>
public class PopUpAnimations : MonoBehaviour {

	/// <summary>
	/// Items that are supposed to be scaled in Animation called
	/// </summary>
	public GameObject[] arr_ScalingObjects;

	/// <summary>
	/// Entrys the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="mState">M state.</param>
	/// <param name="delaytime">Delaytime.</param>
	public IEnumerator EntryAnimation(e_GAME_STATE mState,float delaytime = 0)
	{
		StaticVariables.mGameState = e_GAME_STATE.none;
		for (int i = 0; i < arr_ScalingObjects.Length; i++) {
			arr_ScalingObjects[i].transform.localScale = Vector3.zero;
		}
		yield return new WaitForSeconds (delaytime);
		// Each object starts 0.2 s after the previous one; with 3 objects the last begins at
		// delaytime + 0.4 s and the state returns at delaytime + 0.65 s.
		for (int i = 0; i < arr_ScalingObjects.Length; i++)
		{
			arr_ScalingObjects[i].transform.localEulerAngles = new Vector3(0,0,-45);
			iTween.ScaleTo(arr_ScalingObjects[i],iTween.Hash("scale",new Vector3(1,1,1),"time",0.35f,"easetype",iTween.EaseType.easeOutBounce,"islocal",true));
			iTween.RotateTo(arr_ScalingObjects[i],iTween.Hash("rotation",new Vector3(0,0,0),"time",0.25f,"easetype",iTween.EaseType.easeOutSine));
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds (0.05f);
		StaticVariables.mGameState = mState;
	}
}
