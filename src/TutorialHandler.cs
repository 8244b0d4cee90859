/*
 * Steps the player through ten tutorial screens, each pointing at one HUD control. tutorialId,
 * from 0 to 9, selects the step. Each accepted click hides all arrows, advances the id and calls
 * SetTutorial, which removes the previous control's highlight and iTween components, resets its
 * scale, then shows the next arrow, adds a highlight to the next control and sets the caption. The
 * last step marks the tutorial complete in PlayerPrefs, and the next click leaves for the loading
 * scene. A 0.25 s lockout after each advance drops repeated clicks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialHandler : MonoBehaviour
{
	public GameObject btn_Shoot;
	public GameObject btn_Aim;
	public GameObject btn_Reload;
	public GameObject btn_BulletCount;
	public GameObject btn_Grenade;
	public GameObject btn_HealthPack;
	public GameObject btn_Freeze;
	public GameObject btn_ZombieIndication;
	public GameObject btn_Pause;

	public GameObject arr_Shoot;
	public GameObject arr_Aim;
	public GameObject arr_Reload;
	public GameObject arr_BulletCount;
	public GameObject arr_Grenade;
	public GameObject arr_HealthPack;
	public GameObject arr_Freeze;
	public GameObject arr_ZombieIndication;
	public GameObject arr_Pause;

	/// <summary>
	/// Current step, 0 to 9. OnEnable shows whichever step is current without resetting it.
	/// </summary>
	int tutorialId = 0;
	public Text tutorailTxt;
	/// <summary>
	/// Cleared on each accepted click and set again 0.25 s later by InvokeTouch.
	/// </summary>
	private bool isButtonEnabled = true;

	void OnEnable( )
	{
		DisableAllArrows ( );
		SetTutorial ( );
	}

	public void OnButtonClick ( )
	{
		if ( !isButtonEnabled )
			return;
		if ( EffectsSoundManager.Instance )
			EffectsSoundManager.Instance.PlayButtonSound ( );
		isButtonEnabled = false;

		DisableAllArrows ( );
		// Step 9 is the last, so a click there leaves instead of advancing.
		if ( tutorialId != 9 ) {
			tutorialId++;
			SetTutorial ( );
			// The final branch schedules no Invoke, so the flag stays false and further clicks are
			// ignored while the scene loads.
			Invoke ( "InvokeTouch" , 0.25f );
		}
		else {
			StaticVariables.str_SceneToLoad = "MenuScene";
			SceneManager.LoadScene ( "LoadingPage" );
		}
	}

	void InvokeTouch( )
	{
		isButtonEnabled = true;
	}

	/// <summary>
	/// Every case from 1 onward first undoes the previous step: it destroys that control's
	/// ButtonHighLightScript and iTween and sets its scale back to one.
	/// </summary>
	void SetTutorial ( )
	{
		switch ( tutorialId ) {
			case 0 : {
					arr_Shoot.SetActive ( true );
					// The component added here is destroyed again when step 1 is shown.
					btn_Shoot.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Press SHOOT button to fire once, " + "Press and Hold to " + "fire Continuously";
				}
				break;
			case 1 : {
					Destroy ( btn_Shoot.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_Shoot.GetComponent<iTween> ( ) );
					btn_Shoot.transform.localScale = Vector3.one;

					arr_Aim.SetActive ( true );
					btn_Aim.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Press to Aim and shoot the Zombies";
				}
				break;
			case 2 : {
					Destroy ( btn_Aim.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_Aim.GetComponent<iTween> ( ) );
					btn_Aim.transform.localScale = Vector3.one;

					arr_Reload.SetActive ( true );
					btn_Reload.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Helps to reload bullets for gun.";
				}
				break;
			case 3 : {
					Destroy ( btn_Reload.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_Reload.GetComponent<iTween> ( ) );
					btn_Reload.transform.localScale = Vector3.one;

					arr_BulletCount.SetActive ( true );
					btn_BulletCount.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Indicates Avaliable Bullet Count. Tapping on " + "this will help to purchase more bullets.";
				}
				break;
			case 4 : {
					Destroy ( btn_BulletCount.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_BulletCount.GetComponent<iTween> ( ) );
					btn_BulletCount.transform.localScale = Vector3.one;

					arr_Grenade.SetActive ( true );
					btn_Grenade.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Tap to throw Grenade towards zombies and kill them.";
				}
				break;
			case 5 : {
					Destroy ( btn_Grenade.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_Grenade.GetComponent<iTween> ( ) );
					btn_Grenade.transform.localScale = Vector3.one;

					arr_HealthPack.SetActive ( true );
					btn_HealthPack.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Tap to refill player health.";
				}
				break;
			case 6 : {
					Destroy ( btn_HealthPack.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_HealthPack.GetComponent<iTween> ( ) );
					btn_HealthPack.transform.localScale = Vector3.one;

					arr_Freeze.SetActive ( true );
					btn_Freeze.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Freeze powerup will stop Zombies movement for 3 secs.";
				}
				break;
			case 7 : {
					Destroy ( btn_Freeze.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_Freeze.GetComponent<iTween> ( ) );
					btn_Freeze.transform.localScale = Vector3.one;

					arr_ZombieIndication.SetActive ( true );
					btn_ZombieIndication.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Indicates the progression of level. When bar is filled, Level get completed.";
				}
				break;
			case 8 : {
					Destroy ( btn_ZombieIndication.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_ZombieIndication.GetComponent<iTween> ( ) );
					btn_ZombieIndication.transform.localScale = Vector3.one;

					arr_Pause.SetActive ( true );
					btn_Pause.AddComponent<ButtonHighLightScript> ( );
					tutorailTxt.text = "Tap to pause the game.";
				}
				break;
			case 9 : {
					Destroy ( btn_Pause.GetComponent<ButtonHighLightScript> ( ) );
					Destroy ( btn_Pause.GetComponent<iTween> ( ) );
					btn_Pause.transform.localScale = Vector3.one;
					// The completion flag is written as soon as step 9 is shown, before the player
					// clicks to leave.
					PlayerPrefs.SetString ( "IsTutorialComplete" , "True" );
					tutorailTxt.text = "Succesfully Completed tutorial, Play and kill Zombies.. !!";
				}
				break;
		}
	}

	/// <summary>
	/// Hides all nine arrows, so only the one SetTutorial turns on stays visible.
	/// </summary>
	void DisableAllArrows( )
	{
		arr_Aim.SetActive ( false );
		arr_BulletCount.SetActive ( false );
		arr_Freeze.SetActive ( false );
		arr_Grenade.SetActive ( false );
		arr_HealthPack.SetActive ( false );
		arr_Pause.SetActive ( false );
		arr_Reload.SetActive ( false );
		arr_Shoot.SetActive ( false );
		arr_ZombieIndication.SetActive ( false );
	}
}
