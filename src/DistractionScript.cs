using UnityEngine;

/// <summary>
/// On the distraction button: shows the decoy ("DistractionObject") for a while, then hides it and
/// ends the distraction.
/// </summary>
public class DistractionScript : MonoBehaviour
{
	public GameObject obj_Distraction;
	public float f_DistractionTime = 10f;

	public void OnEnableDistraction ()
	{
		obj_Distraction.SetActive (true);
		Invoke ("OnDistractionOver", f_DistractionTime);
	}

	void OnDistractionOver ()
	{
		obj_Distraction.SetActive (false);
		StaticVariables.m_bDistractionPowerUp = false;
	}
}
