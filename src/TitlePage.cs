/*
 * Plays the title intro, then waits for a tap to load the menu. Start zeroes the alpha of the
 * title and tap text and starts a coroutine. The coroutine flickers the letter image, fades the
 * title in over 4 s through iTween calling onUpdateTitle, and 3.5 s later allows taps and pulses
 * the tap text through onUpdateText.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitlePage : MonoBehaviour
{
	public Image obj_LetterB;
	public Image obj_Title;
	public Text obj_TapToPlay;

	/// <summary>
	/// Becomes true 3.5 s after the title fade starts. Taps before then are ignored.
	/// </summary>
	bool isStartPlaying = false;
	private float delayTime = 0.35f;

	public void OnButtonClick ( )
	{
		if ( isStartPlaying ) {
			SceneManager.LoadScene ( "MenuScene" );
		}
	}

	// Use this for initialization
	void Start( )
	{
		onUpdateTitle ( 0.0f );
		onUpdateText ( 0.0f );
		StartCoroutine ( playTitleEffect ( ) );
	}

	/// <summary>
	/// The letter blinks off and on with 0.35 s gaps, then with on-times of 0.0875, 0.175 and 0.525
	/// s between further blinks.
	/// </summary>
	IEnumerator playTitleEffect ( )
	{
		obj_LetterB.enabled = false;
		yield return new WaitForSeconds ( delayTime );
		obj_LetterB.enabled = true;
		yield return new WaitForSeconds ( delayTime );

		obj_LetterB.enabled = false;
		yield return new WaitForSeconds ( delayTime );
		obj_LetterB.enabled = true;

		yield return new WaitForSeconds ( delayTime * 0.25f );
		obj_LetterB.enabled = false;
		yield return new WaitForSeconds ( delayTime );
		obj_LetterB.enabled = true;

		yield return new WaitForSeconds ( delayTime * 0.5f );
		obj_LetterB.enabled = false;
		yield return new WaitForSeconds ( delayTime );
		obj_LetterB.enabled = true;

		yield return new WaitForSeconds ( delayTime * 1.5f );
		obj_LetterB.enabled = false;
		yield return new WaitForSeconds ( delayTime );
		obj_LetterB.enabled = true;

		yield return new WaitForSeconds ( delayTime );
		// iTween calls onUpdateTitle by name on this object with each value from 0 to 1.
		iTween.ValueTo ( obj_Title.gameObject , iTween.Hash ( "from" , 0f , "to" , 1f , "onupdate" , "onUpdateTitle" , "onupdatetarget" , this.gameObject , "time" , 4 ) );

		yield return new WaitForSeconds ( 3.5f );
		isStartPlaying = true;
		// pingPong makes the tap text fade in and out with no end.
		iTween.ValueTo ( obj_Title.gameObject , iTween.Hash ( "from" , 0f , "to" , 1f , "onupdate" , "onUpdateText" , "onupdatetarget" , this.gameObject , "time" , 1.5f , "looptype" , iTween.LoopType.pingPong ) );
	}

	public void onUpdateTitle ( float val )
	{
		obj_Title.color = new Color ( 1 , 1 , 1 , val );
	}

	public void onUpdateTitleB ( float val )
	{
		obj_LetterB.color = new Color ( 1 , 1 , 1 , val );
	}

	public void onUpdateText ( float val )
	{
		obj_TapToPlay.color = new Color ( 1 , 1 , 1 , val );
	}
}
