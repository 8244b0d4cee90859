using UnityEngine;

/// <summary>
/// Ends the freeze power-up: zombies stop moving while StaticVariables.m_bFreezePowerUp is set.
/// </summary>
public class FreezePowerUpScript : MonoBehaviour
{
	public float f_FreezeTime = 3f;

	public void OnEnableFreeze ()
	{
		Invoke ("OnFreezeOver", f_FreezeTime);
	}

	void OnFreezeOver ()
	{
		StaticVariables.m_bFreezePowerUp = false;
	}
}
