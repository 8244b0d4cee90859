/*
 * Runs the settings panel: it switches between a settings view and a credits view under one title,
 * and it scales and rotates its listed objects in one after another. EntryAnimation holds the menu
 * state at None and sets it to the passed state at the end, and onButtonClick acts only while that
 * state is Settings. Back from the settings view hands control to MenuPageHandler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SettingsPageScript : MonoBehaviour {

	// text for title refernce
	public Text txt_Title;

	// game objects reference
	public GameObject obj_Settings,obj_Credits;

	// Transform reference
	public GameObject[] arr_ScalingObjects;

	// local variables
	private bool isSettings = true;

	/// <summary>
	/// Entries the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="mState">M state.</param>
	/// <param name="delaytime">Delaytime.</param>
	public IEnumerator EntryAnimation(e_MENU_STATE mState,float delaytime = 0)
	{
		StaticVariables.mMenuState = e_MENU_STATE.None;
		for (int i = 0; i < arr_ScalingObjects.Length; i++)
		{
			arr_ScalingObjects[i].transform.localScale = Vector3.zero;
		}
		// Total time is delay + 0.2 s per object + 0.15 s; for example, 3 objects with delay 0.05
		// finish after 0.05 + 0.6 + 0.15 = 0.8 s.
		yield return new WaitForSeconds (delaytime);
		for (int i = 0; i < arr_ScalingObjects.Length; i++)
		{
			arr_ScalingObjects[i].transform.localEulerAngles = new Vector3(0,0,-45);
			iTween.ScaleTo(arr_ScalingObjects[i],iTween.Hash("scale",new Vector3(1,1,1),"time",0.35f,"easetype",iTween.EaseType.easeOutBounce,"islocal",true));
			iTween.RotateTo(arr_ScalingObjects[i],iTween.Hash("rotation",new Vector3(0,0,0),"time",0.25f,"easetype",iTween.EaseType.easeOutSine));
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds (0.15f);
		StaticVariables.mMenuState = mState;
	}

	void OnEnable()
	{
		// The panel always reopens on the settings view, even if it was closed while showing
		// credits.
		isSettings = true;
		SetObjectBasedOnSelected ();
	}
	/// <summary>
	/// Sets the object based on selected.
	/// </summary>
	void SetObjectBasedOnSelected()
	{
		// Both views are hidden first, so exactly one is shown afterward.
		obj_Settings.SetActive (false);
		obj_Credits.SetActive (false);
		if (isSettings)
		{
			txt_Title.text = "Settings";
			obj_Settings.SetActive (true);
		}
		else
		{
			txt_Title.text = "Credits";
			obj_Credits.SetActive(true);
		}
	}

	/// <summary>
	/// Raises the button click event.
	/// </summary>
	/// <param name="_btnName">Button name.</param>
	public void onButtonClick(string _btnName)
	{
		if (StaticVariables.mMenuState != e_MENU_STATE.Settings)
			return;

		Debug.Log ("NAME ::" + _btnName);
		if (EffectsSoundManager.Instance)
			EffectsSoundManager.Instance.PlayButtonSound ();
		if (_btnName == "Credits") {
			isSettings = false;
			SetObjectBasedOnSelected();
		} else if (_btnName == "Back") {
			// Back from credits returns to the settings view; only Back from settings closes the
			// panel.
			if(!isSettings)
			{
				isSettings = true;
				SetObjectBasedOnSelected();
			}else
				MenuPageHandler.Instance.OnButtonClick("Back");
		}else if(_btnName == "Promo")
		{
		}
	}
}
